using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// 数据与规则: 表格经场景0的 InitData 读入; DataCtrl/UtilsCtrl 的规则, 期望值取自 Resources 的表格
public class DataRuleTests
{
	static DataCtrl D => DataCtrl.Instance;
	static string[][] Csv(string name) => File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", name + ".csv"))
		.Where(l => l.Trim() != "").Skip(1).Select(l => l.Split(',')).ToArray();
	static float C(string name, int row, int col) => float.Parse(Csv(name)[row][col]);
	static int I(string[] row, int col) => int.Parse(row[col]);

	[Fact]
	public void StartLoadsEveryTableAndField()
	{
		GameRun.Start();
		var d = D;
		// Each entry pairs a loaded list with its CSV and a minimum count; the list must hold
		// exactly as many rows as the file and at least that minimum. RobotNames needs at least
		// one name per match player slot.
		var tables = new (ICollection, string, int)[] { (d.fireSpeeds, "FireSpeed", 300), (d.firePowers, "FirePower", 1),
			(d.coinsUpgrades, "CoinsUpgrade", 1), (d.offlineCoins, "OfflineCoins", 1), (d.weaponUpdates1, "WeaponUpdate1", 1),
			(d.weaponUpdates2, "WeaponUpdate2", 1), (d.weaponUpdates3, "WeaponUpdate3", 1), (d.weaponUpdates4, "WeaponUpdate4", 1),
			(d.signAwards, "SignAward", 7), (d.sceneLists, "SceneList", 10), (d.carLists, "CarList", 10), (d.stageLists, "StageList", 1),
			(d.spaceDistances, "SpaceDistance", 1), (d.stageProps, "StagePropList", 4), (d.turnTableLists, "TurntableList", 10),
			(d.bossConfigs, "BossConfig", 7), (d.bonusBalls, "BonusBalls", 4), (d.bossSkills, "BossSkill", 1), (d.endlessStages, "EndlessStage", 1),
			(d.endlessProps, "EndlessProp", 7), (d.bounceBalls, "BounceBall", 3), (d.chestRewards, "ChestReward", 5),
			(d.robotNames, "RobotNames", GameRun.Get<IOGame>("Canvas/Match").players.Length), (d.localAdsLists, "LocalAdsList", 1) };
		foreach (var (list, file, min) in tables)
			Assert.True(list.Count == Csv(file).Length && list.Count >= min, file);
		Assert.Equal(Csv("RobotNames")[1][1], d.robotNames[1].name);
		Assert.Equal(Csv("LocalAdsList")[0][1], d.localAdsLists[0].gp);
		// With 10 cars, Skip(7) checks the last three.
		Assert.Equal(new[] { 30, 50, 40 }, d.carLists.Skip(7).Select(c => c.skillType));
		Assert.Equal(Enumerable.Range(1, 7), d.stageLists.Where(s => s.type == 2).Select(s => s.parm1));
		foreach (object o in new object[] { d.localizationData, d.commonData })
			foreach (FieldInfo f in o.GetType().GetFields())
			{
				object v = f.GetValue(o);
				// Every public field of the localization and common data must be filled: a
				// non-zero int, a non-empty string or a non-empty array. Common data strings,
				// single or in arrays, must also parse as floats.
				Assert.True(v is int n && n != 0 || v is string s && s != "" || v is Array a && a.Length > 0, f.Name);
				if (o is CommonData)
					foreach (string x in (v as string[]) ?? (v is string t ? new[] { t } : new string[0]))
						Assert.True(float.TryParse(x, out _), f.Name);
			}
		Assert.True("@#*".All(d.localizationData.spaceDist.Contains) && d.localizationData.day.Contains("@"));
		Assert.Equal(0, Host.Errors);
		// The login days go into the save only; clearing the instance makes InitData read them
		// back.
		d.WriteUserLocalIntData(DataObject.LOGINDAYS, 5);
		typeof(DataCtrl).GetField("dataInstance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		D.InitData();
		Assert.Equal(5, D.loginDays);
		float power = C("FirePower", 1, 1);
		var culture = System.Globalization.CultureInfo.CurrentCulture;
		// power was parsed before the switch. Reloading under a culture that uses a comma as the
		// decimal mark must still give the same value.
		System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE"); // 小数点是逗号的设备
		try
		{
			typeof(DataCtrl).GetField("dataInstance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
			D.InitData();
			Assert.Equal(power, D.firePowers[1].power);
		}
		finally
		{
			// Restored in finally, so a failed assert does not leave the culture changed for later
			// tests.
			System.Globalization.CultureInfo.CurrentCulture = culture;
		}
	}

	[Fact]
	public void DpsPerWeaponGrowsWithLevelAndTryoutMultipliesIt()
	{
		GameRun.Start();
		var d = D;
		// selectedWeapon -1 means no weapon. The DPS is then the base: (fire speed row 2 +
		// initFireSpeed) × power row 3.
		d.fireSpeedLv = 2; d.firePowerLv = 3; d.selectedWeapon = -1;
		float b = (C("FireSpeed", 2, 1) + d.commonData.initFireSpeed) * C("FirePower", 3, 1);
		Assert.Equal(b, d.GetDps(), 3);
		for (int w = 0; w < 4; w++)
		{
			d.selectedWeapon = w;
			// Weapon levels are set through the properties weapon1Lv to weapon4Lv, found by name.
			var lv = typeof(DataCtrl).GetProperty("weapon" + (w + 1) + "Lv");
			float last = -1;
			for (int l = 0; l < Csv("WeaponUpdate" + (w + 1)).Length; l++)
			{
				lv.SetValue(d, l);
				// GetDps(true) must stay at the base at every level. The weapon's share (GetDps()
				// minus base) must grow strictly from level to level; last starts at -1, so level
				// 0 needs only a share of 0 or more.
				Assert.True(d.GetDps(true) == b && d.GetDps() - b > last, "weapon " + w + " lv " + l);
				last = d.GetDps() - b;
			}
			// A tryout multiplies the top-level share by weaponTryoutDps[w] in level mode; endless
			// mode gives the plain share.
			d.tryoutWeapon = w;
			Assert.Equal(last * float.Parse(d.commonData.weaponTryoutDps[w]), d.GetDps() - b, 3);
			d.currentMode = (int)GameMode.endless;
			Assert.Equal(last, d.GetDps() - b, 3);
			d.currentMode = (int)GameMode.level; d.tryoutWeapon = -1;
		}
	}

	[Fact]
	public void LastStageCoinsPerModeAndSignInCoins()
	{
		GameRun.Start();
		var d = D;
		// GetNextStage gives current + 1 up to the last stage: count - 2 gives count - 1, and at
		// count - 1 it stays there.
		d.currentStage = d.stageLists.Count - 2;
		Assert.Equal(d.stageLists.Count - 1, d.GetNextStage());
		d.currentStage++;
		Assert.Equal(d.currentStage, d.GetNextStage());
		d.coinsUpgradeLv = 2; d.selectedTank = 1;
		// Coins for 100 are 100 × the upgrade factor at level 2 × (1 + (car 1's column 5 - 3) ×
		// 0.05), then the mode's rate. For example, a column value of 5 adds 10%.
		float k = 100 * C("CoinsUpgrade", 2, 1) * (1 + (C("CarList", 1, 5) - 3) * 0.05f);
		Assert.Equal(k * float.Parse(d.commonData.coinsCountRate), d.GetCoins(100), 3);
		d.currentMode = (int)GameMode.endless;
		Assert.Equal(k * float.Parse(d.commonData.coinsCountRateEndless), d.GetCoins(100), 3);
		d.currentMode = (int)GameMode.level;
		float dps = d.GetDps();
		d.dailyReward = 7; // 第8天起签到给金币, 每天多10%
		// dailyReward 7 gives dps × 11 and 11 gives dps × 15, so the factor is dailyReward + 4.
		// The 1e-3 stops float error from lifting an exact product to the next whole number.
		Assert.Equal((int)Math.Ceiling(dps * 11 - 1e-3), d.GetSignInCoins());
		d.dailyReward = 11;
		Assert.Equal((int)Math.Ceiling(dps * 15 - 1e-3), d.GetSignInCoins());
	}

	[Fact]
	public void UnlockProgressAndListsOfEachType()
	{
		GameRun.Start();
		var d = D;
		var cars = Csv("CarList");
		var scenes = Csv("SceneList");
		// car[t] and scene[t] are the counts each unlock type should report from the values set on
		// the next line; index 0 is the always-unlocked type.
		int[] car = { 0, 3, 2, 1, 1 }, scene = { 0, 3, 0, 50 }; // 按类型: 签到天数, 连续登录, 复活广告, 双倍广告 / 签到天数, -, 打碎的球
		d.dailyReward = 3; d.continuousLoginDays = 2; d.videoAdsAmount = 1; d.doubleAdsAmount = 1; d.brokenBalls = 50;
		foreach (var (rows, n, get) in new (string[][], int[], Func<int, ProgressData>)[] { (cars, car, d.GetCarUnLockProgress), (scenes, scene, d.GetSceneUnLockProgress) })
			for (int i = 0; i < rows.Length; i++)
			{
				int t = I(rows[i], 1);
				var p = get(i);
				// Rows of type 0 report total 1 and progress 1. Other rows report the counter, the
				// column 2 total, and 1 - current/total, or 1 when the counter is 0; for example,
				// 3 of 6 gives 0.5.
				Assert.True(t > 0 || p.total == 1 && p.progress == 1, "" + i);
				if (t > 0)
					Assert.Equal((n[t], I(rows[i], 2), n[t] == 0 ? 1 : 1f - (float)n[t] / I(rows[i], 2)), (p.current, p.total, p.progress));
			}
		// Every car unlock type from 1 to 4 must occur in CarList.
		Assert.All(Enumerable.Range(1, 4), t => Assert.Contains(cars, r => I(r, 1) == t));
		// Column 1 of the award picks cars (3) or scenes, column 2 the row, and column 0 plus 1 is
		// the required day count.
		foreach (var s in Csv("SignAward").Where(r => I(r, 1) > 1)) // 签到给的皮肤/车: 解锁类型1, 天数与该天相符
			Assert.Equal(new[] { "1", I(s, 0) + 1 + "" }, (I(s, 1) == 3 ? cars : scenes)[I(s, 2)].Skip(1).Take(2));
		// For each type, the list holds, in id order, the cars of that type whose requirement the
		// counter already meets.
		for (int t = 2; t <= 4; t++)
			Assert.Equal(Enumerable.Range(0, 10).Where(i => I(cars[i], 1) == t && I(cars[i], 2) <= car[t]), d.GetCarUnlockList(t).Select(x => x.id));
		Assert.Equal(new[] { 3, 4 }, d.GetSceneUnlockList(2, (int)C("SceneList", 4, 2)).Select(x => x.id));
		Assert.Equal(new[] { 5 }, d.GetSceneUnlockList(3, d.brokenBalls).Select(x => x.id));
		// Once marked unlocked, a car or scene leaves its list even though its requirement is
		// still met.
		d.SetCarUnlocked(3); d.SetSceneUnlocked(5);
		Assert.Empty(d.GetCarUnlockList(2));
		Assert.Empty(d.GetSceneUnlockList(3, d.brokenBalls));
	}

	[Fact]
	public void OfflineTimeCountAgainstNetworkTime()
	{
		GameRun.Start();
		var u = UtilsCtrl.Instance;
		Assert.Equal(new[] { 0, 0, 0, 0 }, u.GetOfflineTimeCount());
		D.loginTime = GameRun.Today.AddSeconds(-3723).ToString("yyyy-MM-dd HH:mm:ss");
		// 3723 s back splits into 1 h, 2 min and 3 s, with 3723 as the total.
		Assert.Equal(new[] { 1, 2, 3, 3723 }, u.GetOfflineTimeCount());
		int max = D.commonData.offlineTimeCountMax;
		// Beyond offlineTimeCountMax the seconds are capped at the max, also when the gap crosses
		// a day.
		D.loginTime = GameRun.Today.AddSeconds(-max - 60).ToString("yyyy-MM-dd HH:mm:ss");
		Assert.Equal(max, u.GetOfflineTimeCount()[(int)OfflineTime.secFromStr]);
		D.loginTime = GameRun.Today.AddDays(-1).AddMinutes(-1).ToString("yyyy-MM-dd HH:mm:ss");
		Assert.Equal(max, u.GetOfflineTimeCount()[(int)OfflineTime.secFromStr]);
		// Without network time every count is 0.
		D.isGotTime = false;
		Assert.Equal(new[] { 0, 0, 0, 0 }, u.GetOfflineTimeCount());
	}

	[Fact]
	public void NumberAndTimeFormatsAndMatchStarsFlooredAtTwenty()
	{
		GameRun.Start();
		var u = UtilsCtrl.Instance;
		// FormatNum keeps three significant digits with a lowercase k; FormatNumber uses K and
		// drops a zero decimal (1000 gives 1K, 1500 gives 1.5K).
		Assert.Equal(new[] { "999", "1.23k", "12.3k" }, new[] { 999, 1234, 12345 }.Select(u.FormatNum));
		Assert.Equal(new[] { "999", "1K", "1.5K" }, new[] { 999, 1000, 1500 }.Select(u.FormatNumber));
		Assert.Equal(new[] { "--:--:--", "01:02:03" }, new[] { 0, 3723 }.Select(u.FormatTime));
		Assert.Equal(new[] { "--:--:--.--", "01:02:03.50" }, new[] { 0, 3723.5f }.Select(u.FormatTimeWithMillisecond));
		// FormatTimeNoHour folds hours into minutes (3723 s gives 62:03); 0 shows dashes in each
		// format.
		Assert.Equal(new[] { "--:--", "02:05", "62:03" }, new[] { 0, 125, 3723 }.Select(u.FormatTimeNoHour));
		D.starsAmount = 24;
		// Trace from 24: -4 gives 20; at 20 a loss gives -0; +12 gives 32; -6 gives 26; +0 leaves
		// 26.
		Assert.Equal(new[] { "-4", "-0", "+12", "-6", "+0" }, new[] { 10, 8, 1, 10, 7 }.Select(u.GetMatchStars).ToArray());
		Assert.Equal(26, D.starsAmount);
		D.starsAmount = 15;
		// Below 20 a loss also takes nothing, and the saved total stays 15.
		Assert.Equal("-0", u.GetMatchStars(9));
		Assert.Equal(15, PlayerPrefs.GetInt(DataObject.STARSAMOUNT, 0));
	}
}
