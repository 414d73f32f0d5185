/*
 * Drives rounds until the car is hit and checks what follows: the revive panel and its paths to
 * game over, the over panel's coin and score doubling, and the chest that can come before it.
 * PlayUntilHit is shared with the settings tests. It either keeps a finger down in a running round
 * or starts one, and returns once a revive, over or chest panel is up. Each test then reads the
 * game status, time scale and saved counters after clicking through.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// 死亡, 复活, 宝箱, 结束面板
public class OverTests
{
	/// <summary>
	/// P is a path prefix ending in a slash; TrimEnd drops the slash when the panel itself is
	/// tested.
	/// </summary>
	const string P = "Canvas/StartObject/OverPanel/";

	static MyGame Game => GameRun.Get<MyGame>("ScriptsMgr");

	// 玩到小车被撞: 复活面板, 宝箱或结束面板出现
	internal static void PlayUntilHit()
	{
		// In a round already running, holding the finger near the bottom keeps the car moving;
		// otherwise a new round is started.
		if (Game.GetStatus() == GameStatus.GAMING) Input.HostTouch(new Vector2(540, 1500));
		else GameRun.StartRound();
		// The wait ends on any of the three panels and gives up after 60 seconds.
		GameRun.WaitFor(() => GameRun.Shown(P + "Revive") || GameRun.Shown(P + "Over") || GameRun.Shown("Canvas/StartObject/Chest"), 60f);
		Input.HostRelease();
		// One step at 30 frames a second lets the release take effect before the caller clicks.
		Host.Step(1f / 30f);
	}

	[Fact]
	public void AWatchedReviveBringsTheRoundBack()
	{
		GameRun.Start();
		PlayUntilHit();
		Assert.Equal(GameStatus.GAMEPAUSE, Game.GetStatus());
		Assert.Equal(0, Time.timeScale);
		// The revive panel offers 55 coins, and those coins are in the wallet after reviving; the
		// watched ad adds one to videoAdsAmount.
		Assert.Equal("+55", GameRun.Text(P + "Revive/Coins"));
		GameRun.Click(P + "Revive/Revive");
		Assert.False(GameRun.Shown(P.TrimEnd('/')));
		Assert.Equal(GameStatus.GAMING, Game.GetStatus());
		Assert.Equal(1, Time.timeScale);
		// Reviving clears every ball, and new ones appear within five seconds.
		Assert.Empty(EnemysPool.Instance.GetEnemys());
		Assert.Equal("55", GameRun.Text("Canvas/Coins"));
		Assert.Equal(1, DataCtrl.Instance.videoAdsAmount);
		GameRun.WaitFor(() => EnemysPool.Instance.GetEnemys().Count > 0, 5f);
		// 每局只复活一次: 再被撞就结束
		PlayUntilHit();
		if (GameRun.Shown("Canvas/StartObject/Chest")) GameRun.Click("Canvas/StartObject/Chest/Skip"); // 分数够了, 结束前先出宝箱
		Assert.True(GameRun.Shown(P + "Over"));
		Assert.Equal(GameStatus.GAMEOVER, Game.GetStatus());
		Assert.Equal(0, Host.Errors);
	}

	[Fact]
	public void DeathLeadsToGameOverWithDoubleCoinsAndScoreThenRestart()
	{
		GameRun.Start(prefs: d =>
		{
			d.WriteUserLocalIntData(DataObject.CURRENTSTAGE, d.currentStage = 2);
			d.WriteUserLocalIntData(DataObject.CURRENTMODE, d.currentMode = (int)GameMode.endless);
		});
		PlayUntilHit();
		GameRun.Click(P + "Revive/Revive");
		// In endless mode the revive leaves the life bar half full.
		Assert.Equal(0.5f, GameRun.Get<UnityEngine.UI.Image>("Canvas/EndlessLife/Bar").fillAmount);
		PlayUntilHit();
		string score = GameRun.Text(P + "Over/Score");
		// DoubleCoins turns +155 into +465, three times the coins, and hides itself so it can be
		// used once. DoubleScore doubles both the shown score and the endless best.
		Assert.Equal("+155", GameRun.Text(P + "Over/Coins"));
		GameRun.Click(P + "Over/DoubleCoins");
		Assert.Equal("+465", GameRun.Text(P + "Over/Coins"));
		Assert.False(GameRun.Shown(P + "Over/DoubleCoins"));
		Assert.Equal(465, DataCtrl.Instance.coinsAmount);
		GameRun.Click(P + "Over/DoubleScore");
		Assert.Equal(int.Parse(score) * 2 + "", GameRun.Text(P + "Over/Score"));
		Assert.Equal(int.Parse(score) * 2, DataCtrl.Instance.bestScoreEndless);
		GameRun.Click(P + "Over/Restart");
		GameRun.WaitFor(() => GameRun.Shown("Canvas/StartObject/StartShoot"), 5f);
		Assert.Equal(GameStatus.READY, Game.GetStatus());
		Assert.Equal("465", GameRun.Text("Canvas/Coins"));
		Assert.Equal(465, PlayerPrefs.GetInt(DataObject.COINSAMOUNT, 0));
		Assert.Equal(0, Host.Errors);
	}

	[Theory]
	[InlineData("NoThanks")]
	[InlineData("Unwatched")]
	[InlineData("NoAd")]
	[InlineData("TimeUp")]
	public void WithoutAWatchedReviveTheRoundEndsAtGameOver(string way)
	{
		GameRun.Start();
		Ads.AdService.Available = way != "NoAd";
		Ads.AdService.Skip = way == "Unwatched";
		PlayUntilHit();
		// Only with no ad available does the hit go straight to the over panel.
		Assert.Equal(way == "NoAd", GameRun.Shown(P + "Over"));
		if (way == "NoThanks")
		{
			Assert.False(GameRun.Shown(P + "Revive/NoThanks")); // 倒计时过半才出现
			GameRun.WaitFor(() => GameRun.Shown(P + "Revive/NoThanks"), 3f);
			GameRun.Click(P + "Revive/NoThanks");
		}
		if (way == "Unwatched") GameRun.Click(P + "Revive/Revive");
		// After 4.5 seconds without input the revive panel is still up; one more second ends it.
		if (way == "TimeUp") Host.Wait(4.5f);
		Assert.Equal(way == "TimeUp", GameRun.Shown(P + "Revive"));
		Host.Wait(1f);
		Assert.True(GameRun.Shown(P + "Over"));
		Assert.False(GameRun.Shown(P + "Revive"));
		Assert.Equal(GameStatus.GAMEOVER, Game.GetStatus());
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(0, Host.Errors);
	}

	[Theory]
	[InlineData("Open")]
	[InlineData("Skip")]
	public void AChestAfterALevelUpComesBeforeGameOver(string button)
	{
		GameRun.Start();
		// Each failed try restarts, collects any drops the restart brings, and plays a new round
		// with islevelUp forced on; five tries are allowed.
		for (int round = 0; !GameRun.Shown("Canvas/StartObject/Chest"); round++) // 宝箱有七成机会出现: 没出就重开一局
		{
			Assert.True(round < 5, "no chest");
			if (round > 0)
			{
				GameRun.Click(P + "Over/Restart");
				GameRun.WaitFor(() => GameRun.Shown("Canvas/StartObject/StartShoot"), 5f);
				for (Host.Wait(1.1f); GameRun.Shown("Canvas/Drop"); Host.Wait(1.1f)) GameRun.Click("Canvas/Drop/Collect"); // 看过的广告解锁的车
			}
			GameRun.StartRound();
			UtilsCtrl.Instance.islevelUp = true;
			PlayUntilHit();
			// The revive is spent on the first hit so that the second hit ends the round.
			GameRun.Click(P + "Revive/Revive");
			PlayUntilHit();
		}
		Assert.False(GameRun.Shown(P + "Over"));
		GameRun.Click("Canvas/StartObject/Chest/" + button);
		// Open shows a drop window first, and the over panel only comes after that window is
		// collected.
		if (button == "Open")
		{
			GameRun.WaitFor(() => GameRun.Shown("Canvas/Drop"), 3f);
			Assert.False(GameRun.Shown(P + "Over"));
			GameRun.Click("Canvas/Drop/Collect");
		}
		Assert.True(GameRun.Shown(P + "Over"));
		Assert.False(GameRun.Shown("Canvas/StartObject/Chest"));
		Assert.Equal(button == "Open", UtilsCtrl.Instance.isChestOpend);
		Assert.Equal(0, Host.Errors);
	}
}
