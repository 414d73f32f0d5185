/*
 * Plays level stages end to end with a scripted player at 60 steps a second. It checks the stage
 * clear flow: progress text, coins, the stage numbers, and the weapon-won panel, whose assembly
 * button equips the weapon and whose cancel button does not. It also checks the distance text on
 * the start screen and the FPS counter.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
	static Transform Car => GameObject.Find("Character").transform;

	static Transform[] Balls() => GameRun.Active(g => g.GetComponent<Enemy>() != null).Select(g => g.transform).ToArray();

	// the player, at the 60 frames a second the game asks for: aims at the highest ball,
	// and keeps the car where no ball comes down in the next moments; plays until done
	static void Play(Func<bool> done, Action each = null)
	{
		for (int f = 0; !done(); f++)
		{
			// One minute of game time at 60 steps a second.
			Assert.True(f < 60 * 60, "timed out");
			float car = Car.position.x, best = car, bd = 99;
			// Every ball is read once per frame, before any candidate is tested.
			var bs = Balls().Select(b => (p: b.position, v: b.GetComponent<Rigidbody>().velocity, g: b.GetComponent<Rigidbody>().useGravity, r: b.GetComponent<SphereCollider>().radius)).ToArray();
			// Simulates each ball 0.7 s ahead. The car is assumed to reach toward c at up to 4.8
			// units a second, so at time t it sits at car + (c - car) clamped to ±4.8t. A ball
			// with its bottom below -1.15 within 0.16 + r of that spot makes c unsafe. Balls
			// bounce off the floor only while falling.
			bool Safe(float c) => bs.All(b =>
			{
				Vector3 p = b.p, v = b.v;
				for (float t = 0; t < 0.7f; t += 1 / 60f)
				{
					if (b.g) v += Physics.gravity / 60f;
					p += v / 60f;
					if (p.y < -1.4f + b.r && v.y < 0) v.y = -v.y;
					if (p.y - b.r < -1.15f && Mathf.Abs(p.x - car - Mathf.Clamp(c - car, -4.8f * t, 4.8f * t)) < 0.16f + b.r) return false;
				}
				return true;
			});
			var top = bs.OrderByDescending(b => b.p.y).FirstOrDefault();
			// Leads the highest ball by its sideways speed × (height + 1.2) / 6; at y 0.6 and 0.5
			// a second, that is 0.5 × 1.8 / 6 = 0.15.
			float x = bs.Length > 0 ? top.p.x + top.v.x * (top.p.y + 1.2f) / 6f : car;
			// Keeps the safe candidate nearest the aim; when none is safe, best stays at the car.
			for (float c = -0.9f; c <= 0.9f; c += 0.05f)
				if (Mathf.Abs(c - x) < bd && Safe(c)) { bd = Mathf.Abs(c - x); best = c; }
			// Only the screen x of the chosen point is used; the finger stays at screen y 800.
			Input.HostTouch(new Vector2(Camera.main.WorldToScreenPoint(new Vector3(best, -1.3f, 0)).x, 800));
			Host.Step(1 / 60f);
			each?.Invoke();
		}
	}

	[Fact]
	public void ATouchPlaysTheFirstStageUpToTheSecond()
	{
		GameRun.Start(prefs: d => d.WriteUserLocalIntData(DataObject.WEAPONSTATE + 0, (int)WeaponStatusType.tryout)); // its weapon already won
		Assert.Equal("Touch to start", GameRun.Text("Canvas/StartObject/StartShoot"));
		GameRun.Click("Canvas/Daily/Close");
		bool fired = false, split = false, levelUp = false;
		float carMoved = 0;
		var progress = new System.Collections.Generic.List<string>();
		Play(() => DataCtrl.Instance.currentStage == 1, () =>
		{
			carMoved = Mathf.Max(carMoved, Mathf.Abs(Car.position.x));
			fired |= GameRun.Active(g => g.GetComponent<Bullet>() != null).Any();
			// A ball with moveDis 0 counts as split.
			split |= Balls().Any(b => b.GetComponent<Enemy>().GetEnemyData().moveDis == 0);
			levelUp |= GameRun.Shown("Canvas/LevelUp");
			if (progress.LastOrDefault() != GameRun.Text("Canvas/Stage/Progress")) progress.Add(GameRun.Text("Canvas/Stage/Progress"));
		});
		Assert.True(carMoved > 0.5f && fired && split && levelUp);
		// Stage 1 goes up in sixths from its first 0%, and the next stage begins again at 0%.
		Assert.Equal(new[] { "0%", "16.67%", "33.33%", "50%", "66.67%", "83.33%", "100%", "0%" }, progress.Skip(progress.IndexOf("0%")));
		Assert.True(int.Parse(GameRun.Text("Canvas/Coins")) > 0);
		Assert.Equal("2", GameRun.Text("Canvas/Stage/Now"));
		Assert.Equal("3", GameRun.Text("Canvas/Stage/Next/Text"));
		Assert.Equal("0%", GameRun.Text("Canvas/Stage/Progress"));
		Assert.Equal(1, PlayerPrefs.GetInt(DataObject.CURRENTSTAGE));
		Assert.False(GameRun.Shown("Canvas/WeaponCleared"));
		Assert.Equal(0, Host.Errors);
	}

	[Fact]
	public void ClearingTheStageThatUnlocksAWeaponShowsItAndAssemblyEquipsIt()
	{
		GameRun.Start();
		GameRun.Click("Canvas/Daily/Close");
		Input.HostTouch(new Vector2(540, 1500));
		// Here weapon 0 is not yet won, so clearing stage 1 opens the panel, and the stage number
		// still shows 1.
		Play(() => GameRun.Shown("Canvas/WeaponCleared"));
		Assert.Equal("Missile", GameRun.Text("Canvas/WeaponCleared/Name"));
		Assert.Equal("1", GameRun.Text("Canvas/Stage/Now"));
		Input.HostRelease(); // the finger leaves the game to press the panel's button
		Host.Wait(0.5f);
		GameRun.Click("Canvas/WeaponCleared/assembly");
		Assert.False(GameRun.Shown("Canvas/WeaponCleared"));
		Assert.Equal(0, DataCtrl.Instance.selectedWeapon);
		Assert.Equal(0, PlayerPrefs.GetInt(DataObject.SELECTEDWEAPON));
		Assert.True(GameRun.Shown("Character/Weapon0"));
		Assert.Equal("2", GameRun.Text("Canvas/Stage/Now"));
		Assert.Equal("0%", GameRun.Text("Canvas/Stage/Progress"));
		Assert.Equal(0, Host.Errors);
	}

	[Fact]
	public void WeaponPanelCancelDoesNotEquipAndTheNextStageGoesOn()
	{
		GameRun.Start();
		var ui = GameRun.Get<UICtrl>("Canvas");
		// Clears the stage directly, without playing it.
		ui.GotoNextStage(); // stage 1 cleared: weapon 0 won
		Assert.Equal("Missile", GameRun.Text("Canvas/WeaponCleared/Name"));
		Assert.Equal((int)WeaponStatusType.tryout, DataCtrl.Instance.GetWeaponStatus(0));
		GameRun.Click("Canvas/WeaponCleared/cancel");
		Assert.False(GameRun.Shown("Canvas/WeaponCleared"));
		Assert.Equal(-1, DataCtrl.Instance.selectedWeapon);
		Assert.False(GameRun.Shown("Character/Weapon0"));
		Assert.Equal("2", GameRun.Text("Canvas/Stage/Now"));
		ui.GotoNextStage(); // stage 2 cleared: no weapon waits there (the next is stage 4), straight on
		Assert.False(GameRun.Shown("Canvas/WeaponCleared"));
		Assert.Equal("3", GameRun.Text("Canvas/Stage/Now"));
		Assert.Equal(0, Host.Errors);
	}

	[Fact]
	public void SpaceDistanceAndFpsTexts()
	{
		GameRun.Start();
		Assert.Equal("Mars is 78 million km away", GameRun.Text("Canvas/StartObject/SpaceDist"));
		// 2.5 s at 60 steps a second reads 60; 300 steps of 1/30 s then bring the counter down to
		// 30.
		Host.Wait(2.5f);
		Assert.StartsWith("FPS: 60", GameRun.Text("Canvas/FPS"));
		for (int i = 0; i < 300; i++) Host.Step(1 / 30f);
		Assert.StartsWith("FPS: 30", GameRun.Text("Canvas/FPS"));
		foreach (var (stage, text) in new[] { (6, "Pluto is 0.0006 light years away"), (7, "Beyond the solar system") })
		{
			// The stage goes on the instance and in the save before the start screen is built.
			GameRun.Start(prefs: d => d.WriteUserLocalIntData(DataObject.CURRENTSTAGE, d.currentStage = stage));
			Assert.Equal(text, GameRun.Text("Canvas/StartObject/SpaceDist"));
		}
		Assert.Equal(0, Host.Errors);
	}
}
