using System.Collections.Generic;
using FenneVo;

//jsonreader에서 Table에 접근하기 쉽게 해주기 위한 형 재정의.
using MonsterDataTable	=	System.Collections.Generic.Dictionary<int, FenneVo.stClientMonsterData>;
using LevelRangeIndex	=	System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<int>>;
using MonsterTableIndex =	System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<int>>;
using CardMixData = System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<int>>;
using SkillData = System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<int>>;

//던전 - 연결스테이지 - Matching 스테이지 + 네비게이션 데이터
public class stNavigationStageInfo
{
	public int stageNumber;			// 고유넘버
	public int chapterInNumber;		// 고유넘버의 챕터
	public int nChapterIndex;		// 챕터 위치
	public int nAreaIndex;			// Area 위치
	/// <summary>
	/// One flag per difficulty, three entries.
	/// </summary>
	public bool[] bDifficulty = new bool[3];
}

//던전 - 연결스테이지 - Matching 스테이지 데이터
public class stMonsterPiece_ConnectStage
{
	/// <summary>
	/// Navigation info per stage, keyed by stage number.
	/// </summary>
	public Dictionary<int, stNavigationStageInfo> Dic_NavigationStageInfo = new Dictionary<int,stNavigationStageInfo>();
}
