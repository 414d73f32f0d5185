/*
 * Drives boss stages end to end with a scripted player at 30 steps a second. Danger predicts when
 * a ball will land on the car at a given x. Steer uses it to dodge, or to sit under the boss when
 * that is safe. Play repeats Steer and a step until a condition holds. One test plays a boss stage
 * through to the next stage. The other starts each boss skill in turn, checks its effect, calls
 * ReleaseAllSkills and checks that the effect is gone. Each test starts through StartBossStage,
 * which puts the stage into the save before scene 1 runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class BossTests
{
	/// <summary>
	/// First active object tagged Boss, or null when none is active, in which case Steer aims at x
	/// 0.
	/// </summary>
	static GameObject Boss => GameRun.Active(g => g.tag == "Boss").FirstOrDefault();
	static GameStatus Status => GameRun.Get<MyGame>("ScriptsMgr").GetStatus();

	// 多久后有球落到 x 处的车上 (最多看1秒)
	static float Danger(float x)
	{
		// t starts at the one-second horizon and only shrinks. Each ball's simulation stops once
		// it reaches the current t, so the result is the earliest hit over all balls, or 1 when
		// none hits.
		float t = 1f;
		foreach (var b in GameRun.Active(g => g.GetComponent<Enemy>()))
		{
			var rb = b.GetComponent<Rigidbody>();
			Vector3 p = b.transform.position, v = rb.velocity;
			float r = b.GetComponent<SphereCollider>().radius;
			// Moves the ball in 1/30 s ticks, matching Play's step, and checks for a hit before
			// each move, so a ball already over the car gives 0. A hit means the ball's bottom is
			// below -1.15 and its centre is within radius + 0.2 of x. Gravity applies only to
			// balls that use it. Below -1.4 + r the vertical speed turns upward, and past ±(0.97 -
			// r) the horizontal speed turns inward.
			for (float s = 0; s < t; s += 1 / 30f)
			{
				if (p.y - r < -1.15f && Mathf.Abs(p.x - x) < r + 0.2f) { t = s; break; }
				if (rb.useGravity) v += Physics.gravity / 30f;
				p += v / 30f;
				if (p.y < -1.4f + r) v.y = Mathf.Abs(v.y);
				if (Mathf.Abs(p.x) > 0.97f - r) v.x = (p.x > 0 ? -1 : 1) * Mathf.Abs(v.x);
			}
		}
		return t;
	}

	// 玩家: 手指带车躲开落下的球, 安全时回到Boss下方射击
	static void Steer()
	{
		// score starts at -9. Every candidate scores at least about -1.4, so the first one always
		// replaces it.
		float car = GameObject.Find("Character").transform.position.x, aim = Boss ? Boss.transform.position.x : 0, best = car, score = -9;
		// 35 candidates from -0.85 to 0.85 in steps of 0.05 (-0.85 + 34 × 0.05 = 0.85).
		var xs = Enumerable.Range(0, 35).Select(i => -0.85f + i * 0.05f).ToArray();
		var d = xs.Select(Danger).ToArray();
		for (int i = 0; i < xs.Length; i++)
		{
			// path is the tightest margin on the way from the car to xs[i]. A product of at most
			// 0.001 means xs[j] lies between them, inclusive, and the margin there is the landing
			// time minus the travel time at 1.2 units a second. xs[i] itself always qualifies, so
			// the 9 is always replaced.
			float path = 9;
			for (int j = 0; j < xs.Length; j++)
				if ((xs[j] - car) * (xs[j] - xs[i]) <= 0.001f) path = Mathf.Min(path, d[j] - Mathf.Abs(xs[j] - car) / 1.2f);
			// A target with a clear way (margin over 0.2 s) and no ball landing within the second
			// scores 10 minus its distance to the boss. That is at least 8, so it always beats an
			// unsafe target, whose score is at most 1. Unsafe targets rank by the smaller of path
			// and landing time.
			float sc = path > 0.2f && d[i] > 0.99f ? 10 - Mathf.Abs(xs[i] - aim) : Mathf.Min(path, d[i]);
			if (sc > score) { score = sc; best = xs[i]; }
		}
		// Only the screen x of the chosen point is used; the finger stays at screen y 1500.
		Input.HostTouch(new Vector2(Camera.main.WorldToScreenPoint(new Vector3(best, -1.3f, 0)).x, 1500));
	}

	/// <summary>
	/// Steers, then steps 1/30 s, so done is judged on the state after each step; a pause or the
	/// time limit fails the test.
	/// </summary>
	static void Play(Func<bool> done, float seconds)
	{
		for (float t = 0; !done(); t += 1 / 30f)
		{
			Assert.True(t < seconds, "timed out");
			Assert.NotEqual(GameStatus.GAMEPAUSE, Status);
			Steer();
			Host.Step(1 / 30f);
		}
	}

	static void StartBossStage(int stage)
	{
		// The stage is set on the instance and in the save before scene 1 starts; closing the
		// daily panel and one touch then begin the round.
		GameRun.Start(null, d => { d.currentStage = stage; d.WriteUserLocalIntData(DataObject.CURRENTSTAGE, stage); });
		GameRun.Click("Canvas/Daily/Close");
		Input.HostTouch(new Vector2(540, 1500));
	}

	const string Buffs = "Canvas/StartObject/BuffObject/Boss/";

	[Fact]
	public void BossStageIsPlayedToTheNextStage()
	{
		StartBossStage(2);
		GameRun.WaitFor(() => GameRun.Shown("Canvas/Warning"), 5f);
		Assert.Equal("Warning", GameRun.Text("Canvas/Warning/Text"));
		GameRun.WaitFor(() => Status == GameStatus.BOSSING, 10f);
		var boss = Boss;
		Assert.Equal("Boss0", boss.name);
		// Boss life is read before play, so that after the shield appears the test can show that
		// damage was done.
		float life = float.Parse(GameRun.Text("Canvas/Stage/Progress"));
		Play(() => GameRun.Shown(Buffs + "Protect"), 10f);
		Assert.Equal("Boss shield", GameRun.Text(Buffs + "Protect/Text"));
		Assert.True(float.Parse(GameRun.Text("Canvas/Stage/Progress")) < life);
		Play(() => !GameRun.Shown(Buffs + "Protect"), 5f);
		// Plays through the shield and the rest of the fight until the stage counter moves to 3.
		Play(() => DataCtrl.Instance.currentStage == 3, 30f);
		Assert.False(boss.activeSelf);
		Assert.Equal("Missile", GameRun.Text("Canvas/WeaponCleared/Name"));
		GameRun.Click("Canvas/WeaponCleared/cancel");
		Assert.Equal("4", GameRun.Text("Canvas/Stage/Now"));
		Assert.Equal(GameStatus.GAMING, Status);
		Assert.Equal(0, Host.Errors);
	}

	[Fact]
	public void EachBossSkillStartsAndReleaseAllSkillsEndsIt()
	{
		string[] buff = { "Protect", "Move", "Gravity", "Separate", "Big", "Limit", "Slow" };
		int[] stage = { 2, 5, 8, 11, 14, 17, 19 };
		for (int id = 0; id < 7; id++)
		{
			StartBossStage(stage[id]);
			// For skill 0 the shown panel is not enough: the wait also needs an enemy that really
			// has a shield.
			Play(() => GameRun.Shown(Buffs + buff[id]) && (id != 0 || EnemysPool.Instance.GetEnemys().Any(e => e.GetComponent<EnemyObject>().IsShield())), 15f);
			// These two waits matter only for Big (scale past 1.4) and Move (boss off centre); for
			// any other id the || ends them at once.
			Play(() => Boss.transform.localScale.x > 1.4f || id != 4, 1f);
			Play(() => Mathf.Abs(Boss.transform.position.x) > 0.1f || id != 1, 1f);
			var boss = Boss;
			var em = GameRun.Get<Emitter>("Character");
			// fireSpeed and speed are private fields of Emitter, so they are read by reflection.
			int Fire() => (int)typeof(Emitter).GetField("fireSpeed", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(em);
			float Speed() => (float)typeof(Emitter).GetField("speed", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(em);
			bool Shielded() => EnemysPool.Instance.GetEnemys().Any(e => e.GetComponent<EnemyObject>().IsShield());
			int Satellites() => GameRun.Active(g => g.GetComponent<Satellite>()).Count();
			float fire = DataCtrl.Instance.GetCurrFireSpeed(), speed = float.Parse(DataCtrl.Instance.commonData.emitterMoveSpeed);
			Vector3 g0 = DataCtrl.Instance.baseGravity;
			// Expected effect of each skill, indexed like buff: a shield, Move and Big already
			// proven by the waits, gravity at 1.5 times base, two satellites, and a lower fire
			// rate and move speed. All entries are computed, but only on[id] is asserted.
			bool[] on = { Shielded(), true, Physics.gravity == g0 * 1.5f, Satellites() == 2, true, Fire() < fire, Speed() < speed };
			Assert.True(on[id], buff[id]);
			GameRun.Get<BossCtrl>("BossObject").ReleaseAllSkills();
			int n = 0;
			// n counts the calls, and done is true on the 16th, so 15 steps of 1/30 s (half a
			// second) run after the release.
			Play(() => n++ == 15, 1f);
			Assert.False(GameRun.Shown(Buffs + buff[id]), buff[id]);
			// After the release each effect must be undone: no shield, boss back at x 0, base
			// gravity, no satellites, scale 1, and the original fire rate and speed.
			bool[] off = { !Shielded(), boss.transform.position.x == 0, Physics.gravity == g0, Satellites() == 0,
				boss.transform.localScale.x == 1, Fire() == fire, Speed() == speed };
			Assert.True(off[id], buff[id]);
			Assert.Equal(0, Host.Errors);
		}
	}
}
