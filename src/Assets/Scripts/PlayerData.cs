//匹配模式玩家数据
public struct PlayerData
{
	/// <summary>
	/// PlayerData is a struct, so an assignment copies every field.
	/// </summary>
	public int playerId;
	public string playerName;
	public int score;
	public float dps;
	public int lifeTime;
	public bool isMe;
}
