/*
 * Reruns the game on the same save with a different clock or an unreachable time server. It checks
 * the login dates and counters that the SDK controller records, and how rewarded ads are counted.
 * Rerun clears the static DataCtrl instance so that the loading scene builds a fresh one from the
 * stored prefs.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SdkCtrlTests
{
	// 同一存档再运行一次游戏 (另一个日期或没有网络)
	static void Rerun(DateTime now, string url = null)
	{
		Host.Reset();
		typeof(DataCtrl).GetField("dataInstance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		TimeServer.Clock = () => now;
		SdkCtrl.timeURL = url ?? SdkCtrl.timeURL;
		SceneManager.LoadScene((int)SceneType.loading);
		GameRun.WaitFor(() => GameRun.Shown("Canvas/StartObject"), 10f);
		Host.Wait(0.5f);
	}

	[Fact]
	public void FirstRunRecordsItsDatesAndLaterDaysCountLogins()
	{
		GameRun.Start();
		DataCtrl d = DataCtrl.Instance;
		Assert.Equal(("2026-03-02", "2026-03-02", "2026-03-02 10:00:00"), (d.registerDate, d.lastSignInTime, d.loginTime));
		Assert.True(UtilsCtrl.Instance.CanSignIn());
		// Each tuple holds the day, the expected login days and the expected streak. A second run
		// on the same day changes nothing, and the next day adds one to both. A gap of days resets
		// the streak to 1, while login days still grow to 4.
		foreach (var (day, login, continuous) in new[] { (3, 2, 2), (3, 2, 2), (4, 3, 3), (7, 4, 1) })
		{
			Rerun(new DateTime(2026, 3, day, 12, 0, 0));
			d = DataCtrl.Instance;
			Assert.Equal((login, continuous, "2026-03-0" + day), (d.loginDays, d.continuousLoginDays, d.lastLoginTime));
			Assert.Equal("2026-03-02", d.registerDate);
		}
		Assert.Equal(4, PlayerPrefs.GetInt(DataObject.LOGINDAYS, 0));
		Assert.Equal(0, Host.Errors);
	}

	[Fact]
	public void WithoutNetworkTimeTheGameStartsAndRecordsNothing()
	{
		GameRun.Start();
		// A new prefs path gives the rerun an empty save, so no stored dates can hide the missing
		// time.
		PlayerPrefs.Path = System.IO.Path.GetTempPath() + Guid.NewGuid() + ".prefs";
		Rerun(GameRun.Today, "http://127.0.0.1:1/");
		Assert.False(DataCtrl.Instance.isGotTime);
		// Without network time, registerDate keeps its "-" placeholder and signing in is off.
		Assert.Equal("-", DataCtrl.Instance.registerDate);
		Assert.False(UtilsCtrl.Instance.CanSignIn());
	}

	[Fact]
	public void RewardedAdsCountOnlyWhenWatched()
	{
		GameRun.Start();
		SdkCtrl s = SdkCtrl.Instance;
		DataCtrl d = DataCtrl.Instance;
		s.ShowAds(SdkCtrl.ad_reward);
		// A watched reward ad counts once, and a skipped one closes with nothing given. With no ad
		// available the close flag is still set, and an interstitial leaves videoAdsAmount at 1.
		Assert.Equal((true, 1, 1), (SdkCtrl.isRewardAdClosed, SdkCtrl.isRewardAdGiven, d.videoAdsAmount));
		Ads.AdService.Skip = true;
		s.ShowAds(SdkCtrl.ad_reward);
		Assert.Equal((true, 0, 1), (SdkCtrl.isRewardAdClosed, SdkCtrl.isRewardAdGiven, d.videoAdsAmount));
		Ads.AdService.Skip = false;
		Ads.AdService.Available = false;
		s.ShowAds(SdkCtrl.ad_overCoinsDouble);
		Assert.Equal((true, 0, 0), (SdkCtrl.isRewardAdClosed, SdkCtrl.isRewardAdGiven, d.doubleAdsAmount));
		Ads.AdService.Available = true;
		s.ShowAds(SdkCtrl.ad_overCoinsDouble);
		s.ShowAds(SdkCtrl.ad_int);
		Assert.Equal((true, 1, 1, 1), (SdkCtrl.isRewardAdClosed, SdkCtrl.isRewardAdGiven, d.doubleAdsAmount, d.videoAdsAmount));
		Assert.Equal(1, PlayerPrefs.GetInt(DataObject.VIDEOADSAMOUNT, 0));
	}
}
