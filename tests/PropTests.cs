/*
 * Plays endless and level rounds with props placed on or dropped near the car, checking each
 * prop's effect, its buff icon and particles, and when each effect ends. It also checks how the
 * bounce ball grows on each bounce. Kids and Balls read the active pool objects directly, and Take
 * forces a pickup by spawning a prop at the car's collision point. A shield is set on every step
 * where the car must survive, and private fields are read or written by reflection.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// 道具 (车捡到后的效果和结束) 与弹射球
public class PropTests
{
	static UICtrl Ui => GameRun.Get<UICtrl>("Canvas");
	static PropObject Po => GameRun.Get<PropObject>("PropPool");
	static ParticlePool Fx => ParticlePool.Instance;
	static bool Buff(string n) => GameRun.Shown("Canvas/StartObject/BuffObject/" + n);
	/// <summary>
	/// The emitter's private fireSpeed is read by reflection so the speed prop's effect can be
	/// compared with DataCtrl's values.
	/// </summary>
	static int FireSpeed => (int)typeof(Emitter).GetField("fireSpeed", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(GameRun.Get<Emitter>("Character"));

	static GameObject[] Kids(string pool)
	{
		var p = GameObject.Find(pool).transform;
		return Enumerable.Range(0, p.childCount).Select(i => p.GetChild(i).gameObject).Where(g => g.activeSelf).ToArray();
	}

	/// <summary>
	/// For each active ball holder, this picks the first active object that carries an Enemy,
	/// looking through its special objects first and its plain one last.
	/// </summary>
	static Enemy[] Balls() => Kids("EnemysPool").Select(g => g.GetComponent<EnemyObject>())
		.Select(e => e.specialObj.Append(e.enemyObj).First(o => o && o.activeSelf && o.GetComponent<Enemy>()).GetComponent<Enemy>()).ToArray();

	static void Endless()
	{
		GameRun.Start();
		// This is set in memory only, so that the Endless button can be used in this run.
		DataCtrl.Instance.currentStage = 2; // 通过了第2关
		GameRun.Click("Canvas/StartObject/Mode/Endless");
		GameRun.StartRound();
	}

	// 道具落在车上: 车的触发器捡起它
	static void Take(int id)
	{
		var p = PropPool.Instance.GetPooledObject(id);
		p.GetComponent<Prop>().Init(new PropData { propId = id, initPos = GameObject.Find("Character/Collision").transform.position });
		p.SetActive(true);
		// The car's trigger should take the prop within 0.1 seconds, which deactivates it.
		GameRun.WaitFor(() => !p.activeSelf, 0.1f);
	}

	[Fact]
	public void CarPicksUpAPropInAnEndlessRound()
	{
		Endless();
		// Setting the first three endless props' rate to 0 and rebuilding the table leaves only
		// the life prop to drop.
		for (int i = 0; i < 3; i++) // 只掉生命道具
		{
			var p = DataCtrl.Instance.endlessProps[i];
			p.rate = 0;
			DataCtrl.Instance.endlessProps[i] = p;
		}
		UtilsCtrl.Instance.InitProps();
		var car = GameRun.Get<Emitter>("Character");
		GameObject prop = null;
		GameRun.WaitFor(() => // 护盾: 不用躲球, 一直射最高的球
		{
			car.SetSafeStatus(true);
			// Each step renews the shield and aims at the highest ball, until a prop is active or
			// 60 seconds pass.
			foreach (var b in Balls().OrderByDescending(b => b.transform.position.y).Take(1)) GameRun.Aim(b.gameObject);
			return (prop = Kids("PropPool").FirstOrDefault()) != null;
		}, 60);
		Assert.Equal("PropLife(Clone)", prop.name);
		float life = Ui.endlessLifeBar.fillAmount;
		GameRun.WaitFor(() => { car.SetSafeStatus(true); GameRun.Aim(prop); return !prop.activeSelf; }, 5.5f); // 手指在道具下面; 5秒没捡到就消失
		// A life prop adds a quarter to the life bar.
		Assert.Equal(life + 0.25f, Ui.endlessLifeBar.fillAmount);
		Assert.Equal(0, Host.Errors);
	}

	[Fact]
	public void EachPropKindActsAndEnds()
	{
		Endless();
		var st = DataCtrl.Instance.endlessStages[0];
		// A propRate of 0 on stage 0 stops random drops, so only props from Take appear.
		st.propRate = 0; // 只有放到车上的道具
		DataCtrl.Instance.endlessStages[0] = st;
		GameRun.WaitFor(() => { EndlessTests.Play(); return Balls().Length > 0; }, 10);
		Take(5); // 保护
		Assert.True(GameRun.Get<Emitter>("Character").GetSafeStatus() && Buff("PlayerProtect") && Fx.particleShield.activeSelf);
		Take(2); // 暴走
		Take(4); // 金币翻倍
		Assert.True(Po.IsMad() && Po.IsDouble() && Buff("Mad") && Buff("Double") && Fx.particleMad.activeSelf && Fx.particleDouble.activeSelf);
		Take(0); // 冰冻: 球停住
		var at = Balls().Select(b => b.transform.position).ToArray();
		Host.Wait(1);
		Assert.Equal(at, Balls().Select(b => b.transform.position));
		Assert.True(Po.IsIce() && Buff("Ice") && Fx.particleIce.activeSelf);
		float life = Ui.endlessLifeBar.fillAmount;
		Take(3); // 生命
		Assert.Equal(life + 0.25f, Ui.endlessLifeBar.fillAmount);
		// Ice was taken 1 second earlier, so after 2.1 more seconds it is 3.1 seconds old and
		// over, and the balls move again.
		Host.Wait(2.1f); // 冰冻3秒结束, 球又动了
		Assert.False(Po.IsIce() || Buff("Ice") || Fx.particleIce.activeSelf);
		Assert.NotEqual(at, Balls().Select(b => b.transform.position));
		// Mad, double and protect were taken before ice, so 1 + 2.1 + 2.1 = 5.2 seconds have
		// passed and they have ended too.
		Host.Wait(2.1f); // 其他5秒结束
		Assert.False(Po.IsMad() || Po.IsDouble() || Po.IsShield() || Buff("Mad") || Buff("Double") || Buff("PlayerProtect"));
		Assert.False(Fx.particleMad.activeSelf || Fx.particleDouble.activeSelf);
		Take(1); // 炸弹: 清掉所有球, 然后又有新球
		Assert.Empty(Balls());
		Assert.True(Fx.particleBoom.activeSelf);
		GameRun.WaitFor(() => { EndlessTests.Play(); return Balls().Length > 0; }, 5);
		Assert.Equal(0, Host.Errors);

		// Starting again gives a level-mode round, where the speed prop is used. While it lasts
		// fireSpeed matches GetPropFireSpeed, and after 5.1 seconds it is back to
		// GetCurrFireSpeed.
		GameRun.Start(); // 速射只在关卡模式掉落
		GameRun.StartRound();
		Take(6);
		Assert.True(Po.IsSpeed() && Buff("Speed"));
		Assert.Equal(DataCtrl.Instance.GetPropFireSpeed(), FireSpeed);
		Host.Wait(5.1f);
		Assert.False(Po.IsSpeed() || Buff("Speed"));
		Assert.Equal(DataCtrl.Instance.GetCurrFireSpeed(), FireSpeed);
		Assert.Equal(0, Host.Errors);
	}

	// 车一直有护盾 (这一局不会结束), 躲球射球
	static void Safe()
	{
		GameRun.Get<Emitter>("Character").SetSafeStatus(true);
		EndlessTests.Play();
	}

	[Fact]
	public void BounceBallGrowsOnEachOfItsBounces()
	{
		GameRun.Start();
		Assert.False(UtilsCtrl.Instance.IsBounce()); // 关卡模式没有弹射球
		DataCtrl.Instance.currentStage = 2;
		var st = DataCtrl.Instance.endlessStages[0];
		st.bounceBallRate = 1; // 每个新球都弹射
		DataCtrl.Instance.endlessStages[0] = st;
		GameRun.Click("Canvas/StartObject/Mode/Endless");
		GameRun.StartRound();
		GameRun.WaitFor(() => Balls().Length > 0, 5);
		Enemy ball = Balls()[0];
		var d = ball.GetEnemyData();
		var row = DataCtrl.Instance.bounceBalls[d.size];
		float dps = DataCtrl.Instance.GetDps(false);
		Assert.True(d.isBounce);
		// A bounce ball is the holder's special object 4, and its number lies between lowRate and
		// highRate times the current dps.
		Assert.Same(ball.gameObject, ball.transform.parent.GetComponent<EnemyObject>().specialObj[4]);
		Assert.InRange(d.num, row.lowRate * dps, row.highRate * dps);
		Assert.Equal(row.times, d.bounceTimes);
		var cur = typeof(Enemy).GetField("currNum", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
		// currNum is raised to 1000 so that bullets cannot clear the ball before its bounces are
		// used up.
		cur.SetValue(ball, 1000f); // 子弹打不完它
		for (int n = row.times - 1; n >= 0; n--) // 每次落地数字变大
		{
			float num = 0;
			// Steps one frame at a time until bounceTimes drops to n, keeping currNum from the
			// step before. The new num must be that value times (1 + rate), so with rate 0.2 a
			// value of 1000 becomes 1200.
			for (float t = 0; ball.GetEnemyData().bounceTimes != n; t += 1f / 30f) // 记下落地那一步之前的数字
			{
				Assert.True(t < 10, "timed out");
				num = (float)cur.GetValue(ball);
				Safe();
			}
			Assert.Equal(num * (1 + row.rate), ball.GetEnemyData().num, 3);
		}
		float grown = ball.GetEnemyData().num; // 次数用完: 再落地不变大
		GameRun.WaitFor(() => { Safe(); return ball.transform.position.y > -1; }, 10);
		// Waits for a frame where the ball is below -1 and higher than in the frame before,
		// meaning it has just bounced off the ground.
		GameRun.WaitFor(() => { float y = ball.transform.position.y; Safe(); return y < -1 && ball.transform.position.y > y; }, 10); // 落地弹起
		Assert.Equal(grown, ball.GetEnemyData().num);
		Assert.Equal(0, Host.Errors);
	}
}
