/*
 * Covers endless mode. It opens only after stage 2 is passed, and a round there shows a life bar,
 * counts alive time and saves a best score apart from the level best. Play is one frame of a
 * simple scripted player, also used by MatchTests: it dodges a low ball near the car, else goes to
 * a prop, else goes under the highest ball.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EndlessTests
{
	/// <summary>
	/// Puts stage 2 on the instance and in the save, so endless mode is already open at start.
	/// </summary>
	static readonly System.Action<DataCtrl> Level3 = d => { d.currentStage = 2; d.WriteUserLocalIntData(DataObject.CURRENTSTAGE, 2); };
	static UICtrl Ui => GameRun.Get<UICtrl>("Canvas");
	static GameStatus Status => GameRun.Get<MyGame>("ScriptsMgr").GetStatus();

	static Transform[] Tagged(string tag) => GameRun.Active(g => g.tag == tag).Select(g => g.transform).ToArray();

	// 玩家: 躲开落下的球, 去捡道具, 否则开到最高的球下面射击
	internal static void Play()
	{
		float cx = GameObject.Find("Character").transform.position.x, x = cx;
		var balls = Tagged("Enemy");
		var props = Tagged("Prop");
		// The lowest ball below y 0 within 0.45 of the car; the target moves 0.5 to the side of it
		// away from the car.
		var near = balls.Where(b => b.position.y < 0 && Mathf.Abs(b.position.x - cx) < 0.45f).OrderBy(b => b.position.y).FirstOrDefault();
		if (near != null) x = near.position.x + (near.position.x > cx ? -0.5f : 0.5f);
		else if (props.Length > 0) x = props[0].position.x;
		else if (balls.Length > 0) x = balls.OrderByDescending(b => b.position.y).First().position.x;
		// Clamped to the -0.8..0.8 range the car can reach, then one 1/30 s step.
		Input.HostTouch(Camera.main.WorldToScreenPoint(new Vector3(Mathf.Clamp(x, -0.8f, 0.8f), 0, 0)));
		Host.Step(1f / 30f);
	}

	[Fact]
	public void EndlessModeOpensAtItsLevel()
	{
		GameRun.Start();
		GameRun.Click("Canvas/StartObject/Mode/Endless");
		Assert.Equal("Opens at level 3", GameRun.Text("Canvas/Msg/Text"));
		// The message must be shown at full scale, not partway through an animation.
		Assert.Equal(Vector3.one, GameObject.Find("Canvas/Msg").transform.localScale);
		Assert.Equal((int)GameMode.level, DataCtrl.Instance.currentMode);
		DataCtrl.Instance.currentStage = 2; // 通过了第2关
		GameRun.Click("Canvas/StartObject/Mode/Endless");
		Assert.Equal((int)GameMode.endless, DataCtrl.Instance.currentMode);
		Assert.Equal((int)GameMode.endless, PlayerPrefs.GetInt(DataObject.CURRENTMODE, 0));
		Assert.Equal(1, DataCtrl.Instance.endlessOpend);
		Assert.False(GameRun.Get<UnityEngine.UI.Button>("Canvas/StartObject/SkinBtn").interactable);
		Assert.Equal(0, Host.Errors);
	}

	[Fact]
	public void EndlessRoundCountsLivesAliveTimeAndBestScore()
	{
		GameRun.Start(null, Level3);
		GameRun.Click("Canvas/StartObject/Mode/Endless");
		GameRun.StartRound();
		Assert.True(GameRun.Shown("Canvas/EndlessLife"));
		// The life bar starts half full.
		Assert.Equal(0.5f, Ui.endlessLifeBar.fillAmount);
		float lowest = 1;
		// Plays until the round leaves GAMING, keeping the lowest fill to prove that life was
		// lost.
		GameRun.WaitFor(() => { Play(); lowest = Mathf.Min(lowest, Ui.endlessLifeBar.fillAmount); return Status != GameStatus.GAMING; }, 120);
		Assert.True(lowest < 0.5f);
		// The alive time text shows less than a minute.
		Assert.StartsWith("00:00:", GameRun.Text("Canvas/Living"));
		Assert.True(DataCtrl.Instance.endlessAliveTimeCount > 2);
		GameRun.WaitFor(() => GameObject.Find("Canvas/StartObject/OverPanel/Revive/NoThanks").activeInHierarchy, 5);
		GameRun.Click("Canvas/StartObject/OverPanel/Revive/NoThanks");
		int score = Ui.GetScoreCount();
		Assert.True(score > 0);
		Assert.Equal("Best: " + score, GameRun.Text("Canvas/Best"));
		Assert.Equal(score, PlayerPrefs.GetInt(DataObject.BESTSCOREENDLESS, 0));
		// The level-mode best stays 0.
		Assert.Equal(0, PlayerPrefs.GetInt(DataObject.BESTSCORE, 0));
		Assert.Equal(GameStatus.GAMEOVER, Status);
		Assert.Equal(0, Host.Errors);
	}
}
