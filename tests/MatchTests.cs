/*
 * Plays a ranked match against robots. The match panel fills with the player and robot names, the
 * round starts after the countdown, EndlessTests.Play steers, and revive offers are declined until
 * the timer text turns into the star award. Stars for ranks 1 to 6 are 12, 10, 8, 7, 3 and 1,
 * added to a fresh save's 0.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MatchTests
{
	[Fact]
	public void MatchAgainstRobotsEndsWithStarsByRank()
	{
		GameRun.Start();
		GameRun.Click("Canvas/Daily/Close");
		GameRun.Click("Canvas/StartObject/MatchBtn");
		Assert.Equal("You", GameRun.Text("Canvas/Match/Player0/Name"));
		Assert.StartsWith("Matching [", GameRun.Text("Canvas/Match/Matched"));
		GameRun.WaitFor(() => GameObject.Find("Canvas/Match/Ready").activeInHierarchy, 15);
		Assert.Equal("Ready to fight", GameRun.Text("Canvas/Match/Matched"));
		Input.HostTouch(new Vector2(540, 1500)); // 倒计时时按下: 比赛面板挡着, 不开始关卡局
		// The last slot must hold a name from the loaded robot table.
		string robot = GameRun.Text("Canvas/Match/Player5/Name");
		Assert.Contains(DataCtrl.Instance.robotNames, r => r.name == robot);
		GameRun.WaitFor(() => GameObject.Find("Canvas/MatchUI").activeInHierarchy, 5);
		Assert.Equal("Alive 6/6", GameRun.Text("Canvas/MatchUI/Live"));
		Assert.Equal((int)RankMode.rank, DataCtrl.Instance.ioMode);
		GameRun.WaitFor(() => GameRun.Get<MyGame>("ScriptsMgr").GetStatus() == GameStatus.GAMING, 5);
		// First plays until the match timer reads 00:50.
		GameRun.WaitFor(() => { EndlessTests.Play(); return GameRun.Text("Canvas/MatchUI/Time") == "00:50"; }, 15);
		var nothanks = GameObject.Find("Canvas/StartObject/OverPanel/Revive/NoThanks");
		// The round ends when the timer text is 2 or 3 characters long, as an award like +8 or +12
		// is. NoThanks is pressed with Host.Click, so there is no extra step and no assertion.
		GameRun.WaitFor(() => { if (nothanks.activeInHierarchy) Host.Click("Canvas/StartObject/OverPanel/Revive/NoThanks"); else EndlessTests.Play(); return GameRun.Text("Canvas/MatchUI/Time").Length == 2 || GameRun.Text("Canvas/MatchUI/Time").Length == 3; }, 120);
		int[] stars = { 12, 10, 8, 7, 3, 1 };
		int rank = DataCtrl.Instance.playerRank, got = stars[rank - 1];
		Assert.Equal("+" + got, GameRun.Text("Canvas/MatchUI/Time"));
		// The player shows in one of the four rank rows as the rank followed by -You.
		Assert.Contains(Enumerable.Range(0, 4).Select(i => GameRun.Text("Canvas/MatchUI/Rank" + i + "/Name")), n => n == rank + "-You");
		// After 3 s the award has been added to the total and saved.
		Host.Wait(3);
		Assert.Equal(got, DataCtrl.Instance.starsAmount);
		Assert.Equal(got, PlayerPrefs.GetInt(DataObject.STARSAMOUNT, 0));
		Assert.Equal(GameStatus.GAMEOVER, GameRun.Get<MyGame>("ScriptsMgr").GetStatus());
		Assert.Equal(0, Host.Errors);
	}
}
