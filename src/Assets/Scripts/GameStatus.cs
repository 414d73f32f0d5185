/*
 * Holds the shared enums and plain data types: game and boss states, modes, ball kinds, skill
 * codes, and spawn data for coins and props.
 */
using UnityEngine;

public enum GameStatus
{
	IDEL,
	READY,
	ANIMATION,
	GAMING,
	GAMEPAUSE,
	GAMEOVER,
	BOSSREADY,
	BOSSCOMMING,
	BOSSING
}

public enum BossModeStatus
{
	BOSSNULL,
	UNREADY,
	READY,
	BOSSGAMGING
}

//游戏模式(关卡->0，无尽->1)
public enum GameMode
{
	NORMAL = 0,
	ENDLESS = 1,
	/// <summary>
	/// The lowercase members alias the uppercase ones, so level equals NORMAL, both 0.
	/// </summary>
	level = 0,
	endless = 1
}

public enum EndlessType
{
	normal = 1
}

//怪物类型(0->炸弹，1->冰冻，2->暴走，3->金币翻倍，4->Boss)
public enum BallType
{
	bomb,
	ice,
	mad,
	doubleCoins,
	boss
}

//车辆技能(skillType)
public class QuotaType
{
	public const int SENDPROP = 10;  //送道具
	public const int SENDELEC = 20;  //电球
}

public struct CoinData
{
	public int coin;
	public Vector3 initPos;
	public Vector3 hSpeed;
	public Vector3 rSpeed;
}

public struct PropData
{
	public int propId;
	public Vector3 initPos;
	public Vector3 hSpeed;
	public Vector3 rSpeed;
}
