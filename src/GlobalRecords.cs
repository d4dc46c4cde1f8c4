using System.Collections.Generic;

/// <summary>
/// An event read from Data/EventData that has not started yet; the key is nKind * 100 +
/// nDetailsKind.
/// </summary>
public class EventInfo
{
	public int nKind;
	public int nDetailsKind;
	public long lStartTime;
	public long lEndTime;
	public int[] nArrayMonsterSoulUID = new int[4];
}

// 업적 하나 (kind * 100 + detail)의 진행 상태, 단계는 0부터
public class AchievementInfo_DetailsKind
{
	public Dictionary<int, AchievementRecord> Dic_Step = new Dictionary<int, AchievementRecord>();
	public int nCurrrntAchievementStep;
	public int nCurrrntFinishedCount;
	public int nAddFinshedCount;
	public int nDisplayKind;
	public int nReceivingCompensationStep;
	public bool bCompleted;
	public bool bRequestOfCompensation;
}

// 업적 한 단계: 목표 횟수와 stAchievementInfo_Client 키
public class AchievementRecord
{
	public int nFinishedCount;
	public int nInfoUID;
}
