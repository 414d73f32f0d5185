using UnityEngine;
using Xunit;

public class ShopTests
{
	static bool On(string path) => GameObject.Find(path).activeInHierarchy;

	[Fact]
	public void NoAdsGiftBuyAndRestoreUnpaidGrantNothing()
	{
		GameRun.Start();
		GameRun.Click("Canvas/StartObject/NoAdsBtn");
		Assert.Equal("$3.99", GameRun.Text("Canvas/NoAds/Buy/Price"));
		GameRun.Click("Canvas/NoAds/Buy");
		GameRun.Click("Canvas/NoAds/Restore");
		Host.Wait(1f);
		Assert.False(On("Canvas/Drop"));
		Assert.True(On("Canvas/NoAds/Buy"));
		Assert.True(On("Canvas/NoAds/Restore"));
		Assert.Equal(0, DataCtrl.Instance.noAds);
		Assert.Equal(0, DataCtrl.Instance.GetCarState(7));
		Assert.Equal("0", GameRun.Text("Canvas/Coins"));
		GameRun.Click("Canvas/NoAds/Close");
		Assert.True(On("Canvas/StartObject/NoAdsBtn/Tips"));
		Assert.Equal(0, Host.Errors);
	}

	static void CollectDrops()
	{
		while (On("Canvas/Drop"))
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
		Assert.Equal(1, PlayerPrefs.GetInt(DataObject.NOADS));
		Assert.False(On("Canvas/NoAds/Buy"));
		CollectDrops();
		Assert.Equal("5000", GameRun.Text("Canvas/Coins"));
		Assert.Equal(1, DataCtrl.Instance.GetCarState(7));
		IAPManager.Instance.Purchase("gift_package", id => Assert.Fail("granted twice"));
		GameRun.Click("Canvas/NoAds/Close");
		Assert.False(On("Canvas/StartObject/NoAdsBtn/Tips"));
		Assert.Equal(0, Host.Errors);
	}

	[Fact]
	public void PaidRestoreGivesTheGiftAndAPaidCarBuyUnlocksTheCar()
	{
		GameRun.Start();
		Sdkbox.IAP.SetPaid("gift_package");
		GameRun.Click("Canvas/StartObject/NoAdsBtn");
		GameRun.Click("Canvas/NoAds/Restore");
		Assert.Equal(1, DataCtrl.Instance.noAds);
		Assert.Equal(1, PlayerPrefs.GetInt(DataObject.RESTORED));
		Assert.False(On("Canvas/NoAds/Restore"));
		CollectDrops();
		Assert.Equal("5000", GameRun.Text("Canvas/Coins"));
		Assert.Equal(1, DataCtrl.Instance.GetCarState(7));
		GameRun.Click("Canvas/NoAds/Close");
		Sdkbox.IAP.SetPaid("Car3");
		GameRun.Click("Canvas/StartObject/CarBtn");
		GameRun.Click("Canvas/Cars/Car9");
		GameRun.Click("Canvas/Cars/Buy3");
		Assert.False(On("Canvas/Cars"));
		CollectDrops();
		Assert.Equal(1, DataCtrl.Instance.GetCarState(9));
		Assert.Equal(0, Host.Errors);
	}
}
