/*
 * Starts the game with a saved login time some hours back, then checks the offline reward panel,
 * its collect and ad-tripled options, and the online coin counter that runs once the panel is
 * gone. StartAway rewrites both the in-memory and the stored login time before the scene loads, so
 * the game sees the gap on startup.
 */
using UnityEngine;
using Xunit;

public class OfflineTests
{
	// 上次登录在 hours 小时前
	static void StartAway(int hours) => GameRun.Start(prefs: d =>
	{
		d.loginTime = GameRun.Today.AddHours(-hours).ToString("yyyy-MM-dd HH:mm:ss");
		d.WriteUserLocalStringData(DataObject.LOGINTIME, d.loginTime);
	});

	[Fact]
	public void OfflineCoinsAreCollectedThenOnlineCoinsGrow()
	{
		StartAway(1);
		// At one hour away the panel offers 360 coins and shows the time as hours:minutes.
		Assert.Equal("X 360", GameRun.Text("Canvas/Offline/Coins"));
		Assert.Equal("1:0", GameRun.Text("Canvas/Offline/Time"));
		GameRun.Click("Canvas/Offline/Collect");
		Assert.Equal("360", GameRun.Text("Canvas/Coins"));
		Assert.False(GameRun.Shown("Canvas/Offline"));
		Assert.True(GameRun.Shown("Canvas/Daily/Sign"));
		GameRun.WaitFor(() => GameRun.Text("Canvas/StartObject/Online/Time").StartsWith("00"), 5f);
		Host.Wait(10f);
		Assert.Equal("+10", GameRun.Text("Canvas/StartObject/Online/Coins"));
		// The counter is read ten seconds after its timer starts. Collecting adds its 10 to the
		// 360 already held, giving 370, and resets the counter to +0.
		Assert.Equal("00:00:11", GameRun.Text("Canvas/StartObject/Online/Time"));
		GameRun.Click("Canvas/StartObject/Online/Get");
		Assert.Equal("X 10", GameRun.Text("Canvas/Drop/Count"));
		Assert.Equal("370", GameRun.Text("Canvas/Coins"));
		Assert.Equal("+0", GameRun.Text("Canvas/StartObject/Online/Coins"));
		Assert.Equal(0, Host.Errors);
	}

	[Fact]
	public void OfflineTimeIsCappedAndTripledOnlyByAWatchedAd()
	{
		StartAway(3);
		// Three hours away still offers 720, twice the one-hour 360, so only two hours are
		// counted.
		Assert.Equal("X 720", GameRun.Text("Canvas/Offline/Coins"));
		Ads.AdService.Skip = true;
		// A skipped ad leaves the panel open and pays nothing. The watched one pays 720 × 3 = 2160
		// and stores the current time as the new login time.
		GameRun.Click("Canvas/Offline/Double");
		Host.Wait(0.5f);
		Assert.True(GameRun.Shown("Canvas/Offline"));
		Assert.Equal("0", GameRun.Text("Canvas/Coins"));
		Ads.AdService.Skip = false;
		GameRun.Click("Canvas/Offline/Double");
		Host.Wait(0.1f);
		Assert.Equal("2160", GameRun.Text("Canvas/Coins"));
		Assert.False(GameRun.Shown("Canvas/Offline"));
		Assert.Equal(GameRun.Today.ToString("yyyy-MM-dd HH:mm:ss"), PlayerPrefs.GetString(DataObject.LOGINTIME));
	}
}
