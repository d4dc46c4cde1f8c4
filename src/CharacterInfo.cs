using soa;
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// [수호의 마음 캐릭터 정보]
/// </summary>
public class CharacterInfo
{
    /// <summary>
    /// 강화 - 방어 보정(지형 효과)
    /// </summary>
    byte byCountBuffSubLevel;
    /// <summary>
    /// 강화 - 공격 보정(워닝 효과)
    /// </summary>
    byte byCountAttackSubLevel;

    /// <summary>
    /// 강화 - 선행기술 보정(스킬북)
    /// </summary>
    byte[] byFristSkillSubLevel = new byte [3];
    /// <summary>
    /// Sub-skill levels for ACTIVE_2 and ACTIVE_3, three entries each, indexed by the nSubIndex
    /// passed to the skill methods; like the ACTIVE_1 array they are capped at level 3 by
    /// GetNeedSkillPoint.
    /// </summary>
    byte[] bySecondSkillSubLevel = new byte[3];
    byte[] byThirdSkillSubLevel = new byte[3];
    /// <summary>
    /// Passive sub-skill levels, three entries, capped at 10 rather than 3; GetSkillUID reads
    /// passive UIDs from CharacterData.StorageCommon instead of CharacData.
    /// </summary>
    byte[] byPassiveLevel = new byte[3];

    /// <summary>
    /// 강화 - 보급에 사용하는 스킬포인트 (지형 효과)
    /// </summary>
    public int nSkillResetCount;

    /// <summary>
    /// 강화 - 창고 확장에 사용하는 스킬포인트 (지형 효과)
    /// </summary>
    public int nStoragePlusCount;

    /// <summary>
    /// 강화 - 보물상인 보급에 사용하는 영혼 포인트 (지형 효과)
    /// </summary>
    public int nSoulShopResetCount;

    /// <summary>
    /// 지형 - 클리어한 스테이지 정보
    /// </summary>
    List<int> nClearedStage = new List<int>();

    /// <summary>
    /// 장착 아이템
    /// </summary>
    public List<FenneVo.stIngameItemData> WearItemData = new List<FenneVo.stIngameItemData>();
    /// <summary>
    /// 배낭 아이템
    /// </summary>
    public List<FenneVo.stIngameItemData> InvanItemData = new List<FenneVo.stIngameItemData>();
    /// <summary>
    /// 배낭 코스튬
    /// </summary>
    public List<FenneVo.stIngameItemData> InvanCostumeData = new List<FenneVo.stIngameItemData>();
    /// <summary>
    /// 창고 아이템
    /// </summary>
    public List<FenneVo.stIngameItemData> StorageItemData = new List<FenneVo.stIngameItemData>();
    /// <summary>
    /// 배낭 룬
    /// </summary>
    public List<FenneVo.stIngameItemData> InvanRunData = new List<FenneVo.stIngameItemData>();
    /// <summary>
    /// 몬스터 조각 정보
    /// </summary>
    public List<FenneVo.IngameMPData> MonsterPieceData = new List<FenneVo.IngameMPData>();
    /// <summary>
    /// 몬스터 카드 정보
    /// </summary>
    public List<FenneVo.IngameCardData> MonsterCardData = new List<FenneVo.IngameCardData>();
    /// <summary>
    /// 화면에 보여줄 몬스터 카드 정보
    /// </summary>
    public List<FenneVo.IngameCardData> ViewCardData = new List<FenneVo.IngameCardData>();
    /// <summary>
    /// 우편함 정보
    /// </summary>
    public List<FenneVo.PostInfo> PostListData = new List<FenneVo.PostInfo>();
    /// <summary>
    /// 몬스터 도감 정보
    /// </summary>
    public List<bool> MonsterCollection = new List<bool>();
    /// <summary>
    /// 보스 전투 정보
    /// </summary>
    public List<int> BossCombatList = new List<int>();
    /// <summary>
    /// 휘장(던전) 정보
    /// </summary>
    public List<DungeonInfo> DungeonData = new List<DungeonInfo>();
    /// <summary>
    /// 친구 목록
    /// </summary>
    public List<FriendInfo> List_Firend = new List<FriendInfo>();

    /// <summary>
    /// 서버 캐릭터 index?!
    /// </summary>
    public int nIndex;

    /// <summary>
    /// Card lock keys for this character; null until ReadLockKeys loads them, then kept in step
    /// with the locked flags on MonsterCardData and written back by SaveLockKey.
    /// </summary>
    public System.Collections.Generic.List<SoaGUID> lockKey;


    public bool bIsBot;

    #region [외형]
    /// <summary>
    /// 캐릭터 정보
    /// </summary>
    public FenneVo.stClientCharacterData CharacData;

    /// <summary>
    /// 장착중 착용 무기
    /// </summary>
    public bool bShowCostume_Weapon;
    /// <summary>
    /// 장착중 착용 갑옷
    /// </summary>
    public bool bShowCostume_Armor;
    /// <summary>
    /// 장착중 착용 꾸미기
    /// </summary>
    public bool bShowCostume_Decor;
    #endregion

    #region [랭킹 정보]
    /// <summary>
    /// Result of IsPlayAble; the point check comes first, so PlayPointLeak wins when both points
    /// and the stage count fall short.
    /// </summary>
    public enum PlayImpossible
    {
        PlayAble,
        PlayPointLeak,
        PlayCountLeak,
    }
    
    #region [PVP]
    /// <summary>
    /// pvp가능 횟수 갱신 시간을 가진다.
    /// </summary>
    public System.DateTime pointBaseTime { get; private set; }
    /// <summary>
    /// pvp플레이 횟수 
    /// </summary>
    public int playPoint { get; private set; }
    #endregion

    #region [그 또한 PVP 관련됨]
    /// <summary>
    /// <para>보스 레이드 PLAY_POINT </para>
    /// <para>MAX_PLAY_POINT</para>
    /// </summary>
    public int radePlayPoint { get; private set; }
    #endregion
    #region [보물상인]
    /// <summary>
    /// 보물상인 TreasurePLAY POINT
    /// </summary>
    public int pvbPlayPoint { get; private set; }
    /// <summary>
    /// 보물상인 포인트
    /// </summary>
    public int pvbPoint { get; set; }
    #endregion

    /// <summary>
    /// Per-stage limit results keyed by stage number; the first result stored for a stage stays
    /// until CleanStageLimit empties the map.
    /// </summary>
    Dictionary<int, com.zalronix.p2.OneMessage.StageSelectResult> stageLimits = new Dictionary<int, com.zalronix.p2.OneMessage.StageSelectResult>();

    public void CleanStageLimit()
    {
        // Must run before new limits can replace old ones, because SetStageLimit never overwrites
        // an existing key.
        stageLimits.Clear();
    }

    public void SetStageLimit(int stageNo, com.zalronix.p2.OneMessage.StageSelectResult stageLimit)
    {
        // A second result for a stage already present is dropped, not merged or replaced.
        if (stageLimits.ContainsKey(stageNo) == false)
        {
            stageLimits.Add(stageNo, stageLimit);
        }
    }

    public com.zalronix.p2.OneMessage.StageSelectResult GetStageLimit(int stageNo)
    {
        com.zalronix.p2.OneMessage.StageSelectResult perStageLimit = null;
        // TryGetValue leaves perStageLimit null when the stage has no entry, so callers get null
        // for an unknown stage.
        stageLimits.TryGetValue(stageNo, out perStageLimit);
        return perStageLimit;
    }

    /// <summary>
    /// Checks the level-dependent point cost against playPoint, then the stage's playNumber against
    /// a cap of 3, or 4 on HARD when IsEvent for HARD_SCHOOL_EASY_KILL with argument 2 is true, or
    /// on HELL with argument 3. Example: playNumber 3 on a normal stage gives PlayCountLeak, while
    /// on HARD with that event active it gives PlayAble.
    /// </summary>
    public PlayImpossible IsPlayAble(com.zalronix.p2.OneMessage.StageSelectResult stageLimit)
    {
        if(playPoint < NeedPlayPoint)
            return PlayImpossible.PlayPointLeak;
        if ( (GlobalController.LevelOfDifficulty == FenneVo.E_LevelOfDifficulty.HARD && GlobalController.Instance.IsEvent((int)FenneVo.E_EventType.HARD_SCHOOL_EASY_KILL,2)) ||  (GlobalController.LevelOfDifficulty == FenneVo.E_LevelOfDifficulty.HELL && GlobalController.Instance.IsEvent((int)FenneVo.E_EventType.HARD_SCHOOL_EASY_KILL, 3)))
        {
            // With the event active the cap is 4, so playNumber 0 to 3 still passes.
            if (stageLimit.playNumber >= 4)
                return PlayImpossible.PlayCountLeak;
        }
        else
        {
            if (stageLimit.playNumber >= 3)
                return PlayImpossible.PlayCountLeak;
        }
        return PlayImpossible.PlayAble;
    }


    /// <summary>
    /// The raid point setters are plain assignments with no clamping or UI refresh.
    /// </summary>
    public void SetRadePoint(int radePlayPoint) { this.radePlayPoint = radePlayPoint; }
    public void AddRadePoint(int AddPoint) { radePlayPoint += AddPoint; }
    /// <summary>
    /// Decrements by exactly one with no lower bound, unlike UsePVBPlayPoint below, which clamps at
    /// zero.
    /// </summary>
    public void UseRadePoint() { radePlayPoint--; }

    public void SetPVBPlayPoint(int pvbPlayPoint) { this.pvbPlayPoint = pvbPlayPoint; }
    public void AddPVBPlayPoint(int AddPoint) { pvbPlayPoint += AddPoint; }
    /// <summary>
    /// Spends one treasure-merchant play point.
    /// </summary>
    public void UsePVBPlayPoint() {
        pvbPlayPoint--;
        // Keeps the count at zero when a point is spent with none left.
        if (pvbPlayPoint < 0)
            pvbPlayPoint = 0;
    }

    /// <summary>
    /// pvbPoint also has a public setter, so these methods are one of two ways to change it.
    /// </summary>
    public void SetPVBPoint(int pvbPoint) { this.pvbPoint = pvbPoint; }
    public void AddPVBPoint(int AddPoint) { pvbPoint += AddPoint; }

    /// <summary>
    /// u_id1 long형
    /// </summary>
    public long uid1 { get; private set; }
    /// <summary>
    /// u_id2 long형
    /// </summary>
    public long uid2 { get; private set; }
    /// <summary>
    /// u_idx
    /// </summary>
    public string guid { get { return string.Format("{0}{1}", uid1, uid2); } }
    /// <summary>
    /// random number
    /// </summary>
    public string strRandomNumber { get; private set; }
    /// <summary>
    /// Set only by the constructor.
    /// </summary>
    public string name { get; private set; }
    /// <summary>
    /// Example: level 5 and name "Kim" give "Lv.5 Kim".
    /// </summary>
    public string levelName { get { return string.Format("Lv.{0} {1}", level, name); } }

    public int level { get; set; }
    public long exp { get; set; }

    public int storageMax { get; set; }

    /// <summary>
    /// 우정 포인트
    /// </summary>
    public int friendShipPoint { get; set; }
    /// <summary>
    /// 기술 포인트
    /// </summary>
    public int skillPoint { get; set; }

    /// <summary>
    /// PVP에서 승리한 횟수, 금일 본인이 승리한 횟수와 서버에서 조회한 승리한 총 횟수를 처리합니다.
    /// </summary>
    public int win { get; set; }
    /// <summary>
    /// PVP에서 진 횟수, 금일 본인이 승리한 횟수와 서버에서 조회한 승리한 총 횟수를 처리합니다.
    /// </summary>
    public int lose { get; set; }
    /// <summary>
    /// Total games is derived, so it only stays correct while win and lose are kept together.
    /// </summary>
    public int PvpTotal { get { return win + lose; } }
    /// <summary>
    /// The win == 0 guard also covers zero games, avoiding 0/0; example: 3 wins and 1 loss give 3 /
    /// 4 = 0.75.
    /// </summary>
    public float WinnigRate { get { return win == 0 ? 0 : (float)win / (float)PvpTotal; } }


    /// <summary>
    /// PVP 금일 연승
    /// </summary>
    public int winning { get; set; }
    /// <summary>
    /// pvp최대 연승
    /// </summary>
    public int maxWins { get; set; }

    /// <summary>
    /// pvp랭킹
    /// </summary>
    public int ranking { get; set; }
    /// <summary>
    /// pvp역 점수(보상 포인트로 사용)
    /// </summary>
    public int score { get; set; }
    /// <summary>
    /// PVP 배치 상태(좌, 우)
    /// </summary>
    public bool leftRight { get; set; }

    /// <summary>
    /// 게임결과 전송에 실패했을때 재전송하기 위한 용도로 사용. Server/RequestMessage 참조
    /// </summary>
    public int winCount { get; set; }

    /// <summary>
    /// Pvb에서 나의 랭킹
    /// </summary>
    public int pvbMyRanking { get; set; }
    #endregion



    /// <summary>
    /// 캐릭터 정보를 생성합니다.
    /// </summary>
    public CharacterInfo(long _uid1, long _uid2, string _Name, int _nLevel, FenneVo.stClientCharacterData _CharacData)
    {
        // The identifiers, name, level and character data come from the caller; everything below
        // resets progress to an empty state.
        uid1 = _uid1;
        uid2 = _uid2;
        name = _Name;
        level = _nLevel;
        CharacData = _CharacData;

        exp = 0;
        playPoint = 0;
        // Cleared stage records start empty, so GetChapterInStageLevel returns 0 for every index
        // until the server fills them.
        nClearedStage.Clear();

        // Both counter skills start at level 0, which GetSkillUID treats as unlearned when asked
        // for a sub UID.
        byCountBuffSubLevel = 0;                 //강화 - 방어 보정(지형 효과)
        byCountAttackSubLevel = 0;               //강화 - 공격 보정(워닝 효과)
        WearItemData.Clear();
        // Fills exactly ten placeholder equip slots so AddItem's EQUIP branch can write slot eKind
        // - 1 directly and CalculateFinalStat can add a zero BasicAbility for empty slots.
        for (int i = 0; i < 10; ++i)
        {
            WearItemData.Add(new FenneVo.stIngameItemData() { BasicAbility = 0 });         //장착을 UI상에서 처리하기 위해 미리 인벤크기만큼 더미 아이템을 넣는다.
        }
        InvanItemData.Clear();
        InvanCostumeData.Clear();
        InvanRunData.Clear();
        StorageItemData.Clear();
        MonsterCardData.Clear();     //몬스터 카드 정보
        PostListData.Clear();
        MonsterCollection.Clear();
        // DungeonData, List_Firend, MonsterPieceData and ViewCardData are not cleared here; they
        // keep only their field initialisers.
        BossCombatList.Clear();
    }
    /// <summary>
    /// 캐릭터의 GUID 데이터를 얻습니다.
    /// </summary>
    /// <param name="_uid1">USER_ID1에 대해서 long 캐스팅 처리된 값</param>
    /// <param name="_uid2">USER_ID2에 대해서 long 캐스팅 처리된 값</param>
    public void GetGUID(ref long _uid1, ref long _uid2)
    {
        _uid1 = uid1;
        _uid2 = uid2;
    }

    /// <summary>
    /// 캐릭터의 랜덤 번호를 설정합니다.
    /// </summary>
    /// <param name="_strRandomNumber">설정할 랜덤 번호</param>
    public void SetRandomNumber(string _strRandomNumber)
    {
        strRandomNumber = _strRandomNumber;
    }



    /// <summary>
    /// 캐릭터 스킬의 레벨 설정
    /// </summary>
    /// <param name="eSkillIndex">스킬 종류</param>
    public void SetSkillLevel(FenneVo.E_Skill_Classify eSkillIndex, int nSubIndex, byte nLevel)
    {
        // Writes one sub-skill level; nSubIndex is ignored for the two counter kinds and must be 0
        // to 2 for the array kinds, otherwise the array index throws. Other classifications are
        // ignored.
        switch (eSkillIndex)
        {
            case FenneVo.E_Skill_Classify.ACTIVE_1:
                {
                    byFristSkillSubLevel[nSubIndex] = nLevel;
                    break;
                }
            case FenneVo.E_Skill_Classify.ACTIVE_2:
                {
                    bySecondSkillSubLevel[nSubIndex] = nLevel;
                    break;
                }
            case FenneVo.E_Skill_Classify.ACTIVE_3:
                {
                    byThirdSkillSubLevel[nSubIndex] = nLevel;
                    break;
                }
            case FenneVo.E_Skill_Classify.COUNTER_BUFF:
                {
                    byCountBuffSubLevel = nLevel;
                    break;
                }
            case FenneVo.E_Skill_Classify.COUNTER_ATTACK:
                {
                    byCountAttackSubLevel = nLevel;
                    break;
                }
            case FenneVo.E_Skill_Classify.PASSIVE:
                {
                    byPassiveLevel[nSubIndex] = nLevel;
                    break;
                }
        }
    }

    /// <summary>
    /// 해당 스킬과 서브스킬의 레벨 확인.
    /// </summary>
    /// <param name="eSkillIndex"></param>
    /// <param name="nSubIndex"></param>
    /// <returns></returns>
    public byte GetSkillLevel(FenneVo.E_Skill_Classify eSkillIndex, int nSubIndex = 0)
    {
        byte nReturnLevel = 0;
        // A negative sub index returns level 0 before any array is indexed; GetSkillUID relies on
        // this when it asks about procure skills with nSubIndex -1.
        if (nSubIndex < 0)
            return nReturnLevel;
        switch (eSkillIndex)
        {
            case FenneVo.E_Skill_Classify.ACTIVE_1:
                {
                    nReturnLevel = byFristSkillSubLevel[nSubIndex];
                    break;
                }
            case FenneVo.E_Skill_Classify.ACTIVE_2:
                {
                    nReturnLevel = bySecondSkillSubLevel[nSubIndex];
                    break;
                }
            case FenneVo.E_Skill_Classify.ACTIVE_3:
                {
                    nReturnLevel = byThirdSkillSubLevel[nSubIndex];
                    break;
                }
            case FenneVo.E_Skill_Classify.COUNTER_BUFF:
                {
                    nReturnLevel = byCountBuffSubLevel;
                    break;
                }
            case FenneVo.E_Skill_Classify.COUNTER_ATTACK:
                {
                    nReturnLevel = byCountAttackSubLevel;
                    break;
                }
            case FenneVo.E_Skill_Classify.PASSIVE:
                {
                    nReturnLevel = byPassiveLevel[nSubIndex];
                    break;
                }
        }
        return nReturnLevel;

    }

    /// <summary>
    /// 스킬별로 최고 레벨을 반환한다(강화의 다음레벨 + 보유 포인트 계산에서 쓰임)
    /// </summary>
    /// <param name="eSkillIndex">스킬</param>
    /// <returns>해당 스킬의 최대 레벨</returns>
    public static int GetMaxSkillLevel(FenneVo.E_Skill_Classify eSkillIndex)
    {
        // These caps must match the literal 3 and 10 used in GetNeedSkillPoint, and GetSkillUID
        // multiplies by them to find a sub-skill's block in the UID tables.
        switch (eSkillIndex)
        {
            case FenneVo.E_Skill_Classify.ACTIVE_1:
            case FenneVo.E_Skill_Classify.ACTIVE_2:
            case FenneVo.E_Skill_Classify.ACTIVE_3:
            case FenneVo.E_Skill_Classify.COUNTER_BUFF:
            case FenneVo.E_Skill_Classify.COUNTER_ATTACK:
                return 3;
            case FenneVo.E_Skill_Classify.PASSIVE:
                return 10;
        }
        return 0;
    }

    /// <summary>
    /// 스킬 포인트별로 진행시 얼만큼 필요한가?
    /// </summary>
    /// <param name="eSkillIndex"></param>
    /// <param name="nSubIndex"></param>
    /// <returns>필요한 SkillPoint</returns>
    public int GetNeedSkillPoint(FenneVo.E_Skill_Classify eSkillIndex, int nSubIndex = 0)
    {
        // Reads the current level the same way GetSkillLevel does, returns 0 once the level
        // reaches its cap, and otherwise prices the next step.
        int nReturnLevel = 0;
        if (nSubIndex < 0)
            return nReturnLevel;
        switch (eSkillIndex)
        {
            case FenneVo.E_Skill_Classify.ACTIVE_1:
                nReturnLevel = byFristSkillSubLevel[nSubIndex];
                break;
            case FenneVo.E_Skill_Classify.ACTIVE_2:
                nReturnLevel = bySecondSkillSubLevel[nSubIndex];
                break;
            case FenneVo.E_Skill_Classify.ACTIVE_3:
                nReturnLevel = byThirdSkillSubLevel[nSubIndex];
                break;
            case FenneVo.E_Skill_Classify.COUNTER_BUFF:
                nReturnLevel = byCountBuffSubLevel;
                break;
            case FenneVo.E_Skill_Classify.COUNTER_ATTACK:
                nReturnLevel = byCountAttackSubLevel;
                break;
            case FenneVo.E_Skill_Classify.PASSIVE:
                nReturnLevel = byPassiveLevel[nSubIndex];
                break;
        }

        //최대 레벨시 더이상 레벨업 할수 없다.
        if (eSkillIndex == FenneVo.E_Skill_Classify.PASSIVE)
        {
            // The same caps as GetMaxSkillLevel, written as literals; changing one without the
            // other puts the cost and the UID layout out of step.
            if (nReturnLevel >= 10)
            {
                return 0;
            }
        }
        else
        {
            if (nReturnLevel >= 3)
            {
                return 0;
            }
        }

        // Active and counter skills cost current level + 2 (level 0 costs 2, level 2 costs 4),
        // while every passive step costs 1. Example: ACTIVE_1 sub 1 at level 1 costs 3, and at
        // level 3 it costs 0 because the cap was reached.
        switch (eSkillIndex)
        {
            case FenneVo.E_Skill_Classify.ACTIVE_1:
            case FenneVo.E_Skill_Classify.ACTIVE_2:
            case FenneVo.E_Skill_Classify.ACTIVE_3:
            case FenneVo.E_Skill_Classify.COUNTER_BUFF:
            case FenneVo.E_Skill_Classify.COUNTER_ATTACK:
                nReturnLevel += 2;
                break;
            case FenneVo.E_Skill_Classify.PASSIVE:
                nReturnLevel = 1;
                break;
        }
        return nReturnLevel;
    }

    /// <summary>
    /// 스킬 레벨업을 처리하고 필요한 스킬 포인트를 차감한다.
    /// </summary>
    /// <param name="eSkillIndex"></param>
    public void CalculateSkillLevelUp(FenneVo.E_Skill_Classify eSkillIndex, int nSubIndex)
    {
        // The cost is read before the level is raised, so it is the price of moving from the
        // current level to the next; the result of the cap check is used only as the amount
        // subtracted.
        int nNeedSkillPoint = this.GetNeedSkillPoint(eSkillIndex, nSubIndex);

        // During the skill-level-up UI tutorial the level still rises but no skill points are
        // taken.
        if (CharacterStorage.Is_UiTutorialInOperation((int)FenneVo.tutorial_conditions.SKILL_LEVEL_UP) == false)
        {
            skillPoint -= nNeedSkillPoint;
        }

        // nSubIndex must be 0 to 2 for the array kinds; the byte arithmetic wraps past 255.
        switch (eSkillIndex)
        {
            case FenneVo.E_Skill_Classify.ACTIVE_1:
                this.byFristSkillSubLevel[nSubIndex] += 1;
                break;
            case FenneVo.E_Skill_Classify.ACTIVE_2:
                this.bySecondSkillSubLevel[nSubIndex] += 1;
                break;
            case FenneVo.E_Skill_Classify.ACTIVE_3:
                this.byThirdSkillSubLevel[nSubIndex] += 1;
                break;
            case FenneVo.E_Skill_Classify.COUNTER_BUFF:
                this.byCountBuffSubLevel += 1;
                break;
            case FenneVo.E_Skill_Classify.COUNTER_ATTACK:
                this.byCountAttackSubLevel += 1;
                break;
            case FenneVo.E_Skill_Classify.PASSIVE:
                this.byPassiveLevel[nSubIndex] += 1;
                break;
        }

        // The achievement check sees every array after the increment, so it evaluates the new
        // level.
        AchievemenInfoManager.GetInstance().Check_SkillLevelUP(byFristSkillSubLevel, bySecondSkillSubLevel, byThirdSkillSubLevel, byPassiveLevel,byCountBuffSubLevel, byCountAttackSubLevel);
    }

    /// <summary>
    /// 서브스킬 갯수를 반환합니다.
    /// </summary>
    /// <param name="eSkillIndex"></param>
    /// <returns></returns>
    public int GetSubSkillCount(FenneVo.E_Skill_Classify eSkillIndex)
    {
        // Array kinds report their array length (3), the two counter kinds have one level each,
        // and AVOID and any unlisted kind report 0. CalculateFinalStat loops over the passive
        // count.
        int nReturnCount = 0;
        switch (eSkillIndex)
        {
            case FenneVo.E_Skill_Classify.ACTIVE_1:
                nReturnCount = byFristSkillSubLevel.Length;
                break;
            case FenneVo.E_Skill_Classify.ACTIVE_2:
                nReturnCount = bySecondSkillSubLevel.Length;
                break;
            case FenneVo.E_Skill_Classify.ACTIVE_3:
                nReturnCount = byThirdSkillSubLevel.Length;
                break;
            case FenneVo.E_Skill_Classify.COUNTER_BUFF:
                nReturnCount = 1;
                break;
            case FenneVo.E_Skill_Classify.COUNTER_ATTACK:
                nReturnCount = 1;
                break;
            case FenneVo.E_Skill_Classify.PASSIVE:
                nReturnCount = byPassiveLevel.Length;
                break;
            case FenneVo.E_Skill_Classify.AVOID:
                nReturnCount = 0;
                break;
        }

        return nReturnCount;
    }

    /// <summary>
    /// 스킬 UID 가져오기.
    /// 레벨 -1은 Procure 된 스킬.
    /// nSubIndex 가(-1)이면 Procure 된 스킬
    /// </summary>
    /// <param name="eSkillIndex"></param>
    /// <param name="nSubIndex"></param>
    /// <param name="nLevel"></param>
    /// <returns></returns>
    public int GetSkillUID(FenneVo.E_Skill_Classify eSkillIndex, int nSubIndex = -1, int nLevel = 0)
    {
        // With nSubIndex -1 the method returns the skill's procure ID; with a sub index it returns
        // that sub-skill's UID at the given level, or at the current level when nLevel is 0.
        int nReturnUID = 0; //0은 존재 하지 않는 아이템이다.
        // Passing nLevel 0 means use the stored level; for nSubIndex -1 this yields 0, because
        // GetSkillLevel rejects negative indices.
        if (nLevel == 0)
            nLevel = GetSkillLevel(eSkillIndex, nSubIndex);

        // A sub-skill still at level 0 has no UID, so 0 is returned; CalculateFinalStat skips such
        // passives.
        if (nSubIndex >= 0 && nLevel == 0)
        {
            return 0;
        }

        // Sub-skills are laid out in blocks of GetMaxSkillLevel entries. Example: ACTIVE_2 sub 2
        // at level 3 gives 2 * 3 + 2 = 8, and a passive sub 1 at level 4 gives 1 * 10 + 3 = 13.
        // With nSubIndex -1 the value is computed but only the procure branches below run.
        int nSkillIndex = ((nSubIndex) * GetMaxSkillLevel(eSkillIndex)) + (nLevel - 1);

        switch (eSkillIndex)
        {
            case FenneVo.E_Skill_Classify.ACTIVE_1:
                {
                    if (nSubIndex < 0)
                        nReturnUID = CharacData.nFirstProcureID;
                    else
                        nReturnUID = CharacData.nFirstSubUID[nSkillIndex];
                    break;
                }
            case FenneVo.E_Skill_Classify.ACTIVE_2:
                {
                    if (nSubIndex < 0)
                        nReturnUID = CharacData.nSecondProcureID;
                    else
                        nReturnUID = CharacData.nSecondSubUID[nSkillIndex];
                    break;
                }
            case FenneVo.E_Skill_Classify.ACTIVE_3:
                {
                    if (nSubIndex < 0)
                        nReturnUID = CharacData.nThirdProcureID;
                    else
                        nReturnUID = CharacData.nThirdSubUID[nSkillIndex];
                    break;
                }
            case FenneVo.E_Skill_Classify.COUNTER_BUFF:
                {
                    if (nSubIndex < 0)
                        nReturnUID = CharacData.nCountBuffID;
                    else
                        nReturnUID = CharacData.nCountBuffSubUID[nSkillIndex];
                    break;
                }
            case FenneVo.E_Skill_Classify.COUNTER_ATTACK:
                {
                    if (nSubIndex < 0)
                        nReturnUID = CharacData.nCountAttackID;
                    else
                        nReturnUID = CharacData.nCountAttackSubUID[nSkillIndex];
                    break;
                }
            case FenneVo.E_Skill_Classify.PASSIVE:
                {
                    // Passive UIDs come from CharacterData.StorageCommon rather than from this
                    // character's CharacData.
                    if (nSubIndex < 0)
                        nReturnUID = CharacterData.StorageCommon.nPassiveUID;
                    else
                        nReturnUID = CharacterData.StorageCommon.nPassiveSubUID[nSkillIndex];
                    break;
                }
            case FenneVo.E_Skill_Classify.ATTACK_1:
            case FenneVo.E_Skill_Classify.ATTACK_2:
            case FenneVo.E_Skill_Classify.ATTACK_3:
            case FenneVo.E_Skill_Classify.ATTACK_4:
            case FenneVo.E_Skill_Classify.ATTACK_5:
            case FenneVo.E_Skill_Classify.ATTACK_6:
            case FenneVo.E_Skill_Classify.JUMP_ATTACK:
                {
                    // The offset from ATTACK_1 indexes nBasicAttackUID, so these enum members must
                    // keep contiguous values in this order for JUMP_ATTACK to land on the entry
                    // after ATTACK_6.
                    int nIndex = (int)(eSkillIndex - FenneVo.E_Skill_Classify.ATTACK_1);
                    nReturnUID = CharacData.nBasicAttackUID[nIndex];
                    break;
                }
            case FenneVo.E_Skill_Classify.FINAL_STRIKE:
                {
                    nReturnUID = CharacData.nSpecialID;
                    break;
                }
            case FenneVo.E_Skill_Classify.AVOID:
                {
                    nReturnUID = CharacData.nAvoidID;
                    break;
                }
        }

        // Classifications with no case, such as NONE, return 0.
        return nReturnUID;
    }

    /// <summary>
    /// 해당 스킬의 UID로 스킬의 종류를 가져온다.
    /// </summary>
    /// <param name="nUID">스킬의 UID</param>
    public FenneVo.E_Skill_Classify GetUIDToSkillClassify(int nUID)
    {
        // Only procure IDs and the passive base ID are recognised, tested in this order, so the
        // first match wins if two IDs coincide; a sub-skill UID returns NONE.
        if (CharacData.nFirstProcureID == nUID)
            return FenneVo.E_Skill_Classify.ACTIVE_1;
        else if (CharacData.nSecondProcureID == nUID)
            return FenneVo.E_Skill_Classify.ACTIVE_2;
        else if (CharacData.nThirdProcureID == nUID)
            return FenneVo.E_Skill_Classify.ACTIVE_3;
        else if (CharacData.nCountBuffID == nUID)
            return FenneVo.E_Skill_Classify.COUNTER_BUFF;
        else if (CharacData.nCountAttackID == nUID)
            return FenneVo.E_Skill_Classify.COUNTER_ATTACK;
        else if (nUID == (int)soa.E_Skill_Id.PASSIVE_BASE)
            return FenneVo.E_Skill_Classify.PASSIVE;
        return FenneVo.E_Skill_Classify.NONE;
    }

    /// <summary>
    /// 경험치 처리 Begin
    /// </summary>
    public void AddEXP(long _EXP)
    {
        // exp is cumulative and never reset on level up; CalculateLevel compares the running total
        // against the thresholds.
        exp += _EXP;
        this.CalculateLevel();
    }

    /// <summary>
    /// 경험치를 비교하여 레벨업 되었는지 체크후 된 경험치 되었음에도 레벨업 했는지 체크후 완료시 초기화
    /// </summary>
    private void CalculateLevel()
    {
        // Recurses once per level gained until exp drops below the threshold of the new level.
        // Example with thresholds 100 and 250 at indices 0 and 1: level 1 with exp 300 becomes
        // level 2, then level 3. It reads and writes CharacterStorage.Current, while GetExpMaxMin
        // reads this.level.
        long max = 0;
        long min = 0;
        GetExpMaxMin(ref max, ref min);

        if (CharacterStorage.Current.exp >= max)
        {
            CharacterStorage.Current.level++;
            CalculateLevel();
        }
    }

    /// <summary>
    /// 현재 레벨에서의 경험치 진행률을 준다.
    /// </summary>
    /// <returns></returns>
    public float GetExpPercent()
    {
        // Works in integer basis points before scaling back to a fraction. Example: min 100, max
        // 250, exp 175 gives 75 * 10000 / 150 = 5000, then 0.5.
        float percentValue = 0;

        long max = 0;
        long min = 0;
        GetExpMaxMin(ref max, ref min);

        long dif = max - min;
        long Cur = CharacterStorage.Current.exp - min;

        // The long division truncates, so the result moves in steps of 0.0001.
        percentValue = Cur * 10000 / dif;
        percentValue = percentValue * 0.0001f;

        // A full bar is reported as 0, the same as an empty one.
        if (percentValue == 1.0f)
            percentValue = 0;

        return percentValue;
    }

    /// <summary>
    /// levelupExp holds cumulative thresholds: Max is entry level - 1 and Min is entry level - 2,
    /// or 0 at level 1. Example: level 3 reads Max from index 2 and Min from index 1.
    /// </summary>
    public void GetExpMaxMin(ref long Max, ref long Min)
    {
        int CurrentLevel = this.level;

        CurrentLevel -= 1;
        Max = (long)CharacterData.levelupExp[CurrentLevel];
        CurrentLevel -= 1;
        if (CurrentLevel < 0)
        {
            Min = 0;
            return;
        }
        else
        {
            Min = (long)CharacterData.levelupExp[CurrentLevel];
        }
    }

    /// <summary>
    /// 클리어한 스테이지 가져오기
    /// </summary>
    /// <param name="_nIndex">스테이지</param>
    /// <returns></returns>
    public int GetChapterInStageLevel(int _nIndex)
    {
        // Indices not yet recorded read as 0 rather than throwing.
        if (nClearedStage.Count > _nIndex)
        {
            return nClearedStage[_nIndex];
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// 클리어한 스테이지 정보 갱신
    /// </summary>
    public void SetChapterInStageLevel(int _nIndex, int _nValue)
    {
        // When the index is at or past the end, the value is appended at the end whatever the
        // index, so callers must fill stages in order. An existing record is only ever raised,
        // never lowered.
        if (nClearedStage.Count <= _nIndex)
        {
            nClearedStage.Add(_nValue);
        }
        else if (nClearedStage[_nIndex] < _nValue)
        {
            nClearedStage[_nIndex] = _nValue;
        }
    }

    /// <summary>
    /// 클리어한 스테이지 정보 가져오기
    /// </summary>
    public int GetClearStageMax()
    {
        // The number of recorded stage entries, which is one past the highest readable index.
        return nClearedStage.Count;
    }

    /// <summary>
    /// 클리어한 스테이지 정보 가져오기
    /// </summary>
    public int[] GetClearStageData()
    {
        // Returns a copy, so changing the array does not change the stored records.
        return nClearedStage.ToArray();
    }

    #region[플레이 포인트 처리 Begin]
    /// <summary>
    /// 플레이 포인트를 설정한다.
    /// </summary>
    /// <param name="playPoint"></param>
    public void SetPlayPoint(int playPoint)
    {
        this.playPoint = playPoint;
    }

    /// <summary>
    /// There is no cap at MaxPlayPoint here; only CalculatePlayPoint stops at the maximum. The top
    /// player panel is refreshed when PopupMgr exists.
    /// </summary>
    public void AddPlayPoint(int AddPoint)
    {
        playPoint += AddPoint;
        if (PopupMgr.Instance != null)
        {
            PopupMgr.Instance.puTopPlayerInfo.Replace(true);
        }
    }

    /// <summary>
    /// 우정 포인트를 설정한다.
    /// </summary>
    /// <param name="friendShipPoint"></param>
    public void SetFriendShip(int friendShipPoint)
    {
        // Both friendship setters refresh the top player panel, which the skill point setters
        // below do not.
        this.friendShipPoint = friendShipPoint;
        if (PopupMgr.Instance != null)
        {
            PopupMgr.Instance.puTopPlayerInfo.Replace(true);
        }
    }

    /// <summary>
    /// 우정 포인트를 추가한다.
    /// </summary>
    /// <param name="AddPoint"></param>
    public void AddFriendShip(int AddPoint)
    {
        friendShipPoint += AddPoint;
        if (PopupMgr.Instance != null)
        {
            PopupMgr.Instance.puTopPlayerInfo.Replace(true);
        }
    }
    /// <summary>
    /// 스킬 포인트를 설정한다.
    /// </summary>
    /// <param name="skillPoint">스킬포인트</param>
    public void SetSkillPoint(int skillPoint)
    {
        this.skillPoint = skillPoint;
    }

    /// <summary>
    /// 스킬 포인트를 추가한다.
    /// </summary>
    /// <param name="AddPoint"></param>
    public void AddSkillPoint(int AddPoint)
    {
        skillPoint += AddPoint;
    }


    /// <summary>
    /// 현재 최대 플레이 횟수
    /// </summary>
    public int MaxPlayPoint { get { return 100; } }
    /// <summary>
    /// PVP 1판 진행횟수
    /// </summary>
    public int NeedPlayPoint { get { return CharacterData.GetNeedPlaypoint(level); } }

    /// <summary>
    /// 나머지 포인트가 채워지는 시간을 계산 포인트가 MAX치 보다 작을 경우만 계산하다 맥스를 채우면 멈춘다.
    /// </summary>
    /// <returns></returns>
    public bool CalculatePlayPoint(ref long loTimeValue)
    {
        // Catches up on every two-minute interval that has passed since pointBaseTime, adding one
        // point per interval below the maximum. It returns true once points reach MaxPlayPoint;
        // otherwise it returns false with loTimeValue set to the positive ticks left until the
        // next point. Example: base 5 minutes ago with 10 points gives 11, 12 and 13, then the
        // base is 1 minute ahead and the method returns false with one minute of ticks.
        do
        {
            //현재 시간과 비교하여 차이값 (Ticks)
            loTimeValue = pointBaseTime.Ticks - GlobalController.NowTicks;
            if(loTimeValue <= 0)
            {
                if (playPoint < MaxPlayPoint)
                {
                    this.AddPlayPoint(1);
                }
                
                // The base advances even when no point was added, so it does not fall further
                // behind while the pool is full.
                pointBaseTime = pointBaseTime.AddMinutes(2);
            }
            // At the maximum the method returns after one step, leaving the base as it is for
            // UsePlayPoint to restart.
            if (playPoint >= MaxPlayPoint)
                return true;
        }
        while (loTimeValue <= 0);
        return false;
    }

    /// <summary>
    /// 플레이 포인트를 1 사용하였을 경우 기능
    /// </summary>
    public void UsePlayPoint()
    {
        // Spending from a full pool restarts the timer at now plus two minutes, since the base was
        // not kept current while full.
        if(playPoint == CharacterStorage.Current.MaxPlayPoint )
        {
            pointBaseTime = new System.DateTime(GlobalController.NowTicks).AddMinutes(2);
        }
        // The cost depends on level through CharacterData.GetNeedPlaypoint, so one game may take
        // more than one point.
        playPoint -= NeedPlayPoint;

        // The achievement count is added on every use, before the clamp and whatever the cost.
        AchievemenInfoManager.GetInstance().AddCount((int)FenneVo.CountType.SOA_ACHIEVEMENT_COUNT_SET._GET_STAGE_POINT, 3, 1, true);

        if (playPoint < 0)
            playPoint = 0;
        if (PopupMgr.Instance != null)
        {
            PopupMgr.Instance.puTopPlayerInfo.Replace(true);
        }
        
    }

    /// <summary>
    /// 플레이 포인트가 채워지는데 까지 남은 시간.
    /// </summary>
    public void CalculateBaseTime(int leftMs)
    {
        // Sets the next refill moment to now plus leftMs, which CalculatePlayPoint then counts
        // from in two-minute steps.
        pointBaseTime = new System.DateTime(GlobalController.NowTicks).AddMilliseconds( leftMs);
    }
    #endregion

    #region[강화 처리 Begin]
    /// <summary>
    /// 강화 - 보급에 사용하는 스킬포인트 (지형 효과)
    /// </summary>
    public int GetSkillResetCost()
    {
        // Price grows with the number of resets done: 100, 300, 500, then 1000 for the fourth and
        // every later reset.
        int iCost = 0;
        switch (nSkillResetCount)
        {
            case 0: iCost = 100; break;
            case 1: iCost = 300; break;
            case 2: iCost = 500; break;
            default: iCost = 1000; break;
        }
        return iCost;
    }

    /// <summary>
    /// 강화 - 창고 확장에 사용하는 스킬포인트 (지형 효과)
    /// </summary>
    public int GetStoragePlusCost()
    {
        // Prices go up every two expansions: counts 0 and 1 cost 30, 2 and 3 cost 50, up to 500
        // from the tenth expansion on.
        int iCost = 0;
        switch (nStoragePlusCount)
        {
            case 0: case 1: iCost = 30; break;
            case 2: case 3: iCost = 50; break;
            case 4: case 5: iCost = 100; break;
            case 6: case 7: iCost = 200; break;
            case 8: case 9: iCost = 300; break;
            default: iCost = 500; break;
        }
        return iCost;
    }

    /// <summary>
    /// 강화 - 보물상인 보급에 사용하는 영혼 포인트 (지형 효과)
    /// </summary>
    public int GetSoulShopResetCost()
    {
        // Same two-step pattern as the storage cost: counts 0 and 1 cost 10, rising to 200 from
        // the tenth reset on.
        int iCost = 0;
        switch (nSoulShopResetCount)
        {
            case 0: case 1: iCost = 10; break;
            case 2: case 3: iCost = 30; break;
            case 4: case 5: iCost = 50; break;
            case 6: case 7: iCost = 100; break;
            case 8: case 9: iCost = 150; break;
            default: iCost = 200; break;
        }
        return iCost;
    }
    #endregion

    #region[능력치 처리 Begin]
    /// <summary>
    /// 캐릭터 기본 능력치에 패시브 스킬, 장착 카드의 룬, 장착 아이템의 능력치와 옵션을 적용하여 최종 능력치를 계산한다.
    /// </summary>
    public void CalculateFinalStat(CharacterMovement Character)
    {
        // Order matters: both stat blocks are cleared, base stats are written, passives scale the
        // base attack, defence and HP, then rune options and equipment are added, and max HP and
        // the down gauge are set from the result.
        Character.FixedState.Clean();
        Character.PercentState.Clean();

        //기본 능력치
        Character.FixedState.MoveSpeed = CharacData.fMoveSpeed;
        Character.FixedState.JumpSpeed = CharacData.fJumpSpeed;
        Character.FixedState.Attack = CharacData.fAttack;
        Character.FixedState.nMaxHp = CharacData.nMaxHp;
        Character.FixedState.Defence = CharacData.fDefence;
        Character.PercentState.AttackSpeed = CharacData.fAttackSpeed;
        Character.PercentState.StrikeChance = CharacData.fStrikeChance;
        Character.PercentState.StrikeResistance = CharacData.fStrikeResistance;
        Character.PercentState.HpRecoverPerSecondUp = CharacData.fHpRecoverPerSecondUp;

        //패시브 스킬
        for (int i = 0; i < GetSubSkillCount(FenneVo.E_Skill_Classify.PASSIVE); ++i)
        {
            int nSkillUID = GetSkillUID(FenneVo.E_Skill_Classify.PASSIVE, i, 0);
            // Unlearned passive sub-skills have UID 0 and add nothing.
            if (nSkillUID == 0)
                continue;

            FenneVo.stClientSkillData SkillInfo;
            SkillData.GetData(nSkillUID, out SkillInfo);

            // BuffValue1 is a fraction added to 1, and the product is truncated to an int.
            // Example: 0.1 on attack 200 gives 220. Because this runs before equipment, passives
            // scale only the character's base values.
            float fRate = SkillInfo.BuffValue1 + 1f;
            switch (SkillInfo.eBuffType1)
            {
                case FenneVo.E_Buff_Type.Attack_Up:
                    Character.FixedState.Attack = (int)(Character.FixedState.Attack * fRate);
                    break;
                case FenneVo.E_Buff_Type.Defence_Up:
                    Character.FixedState.Defence = (int)(Character.FixedState.Defence * fRate);
                    break;
                case FenneVo.E_Buff_Type.MaxHP_Up:
                    Character.FixedState.nMaxHp = (int)(Character.FixedState.nMaxHp * fRate);
                    break;
            }
        }

        //장착된 몬스터 카드의 룬 옵션 (앞의 4장까지)
        for (int i = 0; i < MonsterCardData.Count && i < 4; ++i)
        {
            // Only the first four list entries are checked, which relies on SortCardData having
            // put equipped cards first; from each rune only option 0 is applied.
            if (MonsterCardData[i].byPosition > 0)
            {
                for (int j = 0; j < MonsterCardData[i].stRuneData.Length; ++j)
                {
                    ApplyOption(Character, MonsterCardData[i].stRuneData[j].stOption[0]);
                }
            }
        }

        //장착 아이템
        for (int i = 0; i < WearItemData.Count; ++i)
        {
            // Every one of the ten slots is visited, dummies included, whose BasicAbility is 0.
            // Weapons add to attack and everything else adds to defence.
            if (WearItemData[i].IsWeapon())
                Character.FixedState.Attack += WearItemData[i].BasicAbility;
            else
                Character.FixedState.Defence += WearItemData[i].BasicAbility;

            // Slots without options, such as the constructor's placeholders, skip the option loop.
            if (WearItemData[i].stOption == null)
                continue;

            for (int j = 0; j < WearItemData[i].stOption.Length; ++j)
            {
                ApplyOption(Character, WearItemData[i].stOption[j]);
            }
        }

        // Runs after all contributions so max HP reflects passives, runes and HP_INCREASE options.
        Character.SetMaxHp();
        Character.SetMaxDownGauge();
    }

    /// <summary>
    /// 아이템 옵션을 캐릭터 능력치에 적용한다.
    /// </summary>
    void ApplyOption(CharacterMovement Character, FenneVo.stItemOption Option)
    {
        // Most options add their value to a percent stat; HP_INCREASE adds a truncated flat amount
        // to max HP, and unlisted option types are ignored.
        switch (Option.eOptionType)
        {
            case com.zalronix.p2.OneMessage.ItemType.ATT_INCREASE: Character.PercentState.Attack += Option.fOptionValue; break;
            case com.zalronix.p2.OneMessage.ItemType.ELAT_FIRE_INCREASE: Character.PercentState.FireAttack += Option.fOptionValue; break;
            case com.zalronix.p2.OneMessage.ItemType.ELAT_WATER_INCREASE: Character.PercentState.WaterAttack += Option.fOptionValue; break;
            case com.zalronix.p2.OneMessage.ItemType.ELAT_WIND_INCREASE: Character.PercentState.WindAttack += Option.fOptionValue; break;
            case com.zalronix.p2.OneMessage.ItemType.ELAT_LIGHTNING_INCREASE: Character.PercentState.LightAttack += Option.fOptionValue; break;
            case com.zalronix.p2.OneMessage.ItemType.ELAT_POISON_INCREASE: Character.PercentState.PoisonAttack += Option.fOptionValue; break;
            case com.zalronix.p2.OneMessage.ItemType.CRT_INCREASE: Character.PercentState.StrikeChance += Option.fOptionValue; break;
            case com.zalronix.p2.OneMessage.ItemType.CRT_RESISTANCE: Character.PercentState.StrikeResistance += Option.fOptionValue; break;
            case com.zalronix.p2.OneMessage.ItemType.DEF_INCREASE: Character.PercentState.Defence += Option.fOptionValue; break;
            case com.zalronix.p2.OneMessage.ItemType.ELDF_FIRE_INCREASE: Character.PercentState.FireDefence += Option.fOptionValue; break;
            case com.zalronix.p2.OneMessage.ItemType.ELDF_WATER_INCREASE: Character.PercentState.WaterDefence += Option.fOptionValue; break;
            case com.zalronix.p2.OneMessage.ItemType.ELDF_WIND_INCREASE: Character.PercentState.WindDefence += Option.fOptionValue; break;
            case com.zalronix.p2.OneMessage.ItemType.ELDF_LIGHTNING_INCREASE: Character.PercentState.LightDefence += Option.fOptionValue; break;
            case com.zalronix.p2.OneMessage.ItemType.ELDF_POISON_INCREASE: Character.PercentState.PoisonDefence += Option.fOptionValue; break;
            case com.zalronix.p2.OneMessage.ItemType.DMG_DECREASE: Character.PercentState.DamageDrop += Option.fOptionValue; break;
            case com.zalronix.p2.OneMessage.ItemType.CND_BURN_RESISTANCE: Character.PercentState.CP_BurnResistance += Option.fOptionValue; break;
            case com.zalronix.p2.OneMessage.ItemType.CND_FREEZE_RESISTANCE: Character.PercentState.CP_FreezResistance += Option.fOptionValue; break;
            case com.zalronix.p2.OneMessage.ItemType.CND_SLOW_RESISTANCE: Character.PercentState.CP_SlowResistance += Option.fOptionValue; break;
            case com.zalronix.p2.OneMessage.ItemType.CND_SHOCK_RESISTANCE: Character.PercentState.CP_ElectricResistance += Option.fOptionValue; break;
            case com.zalronix.p2.OneMessage.ItemType.CND_POISON_RESISTANCE: Character.PercentState.CP_PoisonResistance += Option.fOptionValue; break;
            case com.zalronix.p2.OneMessage.ItemType.CND_STURN_RESISTANCE: Character.PercentState.CP_StunResistance += Option.fOptionValue; break;
            case com.zalronix.p2.OneMessage.ItemType.CND_FASC_RESISTANCE: Character.PercentState.CP_MaehogResistance += Option.fOptionValue; break;
            case com.zalronix.p2.OneMessage.ItemType.HPSE_HEAL: Character.PercentState.HpRecoverPerSecondUp += Option.fOptionValue; break;
            case com.zalronix.p2.OneMessage.ItemType.HP_DRAIN: Character.PercentState.HpAbsorbUp += Option.fOptionValue; break;
            case com.zalronix.p2.OneMessage.ItemType.HP_INCREASE: Character.FixedState.nMaxHp += (int)Option.fOptionValue; break;
            case com.zalronix.p2.OneMessage.ItemType.BOS_ATT_INCREASE: Character.PercentState.BossDamageUp += Option.fOptionValue; break;
            case com.zalronix.p2.OneMessage.ItemType.BOS_CRT_INCREASE: Character.PercentState.BossStrikeChanceUp += Option.fOptionValue; break;
            case com.zalronix.p2.OneMessage.ItemType.BOSD_DECREASE: Character.PercentState.BossDamageDrop += Option.fOptionValue; break;
            case com.zalronix.p2.OneMessage.ItemType.ATT_SPDUP: Character.PercentState.AttackSpeed += Option.fOptionValue; break;
            case com.zalronix.p2.OneMessage.ItemType.MOVE_SPDUP: Character.PercentState.MoveSpeed += Option.fOptionValue; break;
            case com.zalronix.p2.OneMessage.ItemType.EXP_INCREASE: Character.PercentState.fExpUp += Option.fOptionValue; break;
        }
    }
    #endregion


    #region[아이템 처리 Begin]
    /// <summary>
    /// 직접 게임상에서 획득/구매하여 작동중인 아이템을 추가
    /// </summary>
    /// <param name="Item"></param>
    public void AddItem(com.zalronix.p2.OneMessage.Item Item)
    {
        //서버에서 넘어온 아이템을 게임상에서 처리가능한 아이템 구조체로 Mixing.
        var IngameData = ItemData.MixClientData(Item);

        // Runes stack, currencies and tickets go to their counters and the item itself is not
        // kept; every other kind is placed by the server's part number.
        switch (IngameData.eKind)
        {
            case FenneVo.E_Item_Kind.RUNE:
                {
                    // Runes are matched by nUID; an existing entry is read, its bundle count
                    // raised, and the result stored back at the same index.
                    int nIndex = InvanRunData.FindIndex(
                        delegate(FenneVo.stIngameItemData Run)
                        {
                            return Run.nUID == IngameData.nUID;
                        });

                    if (nIndex == (-1)) // 첫 인식의 룬이다..
                    {
                        InvanRunData.Add(IngameData);
                    }
                    else // 인식이 되있던 룬이다.
                    {
                        FenneVo.stIngameItemData rune = InvanRunData[nIndex];
                        rune.nBundleCnt += IngameData.nBundleCnt;

                        InvanRunData[nIndex] = rune;
                    }
                }
                break;
            // This overload takes amounts from Item.baseValue, while the reward overload uses the
            // converted BasicAbility.
            case FenneVo.E_Item_Kind.POINT_FRENDSHIP: AddFriendShip(Item.baseValue); break;
            case FenneVo.E_Item_Kind.GOLD: CharacterStorage.AddGold(Item.baseValue, false); break;
            case FenneVo.E_Item_Kind.SOUL: CharacterStorage.AddSoul(Item.baseValue,false); break;
            case FenneVo.E_Item_Kind.GEM: CharacterStorage.AddGem(Item.baseValue); break;
            case FenneVo.E_Item_Kind.TICKET_REVIVAL: CharacterStorage.AddRevival(Item.baseValue); break;
            case FenneVo.E_Item_Kind.TICKET_CLEAR: CharacterStorage.AddDestruction(Item.baseValue); break;

            case FenneVo.E_Item_Kind.POINT_PLAY:
                CharacterStorage.Current.AddPlayPoint(Item.baseValue);
                break;
            default:
                // Kinds not handled above are placed by the part number sent with the item.
                switch ((FenneVo.E_Item_Part)Item.partNum)
                {
                    case FenneVo.E_Item_Part.INVAN:
                        switch (IngameData.eKind)
                        {
                            // In the backpack, costumes go to their own list so IsOverlapCostume
                            // can check for duplicates.
                            case FenneVo.E_Item_Kind.COSTUME_WEAPON:
                            case FenneVo.E_Item_Kind.COSTUME_ARMOR:
                            case FenneVo.E_Item_Kind.COSTUME_DECOR:
                                {
                                    InvanCostumeData.Add(IngameData);
                                    break;
                                }
                            default:
                                {
                                    InvanItemData.Add(IngameData);
                                    break;
                                }
                        }
                        break;
                    case FenneVo.E_Item_Part.STORAGE:
                        StorageItemData.Add(IngameData);
                        break;
                    case FenneVo.E_Item_Part.EQUIP:
                        // Equip kinds 1 to 10 map to slots 0 to 9 and replace whatever was there;
                        // kind values above 10 are not stored anywhere.
                        if (10 >= (byte)IngameData.eKind)
                        {
                            WearItemData[((byte)IngameData.eKind) - 1] = IngameData;
                        }
                        break;
                }
                break;
        }
    }

    /// <summary>
    /// 보상으로 주어진 아이템을 추가 시킵니다.
    /// </summary>
    public void AddItem(com.zalronix.p2.OneMessage.CommenContent Item)
    {
        // Reward overload: there is no part-number routing, and every kind not listed, including
        // equipment, goes into InvanItemData.
        var IngameData = ItemData.MixClientData(Item);
        switch (IngameData.eKind)
        {
            case FenneVo.E_Item_Kind.RUNE:
                {
                    int nIndex = InvanRunData.FindIndex(
                        delegate(FenneVo.stIngameItemData Run)
                        {
                            return Run.nUID == IngameData.nUID;
                        });

                    if (nIndex == (-1)) // 첫 인식의 룬이다..
                    {
                        InvanRunData.Add(IngameData);
                    }
                    else // 인식이 되있던 룬이다.
                    {
                        FenneVo.stIngameItemData rune = InvanRunData[nIndex];
                        rune.nBundleCnt += IngameData.nBundleCnt;

                        InvanRunData[nIndex] = rune;
                    }
                }
                break;
            case FenneVo.E_Item_Kind.GOLD: CharacterStorage.AddGold(IngameData.BasicAbility, false); break;
            case FenneVo.E_Item_Kind.SOUL: CharacterStorage.AddSoul(IngameData.BasicAbility, false); break;
            case FenneVo.E_Item_Kind.GEM: CharacterStorage.AddGem(IngameData.BasicAbility); break;
            
            
            //코스튬은 코스튬 배낭에 넣는다.
            case FenneVo.E_Item_Kind.COSTUME_WEAPON:
            case FenneVo.E_Item_Kind.COSTUME_ARMOR:
            case FenneVo.E_Item_Kind.COSTUME_DECOR:
                {
                    // Costumes still go to the costume bag, as in the Item overload.
                    InvanCostumeData.Add(IngameData);
                }
                break;
            default:
                {
                    InvanItemData.Add(IngameData);
                }
                break;


        }
    }

    /// <summary>
    /// 직접 게임상에서 삭제 또는 판매하여 정지중인 아이템을 제거
    /// </summary>
    public void RemoveItem(FenneVo.stIngameItemData removeItem)
    {
        //배낭 또는 창고에 들어있는 아이템을 제거
        InvanItemData.Remove(removeItem);
        // Tries both lists; removing from a list that does not hold the item changes nothing.
        StorageItemData.Remove(removeItem);
    }

    #region [몬스터 조각 처리 Begin]

    /// <summary>
    /// 서버에서 받은 몬스터 조각 을 추가 시킵니다.
    /// </summary>
    public void AddPiece(com.zalronix.p2.OneMessage.MonsterCardPiece Piece)
    {
        //인식된 조각인가? 라면 추가 아니면 추가시킨다.
        FenneVo.IngameMPData Data = MonsterPieceData.Find(
            delegate(FenneVo.IngameMPData item)
            {
                // Pieces are matched by id; an existing entry has its bundle raised in place,
                // otherwise a new entry is appended.
                return item.id == Piece.id;
            }
        );

        if (Data == null) MonsterPieceData.Add(new FenneVo.IngameMPData(Piece.id, Piece.number));
        else Data.bundle += Piece.number;
    }

    /// <summary>
    /// 보상으로 저수된 몬스터 조각을 추가시킵니다.
    /// </summary>
    public void AddPiece( com.zalronix.p2.OneMessage.CommenContent Piece )
    {
        //인식된 조각인가? 라면 추가 아니면 추가시킨다.
        FenneVo.IngameMPData Data = MonsterPieceData.Find(
            delegate(FenneVo.IngameMPData item)
            {
                return item.id == Piece.id;
            }
        );

        // The reward variant takes the amount from value instead of number.
        if (Data == null) MonsterPieceData.Add(new FenneVo.IngameMPData(Piece.id, Piece.value));
        else Data.bundle += Piece.value;
    }

    /// <summary>
    /// 해당 조각에 대해서 개별로 저장시킨 MonsterPieceData 들의 갯수를 가져오낟.
    /// </summary>
    public int GetMPCount(int id)
    {
        // An unknown id logs a debug message and counts as 0 pieces.
        FenneVo.IngameMPData Data = MonsterPieceData.Find(
           delegate(FenneVo.IngameMPData item)
           {
               return item.id == id;
           }
       );
        if (Data != null)
            return Data.bundle;
        UnityEngine.Debug.Log("MPData Find Erorr");
        return 0;
    }
    #endregion

    #region [몬스터 카드 처리 Begin]

    /// <summary>
    /// 몬스터 카드 추가
    /// </summary>
    /// <param name="Card"></param>
    public void AddCard(com.zalronix.p2.OneMessage.MonsterCard Card)
    {
        // Appends with no duplicate check; ViewCardData only picks up the new card after
        // SortCardData runs.
        MonsterCardData.Add(CardData.MixClientData(Card));
    }

    /// <summary>
    /// 보상으로 주어진 몬스터 카드를 추가 시킵니다.
    /// </summary>
    /// <param name="Card"></param>
    public void AddCard(com.zalronix.p2.OneMessage.CommenContent Card)
    {
        MonsterCardData.Add(CardData.MixClientData(Card));
    }

    #endregion


    #region [컨텐츠 처리 Begin]
    /// <summary>
    /// 보상으로 주어진 컨텐츠를 일괄 추가 시킵니다.
    /// </summary>
    public void AddContents(List<com.zalronix.p2.OneMessage.CommenContent> Contents)
    {
        // Each entry goes through the current character's AddContent, not this instance's.
        for (int i = 0; i < Contents.Count; ++i)
        {
            CharacterStorage.Current.AddContent(Contents[i]);
        }
    }

    /// <summary>
    /// The array overload does the same as the list overload.
    /// </summary>
    public void AddContents(com.zalronix.p2.OneMessage.CommenContent[] Contents)
    {
        for (int i = 0; i < Contents.Length; ++i)
        {
            CharacterStorage.Current.AddContent(Contents[i]);
        }
    }

    /// <summary>
    /// 단일 보상을 추가해 줍니다.
    /// </summary>
    public void AddContent(com.zalronix.p2.OneMessage.CommenContent Content)
    {
        //직업, 아이템, 소모품, 몬스터, 몬스터 조각
        int id = Content.id;

        // Ids are tested as a monster card first, then as a piece, and anything else is treated as
        // an item.
        if (ItemData.IsMonsterCard(id))
        {
            //몬스터 카드는 도감시스템 처리를 위해 작업, 도감값은 몬스터 카드획득시와 레벨업 시만이다.
            CharacterStorage.Current.MonsterCollection[id - 10001] = true;
            // The collection index is id - 10001, so card id 10005 marks entry 4;
            // MonsterCollection must already be long enough, because the constructor leaves it
            // empty.
            CharacterStorage.Current.AddCard(Content);

            AchievemenInfoManager.GetInstance().AddCount((int)FenneVo.CountType.SOA_ACHIEVEMENT_COUNT_SET._GET_GET_MONSTER, 11, 1, false);
            // The achievement check receives the card's class value from the content.
            AchievemenInfoManager.GetInstance().Check_MonsterCardLevel(Content.@class);
        }
        else if (ItemData.IsPiece(id))
        {
            AddPiece(Content);
        }
        else
        {
            // The content is converted to an Item and sent through the Item overload of AddItem,
            // so part-number routing and equip slot replacement apply to rewards here.
            var Item = new com.zalronix.p2.OneMessage.Item();
            ItemData.ClassificationData(ref Item, Content);

            CharacterStorage.Current.AddItem(Item);

            switch (ItemData.GetKind(id))
            {
                case FenneVo.E_Item_Kind.RUNE:
                    AchievemenInfoManager.GetInstance().AddCount((int)FenneVo.CountType.SOA_ACHIEVEMENT_COUNT_SET._GET_GET_ITEM, 13, 1, true);
                    break;
                case FenneVo.E_Item_Kind.WEAPON:
                case FenneVo.E_Item_Kind.HELMET:
                case FenneVo.E_Item_Kind.ARMOR:
                case FenneVo.E_Item_Kind.GLOVES:
                case FenneVo.E_Item_Kind.SHOES:
                    {
                        // The content is converted again only to read chapter, kind and rating for
                        // the equipment achievement.
                        var ingameData = ItemData.MixClientData(Content);
                        AchievemenInfoManager.GetInstance().Check_Equip(ingameData.byChapter, (byte)ingameData.eKind, ingameData.eRating);
                    }
                    break;
            }
        }
    }


    #endregion

    #region 몬스터 카드 처리 Begin

    /// <summary>
    /// 서버로부터 받은 카드데이터를 효율?적으로 사용하기 위해 Sort한다.
    /// </summary>
    public void SortCardData()
    {
        //장착된 순서가 앞단 그다음 카드의 UID 순서로 정렬합니다.
        MonsterCardData.Sort(delegate(FenneVo.IngameCardData x, FenneVo.IngameCardData y)
        {
            // Equipped cards (position > 0) sort before unequipped ones, and equipped cards are
            // ordered by ascending position. Example: positions 0, 3, 1, 0, 12 become 1, 3, 12, 0,
            // 0. Unequipped cards compare equal, and List.Sort does not keep their order.
            int side = y.byPosition.CompareTo(x.byPosition);
            if (y.byPosition > 0 && x.byPosition > 0)
                side = x.byPosition.CompareTo(y.byPosition);
            return side;
        });

        // 장착 위치가 10 미만인 카드만 넣어둠.
        ViewCardData = MonsterCardData.FindAll(
            delegate(FenneVo.IngameCardData item)
            {
                // Keeps cards with position below 10 in a new list, so unequipped cards and
                // equipped positions 1 to 9 appear; the old ViewCardData list object is replaced.
                return item.byPosition < 10;
            });

        // Same position rule, then ties are broken by rating, then level, then UID, all
        // descending, so unequipped cards get a fixed order.
        ViewCardData.Sort(delegate(FenneVo.IngameCardData x, FenneVo.IngameCardData y)
        {
            int side = y.byPosition.CompareTo(x.byPosition);
            if (y.byPosition > 0 && x.byPosition > 0)
                side = x.byPosition.CompareTo(y.byPosition);
            if (side == 0) side = y.eRating.CompareTo(x.eRating);//UID와레벨이 같은 카드는 등급순서로 ( 확립된 몬스터 카드는 나타났을 때 항상 같은 순서로 표시 되기 때문 )
            else return side;
            if (side == 0) side = y.byLevel.CompareTo(x.byLevel);
            else return side;
            if (side == 0) side = y.nUID.CompareTo(x.nUID);
            else return side;
            return side;
        });
    }

    //비장착(배낭) 카드중에 락이 걸리지 않은 카드를 리턴해줌.
    public List<FenneVo.IngameCardData> GetFreeCard()
    {
        // Reads ViewCardData, so the result reflects the last SortCardData call.
        return ViewCardData.FindAll(delegate (FenneVo.IngameCardData item) { return item.byPosition == 0 && !(item.locked); });
    }
    #endregion

    #region [룬  관련 처리 Begin]
    /// <summary>
    /// UID 순으로 Sort 합니다.
    /// </summary>
    public void SortRunData()
    {
        // Sorts the current character's rune list ascending by UID.
        CharacterStorage.Current.InvanRunData.Sort(delegate(FenneVo.stIngameItemData x, FenneVo.stIngameItemData y)
        {
            int side = x.nUID.CompareTo(y.nUID);
            return side;
        });
    }
    #endregion

    /// <summary>
    /// 해당 몬스터(몬스터UID)를 도감에서 보유 하고 있는지 확인
    /// </summary>
    /// <param name="monsterUID">몬스터UID</param>
    public bool IsCollectionCard(int monsterUID)
    {
        // Collection entries are indexed by monster UID - 1, so UID 1 reads entry 0; the list must
        // be long enough, because the constructor clears it.
        return MonsterCollection[monsterUID - 1];
    }
    #region 휘장 처리 Begin
    /// <summary>
    /// 이미 휘장에 있는 몬스터 카드(Position 0이 아닌) 를 휘장의 데이터로 넣기 위한 전처리
    /// </summary>
    public void CardPlaceToDungeon()
    {
        // Cards are appended to their dungeon's list without clearing it first, so each call adds
        // them again. Index 0 and indices past the last slot are skipped.
        List<FenneVo.IngameCardData> cCards = CharacterStorage.Current.MonsterCardData;
        List<DungeonInfo> cDungeons = CharacterStorage.Current.DungeonData;

        for (int i = 0; i < cCards.Count; i++)
        {
            int index = cCards[i].DungeonIndex;
            if (index > 0 && index < cDungeons.Count)
            {
                cDungeons[index].CardList.Add(cCards[i]);
            }
        }
    }
    public void AddEmptyDungeon()
    {
        // No slot is added once the last index exceeds BuildAbleCount or reaches
        // MaxBuildAbleCount, or while the last slot is still level 0 and upgrading. The new slot's
        // first argument is Count * 100, for example 300 when three slots exist.
        int dungeonLast = CharacterStorage.Current.DungeonData.Count - 1;
        if (dungeonLast > DungeonInfo.BuildAbleCount || dungeonLast >= DungeonInfo.MaxBuildAbleCount)
        {
            return;
        }
        else
        {
            if (dungeonLast >= 0)
            {
                if (CharacterStorage.Current.DungeonData[dungeonLast].Level == 0 && CharacterStorage.Current.DungeonData[dungeonLast].state == DungeonState.Upgrade)
                {
                    return;
                }
            }
        }

        CharacterStorage.Current.DungeonData.Add(new DungeonInfo(CharacterStorage.Current.DungeonData.Count * 100, DungeonState.None, 0, 0));
    }
    /// <summary>
    /// 강화중인 슬롯은 안 넘어온다.
    /// </summary>
    /// <returns></returns>
    public int dungeonRealCount()
    {
        // The trailing slot is left out when its Type is 0, or when it is a level-0 slot still
        // upgrading with time remaining.
        int count = CharacterStorage.Current.DungeonData.Count;
        if (count > 0)
        {
            DungeonInfo wInfo = CharacterStorage.Current.DungeonData[count - 1];
            if (wInfo.Type == 0)
            {
                --count;
            }
            else if (wInfo.state == DungeonState.Upgrade && wInfo.Level == 0)
            {
                if (wInfo.RemainTime.TotalSeconds > 0)
                {
                    --count;
                }
            }
        }
        return count;
    }
    /// <summary>
    /// 휘장 업그레이드 완료 상태인 슬롯이 있나? (튜토리얼용)
    /// </summary>
    public bool IsEndUpgradeDungeon_Tutorial()
    {
        List<DungeonInfo> singleDungeon = CharacterStorage.Current.DungeonData;
        // Only runs with more than three slots, and it starts at index 1, so slot 0 is never
        // checked.
        if (singleDungeon.Count > 3)
        {
            for (int i = 1; i < singleDungeon.Count; ++i)
            {
                if (singleDungeon[i].detailState == DungeonState.EndUpgrade)
                {
                    return true;
                }
            }
        }

        return false;
    }
    /// <summary>
    /// 휘장 작업 완료 상태인 슬롯이 있나?
    /// </summary>
    public bool IsEndWorkDungeon()
    {
        // True if any slot, slot 0 included, has finished its work.
        List<DungeonInfo> singleDungeon = CharacterStorage.Current.DungeonData;
        for (int i = 0; i < singleDungeon.Count; ++i)
        {
            if (singleDungeon[i].detailState == DungeonState.EndWork)
            {
                return true;
            }
        }

        return false;
    }
    #endregion

    /// <summary>
    /// 친구 목록을 PVP 점수가 높은 순으로 정렬한다.
    /// </summary>
    public void Sort_PvPFriendList()
    {
        // Sorts the current character's friend list descending by PvP score; the order of equal
        // scores is not kept.
        CharacterStorage.Current.List_Firend.Sort(
            delegate (FriendInfo f1, FriendInfo f2)
            {
                return f2.nPvPScore.CompareTo(f1.nPvPScore);
            });
    }
    /// <summary>
    /// 친구 목록을 PVB 점수가 높은 순으로 정렬한다.
    /// </summary>
    public void Sort_PvBFriendList()
    {
        // Same as the PvP sort, using the PvB score.
        CharacterStorage.Current.List_Firend.Sort(
            delegate (FriendInfo f1, FriendInfo f2)
            {
                return f2.nPvBScore.CompareTo(f1.nPvBScore);
            });
    }

    /// <summary>
    /// 카드를 잠금으로 하게해준다.(서버에는 Reversal 정보가 남지 않는다. 초기화되거나 Data 불일치시 설정값은 실패하지만 서버의 데이터는 변화가 남지 않는다.
    /// </summary>
    public void ReadLockKeys()
    {
        // Clears lockKey on every stored character, then reloads only the current one from
        // PlayerPrefs under uid1 followed by the key suffix. The stored base64 text is decoded and
        // deserialized with BinaryFormatter.
        foreach (var pair in CharacterStorage.MyCharacter)
        {
            pair.Value.lockKey = null;
        }
        string itemsString = PlayerPrefs.GetString(string.Format("{0}lockCards", CharacterStorage.Current.uid1));

        if (false == string.IsNullOrEmpty(itemsString))
        {
            var bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            MemoryStream ms = new MemoryStream(System.Convert.FromBase64String(itemsString));
            // If the stored data does not deserialize to a List of SoaGUID, the as cast leaves
            // lockKey null.
            CharacterStorage.Current.lockKey = bf.Deserialize(ms) as List<SoaGUID>;
            ms.Close();
        }
        else if (CharacterStorage.Current.lockKey == null)
        {
            CharacterStorage.Current.lockKey = new List<SoaGUID>();
        }

        // Working on a copy means each key locks at most one card, and any key left over matches
        // no card the character holds.
        var tmpLocks = new List<SoaGUID>(CharacterStorage.Current.lockKey);

        for (var i = 0; i < MonsterCardData.Count; ++i)
        {
            SoaGUID locked = tmpLocks.Find(delegate (SoaGUID item)
            {
                return item.Equals(MonsterCardData[i].LIndex1, MonsterCardData[i].LIndex2);
            });

            if (locked != null)
            {
                // A matching card is marked locked and keeps the same key object, so SetLockCards
                // can later remove exactly that instance.
                MonsterCardData[i].locked = true;
                MonsterCardData[i].lockReg = locked;
                tmpLocks.Remove(locked);
            }
        }

        // Keys for cards no longer held are dropped from the stored list before it is saved.
        for (var i = 0; i < tmpLocks.Count; ++i)
        {
            CharacterStorage.Current.lockKey.Remove(tmpLocks[i]);
        }

        SaveLockKey();
    }

    /// <summary>
    /// 해당 카드를 잠금 상태로 할것인가?
    /// </summary>
    public void SetLockCards(FenneVo.IngameCardData card)
    {
        // Expects the caller to have already flipped card.locked. Locking builds a key from the
        // card's two index values; unlocking removes the key object stored on the card.
        if (card.locked)
        {
            card.lockReg = new SoaGUID(card.LIndex1, card.LIndex2);
            // LockKey는 보유동안은 UID가 변하지 않는다는 가정이므로, locked = false를 new로 했다가 다시 표시시키면 다른 카드가 표시될 수 있다.
            CharacterStorage.Current.lockKey.Add(card.lockReg);
        }
        else
        {
            CharacterStorage.Current.lockKey.Remove(card.lockReg);
            card.lockReg = null;
        }

        // Every change is written straight to PlayerPrefs.
        SaveLockKey();
    }
    /// <summary>
    /// 해당 카드를 잠금 상태로 저장시킨다.
    /// </summary>
    void SaveLockKey()
    {
        // Serializes the current character's lockKey and stores it as base64 under the same key
        // that ReadLockKeys reads; Save writes PlayerPrefs to disk.
        var bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
        MemoryStream ms = new MemoryStream();
        bf.Serialize(ms, CharacterStorage.Current.lockKey);

        PlayerPrefs.SetString(string.Format("{0}lockCards", CharacterStorage.Current.uid1), System.Convert.ToBase64String(ms.GetBuffer()));
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Reports whether a costume with this UID is already in the costume bag; equipped items in
    /// WearItemData are not checked.
    /// </summary>
    public bool IsOverlapCostume(int nCostumeUID)
    {
        for (int i = 0; i < InvanCostumeData.Count; i++)
        {
            if (InvanCostumeData[i].nUID == nCostumeUID)
                return true;
        }
        return false;
    }
    #endregion
}
