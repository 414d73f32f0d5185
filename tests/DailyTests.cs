/*
 * Checks the daily sign-in panel. A first sign-in gives coins, hides the panel and is refused
 * later the same day. Later reward days give a skin or a car instead of coins, and the panel will
 * not open without the network date.
 */
using UnityEngine;
using Xunit;

public class DailyTests
{
	[Fact]
	public void SignInGivesTheDaysCoinsAndIsRefusedTheSameDay()
	{
		GameRun.Start();
		// A fresh save has signed in on no days.
		Assert.Equal("0", GameRun.Text("Canvas/Daily/Days"));
		GameRun.Click("Canvas/Daily/Sign");
		Assert.False(GameRun.Shown("Canvas/Daily"));
		Assert.Equal("X 100", GameRun.Text("Canvas/Drop/Count"));
		Assert.Equal("100", GameRun.Text("Canvas/Coins"));
		Host.Wait(1.1f);
		GameRun.Click("Canvas/Drop/Collect");
		Assert.False(GameRun.Shown("Canvas/Drop"));
		GameRun.Click("Canvas/StartObject/DailyBtn");
		Assert.Equal("1", GameRun.Text("Canvas/Daily/Days"));
		Assert.False(GameRun.Shown("Canvas/Daily/Sign"));
		Assert.Equal(0, Host.Errors);
	}

	[Fact]
	public void SignInDaysGiveASkinThenACarAndNeedTheNetworkDate()
	{
		// Day 1 must unlock scene 1 and day 3 car 1, each dropping a single item and no coins. The
		// last sign-in is set on the instance and in the save to a day before GameRun.Today, so
		// signing in is allowed.
		foreach (int day in new[] { 1, 3 })
		{
			GameRun.Start(prefs: d =>
			{
				d.dailyReward = day;
				d.WriteUserLocalIntData(DataObject.DAILYREWARD, day);
				d.lastSignInTime = "2026-03-01";
				d.WriteUserLocalStringData(DataObject.LASTSIGNINTIME, "2026-03-01");
			});
			GameRun.Click("Canvas/Daily/Sign");
			Assert.Equal(1, day == 1 ? DataCtrl.Instance.GetSceneState(1) : DataCtrl.Instance.GetCarState(1));
			Assert.Equal("X 1", GameRun.Text("Canvas/Drop/Count"));
			Assert.Equal("0", GameRun.Text("Canvas/Coins"));
		}
		// With isGotTime cleared, DailyBtn shows the localized message instead of opening the
		// panel.
		DataCtrl.Instance.isGotTime = false;
		Host.Wait(1.1f);
		GameRun.Click("Canvas/Drop/Collect");
		GameRun.Click("Canvas/StartObject/DailyBtn");
		Assert.False(GameRun.Shown("Canvas/Daily"));
		Assert.Equal(DataCtrl.Instance.localizationData.you, GameRun.Text("Canvas/Msg/Text"));
	}
}
