/*
 * Checks the start screen that the loading scene reaches, and that a touch while the daily sign-in
 * panel is open does not start a round.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void LoadingSceneLeadsToTheStartScreenInEnglish()
	{
		GameRun.Start();
		Assert.Equal("Touch to start", GameRun.Text("Canvas/StartObject/StartShoot"));
		Assert.Equal("Best: 0", GameRun.Text("Canvas/Best"));
		Assert.Equal("0", GameRun.Text("Canvas/Coins"));
		Assert.Equal("2026-03-02", DataCtrl.Instance.dateNow);
		Assert.NotNull(SdkCtrl.Instance);
	}

	[Fact]
	public void ATouchOnAnOpenPanelLeavesTheRoundUnstartedUntilItIsClosed()
	{
		GameRun.Start(); // 第一次进入: 每日签到面板开着
		Input.HostTouch(new Vector2(540, 1500));
		Host.Wait(1f);
		// Holding a touch for a second behind the open panel leaves the game in READY.
		Assert.Equal(GameStatus.READY, GameRun.Get<MyGame>("ScriptsMgr").GetStatus());
		Assert.True(GameRun.Shown("Canvas/Daily") && GameRun.Shown("Canvas/StartObject/StartShoot"));
		Input.HostRelease();
		GameRun.StartRound();
		Assert.Equal(0, Host.Errors);
	}
}
