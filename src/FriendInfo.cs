/// <summary>
/// Data record with public fields only and no behavior; callers fill and read every field directly.
/// </summary>
public class FriendInfo
{
	public int nJob;
	public int nLevel;
	public string strName;
	public string strRandomNumber;
	public long uid1;
	public long uid2;
	public long time;
	public bool bPointSend;
	public int nPvPScore;
	public int nPvBScore;
}
