/*
 * Spins the turntable through an ad and checks the drop window that pays its prize, the doubling
 * by ad, and the upgrade drop window. The spin ends between 0.5 and 2 seconds after Get, and Back
 * is ignored while it runs.
 */
using UnityEngine;
using Xunit;

public class TurntableTests
{
	[Fact]
	public void SpinWithAnAdGivesThePrizeAndTheDropDoublesIt()
	{
		// With two login days the first item shows 201 coins. After the spin the drop pays 402,
		// and Double brings the total to 804.
		GameRun.Start(prefs: d => { d.loginDays = 2; d.WriteUserLocalIntData(DataObject.LOGINDAYS, 2); });
		GameRun.Click("Canvas/Daily/Close");
		GameRun.Click("Canvas/StartObject/TurnBtn");
		Assert.Equal("X 201", GameRun.Text("Canvas/Turntable/Items/Item0/Count"));
		GameRun.Click("Canvas/Turntable/Get");
		GameRun.Click("Canvas/Turntable/Back");
		Assert.True(GameRun.Shown("Canvas/Turntable"));
		Host.Wait(0.5f);
		Assert.NotEqual(0f, GameRun.Get<Transform>("Canvas/Turntable/Items").localEulerAngles.z);
		Assert.False(GameRun.Shown("Canvas/Drop"));
		Host.Wait(1.5f);
		Assert.Equal("X 402", GameRun.Text("Canvas/Drop/Count"));
		Assert.Equal("402", GameRun.Text("Canvas/Coins"));
		Assert.Equal(0f, GameRun.Get<Transform>("Canvas/Turntable/Items").localEulerAngles.z);
		Host.Wait(1f);
		GameRun.Click("Canvas/Drop/Double");
		Assert.Equal("804", GameRun.Text("Canvas/Coins"));
		// A doubled coin flash is scaled to 0.3.
		Assert.Contains(GameRun.Active(g => g.name == "CoinsFx(Clone)"), g => g.transform.localScale == new Vector3(0.3f, 0.3f, 0.3f)); // 翻倍的金币闪光更大
		Assert.False(GameRun.Shown("Canvas/Drop"));
		GameRun.Click("Canvas/Turntable/Back");
		Assert.False(GameRun.Shown("Canvas/Turntable"));
		Assert.Equal(0, Host.Errors);
	}

	[Fact]
	public void NoAdNoSpinAndTheDropWindowShowsUpgradesThenCoinsDoubledOnlyByAWatchedAd()
	{
		GameRun.Start();
		GameRun.Click("Canvas/StartObject/TurnBtn");
		Ads.AdService.Available = false;
		GameRun.Click("Canvas/Turntable/Get");
		Host.Wait(2f);
		Assert.False(GameRun.Shown("Canvas/Drop"));
		DropData coins = new DropData { dropType = DropType.COIN, num = 50 };
		// A drop with an upgrade shows the upgrade view without Double; collecting moves on to the
		// 50 coins.
		UtilsCtrl.Instance.ShowDrop(new() { coins, new DropData { dropType = DropType.SPEEDLV, num = 1 } });
		Assert.True(GameRun.Shown("Canvas/Drop/Upgrade"));
		Assert.False(GameRun.Shown("Canvas/Drop/Double"));
		Assert.Equal(1, DataCtrl.Instance.fireSpeedLv);
		Host.Wait(1.1f);
		GameRun.Click("Canvas/Drop/Collect");
		Assert.Equal("X 50", GameRun.Text("Canvas/Drop/Count"));
		Assert.Equal("50", GameRun.Text("Canvas/Coins"));
		Ads.AdService.Available = true;
		Ads.AdService.Skip = true;
		// A skipped ad leaves the coins at 50 and the window open for Collect.
		GameRun.Click("Canvas/Drop/Double");
		Host.Wait(1.1f);
		Assert.True(GameRun.Shown("Canvas/Drop"));
		Assert.Equal("50", GameRun.Text("Canvas/Coins"));
		GameRun.Click("Canvas/Drop/Collect");
		Assert.False(GameRun.Shown("Canvas/Drop"));
	}
}
