/*
 * Works through the skin and car panels. It covers choosing unlocked skins, cars and weapons and
 * saving the choice, showing sign-in or level requirements for locked ones, turning the car by
 * dragging, ad-paid tryouts, and the skills and balls of the bought cars. The prefs hook of
 * GameRun.Start unlocks or selects items before the scene loads. In-round checks set the shield on
 * each step so the round cannot end mid-check.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SkinCarTests
{
	[Fact]
	public void SkinsSelectAnUnlockedOneAndShowProgressOfALockedOne()
	{
		GameRun.Start(prefs: d => d.SetSceneUnlocked(1));
		GameRun.Click("Canvas/StartObject/SkinBtn");
		Assert.False(GameRun.Shown("Canvas/Skins/Skin1/Lock"));
		Assert.Equal("0/5", GameRun.Text("Canvas/Skins/Skin2/Progress"));
		GameRun.Click("Canvas/Skins/Skin1");
		var skins = GameRun.Get<SkinAnimEvent>("Canvas/Skins");
		// Choosing skin 1 swaps the background sprite to the panel's sprite 1, shows Front1 and
		// saves CURRENTSCENE.
		Assert.Same(skins.sprite[1], GameRun.Get<SpriteRenderer>("Background").sprite);
		Assert.True(GameRun.Shown("Background/Front1"));
		Assert.False(GameRun.Shown("Background/Front0"));
		Assert.Equal(1, PlayerPrefs.GetInt(DataObject.CURRENTSCENE));
		GameRun.Click("Canvas/Skins/Skin2");
		// A locked skin only shows its requirement, and currentScene stays 1.
		Assert.Equal("Sign in 5 days", GameRun.Text("Canvas/Skins/Desc"));
		Assert.Equal(1, DataCtrl.Instance.currentScene);
		GameRun.Click("Canvas/Skins/Back");
		Assert.False(GameRun.Shown("Canvas/Skins"));
		Assert.Equal(0, Host.Errors);
	}

	[Fact]
	public void CarsSelectUnlockedCarAndWeaponShowLockedProgressAndBuyUnpaid()
	{
		GameRun.Start(prefs: d => { d.SetCarUnlocked(1); d.SetWeaponUnlocked(1); });
		GameRun.Click("Canvas/StartObject/CarBtn");
		Assert.Equal("0/7", GameRun.Text("Canvas/Cars/Car2/Lock/Text"));
		Assert.False(GameRun.Shown("Canvas/Cars/Car1/Lock"));
		GameRun.Click("Canvas/Cars/Car1");
		Assert.Equal(1, PlayerPrefs.GetInt(DataObject.SELECTEDTANK));
		GameRun.Click("Canvas/Cars/Car2");
		Assert.Equal("Sign in 7 days[Electric balls]", GameRun.Text("Canvas/Cars/Desc"));
		Assert.Equal(1, DataCtrl.Instance.selectedTank);
		GameRun.Click("Canvas/Cars/Weapon1");
		Assert.Equal(1, PlayerPrefs.GetInt(DataObject.SELECTEDWEAPON));
		Assert.True(GameRun.Shown("Character/Weapon1"));
		GameRun.Click("Canvas/Cars/Weapon2");
		Assert.Equal("Opens at level 7", GameRun.Text("Canvas/Msg/Text"));
		Assert.Equal(1, DataCtrl.Instance.selectedWeapon);
		// Buy1 on car 7 without a paid product opens no drop and leaves the car locked.
		GameRun.Click("Canvas/Cars/Car7");
		GameRun.Click("Canvas/Cars/Buy1");
		Assert.Equal(0, DataCtrl.Instance.GetCarState(7));
		Assert.False(GameRun.Shown("Canvas/Drop"));
		GameRun.Click("Canvas/Cars/Back");
		// Leaving the panel shows the selected car's model.
		Assert.True(GameRun.Get<Emitter>("Character").tank[1].activeSelf);
		Assert.Equal(0, Host.Errors);
	}

	[Fact]
	public void DraggingOnTheCarsPanelTurnsTheCar()
	{
		GameRun.Start();
		GameRun.Click("Canvas/Daily/Close");
		GameRun.Click("Canvas/StartObject/CarBtn");
		var car = GameObject.Find("Character").transform;
		Input.HostTouch(new Vector2(300, 1000));
		Host.Step(1f / 60f);
		float y = car.eulerAngles.y;
		// Turned gives the change in yaw wrapped to -180..180. For example, going from 10 to 340
		// degrees gives (340 - 10 + 540) % 360 - 180 = -30.
		float Turned() => (car.eulerAngles.y - y + 540) % 360 - 180;
		Input.HostTouch(new Vector2(330, 1000)); // 手指右移30点: 车转 -30 度
		Host.Step(1f / 60f);
		Assert.Equal(-30f, Turned(), 3);
		Input.HostTouch(new Vector2(310, 1000));
		Host.Step(1f / 60f);
		// Moving back to 310 leaves a net 10 points to the right, so the car is turned -10
		// degrees; the drag does not start a round.
		Assert.Equal(-10f, Turned(), 3);
		Assert.Equal(GameStatus.READY, GameRun.Get<MyGame>("ScriptsMgr").GetStatus());
		Assert.Equal(0, Host.Errors);
	}

	[Fact]
	public void TryoutsNeedStageTenOrTheOfferedWeaponAndAWatchedAd()
	{
		GameRun.Start(prefs: d =>
		{
			d.currentStage = 10;
			d.fireSpeedLv = d.firePowerLv = d.playTimes = 1;
			d.SetWeaponUnlocked(0);
		});
		// With stage 10 reached, the car button shows a free tryout mark.
		Assert.True(GameRun.Shown("Canvas/StartObject/CarBtn/Free"));
		GameRun.Click("Canvas/StartObject/CarBtn");
		Assert.True(GameRun.Shown("Canvas/Cars/Car7/Free"));
		GameRun.Click("Canvas/Cars/Car7");
		Ads.AdService.Skip = true;
		GameRun.Click("Canvas/Cars/TryoutCar");
		// A skipped ad keeps the tryout button and the selected car. A watched one selects car 7
		// for now, while the saved SELECTEDTANK stays 0.
		Host.Step(0.1f);
		Assert.True(GameRun.Shown("Canvas/Cars/TryoutCar"));
		Assert.Equal(0, DataCtrl.Instance.selectedTank);
		Ads.AdService.Skip = false;
		GameRun.Click("Canvas/Cars/TryoutCar");
		Host.Step(0.1f);
		Assert.Equal("Trying", GameRun.Text("Canvas/Cars/Desc"));
		Assert.Equal(7, DataCtrl.Instance.selectedTank);
		Assert.Equal(0, PlayerPrefs.GetInt(DataObject.SELECTEDTANK));
		GameRun.Click("Canvas/Cars/Weapon0");
		GameRun.Click("Canvas/Cars/TryoutWeapon");
		Host.Step(0.1f);
		// With ads watched, the weapon tryout hides its button after one click.
		Assert.False(GameRun.Shown("Canvas/Cars/TryoutWeapon"));
		GameRun.Click("Canvas/Cars/Back");
		GameRun.StartRound();
		// In the round, the tried weapon is at its top level, the last index of weaponUpdates1,
		// and skill 0 is shown.
		Assert.Equal(DataCtrl.Instance.weaponUpdates1.Count - 1, DataCtrl.Instance.weapon1Lv);
		Assert.True(GameRun.Shown("Canvas/StartObject/BuffObject/Skill0"));
		Assert.Equal(0, Host.Errors);
	}

	[Theory]
	[InlineData(7, 0, "CarGravity")]
	[InlineData(8, 2, "CarMad")]
	[InlineData(9, 1, "CarLight")]
	public void BoughtCarsSkillFillsWithBurstsFiresAndEnds(int car, int skill, string buff)
	{
		GameRun.Start(prefs: d => { d.SetCarUnlocked(car); d.selectedTank = car; });
		GameRun.StartRound();
		var progress = GameRun.Get<CarSkill>("Canvas/StartObject/BuffObject/Skill" + skill).progress;
		var emitter = GameRun.Get<Emitter>("Character");
		// Nine energy fills the skill bar to 0.9; the tenth fires the skill and shows its buff.
		for (int i = 0; i < 9; i++) emitter.AddEnergy();
		Assert.Equal(0.9f, progress.fillAmount, 3);
		Assert.False(GameRun.Shown("Canvas/StartObject/BuffObject/" + buff));
		emitter.AddEnergy();
		Assert.True(GameRun.Shown("Canvas/StartObject/BuffObject/" + buff));
		float g = DataCtrl.Instance.baseGravity.y;
		// Car 7's skill halves gravity, while the other cars leave it unchanged.
		Assert.Equal(car == 7 ? g / 2 : g, Physics.gravity.y, 3);
		emitter.AddEnergy();
		// 护盾 (如护盾道具) 让车在技能期间不死
		GameRun.WaitFor(() => { emitter.SetSafeStatus(true); return !GameRun.Shown("Canvas/StartObject/BuffObject/" + buff); }, 6f);
		Assert.Equal(0f, progress.fillAmount);
		Assert.Equal(g, Physics.gravity.y, 3);
		Assert.Equal(0, Host.Errors);
	}

	[Fact]
	public void PropCarsPropBallBurstsIntoTheirProp()
	{
		GameRun.Start(prefs: d => { d.SetCarUnlocked(1); d.selectedTank = 1; });
		GameRun.StartRound();
		// For car 1, this one createCoins call leaves exactly one active prop, PropDouble.
		GameRun.Get<MyGame>("ScriptsMgr").createCoins(1, Vector3.zero, false, true);
		var pool = GameObject.Find("PropPool").transform;
		Assert.Equal(new[] { "PropDouble(Clone)" }, Enumerable.Range(0, pool.childCount).Select(i => pool.GetChild(i).gameObject).Where(g => g.activeSelf).Select(g => g.name));
		Assert.Equal(0, Host.Errors);
	}

	[Fact]
	public void ElecCarsElectricBallSparksWhenHitAndBurstsIntoCoins()
	{
		GameRun.Start(prefs: d => { d.SetCarUnlocked(2); d.selectedTank = 2; var c = d.carLists[2]; c.parm2 = 1; d.carLists[2] = c; });
		GameRun.StartRound();
		GameObject ball = null;
		GameRun.WaitFor(() => (ball = GameRun.Active(g => g.tag == "ElecEnemy").FirstOrDefault()) != null, 5);
		var ring = ball.transform.parent.GetComponent<EnemyObject>().specialObj[7];
		// An electric ball carries an active ring at special object 7.
		Assert.True(ring.activeSelf && ball.GetComponent<Enemy>().GetEnemyData().isElecEnemy);
		int coins = int.Parse(GameRun.Text("Canvas/Coins"));
		bool spark = false, gone = false; // 击中时放电, 片刻后隐藏
		GameRun.WaitFor(() =>
		{
			GameRun.Get<Emitter>("Character").SetSafeStatus(true); // 护盾: 球落在车上也不死
			GameRun.Aim(ball);
			// spark is set once the ring's first child turns on, and gone once it turns off after
			// that; both must happen before the ball is gone.
			bool on = ring.transform.GetChild(0).gameObject.activeSelf;
			gone |= spark && !on;
			spark |= on;
			return !ball.activeSelf;
		}, 10);
		Assert.True(spark && gone);
		// The ball leaves exactly one prop, a shield.
		Assert.Equal(new[] { "PropShield(Clone)" }, GameRun.Active(g => g.transform.parent && g.transform.parent.name == "PropPool").Select(g => g.name)); // 车的道具: 保护
		GameRun.WaitFor(() => // 车去接它的金币
		{
			// Aims at the first active coin on each step until the coin count rises.
			foreach (var c in GameRun.Active(g => g.GetComponent<Coin>()).Take(1)) GameRun.Aim(c);
			return int.Parse(GameRun.Text("Canvas/Coins")) > coins;
		}, 5);
		Assert.Equal(0, Host.Errors);
	}
}
