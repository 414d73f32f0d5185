using UnityEngine;
using Xunit;

public class TurntableTests
{
	static bool On(string path) => GameRun.Shown(path) && GameObject.Find(path).activeInHierarchy;

	[Fact]
	public void SpinWithAnAdGivesThePrizeAndTheDropDoublesIt()
	{
		GameRun.Start(prefs: d => { d.loginDays = 2; d.WriteUserLocalIntData(DataObject.LOGINDAYS, 2); });
		GameRun.Click("Canvas/Daily/Close");
		GameRun.Click("Canvas/StartObject/TurnBtn");
		Assert.Equal("X 201", GameRun.Text("Canvas/Turntable/Items/Item0/Count"));
		GameRun.Click("Canvas/Turntable/Get");
		GameRun.Click("Canvas/Turntable/Back");
		Assert.True(On("Canvas/Turntable"));
		Host.Wait(0.5f);
		Assert.NotEqual(0f, GameRun.Get<Transform>("Canvas/Turntable/Items").localEulerAngles.z);
		Assert.False(On("Canvas/Drop"));
		Host.Wait(1.5f);
		Assert.Equal("X 402", GameRun.Text("Canvas/Drop/Count"));
		Assert.Equal("402", GameRun.Text("Canvas/Coins"));
		Assert.Equal(0f, GameRun.Get<Transform>("Canvas/Turntable/Items").localEulerAngles.z);
		Host.Wait(1f);
		GameRun.Click("Canvas/Drop/Double");
		Assert.Equal("1206", GameRun.Text("Canvas/Coins"));
		Assert.False(On("Canvas/Drop"));
		GameRun.Click("Canvas/Turntable/Back");
		Assert.False(On("Canvas/Turntable"));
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
		Assert.False(On("Canvas/Drop"));
		DropData coins = new DropData { dropType = DropType.COIN, num = 50 };
		UtilsCtrl.Instance.ShowDrop(new() { coins, new DropData { dropType = DropType.SPEEDLV, num = 1 } });
		Assert.True(On("Canvas/Drop/Upgrade"));
		Assert.False(On("Canvas/Drop/Double"));
		Assert.Equal(1, DataCtrl.Instance.fireSpeedLv);
		Host.Wait(1.1f);
		GameRun.Click("Canvas/Drop/Collect");
		Assert.Equal("X 50", GameRun.Text("Canvas/Drop/Count"));
		Assert.Equal("50", GameRun.Text("Canvas/Coins"));
		Ads.AdService.Available = true;
		Ads.AdService.Skip = true;
		GameRun.Click("Canvas/Drop/Double");
		Host.Wait(1.1f);
		Assert.True(On("Canvas/Drop"));
		Assert.Equal("50", GameRun.Text("Canvas/Coins"));
		GameRun.Click("Canvas/Drop/Collect");
		Assert.False(On("Canvas/Drop"));
	}
}
