/*
 * Loads game configuration and player progress into one shared, lazily created instance, then
 * answers gameplay formulas from them. InitData runs once: it reads saved player values from
 * PlayerPrefs, the localization and common JSON through LitJson, and 24 comma-separated tables
 * from Resources into typed lists. The getters combine the current levels held here (fire speed,
 * weapon levels, stage, mode) with those tables to compute damage per second, enemy limits, coin
 * rewards and unlock progress. The setters change the in-memory value and write it straight back
 * to PlayerPrefs, keeping memory and storage in step. Weapon tryouts work differently:
 * CheckTryingMaxWeapon raises a level only in memory until ResetWeaponLevel reloads the saved one.
 */
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Globalization;

public class DataCtrl
{
	/// <summary>
	/// Backing field for Instance; it stays null until Instance is first read.
	/// </summary>
	private static DataCtrl dataInstance = null;

	/// <summary>
	/// Guards InitData and is set only after every reader has finished. If any load throws, it
	/// stays false, and a later InitData call starts over with fresh lists.
	/// </summary>
	private bool inited;

	/// <summary>
	/// Created on the first read, not when the type loads. The constructor reads Physics.gravity
	/// and Time.time at that moment, so the first access decides those captured values. There is no
	/// lock around the null check.
	/// </summary>
	public static DataCtrl Instance
	{
		get
		{
			if (dataInstance == null)
			{
				dataInstance = new DataCtrl();
			}
			return dataInstance;
		}
	}

	/// <summary>
	/// Private, so Instance is the only way to get the object. Everything set here is session
	/// state; none of it comes from PlayerPrefs.
	/// </summary>
	private DataCtrl()
	{
		this.inited = false;
		this.isGotTime = false;
		this.isGotOfflineCoins = false;
		this.insAdsCount = 0;
		this.currentEndlessStage = 0;
		this.localAdsVisable = true;
		this.iapType = IAPType.NONE;
		// Keeps a copy of the gravity in effect when the instance is created, so it survives later
		// changes to Physics.gravity.
		this.baseGravity = Physics.gravity;
		this.playerRank = 10;
		this.continuousFailTimes = 0;
		this.dynamicRate = 1f;
		// Places this mark, and the level-clear mark below it, 100 seconds before the creation
		// time. Elapsed time measured from either one therefore starts at 100 seconds or more
		// rather than at zero.
		this.endlessReviveTime = Time.time - 100f;
		this.endlessRandSpecialLevel = 3;
		this.endlessLevelClearTime = Time.time - 100f;
		this.endlessLevelClearTimeCount = 0f;
		this.endlessAliveTimeCount = 0f;
		// -1 matches no weapon index. The tryout checks in GetDps, CheckTryingMaxWeapon and
		// ResetWeaponLevel stay inactive until a real index is stored here.
		this.tryoutWeapon = -1;
		this.weaponCount = 4;
	}

	/// <summary>
	/// Filled from one of five language JSON files, chosen by system language in
	/// ReadLocalizationData.
	/// </summary>
	public Localization localizationData { get; set; }

	/// <summary>
	/// Holds many tuning numbers as strings. GetDps, GetCoins and the limit getters parse them with
	/// the invariant culture on every call.
	/// </summary>
	public CommonData commonData { get; set; }

	public List<FireSpeed> fireSpeeds { get; set; }

	public List<FirePower> firePowers { get; set; }

	public List<CoinsUpgrade> coinsUpgrades { get; set; }

	public List<OfflineCoins> offlineCoins { get; set; }

	public List<WeaponUpdate1> weaponUpdates1 { get; set; }

	public List<WeaponUpdate2> weaponUpdates2 { get; set; }

	public List<WeaponUpdate3> weaponUpdates3 { get; set; }

	public List<WeaponUpdate4> weaponUpdates4 { get; set; }

	public List<SignAward> signAwards { get; set; }

	public List<SceneList> sceneLists { get; set; }

	public List<CarsList> carLists { get; set; }

	public List<StageList> stageLists { get; set; }

	public List<TurnTableList> turnTableLists { get; set; }

	public List<BossConfig> bossConfigs { get; set; }

	public List<BonusBalls> bonusBalls { get; set; }

	public List<BossSkills> bossSkills { get; set; }

	public List<EndlessStage> endlessStages { get; set; }

	public List<EndlessProp> endlessProps { get; set; }

	public List<BounceBall> bounceBalls { get; set; }

	public List<ChestReward> chestRewards { get; set; }

	public List<LocalAdsList> localAdsLists { get; set; }

	public List<RobotName> robotNames { get; set; }

	public List<SpaceDistance> spaceDistances { get; set; }

	public List<StagePropList> stageProps { get; set; }

	public int vibrate { get; set; }

	public int soundOff { get; set; }

	public int bestScore { get; set; }

	public float bestEndlessTime { get; set; }

	public int coinsAmount { get; set; }

	public int starsAmount { get; set; }

	public int fireSpeedLv { get; set; }

	public int firePowerLv { get; set; }

	public int coinsUpgradeLv { get; set; }

	public int offlineCoinsLv { get; set; }

	public int weapon1Lv { get; set; }

	public int weapon2Lv { get; set; }

	public int weapon3Lv { get; set; }

	public int weapon4Lv { get; set; }

	public int currentScene { get; set; }

	public string registerDate { get; set; }

	public string loginTime { get; set; }

	public string lastSignInTime { get; set; }

	public int dailyReward { get; set; }

	public int selectedTank { get; set; }

	/// <summary>
	/// Loaded with a default of -1. With -1, no weapon case in GetDps matches, so only the base
	/// damage per second is returned.
	/// </summary>
	public int selectedWeapon { get; set; }

	public int currentStage { get; set; }

	public int videoAdsAmount { get; set; }

	public int doubleAdsAmount { get; set; }

	public int continuousLoginDays { get; set; }

	public int loginDays { get; set; }

	public string lastLoginTime { get; set; }

	public int brokenBalls { get; set; }

	public int currentMode { get; set; }

	/// <summary>
	/// Not restored from PlayerPrefs; ReadUserLocalData sets it to RankMode.stages on every load.
	/// </summary>
	public int ioMode { get; set; }

	public int bestScoreEndless { get; set; }

	public int noAds { get; set; }

	public int restored { get; set; }

	public int endlessOpend { get; set; }

	public int playTimes { get; set; }

	public bool isGotTime { get; set; }

	public bool isGotOfflineCoins { get; set; }

	public string dateNow { get; set; }

	public string timeNow { get; set; }

	public int stageSceneId { get; set; }

	public int currLevelSceneId { get; set; }

	public int insAdsCount { get; set; }

	public int currentEndlessStage { get; set; }

	public bool localAdsVisable { get; set; }

	public IAPType iapType { get; set; }

	public Vector3 baseGravity { get; set; }

	public int playerRank { get; set; }

	public DateTime loginTimeLocal { get; set; }

	public DateTime startGameTimeLocal { get; set; }

	public int continuousFailTimes { get; set; }

	public float dynamicRate { get; set; }

	public float endlessReviveTime { get; set; }

	public int endlessRandSpecialLevel { get; set; }

	public float endlessLevelClearTime { get; set; }

	public float endlessLevelClearTimeCount { get; set; }

	public float endlessStartTime { get; set; }

	public float endlessAliveTimeCount { get; set; }

	public int tryoutWeapon { get; set; }

	public int weaponCount { get; set; }

	/// <summary>
	/// The readers only append, so each list is created just before its reader runs; a reader
	/// called with its list still null throws NullReferenceException. After one successful run,
	/// further calls do nothing, so no table is loaded or appended twice.
	/// </summary>
	public void InitData()
	{
		if (!this.inited)
		{
			this.fireSpeeds = new List<FireSpeed>();
			this.firePowers = new List<FirePower>();
			this.coinsUpgrades = new List<CoinsUpgrade>();
			this.offlineCoins = new List<OfflineCoins>();
			this.weaponUpdates1 = new List<WeaponUpdate1>();
			this.weaponUpdates2 = new List<WeaponUpdate2>();
			this.weaponUpdates3 = new List<WeaponUpdate3>();
			this.weaponUpdates4 = new List<WeaponUpdate4>();
			this.signAwards = new List<SignAward>();
			this.sceneLists = new List<SceneList>();
			this.carLists = new List<CarsList>();
			this.stageLists = new List<StageList>();
			this.turnTableLists = new List<TurnTableList>();
			this.spaceDistances = new List<SpaceDistance>();
			this.stageProps = new List<StagePropList>();
			// Saved player values are read first. No table reader uses them, but the getters below
			// need both the values and the tables.
			this.ReadUserLocalData();
			this.ReadLocalizationData();
			this.ReadCommonData();
			this.ReadFireSpeed();
			this.ReadFirePower();
			this.ReadCoinsUpgrade();
			this.ReadOfflineCoin();
			this.ReadWeapon1Upgrade();
			this.ReadWeapon2Upgrade();
			this.ReadWeapon3Upgrade();
			this.ReadWeapon4Upgrade();
			this.ReadSignAward();
			this.ReadSceneList();
			this.ReadCarList();
			this.ReadStageList();
			this.ReadSpaceDistanceList();
			this.ReadStagePropList();
			this.ReadTurnTableList();
			this.bossConfigs = new List<BossConfig>();
			this.bonusBalls = new List<BonusBalls>();
			this.bossSkills = new List<BossSkills>();
			this.ReadBossConfig();
			this.ReadBonusBalls();
			this.ReadBossSkills();
			this.endlessStages = new List<EndlessStage>();
			this.endlessProps = new List<EndlessProp>();
			this.bounceBalls = new List<BounceBall>();
			this.chestRewards = new List<ChestReward>();
			this.ReadEndlessStages();
			this.ReadEndlessProps();
			this.ReadBounceBalls();
			this.ReadChestRewards();
			this.robotNames = new List<RobotName>();
			this.localAdsLists = new List<LocalAdsList>();
			this.ReadRobotName();
			this.ReadLocalAdsData();
			this.inited = true;
		}
	}

	private void ReadLocalAdsData()
	{
		// Resources.Load returns null when no asset has this name. Reading .text then throws
		// NullReferenceException, which aborts InitData.
		TextAsset textAsset = Resources.Load<TextAsset>("LocalAdsList");
		// Splitting on both '\r' and '\n' with RemoveEmptyEntries handles Windows and Unix line
		// endings alike. For example, "a\r\nb" yields an empty piece between '\r' and '\n', which
		// is dropped, leaving "a" and "b". Blank lines vanish the same way.
		string[] lines = textAsset.text.Split(new char[]
		{
			'\r',
			'\n'
		}, StringSplitOptions.RemoveEmptyEntries);
		// Starts at 1 to skip the header row, so a file with only a header gives an empty list.
		for (int i = 1; i < lines.Length; i++)
		{
			LocalAdsList item;
			// Cells are neither trimmed nor unquoted. A quoted field containing a comma would
			// shift every later column by one.
			string[] cells = lines[i].Split(new char[]
			{
				','
			});
			// int.Parse uses the current culture and throws FormatException on a non-numeric cell.
			// A row with too few cells throws IndexOutOfRangeException. Either one stops InitData
			// before inited is set.
			item.id = int.Parse(cells[0]);
			item.gp = cells[1];
			item.appstore = cells[2];
			this.localAdsLists.Add(item);
		}
	}

	/// <summary>
	/// Picks a JSON file by Application.systemLanguage. Any language not listed falls back to the
	/// English file, including Chinese reported as plain SystemLanguage.Chinese rather than a
	/// simplified or traditional variant.
	/// </summary>
	private void ReadLocalizationData()
	{
		TextAsset textAsset = null;
		if (Application.systemLanguage == SystemLanguage.ChineseSimplified)
		{
			textAsset = Resources.Load<TextAsset>("language/scn");
		}
		else if (Application.systemLanguage == SystemLanguage.ChineseTraditional)
		{
			textAsset = Resources.Load<TextAsset>("language/tcn");
		}
		else if (Application.systemLanguage == SystemLanguage.Korean)
		{
			textAsset = Resources.Load<TextAsset>("language/kr");
		}
		else if (Application.systemLanguage == SystemLanguage.Japanese)
		{
			textAsset = Resources.Load<TextAsset>("language/jp");
		}
		else
		{
			textAsset = Resources.Load<TextAsset>("language/en");
		}
		// LitJson maps the JSON keys onto Localization's members by name.
		this.localizationData = JsonMapper.ToObject<Localization>(textAsset.text);
	}

	private void ReadCommonData()
	{
		// The Common JSON fills commonData, which the DPS, coin and enemy-limit getters read on
		// every call.
		TextAsset textAsset = Resources.Load<TextAsset>("Common");
		this.commonData = JsonMapper.ToObject<CommonData>(textAsset.text);
	}

	/// <summary>
	/// The level column is stored but never used for lookup. GetCurrFireSpeed and GetDps index by
	/// list position, so row order decides which values a level gets.
	/// </summary>
	private void ReadFireSpeed()
	{
		TextAsset textAsset = Resources.Load<TextAsset>("FireSpeed");
		string[] lines = textAsset.text.Split(new char[]
		{
			'\r',
			'\n'
		}, StringSplitOptions.RemoveEmptyEntries);
		for (int i = 1; i < lines.Length; i++)
		{
			FireSpeed item;
			string[] cells = lines[i].Split(new char[]
			{
				','
			});
			item.level = int.Parse(cells[0]);
			item.speed = int.Parse(cells[1]);
			item.cost = int.Parse(cells[2]);
			this.fireSpeeds.Add(item);
		}
	}

	private void ReadFirePower()
	{
		TextAsset textAsset = Resources.Load<TextAsset>("FirePower");
		string[] lines = textAsset.text.Split(new char[]
		{
			'\r',
			'\n'
		}, StringSplitOptions.RemoveEmptyEntries);
		for (int i = 1; i < lines.Length; i++)
		{
			FirePower item;
			string[] cells = lines[i].Split(new char[]
			{
				','
			});
			item.level = int.Parse(cells[0]);
			// Float cells parse with the invariant culture, so "1.5" reads the same on devices
			// whose locale uses a comma as the decimal separator. The integer cells still use the
			// current culture.
			item.power = float.Parse(cells[1], CultureInfo.InvariantCulture);
			item.cost = int.Parse(cells[2]);
			this.firePowers.Add(item);
		}
	}

	/// <summary>
	/// Indexed by coinsUpgradeLv in GetCoins, where bonus multiplies every coin payout.
	/// </summary>
	private void ReadCoinsUpgrade()
	{
		TextAsset textAsset = Resources.Load<TextAsset>("CoinsUpgrade");
		string[] lines = textAsset.text.Split(new char[]
		{
			'\r',
			'\n'
		}, StringSplitOptions.RemoveEmptyEntries);
		for (int i = 1; i < lines.Length; i++)
		{
			CoinsUpgrade item;
			string[] cells = lines[i].Split(new char[]
			{
				','
			});
			item.level = int.Parse(cells[0]);
			item.bonus = float.Parse(cells[1], CultureInfo.InvariantCulture);
			item.cost = int.Parse(cells[2]);
			this.coinsUpgrades.Add(item);
		}
	}

	/// <summary>
	/// Indexed by position like the other upgrade tables. offlineCoinsLv is the level raised by
	/// SetUpgradeLv with id 3.
	/// </summary>
	private void ReadOfflineCoin()
	{
		TextAsset textAsset = Resources.Load<TextAsset>("OfflineCoins");
		string[] lines = textAsset.text.Split(new char[]
		{
			'\r',
			'\n'
		}, StringSplitOptions.RemoveEmptyEntries);
		for (int i = 1; i < lines.Length; i++)
		{
			OfflineCoins item;
			string[] cells = lines[i].Split(new char[]
			{
				','
			});
			item.level = int.Parse(cells[0]);
			item.bonus = float.Parse(cells[1], CultureInfo.InvariantCulture);
			item.cost = int.Parse(cells[2]);
			this.offlineCoins.Add(item);
		}
	}

	/// <summary>
	/// All four weapon tables have four columns, but the middle two differ per weapon. GetDps reads
	/// the row at each weapon's level. CheckTryingMaxWeapon treats Count - 1 as the top level, so
	/// the last row acts as the maximum.
	/// </summary>
	private void ReadWeapon1Upgrade()
	{
		TextAsset textAsset = Resources.Load<TextAsset>("WeaponUpdate1");
		string[] lines = textAsset.text.Split(new char[]
		{
			'\r',
			'\n'
		}, StringSplitOptions.RemoveEmptyEntries);
		for (int i = 1; i < lines.Length; i++)
		{
			WeaponUpdate1 item;
			string[] cells = lines[i].Split(new char[]
			{
				','
			});
			item.level = int.Parse(cells[0]);
			item.damage = float.Parse(cells[1], CultureInfo.InvariantCulture);
			item.range = float.Parse(cells[2], CultureInfo.InvariantCulture);
			item.coins = int.Parse(cells[3]);
			this.weaponUpdates1.Add(item);
		}
	}

	private void ReadWeapon2Upgrade()
	{
		TextAsset textAsset = Resources.Load<TextAsset>("WeaponUpdate2");
		string[] lines = textAsset.text.Split(new char[]
		{
			'\r',
			'\n'
		}, StringSplitOptions.RemoveEmptyEntries);
		for (int i = 1; i < lines.Length; i++)
		{
			WeaponUpdate2 item;
			string[] cells = lines[i].Split(new char[]
			{
				','
			});
			item.level = int.Parse(cells[0]);
			item.speed = float.Parse(cells[1], CultureInfo.InvariantCulture);
			item.damage = float.Parse(cells[2], CultureInfo.InvariantCulture);
			item.coins = int.Parse(cells[3]);
			this.weaponUpdates2.Add(item);
		}
	}

	private void ReadWeapon3Upgrade()
	{
		TextAsset textAsset = Resources.Load<TextAsset>("WeaponUpdate3");
		string[] lines = textAsset.text.Split(new char[]
		{
			'\r',
			'\n'
		}, StringSplitOptions.RemoveEmptyEntries);
		for (int i = 1; i < lines.Length; i++)
		{
			WeaponUpdate3 item;
			string[] cells = lines[i].Split(new char[]
			{
				','
			});
			item.level = int.Parse(cells[0]);
			item.interval = float.Parse(cells[1], CultureInfo.InvariantCulture);
			item.width = float.Parse(cells[2], CultureInfo.InvariantCulture);
			item.coins = int.Parse(cells[3]);
			this.weaponUpdates3.Add(item);
		}
	}

	private void ReadWeapon4Upgrade()
	{
		TextAsset textAsset = Resources.Load<TextAsset>("WeaponUpdate4");
		string[] lines = textAsset.text.Split(new char[]
		{
			'\r',
			'\n'
		}, StringSplitOptions.RemoveEmptyEntries);
		for (int i = 1; i < lines.Length; i++)
		{
			WeaponUpdate4 item;
			string[] cells = lines[i].Split(new char[]
			{
				','
			});
			item.level = int.Parse(cells[0]);
			item.interval = float.Parse(cells[1], CultureInfo.InvariantCulture);
			item.damage = float.Parse(cells[2], CultureInfo.InvariantCulture);
			item.coins = int.Parse(cells[3]);
			this.weaponUpdates4.Add(item);
		}
	}

	private void ReadSignAward()
	{
		TextAsset textAsset = Resources.Load<TextAsset>("SignAward");
		string[] lines = textAsset.text.Split(new char[]
		{
			'\r',
			'\n'
		}, StringSplitOptions.RemoveEmptyEntries);
		for (int i = 1; i < lines.Length; i++)
		{
			SignAward item;
			string[] cells = lines[i].Split(new char[]
			{
				','
			});
			item.id = int.Parse(cells[0]);
			item.type = int.Parse(cells[1]);
			item.award = int.Parse(cells[2]);
			this.signAwards.Add(item);
		}
	}

	/// <summary>
	/// Row position is the scene number used by GetSceneState, GetSceneUnLockProgress and
	/// GetSceneUnlockList. The type column selects which counter parm1 is compared against.
	/// </summary>
	private void ReadSceneList()
	{
		TextAsset textAsset = Resources.Load<TextAsset>("SceneList");
		string[] lines = textAsset.text.Split(new char[]
		{
			'\r',
			'\n'
		}, StringSplitOptions.RemoveEmptyEntries);
		for (int i = 1; i < lines.Length; i++)
		{
			SceneList item;
			string[] cells = lines[i].Split(new char[]
			{
				','
			});
			item.id = int.Parse(cells[0]);
			item.type = int.Parse(cells[1]);
			item.parm1 = int.Parse(cells[2]);
			// Only the text before any further comma in the row lands in desc; the rest of the row
			// is dropped.
			item.desc = cells[3];
			this.sceneLists.Add(item);
		}
	}

	/// <summary>
	/// Row position is the car number used by GetCarState, the unlock getters, and GetCoins through
	/// selectedTank. Every row needs 14 cells.
	/// </summary>
	private void ReadCarList()
	{
		TextAsset textAsset = Resources.Load<TextAsset>("CarList");
		string[] lines = textAsset.text.Split(new char[]
		{
			'\r',
			'\n'
		}, StringSplitOptions.RemoveEmptyEntries);
		for (int i = 1; i < lines.Length; i++)
		{
			CarsList item;
			string[] cells = lines[i].Split(new char[]
			{
				','
			});
			item.id = int.Parse(cells[0]);
			item.type = int.Parse(cells[1]);
			item.parm1 = int.Parse(cells[2]);
			item.skillType = int.Parse(cells[3]);
			// gold_level feeds the coin multiplier in GetCoins, where a value of 3 leaves coins
			// unchanged.
			item.shape_level = float.Parse(cells[4], CultureInfo.InvariantCulture);
			item.gold_level = float.Parse(cells[5], CultureInfo.InvariantCulture);
			item.parm2 = float.Parse(cells[6], CultureInfo.InvariantCulture);
			item.parm3 = float.Parse(cells[7], CultureInfo.InvariantCulture);
			item.parm4 = float.Parse(cells[8], CultureInfo.InvariantCulture);
			item.parm5 = float.Parse(cells[9], CultureInfo.InvariantCulture);
			item.parm6 = float.Parse(cells[10], CultureInfo.InvariantCulture);
			item.parm7 = float.Parse(cells[11], CultureInfo.InvariantCulture);
			item.parm8 = float.Parse(cells[12], CultureInfo.InvariantCulture);
			item.totalEnergy = float.Parse(cells[13], CultureInfo.InvariantCulture);
			this.carLists.Add(item);
		}
	}

	private void ReadTurnTableList()
	{
		TextAsset textAsset = Resources.Load<TextAsset>("TurntableList");
		string[] lines = textAsset.text.Split(new char[]
		{
			'\r',
			'\n'
		}, StringSplitOptions.RemoveEmptyEntries);
		for (int i = 1; i < lines.Length; i++)
		{
			TurnTableList item;
			string[] cells = lines[i].Split(new char[]
			{
				','
			});
			item.id = int.Parse(cells[0]);
			item.type = int.Parse(cells[1]);
			item.param = float.Parse(cells[2], CultureInfo.InvariantCulture);
			item.rate = float.Parse(cells[3], CultureInfo.InvariantCulture);
			this.turnTableLists.Add(item);
		}
	}

	/// <summary>
	/// Indexed by currentStage. GetNextStage reads stageId to decide whether to advance. Every row
	/// needs 16 cells.
	/// </summary>
	private void ReadStageList()
	{
		TextAsset textAsset = Resources.Load<TextAsset>("StageList");
		string[] lines = textAsset.text.Split(new char[]
		{
			'\r',
			'\n'
		}, StringSplitOptions.RemoveEmptyEntries);
		for (int i = 1; i < lines.Length; i++)
		{
			StageList item;
			string[] cells = lines[i].Split(new char[]
			{
				','
			});
			item.stageId = int.Parse(cells[0]);
			item.type = int.Parse(cells[1]);
			item.parm1 = int.Parse(cells[2]);
			item.parm2 = int.Parse(cells[3]);
			item.sceneId = int.Parse(cells[4]);
			// degree scales the level-mode enemy limit in GetTotalEnemyNumLimit; degree 1 adds
			// nothing.
			item.degree = int.Parse(cells[5]);
			item.hardRate = float.Parse(cells[6], CultureInfo.InvariantCulture);
			item.specialEnemyRate = float.Parse(cells[7], CultureInfo.InvariantCulture);
			item.maxSpecialEnemyCount = int.Parse(cells[8]);
			item.extraEnemyCount = int.Parse(cells[9]);
			item.extraEnemyDPSRate = float.Parse(cells[10], CultureInfo.InvariantCulture);
			item.propRate = float.Parse(cells[11], CultureInfo.InvariantCulture);
			item.propRate1 = float.Parse(cells[12], CultureInfo.InvariantCulture);
			item.propRate2 = float.Parse(cells[13], CultureInfo.InvariantCulture);
			item.propRate3 = float.Parse(cells[14], CultureInfo.InvariantCulture);
			item.propRate4 = float.Parse(cells[15], CultureInfo.InvariantCulture);
			this.stageLists.Add(item);
		}
	}

	private void ReadSpaceDistanceList()
	{
		TextAsset textAsset = Resources.Load<TextAsset>("SpaceDistance");
		string[] lines = textAsset.text.Split(new char[]
		{
			'\r',
			'\n'
		}, StringSplitOptions.RemoveEmptyEntries);
		for (int i = 1; i < lines.Length; i++)
		{
			SpaceDistance item;
			string[] cells = lines[i].Split(new char[]
			{
				','
			});
			item.level = int.Parse(cells[0]);
			item.type = int.Parse(cells[1]);
			item.place = int.Parse(cells[2]);
			item.distance = float.Parse(cells[3], CultureInfo.InvariantCulture);
			this.spaceDistances.Add(item);
		}
	}

	private void ReadStagePropList()
	{
		TextAsset textAsset = Resources.Load<TextAsset>("StagePropList");
		string[] lines = textAsset.text.Split(new char[]
		{
			'\r',
			'\n'
		}, StringSplitOptions.RemoveEmptyEntries);
		for (int i = 1; i < lines.Length; i++)
		{
			StagePropList item;
			string[] cells = lines[i].Split(new char[]
			{
				','
			});
			item.level = int.Parse(cells[0]);
			item.time = float.Parse(cells[1], CultureInfo.InvariantCulture);
			item.rate = float.Parse(cells[2], CultureInfo.InvariantCulture);
			this.stageProps.Add(item);
		}
	}

	private void ReadRobotName()
	{
		TextAsset textAsset = Resources.Load<TextAsset>("RobotNames");
		string[] lines = textAsset.text.Split(new char[]
		{
			'\r',
			'\n'
		}, StringSplitOptions.RemoveEmptyEntries);
		for (int i = 1; i < lines.Length; i++)
		{
			RobotName item;
			string[] cells = lines[i].Split(new char[]
			{
				','
			});
			item.id = int.Parse(cells[0]);
			item.name = cells[1];
			this.robotNames.Add(item);
		}
	}

	/// <summary>
	/// The boss and endless lists are created in InitData right before these readers, after all the
	/// other tables.
	/// </summary>
	private void ReadBossConfig()
	{
		TextAsset textAsset = Resources.Load<TextAsset>("BossConfig");
		string[] lines = textAsset.text.Split(new char[]
		{
			'\r',
			'\n'
		}, StringSplitOptions.RemoveEmptyEntries);
		for (int i = 1; i < lines.Length; i++)
		{
			BossConfig item;
			string[] cells = lines[i].Split(new char[]
			{
				','
			});
			item.bossId = int.Parse(cells[0]);
			item.skillType = int.Parse(cells[1]);
			item.cd = float.Parse(cells[2], CultureInfo.InvariantCulture);
			item.param1 = float.Parse(cells[3], CultureInfo.InvariantCulture);
			item.param2 = float.Parse(cells[4], CultureInfo.InvariantCulture);
			this.bossConfigs.Add(item);
		}
	}

	private void ReadBonusBalls()
	{
		TextAsset textAsset = Resources.Load<TextAsset>("BonusBalls");
		string[] lines = textAsset.text.Split(new char[]
		{
			'\r',
			'\n'
		}, StringSplitOptions.RemoveEmptyEntries);
		for (int i = 1; i < lines.Length; i++)
		{
			BonusBalls item;
			string[] cells = lines[i].Split(new char[]
			{
				','
			});
			item.ballId = int.Parse(cells[0]);
			item.ballType = int.Parse(cells[1]);
			item.lowRate = float.Parse(cells[2], CultureInfo.InvariantCulture);
			item.highRate = float.Parse(cells[3], CultureInfo.InvariantCulture);
			item.time = float.Parse(cells[4], CultureInfo.InvariantCulture);
			item.param1 = float.Parse(cells[5], CultureInfo.InvariantCulture);
			item.param2 = float.Parse(cells[6], CultureInfo.InvariantCulture);
			this.bonusBalls.Add(item);
		}
	}

	private void ReadBossSkills()
	{
		TextAsset textAsset = Resources.Load<TextAsset>("BossSkill");
		string[] lines = textAsset.text.Split(new char[]
		{
			'\r',
			'\n'
		}, StringSplitOptions.RemoveEmptyEntries);
		for (int i = 1; i < lines.Length; i++)
		{
			BossSkills item;
			string[] cells = lines[i].Split(new char[]
			{
				','
			});
			item.skillId = int.Parse(cells[0]);
			item.skillType = int.Parse(cells[1]);
			item.time = float.Parse(cells[2], CultureInfo.InvariantCulture);
			item.lowRate = float.Parse(cells[3], CultureInfo.InvariantCulture);
			item.highRate = float.Parse(cells[4], CultureInfo.InvariantCulture);
			item.param1 = float.Parse(cells[5], CultureInfo.InvariantCulture);
			item.param2 = float.Parse(cells[6], CultureInfo.InvariantCulture);
			this.bossSkills.Add(item);
		}
	}

	/// <summary>
	/// Indexed by currentEndlessStage. The type column decides whether the limit getters use
	/// dpsRate, number and enemyTotal, or fixed large values instead.
	/// </summary>
	private void ReadEndlessStages()
	{
		TextAsset textAsset = Resources.Load<TextAsset>("EndlessStage");
		string[] lines = textAsset.text.Split(new char[]
		{
			'\r',
			'\n'
		}, StringSplitOptions.RemoveEmptyEntries);
		for (int i = 1; i < lines.Length; i++)
		{
			EndlessStage item;
			string[] cells = lines[i].Split(new char[]
			{
				','
			});
			item.stage = int.Parse(cells[0]);
			item.type = int.Parse(cells[1]);
			item.number = int.Parse(cells[2]);
			item.maxNumRate = float.Parse(cells[3], CultureInfo.InvariantCulture);
			item.dpsRate = float.Parse(cells[4], CultureInfo.InvariantCulture);
			item.propRate = float.Parse(cells[5], CultureInfo.InvariantCulture);
			item.smallRate = float.Parse(cells[6], CultureInfo.InvariantCulture);
			item.middleRate = float.Parse(cells[7], CultureInfo.InvariantCulture);
			item.largeRate = float.Parse(cells[8], CultureInfo.InvariantCulture);
			item.enemyTotal = int.Parse(cells[9]);
			item.enemyInterval = float.Parse(cells[10], CultureInfo.InvariantCulture);
			item.bounceBallRate = float.Parse(cells[11], CultureInfo.InvariantCulture);
			this.endlessStages.Add(item);
		}
	}

	private void ReadEndlessProps()
	{
		TextAsset textAsset = Resources.Load<TextAsset>("EndlessProp");
		string[] lines = textAsset.text.Split(new char[]
		{
			'\r',
			'\n'
		}, StringSplitOptions.RemoveEmptyEntries);
		for (int i = 1; i < lines.Length; i++)
		{
			EndlessProp item;
			string[] cells = lines[i].Split(new char[]
			{
				','
			});
			item.propId = int.Parse(cells[0]);
			item.type = int.Parse(cells[1]);
			item.parm1 = float.Parse(cells[2], CultureInfo.InvariantCulture);
			item.parm2 = float.Parse(cells[3], CultureInfo.InvariantCulture);
			item.rate = float.Parse(cells[4], CultureInfo.InvariantCulture);
			item.rateSpecial = float.Parse(cells[5], CultureInfo.InvariantCulture);
			this.endlessProps.Add(item);
		}
	}

	private void ReadBounceBalls()
	{
		TextAsset textAsset = Resources.Load<TextAsset>("BounceBall");
		string[] lines = textAsset.text.Split(new char[]
		{
			'\r',
			'\n'
		}, StringSplitOptions.RemoveEmptyEntries);
		for (int i = 1; i < lines.Length; i++)
		{
			BounceBall item;
			string[] cells = lines[i].Split(new char[]
			{
				','
			});
			item.bounceId = int.Parse(cells[0]);
			item.type = int.Parse(cells[1]);
			item.times = int.Parse(cells[2]);
			item.rate = float.Parse(cells[3], CultureInfo.InvariantCulture);
			item.reward = float.Parse(cells[4], CultureInfo.InvariantCulture);
			item.lowRate = float.Parse(cells[5], CultureInfo.InvariantCulture);
			item.highRate = float.Parse(cells[6], CultureInfo.InvariantCulture);
			this.bounceBalls.Add(item);
		}
	}

	private void ReadChestRewards()
	{
		TextAsset textAsset = Resources.Load<TextAsset>("ChestReward");
		string[] lines = textAsset.text.Split(new char[]
		{
			'\r',
			'\n'
		}, StringSplitOptions.RemoveEmptyEntries);
		for (int i = 1; i < lines.Length; i++)
		{
			ChestReward item;
			string[] cells = lines[i].Split(new char[]
			{
				','
			});
			item.rewardId = int.Parse(cells[0]);
			item.type = int.Parse(cells[1]);
			item.rate = float.Parse(cells[2], CultureInfo.InvariantCulture);
			this.chestRewards.Add(item);
		}
	}

	/// <summary>
	/// Each key has a fallback used on first launch or after storage is cleared: most counters
	/// start at 0, both login day counts at 1, the date strings at "-", and selectedWeapon at -1.
	/// </summary>
	private void ReadUserLocalData()
	{
		this.vibrate = PlayerPrefs.GetInt(DataObject.VIBRATE, 0);
		this.soundOff = PlayerPrefs.GetInt(DataObject.SOUNDOFF, 0);
		this.bestScore = PlayerPrefs.GetInt(DataObject.BESTSCORE, 0);
		this.bestEndlessTime = PlayerPrefs.GetFloat(DataObject.BESTENDLESSTIME, 0f);
		this.coinsAmount = PlayerPrefs.GetInt(DataObject.COINSAMOUNT, 0);
		this.starsAmount = PlayerPrefs.GetInt(DataObject.STARSAMOUNT, 0);
		this.fireSpeedLv = PlayerPrefs.GetInt(DataObject.FIRESPEEDLV, 0);
		this.firePowerLv = PlayerPrefs.GetInt(DataObject.FIREPOWERLV, 0);
		this.coinsUpgradeLv = PlayerPrefs.GetInt(DataObject.COINSUPGRADELV, 0);
		this.offlineCoinsLv = PlayerPrefs.GetInt(DataObject.OFFLINECOINSLV, 0);
		this.weapon1Lv = PlayerPrefs.GetInt(DataObject.WEAPON1LV, 0);
		this.weapon2Lv = PlayerPrefs.GetInt(DataObject.WEAPON2LV, 0);
		this.weapon3Lv = PlayerPrefs.GetInt(DataObject.WEAPON3LV, 0);
		this.weapon4Lv = PlayerPrefs.GetInt(DataObject.WEAPON4LV, 0);
		this.currentScene = PlayerPrefs.GetInt(DataObject.CURRENTSCENE, 0);
		this.registerDate = PlayerPrefs.GetString(DataObject.REGISTERDATE, "-");
		this.loginTime = PlayerPrefs.GetString(DataObject.LOGINTIME, "-");
		this.lastSignInTime = PlayerPrefs.GetString(DataObject.LASTSIGNINTIME, "-");
		this.dailyReward = PlayerPrefs.GetInt(DataObject.DAILYREWARD, 0);
		this.selectedTank = PlayerPrefs.GetInt(DataObject.SELECTEDTANK, 0);
		this.selectedWeapon = PlayerPrefs.GetInt(DataObject.SELECTEDWEAPON, -1);
		this.currentStage = PlayerPrefs.GetInt(DataObject.CURRENTSTAGE, 0);
		this.videoAdsAmount = PlayerPrefs.GetInt(DataObject.VIDEOADSAMOUNT, 0);
		this.doubleAdsAmount = PlayerPrefs.GetInt(DataObject.DOUBLEADSAMOUNT, 0);
		this.continuousLoginDays = PlayerPrefs.GetInt(DataObject.CONTINUOUSLOGINDAYS, 1);
		this.loginDays = PlayerPrefs.GetInt(DataObject.LOGINDAYS, 1);
		this.lastLoginTime = PlayerPrefs.GetString(DataObject.LASTLOGINTIME, "-");
		this.brokenBalls = PlayerPrefs.GetInt(DataObject.BROKENBALLS, 0);
		this.currentMode = PlayerPrefs.GetInt(DataObject.CURRENTMODE, 0);
		// ioMode is assigned, not read, so any value it held before is replaced by RankMode.stages
		// at load.
		this.ioMode = (int)RankMode.stages;
		this.bestScoreEndless = PlayerPrefs.GetInt(DataObject.BESTSCOREENDLESS, 0);
		this.noAds = PlayerPrefs.GetInt(DataObject.NOADS, 0);
		this.restored = PlayerPrefs.GetInt(DataObject.RESTORED, 0);
		this.endlessOpend = PlayerPrefs.GetInt(DataObject.ENDLESSOPEND, 0);
		this.playTimes = PlayerPrefs.GetInt(DataObject.PLAYTIMES, 0);
	}

	/// <summary>
	/// Saves immediately after every set, so the value is on disk even if the app stops right
	/// afterwards. The in-memory property is not touched; callers update it themselves, as
	/// SetUpgradeLv and SetNoAds do.
	/// </summary>
	public void WriteUserLocalIntData(string name, int value)
	{
		PlayerPrefs.SetInt(name, value);
		PlayerPrefs.Save();
	}

	public void WriteUserLocalStringData(string name, string value)
	{
		PlayerPrefs.SetString(name, value);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Adds the table speed at the player's level to Common's base initFireSpeed. For example,
	/// level 5 with speed 12 and initFireSpeed 20 gives 32.
	/// </summary>
	public int GetCurrFireSpeed()
	{
		return this.fireSpeeds[this.fireSpeedLv].speed + this.commonData.initFireSpeed;
	}

	/// <summary>
	/// Returns a fixed row rather than the player's row: any level below 149 reads row 199, and
	/// level 149 or higher reads row 299. The table therefore needs at least 300 rows for the
	/// second branch. For example, level 100 with row 199 speed 40 and initFireSpeed 20 returns 60.
	/// </summary>
	public int GetPropFireSpeed()
	{
		if (this.fireSpeedLv < 149)
		{
			return this.fireSpeeds[199].speed + this.commonData.initFireSpeed;
		}
		return this.fireSpeeds[299].speed + this.commonData.initFireSpeed;
	}

	/// <summary>
	/// Base damage per second is fire speed times the power at firePowerLv; with isBase true, the
	/// weapon is ignored. Otherwise one of four weapon formulas is added on top, chosen by
	/// selectedWeapon and fed by that weapon's table row and Common's string parameters. For
	/// example, speed 30 and power 2.5 give a base of 75.
	/// </summary>
	public float GetDps(bool isBase = false)
	{
		float baseDps = (this.fireSpeeds[this.fireSpeedLv].speed + this.commonData.initFireSpeed) * this.firePowers[this.firePowerLv].power;
		if (isBase)
		{
			return baseDps;
		}
		float weaponDps = 0f;
		// selectedWeapon of -1, or any value above 3, matches no case and leaves weaponDps at 0.
		switch (this.selectedWeapon)
		{
		case 0:
			// Trace for weapon 0: damage 10, parm1 "2", range 3, parm2 "0.01" and level 5 give 10
			// / 2 * 3 * (1 - 0.05) = 14.25.
			weaponDps = this.weaponUpdates1[this.weapon1Lv].damage / float.Parse(this.commonData.weapon1DpsParm1, CultureInfo.InvariantCulture) * this.weaponUpdates1[this.weapon1Lv].range * (1f - float.Parse(this.commonData.weapon1DpsParm2, CultureInfo.InvariantCulture) * this.weapon1Lv);
			break;
		case 1:
			weaponDps = this.weaponUpdates2[this.weapon2Lv].speed * this.weaponUpdates2[this.weapon2Lv].damage * (1f - float.Parse(this.commonData.weapon2DpsParm1, CultureInfo.InvariantCulture)) * this.weapon2Lv * float.Parse(this.commonData.weapon2DpsParm2, CultureInfo.InvariantCulture);
			break;
		case 2:
			// The interval is inverted here, so a shorter interval raises the result; an interval
			// of 0.5 contributes a factor of 2.
			weaponDps = 1f / this.weaponUpdates3[this.weapon3Lv].interval * float.Parse(this.commonData.weapon3DpsParm1, CultureInfo.InvariantCulture) * this.weaponUpdates3[this.weapon3Lv].width * (float.Parse(this.commonData.weapon3DpsParm2, CultureInfo.InvariantCulture) - float.Parse(this.commonData.weapon3DpsParm3, CultureInfo.InvariantCulture) * this.weapon3Lv);
			break;
		case 3:
			weaponDps = this.weaponUpdates4[this.weapon4Lv].damage / float.Parse(this.commonData.weapon4DpsParm1, CultureInfo.InvariantCulture) * this.weaponUpdates4[this.weapon4Lv].interval * (float.Parse(this.commonData.weapon4DpsParm2, CultureInfo.InvariantCulture) - float.Parse(this.commonData.weapon4DpsParm3, CultureInfo.InvariantCulture) * this.weapon4Lv);
			break;
		}
		// The tryout multiplier applies only in level mode, and only when the selected weapon is
		// the one on tryout. The selectedWeapon >= 0 test keeps the array index from being
		// negative.
		if (this.currentMode == (int)GameMode.level && this.selectedWeapon >= 0 && this.tryoutWeapon == this.selectedWeapon)
		{
			weaponDps *= float.Parse(this.commonData.weaponTryoutDps[this.selectedWeapon], CultureInfo.InvariantCulture);
		}
		return baseDps + weaponDps;
	}

	/// <summary>
	/// In level mode, the limit is the damage per second times Common's dpsRate, raised by
	/// totalNumParm for each degree above 1. For example, dps 100, dpsRate 5, degree 3 and
	/// totalNumParm 0.1 give 100 * 5 * 1.2 = 600. Endless normal stages use the stage's own
	/// dpsRate, type 2 stages return 100000000, and any other mode or type returns 0.
	/// </summary>
	public float GetTotalEnemyNumLimit()
	{
		float result = 0f;
		if (this.currentMode == (int)GameMode.level)
		{
			result = this.GetDps(false) * float.Parse(this.commonData.dpsRate, CultureInfo.InvariantCulture) * (1f + (this.stageLists[this.currentStage].degree - 1) * float.Parse(this.commonData.totalNumParm, CultureInfo.InvariantCulture));
		}
		else if (this.currentMode == (int)GameMode.endless)
		{
			if (this.endlessStages[this.currentEndlessStage].type == (int)EndlessType.normal)
			{
				result = this.GetDps(false) * this.endlessStages[this.currentEndlessStage].dpsRate;
			}
			else if (this.endlessStages[this.currentEndlessStage].type == 2)
			{
				result = 100000000f;
			}
		}
		return result;
	}

	/// <summary>
	/// Follows the same branches as GetTotalEnemyNumLimit: Common's maxEnemyActive in level mode,
	/// the stage's number for endless normal stages, 99999999 for endless type 2, and 0 otherwise.
	/// </summary>
	public int GetMaxActiveLimit()
	{
		int result = 0;
		if (this.currentMode == (int)GameMode.level)
		{
			result = this.commonData.maxEnemyActive;
		}
		else if (this.currentMode == (int)GameMode.endless)
		{
			if (this.endlessStages[this.currentEndlessStage].type == (int)EndlessType.normal)
			{
				result = this.endlessStages[this.currentEndlessStage].number;
			}
			else if (this.endlessStages[this.currentEndlessStage].type == 2)
			{
				result = 99999999;
			}
		}
		return result;
	}

	/// <summary>
	/// Looks up the scene object named BossObject on every call, so that object and its BossCtrl
	/// must exist or the call throws. Boss stage 1 gives 1, and each later stage adds
	/// bossEnemyParm; stage 3 with "0.5" gives 2.
	/// </summary>
	public float GetBossEnemyParm()
	{
		return 1f + (GameObject.Find("BossObject").GetComponent<BossCtrl>().GetBossEnemyStage() - 1) * float.Parse(this.commonData.bossEnemyParm, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Below stage 10, returns 2 without reading storage. From stage 10 on, returns the stored
	/// value for this car, or 0 if none was saved.
	/// </summary>
	public int GetCarTryout(int carId)
	{
		if (this.currentStage < 10)
		{
			return 2;
		}
		return PlayerPrefs.GetInt(DataObject.CARTRYOUT + carId, 0);
	}

	/// <summary>
	/// Stores the status under a key made of CARTRYOUT plus the car id. GetCarTryout ignores this
	/// value while currentStage is below 10.
	/// </summary>
	public void SetCarTryout(int carId, int status)
	{
		this.WriteUserLocalIntData(DataObject.CARTRYOUT + carId, status);
	}

	/// <summary>
	/// Car 0 always reports 1 without reading storage, so it can never appear in GetCarUnlockList.
	/// Other cars default to 0 until SetCarUnlocked stores 1.
	/// </summary>
	public int GetCarState(int carNum)
	{
		if (carNum == 0)
		{
			return 1;
		}
		return PlayerPrefs.GetInt(DataObject.CARSTATE + carNum, 0);
	}

	/// <summary>
	/// Stores 1, the same value GetCarState reports for car 0.
	/// </summary>
	public void SetCarUnlocked(int carNum)
	{
		this.WriteUserLocalIntData(DataObject.CARSTATE + carNum, 1);
	}

	/// <summary>
	/// Scene 0 is fixed at 1 the same way, so GetSceneUnlockList never lists it.
	/// </summary>
	public int GetSceneState(int sceneNum)
	{
		if (sceneNum == 0)
		{
			return 1;
		}
		return PlayerPrefs.GetInt(DataObject.SCENESTATE + sceneNum, 0);
	}

	public void SetSceneUnlocked(int sceneNum)
	{
		this.WriteUserLocalIntData(DataObject.SCENESTATE + sceneNum, 1);
	}

	/// <summary>
	/// Checks as many weapon indexes as Common's weaponUnlockStages has entries, and returns true
	/// at the first whose stored status equals tryout.
	/// </summary>
	public bool HasWeaponAvailable()
	{
		for (int i = 0; i < this.commonData.weaponUnlockStages.Length; i++)
		{
			if (this.GetWeaponStatus(i) == (int)WeaponStatusType.tryout)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Unlocks at most one weapon per call: the lowest index whose unlock stage has been reached
	/// and whose status is still locked. Returns that index, or -1 if there is none. For example,
	/// with stages {5, 10}, currentStage 12 and both weapons locked, the first call returns 0 and
	/// the next returns 1.
	/// </summary>
	public int CheckWeaponCleared()
	{
		for (int i = 0; i < this.commonData.weaponUnlockStages.Length; i++)
		{
			if (this.currentStage >= this.commonData.weaponUnlockStages[i] && this.GetWeaponStatus(i) == (int)WeaponStatusType.locked)
			{
				this.SetWeaponUnlocked(i);
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// Stored per weapon under WEAPONSTATE plus the index; returns 0 when nothing is saved.
	/// </summary>
	public int GetWeaponStatus(int weaponNum)
	{
		return PlayerPrefs.GetInt(DataObject.WEAPONSTATE + weaponNum, 0);
	}

	/// <summary>
	/// Unlocking stores the tryout status; there is no separate unlocked value.
	/// </summary>
	public void SetWeaponUnlocked(int weaponNum)
	{
		this.WriteUserLocalIntData(DataObject.WEAPONSTATE + weaponNum, (int)WeaponStatusType.tryout);
	}

	/// <summary>
	/// Unlike CheckWeaponCleared, this needs an exact stage match and does not read the stored
	/// status. It writes tryout for the first matching index whatever that weapon's status was.
	/// </summary>
	public bool CheckWeaponUnlock(int currentStage)
	{
		for (int i = 0; i < this.commonData.weaponUnlockStages.Length; i++)
		{
			if (currentStage == this.commonData.weaponUnlockStages[i])
			{
				this.SetWeaponUnlocked(i);
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// During a level-mode tryout, once UtilsCtrl reports isWeaponTryoutClear, raises the selected
	/// weapon to its table's last row. The raise is in memory only; nothing is written, and
	/// ResetWeaponLevel later restores the saved level.
	/// </summary>
	public void CheckTryingMaxWeapon()
	{
		if (this.currentMode == (int)GameMode.level && this.tryoutWeapon == this.selectedWeapon && UtilsCtrl.Instance.isWeaponTryoutClear)
		{
			switch (this.selectedWeapon)
			{
			case 0:
				this.weapon1Lv = this.weaponUpdates1.Count - 1;
				break;
			case 1:
				this.weapon2Lv = this.weaponUpdates2.Count - 1;
				break;
			case 2:
				this.weapon3Lv = this.weaponUpdates3.Count - 1;
				break;
			case 3:
				this.weapon4Lv = this.weaponUpdates4.Count - 1;
				break;
			}
		}
	}

	/// <summary>
	/// Reloads the tried weapon's level from PlayerPrefs, discarding any in-memory raise. It then
	/// ends the tryout by setting tryoutWeapon to -1 and saving playTimes as 0. Does nothing
	/// outside level mode or when the selected weapon is not the tryout weapon.
	/// </summary>
	public void ResetWeaponLevel()
	{
		if (this.currentMode == (int)GameMode.level)
		{
			if (this.tryoutWeapon == this.selectedWeapon)
			{
				switch (this.selectedWeapon)
				{
				case 0:
					this.weapon1Lv = PlayerPrefs.GetInt(DataObject.WEAPON1LV, 0);
					break;
				case 1:
					this.weapon2Lv = PlayerPrefs.GetInt(DataObject.WEAPON2LV, 0);
					break;
				case 2:
					this.weapon3Lv = PlayerPrefs.GetInt(DataObject.WEAPON3LV, 0);
					// Weapon 2 also resets the light scale on the Weapon component of the object
					// named Character; the call throws if that object is absent.
					GameObject.Find("Character").GetComponent<Weapon>().ResetWeaponLightScale();
					break;
				case 3:
					this.weapon4Lv = PlayerPrefs.GetInt(DataObject.WEAPON4LV, 0);
					break;
				}
				// Because the tryout is cleared after the reload, a second call finds no match and
				// leaves every level untouched.
				this.tryoutWeapon = -1;
				this.playTimes = 0;
				this.WriteUserLocalIntData(DataObject.PLAYTIMES, this.playTimes);
			}
		}
	}

	/// <summary>
	/// Maps a scene unlock type to its localized label; unknown ids yield an empty string.
	/// </summary>
	public string GetSceneUnlockedTypeString(int id)
	{
		string result = string.Empty;
		switch (id)
		{
		case 1:
			result = this.localizationData.signInDay;
			break;
		case 2:
			result = this.localizationData.getPointsPerGame;
			break;
		case 3:
			result = this.localizationData.brokenUpBalls;
			break;
		}
		return result;
	}

	/// <summary>
	/// Same mapping for the four car unlock types, with an empty string for any other id.
	/// </summary>
	public string GetCarUnlockedTypeString(int id)
	{
		string result = string.Empty;
		switch (id)
		{
		case 1:
			result = this.localizationData.signInDay;
			break;
		case 2:
			result = this.localizationData.continuousLoginDay;
			break;
		case 3:
			result = this.localizationData.reviveTimes;
			break;
		case 4:
			result = this.localizationData.doubleCoinsTimes;
			break;
		}
		return result;
	}

	/// <summary>
	/// Raises one of four levels by one and saves it: id 0 is fire speed, 1 fire power, 2 coins
	/// upgrade and 3 offline coins; other ids change nothing. There is no upper check here, so
	/// callers must keep each level within its table, which the getters index by position.
	/// </summary>
	public void SetUpgradeLv(int upgradeId)
	{
		if (upgradeId == 0)
		{
			this.fireSpeedLv++;
			this.WriteUserLocalIntData(DataObject.FIRESPEEDLV, this.fireSpeedLv);
		}
		else if (upgradeId == 1)
		{
			this.firePowerLv++;
			this.WriteUserLocalIntData(DataObject.FIREPOWERLV, this.firePowerLv);
		}
		else if (upgradeId == 2)
		{
			this.coinsUpgradeLv++;
			this.WriteUserLocalIntData(DataObject.COINSUPGRADELV, this.coinsUpgradeLv);
		}
		else if (upgradeId == 3)
		{
			this.offlineCoinsLv++;
			this.WriteUserLocalIntData(DataObject.OFFLINECOINSLV, this.offlineCoinsLv);
		}
	}

	/// <summary>
	/// Stays on the current stage when its stageId is at least the row count, otherwise moves one
	/// row on. For example, with 50 rows numbered 1 to 50, index 49 has stageId 50 and is returned
	/// unchanged.
	/// </summary>
	public int GetNextStage()
	{
		if (this.stageLists[this.currentStage].stageId >= this.stageLists.Count)
		{
			return this.currentStage;
		}
		return this.currentStage + 1;
	}

	/// <summary>
	/// Same rule for endless stages, comparing the stage column with the endless row count.
	/// </summary>
	public int GetNextEndlessStage()
	{
		if (this.endlessStages[this.currentEndlessStage].stage >= this.endlessStages.Count)
		{
			return this.currentEndlessStage;
		}
		return this.currentEndlessStage + 1;
	}

	/// <summary>
	/// progress is the fraction still missing: 1 minus current over target. Type 1 counts
	/// dailyReward, 2 continuousLoginDays, 3 videoAdsAmount and 4 doubleAdsAmount; 3 of 10 gives
	/// 0.7. The value is not clamped, so passing the target makes it negative. Other types report 1
	/// with a total of 1.
	/// </summary>
	public ProgressData GetCarUnLockProgress(int carId)
	{
		// ProgressData is filled field by field, and each branch sets all three fields before the
		// return.
		ProgressData result;
		if (this.carLists[carId].type == 1)
		{
			result.progress = 1f - this.dailyReward * 1f / this.carLists[carId].parm1;
			result.current = this.dailyReward;
			result.total = this.carLists[carId].parm1;
		}
		else if (this.carLists[carId].type == 2)
		{
			result.progress = 1f - this.continuousLoginDays * 1f / this.carLists[carId].parm1;
			result.current = this.continuousLoginDays;
			result.total = this.carLists[carId].parm1;
		}
		else if (this.carLists[carId].type == 3)
		{
			result.progress = 1f - this.videoAdsAmount * 1f / this.carLists[carId].parm1;
			result.current = this.videoAdsAmount;
			result.total = this.carLists[carId].parm1;
		}
		else if (this.carLists[carId].type == 4)
		{
			result.progress = 1f - this.doubleAdsAmount * 1f / this.carLists[carId].parm1;
			result.current = this.doubleAdsAmount;
			result.total = this.carLists[carId].parm1;
		}
		else
		{
			result.progress = 1f;
			result.current = 0;
			result.total = 1;
		}
		return result;
	}

	/// <summary>
	/// Type 1 counts dailyReward and type 3 brokenBalls. Type 2 always reports progress 1 with
	/// current 0, whatever the player has done, but still returns the row's target as total.
	/// </summary>
	public ProgressData GetSceneUnLockProgress(int sceneId)
	{
		ProgressData result;
		if (this.sceneLists[sceneId].type == 1)
		{
			result.progress = 1f - this.dailyReward * 1f / this.sceneLists[sceneId].parm1;
			result.current = this.dailyReward;
			result.total = this.sceneLists[sceneId].parm1;
		}
		else if (this.sceneLists[sceneId].type == 2)
		{
			result.progress = 1f;
			result.current = 0;
			result.total = this.sceneLists[sceneId].parm1;
		}
		else if (this.sceneLists[sceneId].type == 3)
		{
			result.progress = 1f - this.brokenBalls * 1f / this.sceneLists[sceneId].parm1;
			result.current = this.brokenBalls;
			result.total = this.sceneLists[sceneId].parm1;
		}
		else
		{
			result.progress = 1f;
			result.current = 0;
			result.total = 1;
		}
		return result;
	}

	/// <summary>
	/// Collects still-locked scenes of the given type whose parm1 target the passed value meets,
	/// each as one SKIN drop. It only lists them and unlocks nothing. For example, parm 20 with
	/// type 2 lists every locked type-2 scene whose parm1 is 20 or less. Other types give an empty
	/// list.
	/// </summary>
	public List<DropData> GetSceneUnlockList(int type, int parm)
	{
		List<DropData> list = new List<DropData>();
		if (type == 2)
		{
			for (int i = 0; i < this.sceneLists.Count; i++)
			{
				if (this.sceneLists[i].type == 2 && this.GetSceneState(i) == 0)
				{
					if (parm >= this.sceneLists[i].parm1)
					{
						DropData item;
						item.dropType = DropType.SKIN;
						item.id = i;
						item.num = 1;
						list.Add(item);
					}
				}
			}
		}
		else if (type == 3)
		{
			for (int i = 0; i < this.sceneLists.Count; i++)
			{
				if (this.sceneLists[i].type == 3 && this.GetSceneState(i) == 0)
				{
					if (parm >= this.sceneLists[i].parm1)
					{
						DropData item;
						item.dropType = DropType.SKIN;
						item.id = i;
						item.num = 1;
						list.Add(item);
					}
				}
			}
		}
		return list;
	}

	/// <summary>
	/// Same pattern for cars, as CAR drops, but the counter comes from a stored field chosen by
	/// type: 2 uses continuousLoginDays, 3 videoAdsAmount and 4 doubleAdsAmount. Type 1 and any
	/// other type give an empty list.
	/// </summary>
	public List<DropData> GetCarUnlockList(int type)
	{
		List<DropData> list = new List<DropData>();
		if (type == 2)
		{
			for (int i = 0; i < this.carLists.Count; i++)
			{
				if (this.carLists[i].type == 2 && this.GetCarState(i) == 0)
				{
					if (this.continuousLoginDays >= this.carLists[i].parm1)
					{
						DropData item;
						item.dropType = DropType.CAR;
						item.id = i;
						item.num = 1;
						list.Add(item);
					}
				}
			}
		}
		else if (type == 3)
		{
			for (int i = 0; i < this.carLists.Count; i++)
			{
				if (this.carLists[i].type == 3 && this.GetCarState(i) == 0)
				{
					if (this.videoAdsAmount >= this.carLists[i].parm1)
					{
						DropData item;
						item.dropType = DropType.CAR;
						item.id = i;
						item.num = 1;
						list.Add(item);
					}
				}
			}
		}
		else if (type == 4)
		{
			for (int i = 0; i < this.carLists.Count; i++)
			{
				if (this.carLists[i].type == 4 && this.GetCarState(i) == 0)
				{
					if (this.doubleAdsAmount >= this.carLists[i].parm1)
					{
						DropData item;
						item.dropType = DropType.CAR;
						item.id = i;
						item.num = 1;
						list.Add(item);
					}
				}
			}
		}
		return list;
	}

	/// <summary>
	/// Scales a raw amount by Common's rate for the current mode, the coin upgrade bonus and the
	/// selected car's gold_level. A gold_level of 3 is neutral, and each step changes coins by 5
	/// percent. For example, num 100, rate "1", bonus 1.2 and gold_level 5 give 100 * 1 * 1.2 * 1.1
	/// = 132. Modes other than level and endless return 0.
	/// </summary>
	public float GetCoins(float num)
	{
		float result = 0f;
		if (this.currentMode == (int)GameMode.level)
		{
			result = num * float.Parse(this.commonData.coinsCountRate, CultureInfo.InvariantCulture) * this.coinsUpgrades[this.coinsUpgradeLv].bonus * (1f + (this.carLists[this.selectedTank].gold_level - 3f) * 0.05f);
		}
		else if (this.currentMode == (int)GameMode.endless)
		{
			result = num * float.Parse(this.commonData.coinsCountRateEndless, CultureInfo.InvariantCulture) * this.coinsUpgrades[this.coinsUpgradeLv].bonus * (1f + (this.carLists[this.selectedTank].gold_level - 3f) * 0.05f);
		}
		return result;
	}

	/// <summary>
	/// Ten times the full damage per second, adjusted by 10 percent for each step of dailyReward
	/// away from 6, then rounded up. For example, dps 50 with dailyReward 8 gives ceil(50 * 10 *
	/// 1.2) = 600, while dailyReward 0 scales the same base by 0.4.
	/// </summary>
	public int GetSignInCoins()
	{
		return Mathf.CeilToInt(this.GetDps(false) * 10f * (1f + (this.dailyReward - 6) * 0.1f));
	}

	/// <summary>
	/// Level mode returns the stage row's parm1. Endless normal stages return enemyTotal minus 2,
	/// so 30 becomes 28. Other endless types and other modes return 0.
	/// </summary>
	public int GetStageTotalEnemy()
	{
		int result = 0;
		if (this.currentMode == (int)GameMode.level)
		{
			result = this.stageLists[this.currentStage].parm1;
		}
		else if (this.currentMode == (int)GameMode.endless)
		{
			if (this.endlessStages[this.currentEndlessStage].type == (int)EndlessType.normal)
			{
				result = this.endlessStages[this.currentEndlessStage].enemyTotal - 2;
			}
		}
		return result;
	}

	/// <summary>
	/// Updates the field and saves it in one step, as SetRestored does for its flag.
	/// </summary>
	public void SetNoAds(int adStatus)
	{
		this.noAds = adStatus;
		this.WriteUserLocalIntData(DataObject.NOADS, this.noAds);
	}

	public void SetRestored(int restoredStatus)
	{
		this.restored = restoredStatus;
		this.WriteUserLocalIntData(DataObject.RESTORED, this.restored);
	}
}
