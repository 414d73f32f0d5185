// 数据表的行结构（DataCtrl 读取 Resources 下的 csv 填充）

public struct FireSpeed
{
	/// <summary>
	/// Kept as written in the csv; UpgradeAnimEvent never reads it and finds rows by their position
	/// in the list instead.
	/// </summary>
	public int level;
	public int speed;
	/// <summary>
	/// Coins charged to reach this row's level. UpgradeAnimEvent.GetCost reads the row at index
	/// current level + 1, so at level 2 the price comes from fireSpeeds[3], and a list with no such
	/// index counts as maxed out.
	/// </summary>
	public int cost;
}

/// <summary>
/// Upgrade kind 1 in UpgradeAnimEvent: firePowers is indexed by level in the same way as
/// fireSpeeds, and the cost of the row after the current level is the next price.
/// </summary>
public struct FirePower
{
	public int level;
	public float power;
	public int cost;
}

/// <summary>
/// Upgrade kind 2 in UpgradeAnimEvent through the coinsUpgrades list; the row at index level + 1
/// gives the next purchase's cost.
/// </summary>
public struct CoinsUpgrade
{
	public int level;
	public float bonus;
	public int cost;
}

/// <summary>
/// Upgrade kind 3 in UpgradeAnimEvent through the offlineCoins list; GetCost's default branch reads
/// it, so any kind above 2 lands here.
/// </summary>
public struct OfflineCoins
{
	public int level;
	public float bonus;
	public int cost;
}

public struct WeaponUpdate1
{
	public int level;
	public float damage;
	public float range;
	public int coins;
}

public struct WeaponUpdate2
{
	public int level;
	public float speed;
	public float damage;
	public int coins;
}

public struct WeaponUpdate3
{
	public int level;
	public float interval;
	public float width;
	public int coins;
}

public struct WeaponUpdate4
{
	public int level;
	public float interval;
	public float damage;
	public int coins;
}

public struct SignAward
{
	public int id;
	public int type;
	public int award;
}

public struct SceneList
{
	public int id;
	public int type;  //解锁方式(1->签到天数，2->单局分数，3->打碎球数)
	public int parm1;
	public string desc;
}

public struct CarsList
{
	public int id;
	public int type;  //解锁方式(0->默认或购买，1->签到天数，2->连续登录天数，3->复活次数，4->双倍金币次数)
	public int parm1;
	public int skillType;  //技能(10->送道具，20->电球，30->引力，40->光，50->暴走)
	public float shape_level;
	public float gold_level;
	public float parm2;
	public float parm3;
	public float parm4;
	public float parm5;
	public float parm6;
	public float parm7;
	public float parm8;
	public float totalEnergy;
}

public struct StageList
{
	public int stageId;
	public int type;  //关卡类型(1->普通，2->Boss)
	public int parm1;
	public int parm2;
	public int sceneId;
	public int degree;
	public float hardRate;
	public float specialEnemyRate;
	public int maxSpecialEnemyCount;
	public int extraEnemyCount;
	public float extraEnemyDPSRate;
	public float propRate;
	public float propRate1;
	public float propRate2;
	public float propRate3;
	public float propRate4;
}

public struct SpaceDistance
{
	public int level;
	public int type;
	public int place;
	public float distance;
}

public struct StagePropList
{
	public int level;
	public float time;
	public float rate;
}

public struct TurnTableList
{
	public int id;
	public int type;
	public float param;
	public float rate;
}

public struct BossConfig
{
	public int bossId;
	public int skillType;
	public float cd;
	public float param1;
	public float param2;
}

public struct BonusBalls
{
	public int ballId;
	public int ballType;
	public float lowRate;
	public float highRate;
	public float time;
	public float param1;
	public float param2;
}

public struct BossSkills
{
	public int skillId;
	public int skillType;
	public float time;
	public float lowRate;
	public float highRate;
	public float param1;
	public float param2;
}

public struct EndlessStage
{
	public int stage;
	public int type;
	public int number;
	public float maxNumRate;
	public float dpsRate;
	public float propRate;
	public float smallRate;
	public float middleRate;
	public float largeRate;
	public int enemyTotal;
	public float enemyInterval;
	public float bounceBallRate;
}

public struct EndlessProp
{
	public int propId;
	public int type;
	public float parm1;
	public float parm2;
	public float rate;
	public float rateSpecial;
}

public struct BounceBall
{
	public int bounceId;
	public int type;
	public int times;
	public float rate;
	public float reward;
	public float lowRate;
	public float highRate;
}

public struct ChestReward
{
	public int rewardId;
	public int type;
	public float rate;
}

public struct LocalAdsList
{
	public int id;
	public string gp;
	public string appstore;
}

public struct RobotName
{
	public int id;
	public string name;
}

public struct ProgressData
{
	public float progress;
	public int current;
	public int total;
}

public struct DropData
{
	public DropType dropType;
	public int id;
	public int num;
}

public enum DropType
{
	COIN,
	NOADSCOIN,  //去广告礼包金币
	SKIN,
	CAR,
	SPEEDLV,
	POWERLV,
	COINSLV,
	OFFLINELV
}

public enum IAPType
{
	NONE,
	PURCHASE,
	RESTORE
}
