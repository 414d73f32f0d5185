/// <summary>
/// ScreenEdge groups a depth, four border values, a width and a height; the enums name touch
/// targets, scenes, match modes, weapon states, yes/no values and offline-time indexes.
/// </summary>
public struct ScreenEdge
{
	public float gamePosZ;
	public float leftBorder;
	public float rightBorder;
	public float topBorder;
	public float downBorder;
	public float width;
	public float height;
}

public enum TouchedType
{
	GAME,
	UI,
	SKINPANEL,
	DAILYPANEL,
	CARPANEL,
	DROPPANEL,
	FEEDBACKPANEL
}

public enum SceneType
{
	loading = 0,
	scene1 = 1
}

//匹配模式(DataCtrl.ioMode)
public enum RankMode
{
	stages = 0,
	rank = 1
}

public enum WeaponStatusType
{
	locked = 0,
	tryout = 1  //已解锁，可试用
}

public enum State
{
	no = 0,
	yes = 1
}

//离线时间(GetOfflineTimeCount 的下标)
public enum OfflineTime
{
	hour,
	min,
	sec,
	secFromStr
}
