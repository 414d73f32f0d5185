/*
 * Covers the no-ads gift and a car purchase through the store. Unpaid buys and restores change
 * nothing, while a paid buy or restore grants no-ads, 5000 coins and car 7 through drop windows.
 * Each test marks a product as paid before clicking, and CollectDrops clicks through every drop
 * window in turn.
 */
using UnityEngine;
using Xunit;

public class ShopTests
{
	[Fact]
	public void NoAdsGiftBuyAndRestoreUnpaidGrantNothing()
	{
		GameRun.Start();
		GameRun.Click("Canvas/StartObject/NoAdsBtn");
		Assert.Equal("$3.99", GameRun.Text("Canvas/NoAds/Buy/Price"));
		GameRun.Click("Canvas/NoAds/Buy");
		GameRun.Click("Canvas/NoAds/Restore");
		Host.Wait(1f);
		Assert.False(GameRun.Shown("Canvas/Drop"));
		Assert.True(GameRun.Shown("Canvas/NoAds/Buy"));
		Assert.True(GameRun.Shown("Canvas/NoAds/Restore"));
		// With nothing paid, noAds stays no, car 7 stays locked and the coins stay at 0. Closing
		// the panel shows the tips mark on the no-ads button.
		Assert.Equal((int)State.no, DataCtrl.Instance.noAds);
		Assert.Equal(0, DataCtrl.Instance.GetCarState(7));
		Assert.Equal("0", GameRun.Text("Canvas/Coins"));
		GameRun.Click("Canvas/NoAds/Close");
		Assert.True(GameRun.Shown("Canvas/StartObject/NoAdsBtn/Tips"));
		Assert.Equal(0, Host.Errors);
	}

	static void CollectDrops()
	{
		// Drops can follow one another, so the loop runs until no window is shown, waiting 1.1
		// seconds before each Collect.
		while (GameRun.Shown("Canvas/Drop"))
		{
			Host.Wait(1.1f);
			GameRun.Click("Canvas/Drop/Collect");
		}
	}

	[Fact]
	public void PaidGiftGrantsNoAdsCoinsAndTheCarAndASecondBuyGivesNothingMore()
	{
		GameRun.Start();
		Sdkbox.IAP.SetPaid("gift_package");
		GameRun.Click("Canvas/StartObject/NoAdsBtn");
		GameRun.Click("Canvas/NoAds/Buy");
		Assert.Equal((int)State.yes, PlayerPrefs.GetInt(DataObject.NOADS));
		Assert.False(GameRun.Shown("Canvas/NoAds/Buy"));
		CollectDrops();
		Assert.Equal("5000", GameRun.Text("Canvas/Coins"));
		Assert.Equal(1, DataCtrl.Instance.GetCarState(7));
		// A second purchase of the same gift must not call back with a grant.
		IAPManager.Instance.Purchase("gift_package", id => Assert.Fail("granted twice"));
		GameRun.Click("Canvas/NoAds/Close");
		Assert.False(GameRun.Shown("Canvas/StartObject/NoAdsBtn/Tips"));
		Assert.Equal(0, Host.Errors);
	}

	[Fact]
	public void PaidRestoreGivesTheGiftAndAPaidCarBuyUnlocksTheCar()
	{
		GameRun.Start();
		Sdkbox.IAP.SetPaid("gift_package");
		GameRun.Click("Canvas/StartObject/NoAdsBtn");
		GameRun.Click("Canvas/NoAds/Restore");
		Assert.Equal((int)State.yes, DataCtrl.Instance.noAds);
		Assert.Equal((int)State.yes, PlayerPrefs.GetInt(DataObject.RESTORED));
		Assert.False(GameRun.Shown("Canvas/NoAds/Restore"));
		CollectDrops();
		Assert.Equal("5000", GameRun.Text("Canvas/Coins"));
		Assert.Equal(1, DataCtrl.Instance.GetCarState(7));
		GameRun.Click("Canvas/NoAds/Close");
		// Marking Car3 as paid and clicking Buy3 with Car9 chosen closes the cars panel and
		// unlocks car 9.
		Sdkbox.IAP.SetPaid("Car3");
		GameRun.Click("Canvas/StartObject/CarBtn");
		GameRun.Click("Canvas/Cars/Car9");
		GameRun.Click("Canvas/Cars/Buy3");
		Assert.False(GameRun.Shown("Canvas/Cars"));
		CollectDrops();
		Assert.Equal(1, DataCtrl.Instance.GetCarState(9));
		Assert.Equal(0, Host.Errors);
	}
}
