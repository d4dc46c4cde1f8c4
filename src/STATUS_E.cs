/// <summary>
/// Values run GOLD 0, SOUL 1, CARD 2 in declaration order, so inserting a member renumbers every
/// later one.
/// </summary>
public enum DungeonOutputProbability
{
    GOLD,   // 골드
    SOUL,   // 소울
    CARD,   // 몬스터 카드
}

/// <summary>
/// Only Upgrade and Work show a timer; the End states wait without one. None is 0, so an unset
/// state reads as None.
/// </summary>
public enum DungeonState
{
    None,       // 없는 상태        타이머 노출: x
    Upgrade,    // 업그레이드중     타이머 노출: o
    Work,       // 작업중           타이머 노출: o
    EndWork,    // 작업종료 대기    타이머 노출: x
    EndUpgrade, // 업그레이드 종료  타이머 노출: x
}

/// <summary>
/// None is 0, so an unset DungeonType reads as None. Core through CardFactory are 1 to 4, the same
/// numbers as E_DUNGEON_KIND MAIN through CARD.
/// </summary>
public enum DungeonType
{
    None,   // 없는 상태
    Core,   // 던전코어
    GoldMine,   // 골드던전
    SoulGen,    // 소울던전
    CardFactory,    // 몬스터카드제조공장
}
/// <summary>
/// Members take 0 upward in declaration order, so reordering renumbers everything after the change.
/// </summary>
public enum EVENT_PLAY_ONEDAY_RESET_KIND
{
    PVP_SCORE_ACCUMULATE,   // PVP 점수 누적
    PVB_PLAY_COUNT,     // 침공전 플레이 횟수
    RAID_PLAY_COUNT,    // 레이드 플레이 횟수
    DUNGEON_GOLD_RECEIPT_COUNT,     // 던전 골드 수령 횟수
    DUNGEON_SOUL_RECEIPT_COUNT,     // 던전 소울 수령 횟수
    DUNGEON_CARD_RECEIPT_COUNT,     // 던전 몬스터카드 수령 횟수
};

public enum E_ACHIEVEMENT_CHARACTER_ABILITIES_DETAIL_KIND
{
    LEVEL_UP,   // 레벨업
    SKILL_UP_ACTIVE,    // 액티브 스킬 레벨업
    SKILL_UP_PASSIVE,   // 패시브 스킬 레벨업
    SKILL_UP_DEFENSE_ACTION, // 수비 스킬 레벨업
    SKILL_UP_ALLSKILL,  // 전체 스킬 레벨업
    EQUIPMENT_CONSOLIDATION,    // 장비 강화
    EQUIPMENT_UPGRADES, // 장비 승급
    MONSTER_CONSOLIDATION,  // 몬스터 강화
    MONSTER_UPGRADES,   // 몬스터 승급
}

public enum E_ACHIEVEMENT_CLAER_DETAIL_KIND
{
    CHAPER_NORMAL,  // 챕터(보통)
    CHAPER_HARD,    // 챕터(어려움)
    CHAPER_HELL,    // 챕터(지옥)
    PVP_WIN,    // PVP 승리
    RAID_NORMAL,    // 레이드(보통)
    RAID_HARD,  // 레이드(어려움)
    RAID_HELL,  // 레이드(지옥)
    INFINNITY_DUNGEON,  //인피니티 던전
    TUORIAL_10_FINALSTRIKE,    //튜토리얼 보스 쓰러트리기(40001101)
    TUORIAL_14_EQUIP,          //튜토리얼 장비 땅.(40001201)
    TUORIAL_19_MONSTERCARD,    //튜토리얼 몬스터카드 땅(40001301)
    TUORIAL_33_BUILDING_DUNGEON,    //튜토리얼 골드 던전 건설(40001401)
    TUORIAL_35_DUNGEON_CORE_UPGRADE,    //튜토리얼 던전코어 업(40001402)

};

public enum E_ACHIEVEMENT_COLLECTION_DETAIL_KIND
{
    EQUIPMENT_COLLECTION_1_S,   // 1성 장비 수집(1, 9, 17 ...)
    EQUIPMENT_COLLECTION_2_S,   // 2성 장비 수집(2, 10, 18 ...)
    EQUIPMENT_COLLECTION_3_S,   // 3성 장비 수집(3, 11, 19 ...)
    EQUIPMENT_COLLECTION_4_S,   // 4성 장비 수집(4, 12, 20 ...)
    EQUIPMENT_COLLECTION_5_S,   // 5성 장비 수집(5, 13, 21 ...)
    EQUIPMENT_COLLECTION_6_S,   // 6성 장비 수집(6, 14, 22 ...)
    EQUIPMENT_COLLECTION_7_S,   // 7성 장비 수집(7, 15, 23 ...)
    EQUIPMENT_COLLECTION_8_S,   // 8성 장비 수집(8, 16, 24 ...)
    EQUIPMENT_COLLECTION_9_S,   // 9성(풀옵션)장비 수집(81, 82, 83)
    EQUIPMENT_COLLECTION_10_S,  //10성() 장비 수집(64~ 75)
    MONSTER_CARD_5_LEVEL,       //몬스터 카드 5레벨 수집(1, 2, 3 ...)
    MONSTER_CARD_COLLECTION,    // 몬스터 카드 수집(76, 77, 74, 66 ...)
    RUNE_CONSOLIDATION, // 룬 합성
    RUNE_COLLECTION,    // 룬 수집
    RUNE_DESTRUCTION,   // 룬 분해
    GOLD,   // 보유 골드
    SOUL,   // 보유 소울
    JEWEL,  // 보유 주얼
    COSTUME_MONSTER,    // 코스튬(몬스터)
    COSTUME_PUBLIC, // 코스튬(공용)
    COSTUME_JAB_ONLY,   // 코스튬(자브)
};

public enum E_ACHIEVEMENT_COMMUNITY_DETAIL_KIND
{
    ADD_FRIEND, // 친구 등록
    LOANS_MONSTER_CARD, // 몬스터 카드 대여
};

public enum E_ACHIEVEMENT_CONSUMPTION_DETAIL_KIND
{
    GOLD,   // 골드 소모
    SOUL,   // 소울 소모
    JEWEL,  // 주얼 소모
    PLAYCOST,   // 체력(플레이 코스트)
};

public enum E_ACHIEVEMENT_DEBUG_CHECK
{
    E_SEND_ADD,
    E_RECV_ADD,
    E_SEND_GETTING_REWARD,
    E_RECV_GETTING_REWARD,
};

public enum E_ACHIEVEMENT_KIND
{
    CLEAR,  // 클리어
    COLLECTION, // 수집
    CHARACTERABILITIES, // 캐릭터 능력
    PLAY_STYLE, // 플레이 스타일
    CONSUMPTION,    // 소모
    PLAY_COUNT, // 플레이 횟수
    COMMUNITY,  // 커뮤니티
    ONE_DAY,    // 1일 주기
    WEEKLY, // 매주
    EVENT_PLAY, //이벤트 누적 횟수
    EVENT_PLAY_ONEDAY_RESET,    // 이벤트 당일 횟수
    EVENT_CONSUMPTION_CHARGE,   // 이벤트 재화 사용 및 충전
    EVENT_FRIEND,   // 이벤트 친구
};

public enum E_ACHIEVEMENT_MOVESTATE
{
    /// <summary>
    /// Zero is stopped, so a default value means no movement.
    /// </summary>
    E_ACHIEVEMENT_MOVESTATE_NO = 0,        //멈추었음
    E_ACHIEVEMENT_MOVESTATE_LEFT,          //LEFT 방향으로 이동
    E_ACHIEVEMENT_MOVESTATE_RIGHT,         //RIGHT 방향으로 이동
    E_ACHIEVEMENT_MOVESTATE_BOTTOM,        //BOTTOM 방향으로 이동
};

public enum E_ACHIEVEMENT_ONE_DAY_DETAIL_KIND
{
    CHARACTER_ABILITIES_EQUIPMENT_CONSOLIDATION,    // 장비 합성
    CHARACTER_ABILITIES_EQUIPMENT_UPGRADES, // 장비 승급
    CHARACTER_ABILITIES_MONSTER_CONSOLIDATION,  // 몬스터 강화
    PLAYSTYLE_COUNTER_STRIKE,   // 반격받아 피해 없이 상대 전투 처치
    PLAYSTYLE_COUNTER_BUFF, // 반격기 사용
    PLAYSTYLE_ATTRIBUTE_ATTACK_WEAKNESS,    // 속성 공격(약점)
    PLAYSTYLE_ATTRIBUTE_ATTACK_RESISTANCE, // 속성 공격(저항)
    PLAYSTYLE_CONSECUTIVE_WINS, // 연속 승리
    PLAYCOUNT_STAGE,    // 스테이지 도전
    PLAYCOUNT_PVP,  // PVP 도전
    PLAYCOUNT_RAID, // 레이드 도전
    COMMUNITY_LOANS_MONSTER_CARD,   // 몬스터 카드 대여
};

public enum E_ACHIEVEMENT_PLAYCOUNT_DETAIL_KIND
{
    STAGE,  // 스테이지
    PVP,    // PVP
    RAID,   // 레이드
};

public enum E_ACHIEVEMENT_PLAY_STYLE_DETAIL_KIND
{
    COUNTER_STRIKE, // 반격받아 피해 없이 상대 전투 처치
    COUNTER_BUFF,   // 반격기 사용
    ATTRIBUTE_ATTACK_WEAKNESS,  // 속성 공격(약점)
    ATTRIBUTE_ATTACK_RESISTANCE,  // 속성 공격(저항)
    RESURRECTION,   // 부활 사용
    CONSECUTIVE_WINS,   // 연속 승리
    RANK,   // PVP 등급
};

public enum E_ACHIEVEMENT_WEEKLY_DETAIL_KIND
{
    COLLECTION_RUNE_DESTRUCTION, // 룬 분해
    CHARACTER_ABILITIES_EQUIPMENT_CONSOLIDATION,    // 장비 강화
    CHARACTER_ABILITIES_EQUIPMENT_UPGRADES, // 장비 승급
    CHARACTER_ABILITIES_MONSTER_CONSOLIDATION,  // 몬스터 강화
    CHARACTER_ABILITIES_MONSTER_UPGRADES,   // 몬스터 승급
    PLAYSTYLE_COUNTER_STRIKE,   // 반격받아 피해 없이 적 전투 처치
    PLAYSTYLE_COUNTER_BUFF, // 반격기 사용
    PLAYSTYLE_ATTRIBUTE_ATTACK_WEAKNESS,    // 속성 공격(약점)
    PLAYSTYLE_ATTRIBUTE_ATTACK_RESISTANCE,  // 속성 공격(저항)
    PLAYSTYLE_RESURRECTION, // 부활 사용
    PLAYSTYLE_CONSECUTIVE_WINS, // 연속 승리
    PLAYCOUNT_RAID, // 레이드 도전
    COMMUNITY_LOANS_MONSTER_CARD,   // 몬스터 카드 대여
};

// 1. 전체 UI에 대한 리스트
// 예)업적, 해외진출 ...
// 이넘의 순서대로 팝업 UI들이 계측됨..

public enum E_DISPLAY_KIND
{
    E_ONE_DAY,                              // 0: 1일. 일일. -
    E_WEEKLY,                              // 0: 1주. 지주. 매주. -
    E_COLLECTION,                          // 0: 수집.
    E_PLAY,                                // 0: 플레이방식.
    E_MULTI,                               // 1: 커뮤니티.
    E_EVENT_STAGE_PLAY_NORMAL,             // n: 이벤트 스테이지 보통
    E_EVENT_STAGE_PLAY_HARD,               // n: 이벤트 스테이지 어려움
    E_EVENT_STAGE_PLAY_HELL,               // n: 이벤트 스테이지 지옥
    E_EVENT_PVP_PLAY,                      // n: 이벤트 PVP 플레이 횟수
    E_EVENT_PVP_SCORE_ACCUMULATE,          // n: 이벤트 PVP 포인트 누적.
    E_EVENT_RAID_PLAY,                     // n: 이벤트 레이드
    E_EVENT_PVB_PLAY,                      // n: 이벤트 론칭 횟수
    E_EVENT_PVB_CLEAR_NORMAL,              // n: 이벤트 침공전 보통
    E_EVENT_PVB_CLEAR_HARD,                // n: 이벤트 침공전 어려움
    E_EVENT_PVB_CLEAR_HELL,                // n: 이벤트 침공전 지옥
    E_EVENT_MY_DUNGEON_GOLD_RECEIPT,       // n: 이벤트 골드 던전 수령
    E_EVENT_MY_DUNGEON_CORD_RECEIPT,       // n: 이벤트 몬스터 카드 던전 수령
    E_EVENT_MY_DUNGEON_SOUL_RECEIPT,       // n: 이벤트 소울 던전 수령
    E_EVENT_GOLD_CONSUMPTION,              // n: 이벤트 골드 사용 양
    E_EVENT_SOUL_CONSUMPTION,              // n: 이벤트 소울 사용 양
    E_EVENT_CASH_CONSUMPTION,              // n: 이벤트 캐시 사용 양
    E_EVENT_CASH_CHARGE,                   // n: 이벤트 캐시 충전 양
    E_EVENT_GOLD_CHARGE,                   // n: 이벤트 골드 충전 양
    E_EVENT_FRIEND_ENROLLMENT,             // n: 이벤트 친구 등록
    /// <summary>
    /// E_MAX_SIZE equals the number of members before it, 24. Keep it last so that stays true.
    /// </summary>
    E_MAX_SIZE,
};

public enum E_DUNGEON_DETAIL_KIND
{
    /// <summary>
    /// CORE and NORMAL are the same value, 0. ToString may return either name, and a switch cannot
    /// list both as cases. FIRE is 1.
    /// </summary>
    CORE = 0,
    NORMAL = 0,
    FIRE,
    ICE,
    WIND,
    LIGHTNING,
    VENOM,
}

public enum E_DUNGEON_KIND
{
    /// <summary>
    /// Starts at 1, so MAIN is 1 through CARD 4, and the default 0 is not a member. Keep this in
    /// step with DungeonType if values are cast between them.
    /// </summary>
    MAIN = 1,
    GOLD,
    SOUL,
    CARD,
}

public enum E_EVENT_CONSUMPTION_CHARGE_KIND
{
    GOLD_MORE_THAN_USE,     // 골드 N회 소모(1,000,000,000)
    SOUL_MORE_THAN_USE,     // 소울 N회 소모(1,000,000,000)
    CASH_MORE_THAN_USE,     // 캐시 N회 소모(10,000)
    CASH_MORE_THAN_CHARGE,  // 캐시 N회 충전(10,000)
    GOLD_MORE_THAN_CHARGE,  // 골드 N회 충전(10,000,000)
};

public enum E_EVENT_FRIEND_KIND
{
    ENROLLMENT, // 친구 등록(3명)
};

public enum E_EVENT_PLAY_KIND
{
    PVP_PLAY_COUNT, // PVP 플레이 횟수
    PVB_NORMAL_CLEAR,   // 침공전 보통
    PVB_HARD_CLEAR, // 침공전 어려움
    PVB_HELL_CLEAR, // 침공전 지옥
    STAGE_NORMAL_PLAY_COUNT,    // 스테이지 보통
    STAGE_HARD_PLAY_COUNT,  // 스테이지 어려움
    STAGE_HELL_PLAY_COUNT,  // 스테이지 지옥
};

/// <summary>
/// E_FINSHED is 0 and so is the default; an unset field reads as finished rather than in progress.
/// </summary>
public enum E_IN_PROGRESS_KIND
{
    E_FINSHED,                              // 0 : 완료및 끝난 상태.

    E_COMPLETE,                             // 1 : 완료
    E_PROGRESS,                             // 2 : 진행중

    // 퀘스트 관련.
    E_REQUEST_OF_COMPENSATION,             // 3 : 보상요청.
};

public enum E_LevelKind
{
    Same,                   // 같은 레벨
    Lower,                  // 낮은 레벨
    Upper,                  // 높은 레벨
};

/// <summary>
/// E_INCOMPLETE is 0, so progress defaults to incomplete.
/// </summary>
public enum E_PROGRESS
{
    E_INCOMPLETE,          // 0: 미완료.
    E_COMPLETE,            // 1: 완료.
};

/// <summary>
/// Has the same members as Respond, Ok 0 and Cancel 1, but is a separate type, so converting needs
/// an explicit cast.
/// </summary>
public enum E_SP
{
    Ok,
    Cancel,
};

public enum E_TargetType
{
    BossRegion,         //월드맵보스 출몰시공지
    OtherPlayerFA,      //거월드보스점령공지, 유저점령공지
    BossAppear,         //월드보스등장연출
};

public enum E_UI_CURRECT_KIND
{
    E_UI_LOBBY,                     // 로비
    E_UI_EQUIP,                     // 장비
    E_UI_ACHIEVEMENT,               // 업적
    E_UI_FRIEND,                    // 친구
    E_UI_STORE,                     // 스토어
    E_UI_STORAGE,                   // 보관함
    E_UI_MONSTER,                   // 몬스터
    E_UI_POST,                      // 우편함
    E_UI_SOUL_STORE,                // 소울스토어
    E_PRIVATE_ESTATES,              // 저택
    E_SKILL,                        // 스킬
    E_WORLDMAP,                     // 월드맵                       

    /// <summary>
    /// E_MAX equals the count of the 12 screens before it, so keep it last.
    /// </summary>
    E_MAX,                         // 디버깅.
};

public enum E_ZoomType
{
    ZoomIn,         // 0 줌인
    ZoomOut,        // 1 줌아웃
    ZoomInOut,      // 2 줌인아웃 (1초내로 줌인 후 줌 아웃)
    ZoomOutIn,      // 3 줌아웃인 (1초내로 줌아웃 후 줌 인)
    ZoomRestore,    // 4 그룹 초기화
};


/// <summary>
/// This is a struct, so a copy read from an array or list must be written back for changes to stay.
/// Text_Title and transAchievementAlarm are references that every copy shares.
/// </summary>
public struct PopInfo
{
    public float fTime;
    public int nPosState;
    public int nMoveState;
    public UnityEngine.UI.Text Text_Title;
    public UnityEngine.Transform transAchievementAlarm;
};


public enum Respond
{
    Ok,
    Cancel,
}


/// <summary>
/// This is a struct, so by default bOpen is false, the numbers are 0 and StrStageName is null.
/// </summary>
public struct stNavigationStateInfo
{
    public bool bOpen;
    public int nStageNumber;
    public int chapterInNumber;
    public int nChaptersIndex;
    public int nAreaIndex;
    public int nDifficulty;
    public string StrStageName;
}
