/*
 * Checks sign-in and leaderboards from the rank button, score reporting after a round, the
 * feedback panel and the local ads panel, mostly by reading what clicks print to the console.
 * Printed swaps Console.Out for a StringWriter and restores it in finally, even if the action
 * throws.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

public class SocialTests
{
	// 控制台上打印出的内容 (排行榜, 打开的网址)
	static string Printed(Action act)
	{
		var old = Console.Out;
		var w = new StringWriter();
		Console.SetOut(w);
		try { act(); } finally { Console.SetOut(old); }
		return w.ToString();
	}

	[Fact]
	public void RankButtonSignsInShowsTheLeaderboardAndARoundReportsItsScore()
	{
		GameRun.Start();
		// Clearing the manager's static instance makes the first rank click sign in; the second
		// click then shows the max level board.
		typeof(ELVOFENGameManager).GetField("sInstance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		Assert.Contains("Login successful", Printed(() => GameRun.Click("Canvas/StartObject/RankBtn")));
		Assert.Contains("YOUR_MAX_LEVEL_LEADERBOARD_ID: Player 1", Printed(() => GameRun.Click("Canvas/StartObject/RankBtn")));
		GameRun.StartRound();
		// 手指左右移动, 直到本局结束
		for (int i = 0; !GameRun.Shown("Canvas/StartObject/OverPanel/Over") && i < 60; i++)
		{
			// i * 97 % 500 binds before the addition, so x stays in 300..799; at i = 3 it is 300 +
			// 291 = 591. There are up to 60 half-second moves, 30 seconds in all.
			Input.HostTouch(new Vector2(300 + i * 97 % 500, 1500));
			Host.Wait(0.5f);
		}
		Input.HostRelease();
		Host.Wait(1f);
		string score = GameRun.Text("Canvas/StartObject/OverPanel/Over/Score");
		Assert.NotEqual("0", score);
		GameRun.Click("Canvas/StartObject/OverPanel/Over/Restart");
		GameRun.WaitFor(() => GameRun.Shown("Canvas/StartObject/RankBtn"), 5f);
		// After restarting, the rank click reports the round's score on the level mode board.
		Assert.Contains("YOUR_LEVEL_MODE_LEADERBOARD_ID: Player " + score, Printed(() => GameRun.Click("Canvas/StartObject/RankBtn")));
		Assert.Equal(0, Host.Errors);
	}

	[Fact]
	public void FeedbackOpensTheAddressAndLocalAdsOpenAndClose()
	{
		GameRun.Start();
		GameRun.Click("Canvas/StartObject/FeedbackBtn");
		Assert.Equal("Tell us what you think", GameRun.Text("Canvas/Feedback/Msg"));
		Assert.Contains("OpenURL: https://m.facebook.com/samplestudio", Printed(() => GameRun.Click("Canvas/Feedback/Go")));
		Assert.False(GameRun.Shown("Canvas/Feedback"));
		GameRun.Click("Canvas/StartObject/FeedbackBtn");
		GameRun.Click("Canvas/Feedback/Close");
		Assert.False(GameRun.Shown("Canvas/Feedback"));
		// The first local ad opens its app store link from localAdsLists. The panel stays up until
		// Close, which also clears localAdsVisable.
		Assert.Contains("OpenURL: " + DataCtrl.Instance.localAdsLists[0].appstore, Printed(() => GameRun.Click("Canvas/StartObject/LocalAds/Ad0")));
		Assert.True(GameRun.Shown("Canvas/StartObject/LocalAds"));
		GameRun.Click("Canvas/StartObject/LocalAds/Close");
		Assert.False(GameRun.Shown("Canvas/StartObject/LocalAds"));
		Assert.False(DataCtrl.Instance.localAdsVisable);
		Assert.Equal(0, Host.Errors);
	}
}
