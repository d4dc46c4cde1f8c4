/*
 * Controls a fighter in a Unity 2D stage. Each Update checks landing and falls, calls the
 * ActionCalculer delegate chosen in Init (local buttons, remote input or bot flags), then turns
 * DirMove and DirMoveException into a translation that a wall ray can block. Setup runs as
 * SetCharacInfo, Init, LoadCharacterSkill, LoadCardSkill, then ApplyAfterInGame. Init fixes
 * eGameMode and the HUD delegates that the loaders read, and Update waits for the Gravity
 * component. Skills live in the 13-slot haveSkill array and the current action index lives in an
 * animator integer. ControlBan is a counter whose +1 and -1 calls must pair. In PvP and Rade the
 * own fighter's actions are also sent through NetworkScript.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using FenneVo;

/// <summary>
/// Extends Character with input handling, movement, skills, monster cards, crowd-control status,
/// death and revival, and equipment loading. The own fighter, remote humans and bots all run this
/// same component and are told apart by bMyCharacter and CharacInfo.bIsBot.
/// </summary>
public class CharacterMovement : Character
{
    /// <summary>
    /// Cap of nAnger: AngerChange clamps to 0..1000 and the final attack needs exactly this value.
    /// The same constant is reused as the sortingOrder lift for the own fighter's sprites and as
    /// the UID threshold in CalculateDamage.
    /// </summary>
    protected const int nMaxAnger = 1000;

    /// <summary>
    /// CheckInvincibility treats COUNTER and COUNTERATTACK as invincible by comparing with &gt;=
    /// COUNTER, so the numeric order of these members matters.
    /// </summary>
    public enum CounterState
    {
        DISABLE = 0,
        ENABLE = 1,
        COUNTER = 2,
        COUNTERATTACK = 3
    };

    /// <summary>
    /// Picked in Init from GlobalController.LoadStageType; HUD binding, layer changes and almost
    /// every network send branch on it.
    /// </summary>
    public enum GameMode
    {
        Single = 0,
        Pvp = 1,
        Rade = 2,
    }

    /// <summary>
    /// ExcuteCounter sets COUNTER for its window and returns it to DISABLE when the counter attack
    /// fires; AttackRutine, IsAvoidEnable and CheckInvincibility read it.
    /// </summary>
    public CounterState eCounterState;
    /// <summary>
    /// Stays at its default (Single) when the stage type is none of those Init lists.
    /// </summary>
    protected GameMode eGameMode;

    [Header("※테스트용 변수※")]
    public bool bTestMode = false;
    public bool EffectOff;                                  //이펙트 설정
    /// <summary>
    /// Squared distance, compared against sqrMagnitude values; set from haveSkill[0] after skills
    /// load, and used as the stop distance of Approach and the chase threshold in AttackRutine.
    /// </summary>
    public float sqrAttackEableRange;                       //공격 범위(최대스킬 범위)
    
    /// <summary>
    /// Set when an approach chase starts and cleared only when ApproachAttack finally raises the
    /// attack flag, so attack presses during the chase are dropped.
    /// </summary>
    private bool bFristAttack;                              //처음 공격시 true

    /// <summary>
    /// Only when set does the first attack press from Idle try to chase the nearest monster;
    /// TestModeInit sets it for job 1.
    /// </summary>
    protected bool bApproach;                               //추적 공격 or 이동 공격
    /// <summary>
    /// While true PeriodCheckAnimation forces the run blend to 1 and Approach keeps pushing;
    /// ApproachCancle (collisions, death, StateInit) clears it to end the chase.
    /// </summary>
    private bool RunAction;                                 //공격전 수행하는 달리기 Action(Approach 함수 호출시 true)

    [Header("※원격 제어용 변수※")]
    public Vector2 RemoteDirMove;
    public bool RemoteAttack;
    public bool RemoteJump;
    
    [HideInInspector]
    public bool bTouchWall;                                  //벽에 닿았나 여부체크
    [HideInInspector]
    public int CurrentAnim;
    [HideInInspector]
    public int AvoidID;
    [HideInInspector]
    public bool bFristJump;                                  //처음 점프후 true
    [HideInInspector]
    public bool bDoubleJump;
    /// <summary>
    /// Player slot taken from CharacInfo; sent with every Rade message, used for the Rade HUD slot
    /// lookup and for the sorting offset of other fighters.
    /// </summary>
    public int nIndex;

    /// <summary>
    /// Called in Rade mode instead of running the final attack locally when the full-gauge button
    /// is pressed.
    /// </summary>
    public Action<CharacterMovement> RadeFinalAttack;        //레이드 궁 콜백
    /// <summary>
    /// Awake subscribes SendDeath to it; SetDeath invokes it as its last step.
    /// </summary>
    public Action DeathCall;                                //죽음 체크 콜백
        
    /// <summary>
    /// Per-frame input step called from Update; Init assigns MyActvionCalculer, BotActvionCalculer
    /// or OtherActvionCalculer, and Dispose clears it.
    /// </summary>
    private Action ActionCalculer;                           //액션 계산 처리 델리게이트   
    /// <summary>
    /// Holds SelfDestroy of the death effect spawned in SetDeath; SetRevival calls it, so a revival
    /// must follow a death.
    /// </summary>
    private Action DestroyDeathEffect;                       //죽음 이펙트 제거 델리게이트 부활시 호출(MyCharacter만 사용되)

    /// <summary>
    /// Bound in Init to the HUD widgets of this fighter's side or Rade slot, so ReplaceHpGaugeBar
    /// and ReplaceAngerGaugeBar update the right bar with the same code.
    /// </summary>
    private Action<float, bool, bool> FuncSetHP;            //HpGage 갱신 함수
    private Action<float, bool, bool> FuncSetGauge;         //AngerGage 갱신 함수
    protected Action<string, bool> FuncFullGauge;           //궁니시전 게이지 갱신 함수

    protected bool bInvert;	                                //좌우반전 여부
    protected bool bMyCharacter;                            //MyCharacter체크

    /// <summary>
    /// Mask of the Ground and MGround layers, shared by the fall-rescue, wall, drop-through and
    /// approach checks.
    /// </summary>
    int nGroundLayerMask;
    [HideInInspector]
    public Gravity cGravity;                                //케릭터 중력 조절 컴포넌트
    public CircleCollider2D BodyCollider;

    /// <summary>
    /// One skill object per equipped monster card, index-aligned with MonsterCard after
    /// LoadCardSkill sorts it by position.
    /// </summary>
    Skill_Movement[] CardSkill;
    /// <summary>
    /// Slots 0–6 hold the basic attack chain, 9–11 the active skills read by GetCoolTime, and 12
    /// the final attack installed by FinalAttackInstall; TestModeInit also fills 7 and 8.
    /// CancelAttack and CancelSkill call into these slots, so they must all be installed.
    /// </summary>
    protected Skill_Movement[] haveSkill = new Skill_Movement[13];
    /// <summary>
    /// Per card position (0 and 1) flag loaded from PlayerPrefs in Init; the value 1 turns off
    /// automatic summoning for that position in CalculateAutoCard.
    /// </summary>
    private int[] nMonsterAutoCard = new int[2];

    /// <summary>
    /// Skills added by CreateAttack and CreateSkill and removed through their DeActiveCallBack;
    /// HitEvent slows every entry and GetExcuteSkillSqrRange reads the last one.
    /// </summary>
    List<Skill_Movement> ActiveSkill;                       //동작 중인 스킬의 OBJ를 보관하는 리스트
    protected InterfaceMgr cInterfaceMgr;                   //인게임 인터페이스 관리자임!!
    protected CharacterInfo CharacInfo;                     //캐릭터 스펙, 장비, 스킬 정보 보관함
    [HideInInspector]
    public List<IngameCardData> MonsterCard;				//캐릭터 몬스터 카드
    /// <summary>
    /// ListCardBuff and ListBufIcon are parallel lists: entry i of one is the buff whose icon is
    /// entry i of the other, and CardBuffTimeCheck removes both together.
    /// </summary>
    private List<Buff_Node> ListCardBuff = new List<Buff_Node>();			//몬스터카드 버프 이펙트
    private List<Effect_Movement> ListBufIcon = new List<Effect_Movement>();
    public Transform buffIconStand;
    /// <summary>
    /// Static reference assigned in test mode here; SetEquipItem calls through it for the decor
    /// costume.
    /// </summary>
    public static CharacterMovement Gamer;

    private float fFloorCheckDistance = 0.5f;
    /// <summary>
    /// Result of the latest MonsterCardBuffFunc roll, later sent with the summon message by
    /// ExcuteCardSkill.
    /// </summary>
    private bool bCardBuffFlag = false;

    [TooltipAttribute("대쉬할 몬스터의 최대 거리")]
    [HeaderAttribute("※1타 데쉬 관련※")]
    [RangeAttribute(3, 10)]
    public float FindMonsterDistance = 5.0f;                //1타임 데쉬할 최대 몬스터 검출 겁라
    public int nJob = 1;
    /// <summary>
    /// Must be true for IsAvoidEnable; SetAvoidCoolTime sets it back to true.
    /// </summary>
    public bool bEnableAvoid = true;

    public Action HitCall;                                  //맞았을때 호출
    private GameObject shadowObj;

    /// <summary>
    /// Read by AnimationCheck to detect the rising and falling edges of bAvoidBtn. It is not
    /// assigned in this class, so derived AvoidBegin and AvoidEnd decide when it changes.
    /// </summary>
    protected bool beginAvoid = false;                      //회피 시작

    /// <summary>
    /// Replaced in LoadCharacterSkill by the avoid skill's cooldown and doubled in PvP.
    /// </summary>
    public float AvoidDelay = 1.5f;
    /// <summary>
    /// Effects owned by the current status; ControlStatCheck and StatEffectCall deactivate and
    /// clear every entry before spawning new ones.
    /// </summary>
    private List<Effect_Movement> StatEffectList;           //스텟 이펙트를 관리하는 리스트

    /// <summary>
    /// Only when this count drops back to 0 in StopMotionCheck is the hit-stop slowdown lifted.
    /// </summary>
    int StopMotionCnt = 0;                                  //히트모션 애니메이션이 동작하는 횟수 체크용 카운트
    Vector2 PrevPos = Vector2.zero;                         //맵으로 내려가는 버그를 막기 위해 최신 위치 보관

    public virtual void Awake()
    {            
        MyTransform = transform;
        // Both layers count as ground for the rescue, wall and drop-through rays.
        nGroundLayerMask = LayerMask.GetMask("Ground", "MGround");
        // The (2, 1) direction tilts the wall ray forward and upward; Update multiplies x by the
        // sign of the movement.
        DirFloorCheck = new Vector2(2.0f, 1.0f);
        cBuff = new SoaBuff();
        // The prefab must have a child named shadow, since its GameObject is read without a null
        // check; Update shows it only while grounded.
        shadowObj = MyTransform.FindChild("shadow").gameObject;

        // Test mode does here what game code otherwise does from outside: load data, fix stats,
        // bind the HUD and run the setup chain.
        if (bTestMode)
        {
            GlobalController.Instance.SetResolution();
            AssetManager.LoadPathList();
            GlobalController.Instance.ReadData();
            GlobalController.LoadStage = 1;
            Gamer = this;

            CharacterStorage.Icon = AssetManager.LoadAll<Sprite>("Icon_Common/ui_character_1");

            ActiveSkill = new List<Skill_Movement>();
            StatEffectList = new List<Effect_Movement>();
            // Fixed test stats; the 50000 max HP also becomes current HP so the gauge starts full.
            FixedState.Attack = 125.0f;
            FixedState.Defence = 5000.0f;
            FixedState.nMaxHp = 50000;
            PercentState.AttackSpeed = 1.0f;
            cBuff.fBufAttackSpeed = 0.0f;
            nHp = FixedState.nMaxHp;
            nMaxHp = FixedState.nMaxHp;

            // In test mode the HUD delegates always point at the own-side widgets; Init rebinds
            // them by mode right after.
            FuncSetHP   = InterfaceMgr.Instance.SetHP;
            FuncSetGauge = InterfaceMgr.Instance.SetGauge;
            FuncFullGauge = InterfaceMgr.Instance.FullGageAnimator.SetBool;

            ActionCalculer = MyActvionCalculer;

            stClientCharacterData data = new stClientCharacterData();
            data.nUID = nJob;
            CharacterInfo CharacInfo = new CharacterInfo(0, 0, null, 0, data);

            // Order matters: Init reads CharacInfo, LoadCharacterSkill takes the TestModeInit
            // path, and ApplyAfterInGame adds the physics components that Update waits for.
            SetCharacInfo(CharacInfo);
            Init(true);
            LoadCharacterSkill();
            LoadCardSkill();
            ApplyAfterInGame();            
        }

        // Subscribed outside the test branch so every fighter reports its death through SendDeath.
        DeathCall += SendDeath;
    }

    ///캐릭터 정보 초가화
    public void SetCharacInfo(CharacterInfo CharacInfo)
    {               
        // Must run before Init, which reads CharacInfo immediately.
        this.CharacInfo = CharacInfo;
    }

    // 착용 아이템, 스텟, 캐릭터 정보 초기화
    public void Init(bool bMyCharacter)
    {
        // Binds this fighter to the current stage. It resets the buff and status lists, picks
        // eGameMode, the input delegate, the render order and the skill buttons, and binds the HUD
        // callbacks for this fighter's side. Then it refreshes both gauges and the speeds. It can
        // run again: lists are cleared rather than replaced, and the animation polling coroutine
        // is restarted.
        EffectMgr = EffectManager.Instance;
        cInterfaceMgr = InterfaceMgr.Instance;

        if (ListBuff == null)
        {
            ListBuff = new List<Buff_Node>();
        }
        else
        {
            ListBuff.Clear();
        }

        if (StatEffectList == null)
        {
            StatEffectList = new List<Effect_Movement>();
        }
        else
        {
            StatEffectList.Clear();
        }

        nJob = CharacInfo.CharacData.nUID;
        nIndex = CharacInfo.nIndex;

        // Stage types not listed leave eGameMode as it was.
        switch (GlobalController.LoadStageType)
        {
            case StageType.General:
            case StageType.Tutorial:
            case StageType.PVB:
                eGameMode = GameMode.Single;
                break;
            case StageType.PVP:
                eGameMode = GameMode.Pvp;
                break;
            case StageType.Rade:
                eGameMode = GameMode.Rade;
                break;
        }

        // MustFlip(1) leaves bInvert true, mirroring the scale only if it was false, so every
        // fighter starts facing positive x.
        MustFlip(1.0f);
        this.bMyCharacter = bMyCharacter;
        int level = 0;

        if (bMyCharacter)
        {
            gameObject.tag = "Player";

            // The key is uid1 followed by MonsterAouto_ and the position; PlayerPrefs returns 0
            // for a missing key, which keeps auto-summon on.
            for (int i = 0; i < nMonsterAutoCard.Length; i++)
            {
                nMonsterAutoCard[i] = PlayerPrefs.GetInt(CharacInfo.uid1.ToString() + "MonsterAouto_" + i.ToString());
            }

            // The own fighter always gets the local-input step, whatever CharacInfo.bIsBot says.
            ActionCalculer = MyActvionCalculer;

            // Own sprites are lifted by 1000 so they draw above others. Renderers already at 900
            // or more are left alone: 5 becomes 1005 while 950 stays 950.
            for (int i = 0; i < spRender.Length; i++)
            {
                if (spRender[i].sortingOrder < 900)
                    spRender[i].sortingOrder += nMaxAnger;
            }

            // Skill buttons 0–2 are shown by level through IsOpenSkill; any further button index
            // counts as closed and is hidden.
            for (int i = 0; i < cInterfaceMgr.SkillBtn.Length; i++)
            {
                if (IsOpenSkill(i))
                {
                    cInterfaceMgr.SkillBtn[i].ObjectSetActive(true);
                }
                else
                {
                    cInterfaceMgr.SkillBtn[i].ObjectSetActive(false);
                }
            }

            cInterfaceMgr.SkillIconLoad(CharacInfo.CharacData.nUID);
        }
        else
        {
            gameObject.tag = "PlayerOther";

            for (int i = 0; i < spRender.Length; i++)
            {
                // Other fighters are raised by 100 per slot: nIndex 0 adds 100, nIndex 2 adds 300,
                // keeping their layers apart.
                spRender[i].sortingOrder += 100 * (nIndex + 1);
            }

            if (CharacInfo.bIsBot)
            {
                ActionCalculer = BotActvionCalculer;
            }
            else
            {
                ActionCalculer = OtherActvionCalculer;
            }
        }

        if (CharacInfo != null)
        {
            level = CharacInfo.level;

            switch (eGameMode)
            {
                case GameMode.Pvp:
                    // leftRight picks which HUD side (own widgets or Other* widgets) this fighter
                    // reports to, independent of whether it is the local player.
                    if (CharacInfo.leftRight)
                    {
                        cInterfaceMgr.SetIcon(CharacInfo.CharacData.nUID);
                        cInterfaceMgr.SetLevel(level);

                        FuncSetHP = cInterfaceMgr.SetHP;
                        FuncSetGauge = cInterfaceMgr.SetGauge;
                        FuncFullGauge = cInterfaceMgr.FullGageAnimator.SetBool;
                    }
                    else
                    {
                        cInterfaceMgr.OtherSetIcon(CharacInfo.CharacData.nUID);
                        cInterfaceMgr.OtherSetLevel(level);

                        FuncSetHP = cInterfaceMgr.OtherSetHP;
                        FuncSetGauge = cInterfaceMgr.OtherSetGauge;
                        FuncFullGauge = cInterfaceMgr.OtherFullGageAnimator.SetBool;
                    }

                    if (bMyCharacter)
                    {
                        // Only the local player's full-gauge widget is mirrored, with x scale -1
                        // on the non-leftRight side.
                        if (CharacInfo.leftRight)
                        {
                            cInterfaceMgr.TransFullGage.localScale = new Vector2(1.0f, 1.0f);
                        }
                        else
                        {
                            cInterfaceMgr.TransFullGage.localScale = new Vector2(-1.0f, 1.0f);
                        }
                    }

                    break;
                case GameMode.Single:
                    cInterfaceMgr.SetIcon(CharacInfo.CharacData.nUID);
                    cInterfaceMgr.SetLevel(level);

                    FuncSetHP = cInterfaceMgr.SetHP;
                    FuncSetGauge = cInterfaceMgr.SetGauge;
                    FuncFullGauge = cInterfaceMgr.FullGageAnimator.SetBool;

                    break;

                case GameMode.Rade:
                    if (bMyCharacter)
                    {
                        cInterfaceMgr.SetIcon(CharacInfo.CharacData.nUID);
                        cInterfaceMgr.SetLevel(level);

                        FuncSetHP = cInterfaceMgr.SetHP;
                        FuncSetGauge = cInterfaceMgr.SetGauge;
                        FuncFullGauge = cInterfaceMgr.FullGageAnimator.SetBool;
                    }
                    else
                    {
                        // Maps the global slot 0–3 onto three ally HUD slots by dropping the local
                        // player's slot. With local slot 1 the list is 0, 2, 3, so nIndex 3 gets
                        // HUD slot 2.
                        List<int> index = new List<int> { 0, 1, 2, 3 };
                        index.Remove(CharacterStorage.Current.nIndex);
                        int i = index.FindIndex(item => item.Equals(nIndex));

                        cInterfaceMgr.RadeOtherSetObject(i);
                        cInterfaceMgr.RadeOtherSetIcon(i, CharacInfo.CharacData.nUID);
                        cInterfaceMgr.RadeOtherSetLevel(i, level);

                        // The per-slot HP and gauge setters are found by name (RadeOtherSetHP_ or
                        // RadeOtherSetGauge_ plus the HUD slot) and bound to cInterfaceMgr; a
                        // missing method makes CreateDelegate throw.
                        System.Reflection.MethodInfo method = cInterfaceMgr.GetType().GetMethod("RadeOtherSetHP_" + i.ToString(), System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
                        FuncSetHP = (Action<float, bool, bool>)Delegate.CreateDelegate(typeof(Action<float, bool, bool>), cInterfaceMgr, method) as Action<float, bool, bool>;

                        method = cInterfaceMgr.GetType().GetMethod("RadeOtherSetGauge_" + i.ToString(), System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
                        FuncSetGauge = (Action<float, bool, bool>)Delegate.CreateDelegate(typeof(Action<float, bool, bool>), cInterfaceMgr, method) as Action<float, bool, bool>;

                        FuncFullGauge = cInterfaceMgr.RadeOtherFullGageAnimator[i].SetBool;
                    }
                    break;
            }

            // Both bars are refreshed right away so the HUD shows this fighter's current values
            // after binding.
            ReplaceHpGaugeBar(true);
            ReplaceAngerGaugeBar(true);
        }

        // Speeds are derived before the polling loop starts; stopping by name first keeps a
        // repeated Init from running two loops.
        CalculateSpeed();
        StopCoroutine("PeriodCheckAnimation");
        StartCoroutine("PeriodCheckAnimation");
    }


    public void AnimatorInit()
    {
        // Clears input and skill-level parameters so a reused animator starts neutral, then turns
        // the fighter toward positive x.
        AMTSetValue(HashIDs.bAttackBtn, false);
        AMTSetValue(HashIDs.bAvoidBtn, false);
        AMTSetValue(HashIDs.bFristJump, false);
        AMTSetValue(HashIDs.bDrop, false);
        AMTSetValue(HashIDs.fMoveSpeed, 0.0f);
        AMTSetValue(HashIDs.nLevelSkill_1, 0);
        AMTSetValue(HashIDs.nLevelSkill_2, 0);
        AMTSetValue(HashIDs.nLevelSkill_3, 0);
        MustFlip(1.0f);
    }


    public void StateInit()
    {
        // ControlBan is forced to 0 rather than unwound, which drops any pending bans from earlier
        // routines.
        ControlBan = 0;
        cpSlow = 1.0f;
        efSlow = 1.0f;
        bFristJump = false;
        bDoubleJump = false;
        AMTSetValue(HashIDs.bFristJump, false);
        bNotMove = false;
        bDeath = false;

        RemoteAttack = false;
        RemoteJump = false;
        DirMove = Vector2.zero;
        DirMoveException = Vector2.zero;
        RemoteDirMove = Vector2.zero;
        // Also stops a running approach chase, and ClearBuff removes active buffs, so the round
        // starts without carried-over effects.
        ApproachCancle();
        ClearBuff();
    }

    public bool IsOpenSkill(int index)
    {
        // Indices outside 0–2 always report closed; levels 1, 5 and 10 open buttons 0, 1 and 2.
        switch (index)
        {
            case 0: if (CharacInfo.level >= 1) return true; return false;
            case 1: if (CharacInfo.level >= 5) return true; return false;
            case 2: if (CharacInfo.level >= 10) return true; return false;
        }

        return false;
    }

    public void LoadCharacterSkill(CharacterInfo _characInfo = null)
    {
        // Installs every skill slot from the passed info or from CharacInfo. It moves remote
        // fighters' skills onto the matching attack layer, reads the avoid cooldown and sets the
        // default attack range from slot 0.
        CharacterInfo characInfo;

        if (_characInfo != null)
        {
            characInfo = _characInfo;
        }
        else
        {
            characInfo = CharacInfo;
        }

        if (!bTestMode)
        {
            ActiveSkill = new List<Skill_Movement>();

            // Seven consecutive members of both enums form the basic attack chain, so
            // ATTACK_FIRST+i must line up in E_Action_Index and E_Skill_Classify.
            for (int i = 0; i < 7; i++)
            {
                SkillInstall(characInfo, E_Action_Index.ATTACK_FIRST + i, E_Skill_Classify.ATTACK_FIRST + i);
            }
            SkillInstall(characInfo, E_Action_Index.SKILL_1, E_Skill_Classify.ACTIVE_1);
            SkillInstall(characInfo, E_Action_Index.SKILL_2, E_Skill_Classify.ACTIVE_2);
            SkillInstall(characInfo, E_Action_Index.SKILL_3, E_Skill_Classify.ACTIVE_3);
            SkillInstall(characInfo, E_Action_Index.COUNTER_BUFF, E_Skill_Classify.COUNTER_BUFF);        //카운터 스킬
            SkillInstall(characInfo, E_Action_Index.COUNTER_ATTACK, E_Skill_Classify.COUNTER_ATTACK);     //카운터 공격 스킬

            if (!bMyCharacter)
            {
                // Remote fighters' skills go to OtherPlayerAttack in PvP and AllyPlayerAttack in
                // Rade. The loops stop at Length-1, leaving slot 12 to FinalAttackInstall.
                switch (eGameMode)
                {
                    case GameMode.Pvp:
                        for (int i = 0; i < haveSkill.Length - 1; i++)
                        {
                            haveSkill[i].LayerChange(E_Layer_Index.OtherPlayerAttack);
                        }
                        break;
                    case GameMode.Rade:
                        for (int i = 0; i < haveSkill.Length - 1; i++)
                        {
                            haveSkill[i].LayerChange(E_Layer_Index.AllyPlayerAttack);
                        }
                        break;
                }
            }

            AvoidID = CharacInfo.GetSkillUID(E_Skill_Classify.AVOID);
            AvoidDelay = SkillData.GetCoolTime(AvoidID);

            if (eGameMode == GameMode.Pvp)
            {
                // A 1.5 s cooldown becomes 3 s in PvP.
                AvoidDelay *= 2.0f;
            }

            // Runs before the range is read from slot 0, so an override that changes slot 0 also
            // changes sqrAttackEableRange.
            OriginalInit();
            sqrAttackEableRange = haveSkill[0].GetSqrRange();
        }
        else
        {
            TestModeInit(characInfo);
        }
    }

    public stClientSkillData GetSkillData(E_Action_Index index)
    {
        // Indexes haveSkill by the enum's numeric value; the slot must already be installed.
        return haveSkill[(int)index].StSkillData;
    }

    public void SetSkillData(E_Action_Index index, stClientSkillData data)
    {
        // Writes the data straight onto the installed skill object without calling SetSkillData.
        haveSkill[(int)index].StSkillData = data;
    }

    /// LoadCharacterSkill()시 호출됨
    /// 몬스터 카드 스킬 로드 및 카드 이미지 초기화
    public void LoadCardSkill()
    {
        // Takes cards at positions 1–9, sorts them by position, and creates one skill object each.
        // Card i's skill gets index i and reports its end to ExcuteReturnEffect. After the sort a
        // list index no longer equals a position, so callers map with FindIndex.
        MonsterCard = CharacInfo.MonsterCardData.FindAll((IngameCardData Card) => Card.byPosition > 0 && Card.byPosition < 10);
        MonsterCard.Sort((x, y) => x.byPosition.CompareTo(y.byPosition));

        CardSkill = new Skill_Movement[MonsterCard.Count];

        for (int i = 0; i < MonsterCard.Count; i++)
        {
            int byPosition = MonsterCard[i].byPosition;
            int nMonsterUID = MonsterCard[i].nUID;
            int nCardSkillUID = MonsterCard[i].nCardSkillUID;

            if (bMyCharacter)
                cInterfaceMgr.SetCardImg(byPosition-1, nMonsterUID, MonsterCard[i].eRating, MonsterCard[i].byLevel, MonsterCard[i].szName);

            SkillData.GetData(nCardSkillUID, out stClientSkillData data);
            CardSkill[i] = EffectMgr.GetEffect(nCardSkillUID).GetComponent<Skill_Movement>();

            CardSkill[i].SetSkillData(this, data, i);
            // ExcuteReturnEffect receives the card index, which CreateReturnEffect turns back into
            // a button through byPosition.
            CardSkill[i].EndCardSkill = ExcuteReturnEffect;
        }

        if (!bMyCharacter)
        {
            switch (eGameMode)
            {
                case GameMode.Pvp:
                    for (int i = 0; i < CardSkill.Length; i++)
                    {
                        CardSkill[i].LayerChange(E_Layer_Index.OtherPlayerAttack);
                    }
                    break;
                case GameMode.Rade:
                    for (int i = 0; i < CardSkill.Length; i++)
                    {
                        CardSkill[i].LayerChange(E_Layer_Index.AllyPlayerAttack);
                    }
                    break;
            }
        }
    }

    public virtual void LoadShareEffect()                                            //능력치에 따른 공용 Effect Load
    {
        // Preloads effects by ID so later GetStorageEffect calls find them in stock: the summon
        // trio only when a card exists, a pair per card attribute, then the shared hit, skill,
        // jump and dash effects. It must run after LoadCardSkill because it reads MonsterCard.
        if (MonsterCard.Count > 0)
        {
            EffectMgr.StockEffect(50200);       //몬스터 소환 EnterEffect
            EffectMgr.StockEffect(50201);       //몬스터 소환 Effect
            EffectMgr.StockEffect(50202);       //몬스터 소환 ExitEffect
        }

        for (int i = 0; i < MonsterCard.Count; i++)
        {
            switch (MonsterCard[i].eCardAttribute)
            {
                case E_Attribute.NON:           //속성 공격 Effect
                    EffectMgr.StockEffect(50000);
                    EffectMgr.StockEffect(50001);
                    break;
                case E_Attribute.BURN: 
                    EffectMgr.StockEffect(32001);
                    EffectMgr.StockEffect(30201); 
                    break;
                case E_Attribute.WATER: 
                    EffectMgr.StockEffect(32002);
                    EffectMgr.StockEffect(30501);
                    break;      
                case E_Attribute.WIND:  
                    EffectMgr.StockEffect(32003);
                    EffectMgr.StockEffect(31103);
                    break;       
                case E_Attribute.SHOCK: 
                    EffectMgr.StockEffect(32004);
                    EffectMgr.StockEffect(30301);
                    break;
                case E_Attribute.POISON: 
                    EffectMgr.StockEffect(32005);
                    EffectMgr.StockEffect(30101);
                    break;
            }
        }

        EffectMgr.StockEffect(ID_FinalAttackStart);         //궁(한방 필살기) 시작 Effect
        EffectMgr.StockEffect(50006);                       //스킬 시작 Effect
        EffectMgr.StockEffect(50100);                       //공격 Hit Effect
        EffectMgr.StockEffect(50101);                       //공격 Hit Effect Critical
        EffectMgr.StockEffect(50103);                       //Guard Hit Effect
        EffectMgr.StockEffect(50104);                       //Guard Hit Effect Critical

        EffectMgr.StockEffect(60002);                       //점프 시작 Effect
        EffectMgr.StockEffect(60003);                       //점프 2단 Effect
        EffectMgr.StockEffect(60004);                       //점프 착지 Effect
        EffectMgr.StockEffect(60005);                       //대쉬 Effect
    }

    //인게임 진입시 실행
    public void ApplyAfterInGame()
    {
        // Physics is added only once: a Rigidbody2D with no gravity, drag or rotation, since the
        // Gravity component moves the body vertically.
        if (GetComponent<Rigidbody2D>() == null)
        {
            Rigidbody2D rigid = gameObject.AddComponent<Rigidbody2D>();
            rigid.angularDrag = 0.0f;
            rigid.drag = 0.0f;
            rigid.mass = 2.5f;
            rigid.gravityScale = 0.0f;
            rigid.freezeRotation = true;
        }

        if (cGravity == null)
        {
            cGravity = gameObject.AddComponent<Gravity>();                      //중력 제어 컴포넌트 삽입
        }

        // Restarting by name keeps a repeated call from running two regeneration loops.
        StopCoroutine("HpRecoverCalculer");
        StartCoroutine("HpRecoverCalculer");
    }

    /// 인게임에서 각 캐릭터가 만의 로드해야하는 것들 이거 재정의할것
    protected virtual void OriginalInit()
    {
    }

    /// <summary>
    /// Fills skills from fixed UID bases per job and registers one test monster card. With nJob 2
    /// the base is 101: slots 0–6 get 101–107, slot 9 gets 111, slot 10 121, slot 11 131, slot 8
    /// 151 and slot 7 161. Any other nJob keeps base 1 without setting special or avoid IDs.
    /// </summary>
    public void TestModeInit(CharacterInfo CharacInfo)
    {
        stClientSkillData data;
        int index = 1;

        switch (nJob)
        {
            case 1:
                bApproach = true;
                CharacInfo.CharacData.nSpecialID = 71;
                AvoidID = 41;
                index = 1;
                break;
            case 2:
                CharacInfo.CharacData.nSpecialID = 171;
                AvoidID = 141;
                index = 101;
                break;
            case 3:
                CharacInfo.CharacData.nSpecialID = 271;
                AvoidID = 241;
                index = 201;

                break;
        }

        for (int i = 0; i < 7; i++)
        {
            haveSkill[(0 + i)] = EffectMgr.GetEffect(index + i).GetComponent<Skill_Movement>();
            SkillData.GetData(index + i, out data);
            haveSkill[(0 + i)].SetSkillData(this, data);
        }

        index += 10;

        haveSkill[9] = EffectMgr.GetEffect(index).GetComponent<Skill_Movement>();
        SkillData.GetData(index, out data);
        haveSkill[9].SetSkillData(this, data);

        index += 10;        

        haveSkill[10] = EffectMgr.GetEffect(index).GetComponent<Skill_Movement>();
        SkillData.GetData(index, out data);
        haveSkill[10].SetSkillData(this, data);

        index += 10;

        haveSkill[11] = EffectMgr.GetEffect(index).GetComponent<Skill_Movement>();
        SkillData.GetData(index, out data);
        haveSkill[11].SetSkillData(this, data);

        index += 20;

        haveSkill[8] = EffectMgr.GetEffect(index).GetComponent<Skill_Movement>();
        SkillData.GetData(index, out data);
        haveSkill[8].SetSkillData(this, data);

        index += 10;

        haveSkill[7] = EffectMgr.GetEffect(index).GetComponent<Skill_Movement>();
        SkillData.GetData(index, out data);
        haveSkill[7].SetSkillData(this, data);


        // A single position-1 card is registered so HUD card slot 0 shows it.
        MonsterCard = new List<IngameCardData>();
        IngameCardData card = new IngameCardData();
        card.stRuneData = new stIngameItemData[0];
        int byPosition = 1;
        int nMonsterUID = 10048;
        int nCardSkillUID = 20176;

        card.byPosition = byPosition;
        card.nUID = nMonsterUID;
        card.nCardSkillUID = nCardSkillUID;

        MonsterCard.Add(card);
        cInterfaceMgr.SetCardImg(byPosition - 1, nMonsterUID, E_Rating.D, 0, "TestCard");


        SkillData.GetData(nCardSkillUID, out data);

        ///가능 거리 최대 스킬 사정거리
        sqrAttackEableRange = haveSkill[0].GetSqrRange();

        OriginalInit();
    }


    // 장착한 스킬을 장착하기 
    // character = 캐릭터 정보 eIndex = 스킬 액션 번호  eClassify = 스킬의 Index
    protected void SkillInstall(CharacterInfo CharacInfo, E_Action_Index e_Skill_Obj_Index, E_Skill_Classify e_Skill_Classify)
    {
        // Builds one slot from a base skill plus its sub-skills. Each sub-skill with a nonzero UID
        // and found data overrides every nonzero field of the base data, so the last nonzero value
        // wins. The skill object comes from the last non-offering sub-skill, or from the base
        // skill when the slot is still empty. The merged data is applied at the end.
        stClientSkillData originalData, addData;
        int originalSkillUID = CharacInfo.GetSkillUID(e_Skill_Classify);
        SkillData.GetData(originalSkillUID, out originalData);
        int nSkillUID = 0;
        int MaxSize = CharacInfo.GetSubSkillCount(e_Skill_Classify);

        for (int i = 0; i < MaxSize; i++)
        {
            nSkillUID = CharacInfo.GetSkillUID(e_Skill_Classify, i);

            if (nSkillUID != 0 && SkillData.GetData(nSkillUID, out addData))
            {
                if (!addData.bOfferingData)
                {
                    haveSkill[(int)e_Skill_Obj_Index] = EffectMgr.GetEffect(nSkillUID).GetComponent<Skill_Movement>();

                    int level = CharacInfo.GetSkillLevel(e_Skill_Classify, i);

                    // Active skill levels go to the animator integers nLevelSkill_1..3 for the
                    // animator to read.
                    switch (e_Skill_Classify)
                    {
                        case E_Skill_Classify.ACTIVE_1:
                            this.AMTSetValue(HashIDs.nLevelSkill_1, level);
                            break;
                        case E_Skill_Classify.ACTIVE_2:
                            this.AMTSetValue(HashIDs.nLevelSkill_2, level);
                            break;
                        case E_Skill_Classify.ACTIVE_3:
                            this.AMTSetValue(HashIDs.nLevelSkill_3, level);
                            break;
                    }
                }

                // Zero means not set for every field here, so a sub-skill cannot override a value
                // to 0. For example, base fAttack 1.2 with sub-skills of 0 and 1.5 ends at 1.5.
                if (addData.fAttack != 0.0f)
                {
                    originalData.fAttack = addData.fAttack;
                }

                if (addData.fLaunchDistance != 0.0f)
                {
                    originalData.fLaunchDistance = addData.fLaunchDistance;
                }

                if (addData.fLaunchSpeed != 0.0f)
                {
                    originalData.fLaunchSpeed = addData.fLaunchSpeed;
                }

                if (addData.byApplyObjectCount != 0)
                {
                    originalData.byApplyObjectCount = addData.byApplyObjectCount;
                }

                if (addData.fScaleChage_x != 0.0f)
                {
                    originalData.fScaleChage_x = addData.fScaleChage_x;
                }

                if (addData.fScaleChage_y != 0.0f)
                {
                    originalData.fScaleChage_y = addData.fScaleChage_y;
                }

                if (addData.fCoolTime != 0.0f)
                {
                    originalData.fCoolTime = addData.fCoolTime;
                }

                if (addData.BuffValue1 != 0.0f)
                {
                    originalData.BuffValue1 = addData.BuffValue1;
                }

                if (addData.BuffValue2 != 0.0f)
                {
                    originalData.BuffValue2 = addData.BuffValue2;
                }

                if (addData.fMaxRange != 0.0f)
                {
                    originalData.fMaxRange = addData.fMaxRange;
                }
            }

        }

        // Only fills an empty slot; an object left from an earlier install keeps its place.
        if (haveSkill[(int)e_Skill_Obj_Index] == null)
        {
            haveSkill[(int)e_Skill_Obj_Index] = EffectMgr.GetEffect(originalSkillUID).GetComponent<Skill_Movement>();
        }

        haveSkill[(int)e_Skill_Obj_Index].SetSkillData(this, originalData);
    }




    IEnumerator PeriodCheckAnimation()
    {
        // Polls every 0.04 s after a 0.5 s start delay and writes the run blend: 1 during an
        // approach run, otherwise |DirMove.x|, 0 to 1 from joystick or remote input.
        yield return new WaitForSeconds(0.5f);

        while (true)
        {
            if (RunAction)
            {
                this.AMTSetValue(HashIDs.fMoveSpeed, 1.0f);
            }
            else
            {
                this.AMTSetValue(HashIDs.fMoveSpeed, Mathf.Abs(DirMove.x));
            }

            yield return new WaitForSeconds(0.04f);
        }
    }

    IEnumerator HpRecoverCalculer()
    {
        while (true)
        {
            // Each second heals nMaxHp × (regen stat + regen buff), truncated. 50000 × 0.001 heals
            // 50, while 500 × 0.001 = 0.5 truncates to 0 and heals nothing; negative totals are
            // skipped too.
            yield return new WaitForSeconds(1);

            float RecoverValue = nMaxHp * (PercentState.HpRecoverPerSecondUp + cBuff.fBufRecovery);

            if ((int)RecoverValue > 0)
                HPChange((int)RecoverValue);
        }
    }
    
    /// <summary>
    /// Per frame: landing and falling detection, the below-map rescue, the input step, then
    /// movement. It returns early until ApplyAfterInGame adds cGravity.
    /// </summary>
    protected void Update()
    {
        //캐릭터의 존재 체크로 데이터 체크
        if (!cGravity)
            return;

        // The shadow is visible only while the gravity component reports ground contact.
        shadowObj.SetActive(cGravity.bGrounded);

        //착지
        if (cGravity.bGrounded && FixedState.JumpSpeed - cGravity.DirVelocity.y > 1.0f)
        {
            // Counts as landed only when grounded with vertical velocity more than 1 below
            // JumpSpeed, so the frame a jump starts (velocity equal to JumpSpeed) is not read as
            // landing. Landing resets both jump flags, locks movement if a jump attack is still
            // playing, and stores PrevPos for the rescue below.
            bDoubleJump = false;
            if (bFristJump)
            {
                if (IsAMTCurrentState(HashIDs.JumpAttack))
                {
                    SetNotMove(true);
                }

                bFristJump = false;
                this.AMTSetValue(HashIDs.bFristJump, false);
                EffectMgr.GetStorageEffect(60004, MyTransform);
            }

            this.AMTSetValue(HashIDs.bDrop, false);
            PrevPos = MyTransform.position;
        }
        else //착지 하지 않으면 추락
        {
            // The DownJump fall animation starts only outside a jump, when falling faster than 6
            // and with no action index set.
            if (!bFristJump && cGravity.DirVelocity.y < -6.0f && GetSkillIndex() == (int)E_Action_Index.NONE)
            {
                this.AMTSetValue(HashIDs.bDrop, true);
                if (CurrentAnim != HashIDs.DownJump)
                    AMTSetPlay(HashIDs.DownJump);
            }
        }

        // Rescue for a fighter below y -10: a ray cast 15 units up finds ground above, and the
        // fighter is placed 0.2 over that hit at the last grounded x in PrevPos.
        if (MyTransform.position.y < -10.0f)
        {
            RaycastHit2D hit = Physics2D.Raycast(MyTransform.position, new Vector2(0, 1), 15, nGroundLayerMask);
            MyTransform.position = new Vector2(PrevPos.x, MyTransform.position.y + hit.distance + 0.2f);
        }

        // Input runs after the ground checks so it sees this frame's landing, and before velocity
        // so DirMove is current.
        ActionCalculer();

        //이동 속도
        DirVelocity.x = DirMove.x * fMoveSpeed * Time.deltaTime;

        //마찰력
        DirMoveException = DirMoveException * efSlow * Time.deltaTime;

        //반전이 아니 라민 반대로
        if (!bInvert) DirMoveException.x = -DirMoveException.x;

        //움직이니는 힘 + 마찰력 종합
        DirVelocity += DirMoveException;

        // DirVelocity is this frame's displacement: DirMove.x × fMoveSpeed × deltaTime plus
        // DirMoveException, which is rescaled in place by efSlow × deltaTime, so pushers must
        // rewrite it every frame. Traced through both sign flips, DirMoveException.x always enters
        // reversed (7 becomes -7 × efSlow × dt), while the DirMove part is reversed only when
        // bInvert is true.
        if (DirVelocity.x != 0)
        {

            // Wall probe from 0.1 above the pivot along (Dir.x × 2, 1) for 0.5 units on the ground
            // layers, pointing the way the fighter moves.
            Vector2 Dir = DirVelocity;
            Dir.Normalize();

            Vector3 ColisionOffset = new Vector3(0, 0.1f);
            Vector3 dir = new Vector3(Dir.x * DirFloorCheck.x, DirFloorCheck.y); //아래 검사를 조금 튜닝한다

            //충돌 체크 Ray를 이용 벽에 다으면 공격추가 커맨드(연출을 위하여)
            RaycastHit2D hit = Physics2D.Raycast(MyTransform.position + ColisionOffset, dir, fFloorCheckDistance, nGroundLayerMask);

            if (hit.collider != null) bTouchWall = true;
            else bTouchWall = false;

        }
        else
        {
            bTouchWall = false;
        }

        // A wall hit cancels the whole translation for the frame, including any vertical part of
        // DirVelocity.
        if (!bTouchWall)
        {
            //반전이 아니면 반대로
            if (bInvert) DirVelocity.x = -DirVelocity.x;
            MyTransform.Translate(DirVelocity);
        }
    }

    // [ 자신용 ] 공격 및 회피 등등 키입력에 따른 액션 계산
    private void MyActvionCalculer()
    {
        // Returning to Idle or StandBy releases the move and flip locks, and in Idle clears the
        // action index unless SkillIndexChangeBan is set.
        if (CurrentAnim == HashIDs.Idle || CurrentAnim == HashIDs.StandBy)
        {
            //다른 스킬 사용중 콤보공격시 액션체크 풀림 방지하기 위해
            if (CurrentAnim == HashIDs.Idle && !SkillIndexChangeBan)
            {
                SetSkillIndex((int)E_Action_Index.NONE);
            }

            SetNotMove(false);
            SetNotFlip(false);
        }


        // Damage and knockdown states clear the action index so a hit interrupts the running
        // action.
        if (CurrentAnim == HashIDs.KnockDown || CurrentAnim == HashIDs.Damage_1 || CurrentAnim == HashIDs.Damage_2)
        {
            SetSkillIndex((int)E_Action_Index.NONE);
        }

        // With no ban it reads attack, then avoid and skills when not jumping, then the joystick;
        // a ban releases attack and avoid and stops movement.
        if (ControlBan <= 0)
        {
            AttackCalculate();

            if (!bFristJump)
            {
                AvoidCalculate();
                SkillCalculate();
            }

            if (bNotMove)
            {
                DirMove = Vector2.zero;
            }
            else
            {
                CalculateMove(ref DirMove);
            }
        }
        else
        {
            this.AMTSetValue(HashIDs.bAttackBtn, false);
            this.AMTSetValue(HashIDs.bAvoidBtn, false);
            DirMove = Vector2.zero;
        }

        Flip(DirMove.x);

        // Jump input is read last and only when movement is allowed and no ban is active.
        if (!bNotMove && ControlBan <= 0)
            CalculateJump();
    }

    // [ 다른유저용 ] 공격 및 회피 등등 키입력에 따른 액션 계산
    private void OtherActvionCalculer()
    {
        // Remote human fighter: only facing and movement from RemoteDirMove are driven here; this
        // step triggers no attack, jump or avoid.
        if (CurrentAnim == HashIDs.Idle || CurrentAnim == HashIDs.StandBy)
        {
            //다른 스킬 사용중 콤보공격시 액션체크 풀림 방지하기 위해
            if (CurrentAnim == HashIDs.Idle && !SkillIndexChangeBan)
            {
                SetSkillIndex((int)E_Action_Index.NONE);
            }

            SetNotMove(false);
            SetNotFlip(false);
        }

        if (bNotMove)
        {
            DirMove = Vector2.zero;
        }
        else
        {
            DirMove = RemoteDirMove;
        }

        Flip(DirMove.x);
    }
    
    // [ 다른유저용 ] 공격 및 회피 등등 키입력에 따른 액션 계산
    private void BotActvionCalculer()
    {
        // Bot step: same reset as the other steps; RemoteAttack runs AttackRutine when no ban is
        // active.
        if (CurrentAnim == HashIDs.Idle || CurrentAnim == HashIDs.StandBy)
        {
            //다른 스킬 사용중 콤보공격시 액션체크 풀림 방지하기 위해
            if (CurrentAnim == HashIDs.Idle && !SkillIndexChangeBan)
            {
                SetSkillIndex((int)E_Action_Index.NONE);
            }

            SetNotMove(false);
            SetNotFlip(false);
        }

        if (ControlBan <= 0)
        {
            if(RemoteAttack)
            {
                AttackRutine();
            }
            else
            {
                this.AMTSetValue(HashIDs.bAttackBtn, false);
            }
        }
        else
        {
            this.AMTSetValue(HashIDs.bAttackBtn, false);
            this.AMTSetValue(HashIDs.bAvoidBtn, false);
            DirMove = Vector2.zero;
        }

        if (bNotMove)
        {
            DirMove = Vector2.zero;
        }
        else
        {
            // Movement comes from RemoteDirMove unless bNotMove locks it.
            DirMove = RemoteDirMove;
        }

        Flip(DirMove.x);

        // RemoteJump calls JumpRutine directly, bypassing the grounded and double-jump gate in
        // CalculateJump.
        if (RemoteJump)
        {
            JumpRutine();
        }
    }

    //인터페이스용 버튼 클릭을 하면 Anim이 바뀌지 않아 어쩔수 없이 LateUpdate에 넣음
    public void LateUpdate()
    {
        // LateUpdate follows the animator update, so CurrentAnim reflects this frame's
        // transitions.
        AnimationCheck();
    }

    public bool BeginAvoid{
        // Read-only view of beginAvoid for other components.
        get {return beginAvoid;}
    }
    private void AnimationCheck()
    {
        // Turns edges of the bAvoidBtn parameter into AvoidBegin and AvoidEnd calls, setting the
        // action index to AVOID on the rising edge.
        CurrentAnim = this.GetAMTCurrentState();

        if (AMTGetBool(HashIDs.bAvoidBtn) && !beginAvoid)
        {
            SetSkillIndex((int)E_Action_Index.AVOID);
            AvoidBegin();
        }

        if (!AMTGetBool(HashIDs.bAvoidBtn) && beginAvoid)
        {
            AvoidEnd();
        }

        // Only Attack1–6 run at fAttackSpeed; every other state uses fAnimationSpeed.
        if (CurrentAnim == HashIDs.Attack1
            || CurrentAnim == HashIDs.Attack2
            || CurrentAnim == HashIDs.Attack3
            || CurrentAnim == HashIDs.Attack4
            || CurrentAnim == HashIDs.Attack5
            || CurrentAnim == HashIDs.Attack6)
        {
            AMTSetSpeed(fAttackSpeed);
        }
        else
        {
            AMTSetSpeed(fAnimationSpeed);
        }
    }

    private void CalculateMove(ref Vector2 Dir)
    {
        // Dir is DirMove passed by ref, so the joystick value is stored first; when it is exactly
        // zero, RemoteDirMove takes over for the own fighter.
        Dir = cInterfaceMgr.cJoystick.Dir;

        if(DirMove.Equals(Vector2.zero))
        {
            DirMove = RemoteDirMove;
        }
    }


    private void AvoidCalculate()
    {
        // Maps the avoid button onto the bAvoidBtn animator flag: held and allowed sets it,
        // released clears it, and during the early damage window it is forced off.
        bool bClick = cInterfaceMgr.AvoidBtn.IsClick();
        bool bPrevAvoid = AMTGetBool(HashIDs.bAvoidBtn);

        if (bClick)
        {
            if (CheckDamageAni())
            {
                this.AMTSetValue(HashIDs.bAvoidBtn, false);
                return;
            }

            // Held while IsAvoidEnable is false leaves the flag at its previous value.
            if (IsAvoidEnable())
            {
                this.AMTSetValue(HashIDs.bAvoidBtn, true);
            }
        }
        else
        {
            this.AMTSetValue(HashIDs.bAvoidBtn, false);
        }

        // Only changes of the flag are sent, as action 13 with flag 1 on press and 0 on release,
        // so the other side sees each press and release once.
        if (eGameMode == GameMode.Pvp)
        {
            bool bAvoid = AMTGetBool(HashIDs.bAvoidBtn);

            if (bPrevAvoid != bAvoid)
            {
                int flag = 0;

                if (bAvoid)
                {
                    flag = 1;
                }

                NetworkScript.Instance.SendAction(bInvert ? 1 : 0, 13, flag);
            }
        }
        else if (eGameMode == GameMode.Rade)
        {
            bool bAvoid = AMTGetBool(HashIDs.bAvoidBtn);

            if (bPrevAvoid != bAvoid)
            {
                int flag = 0;

                if (bAvoid)
                {
                    flag = 1;
                }

                NetworkScript.Instance.SendPveAction(nIndex, bInvert ? 1 : 0, 13, flag);
            }
        }
    }

    public bool IsAvoidEnable()
    {
        /// 스킬 중간이나 마지막이 아니고, 카운터 상태가 아닌 경우에만 작동함
        if (GetSkillIndex() < 6 && eCounterState != CounterState.COUNTER && bEnableAvoid) return true;
        else return false;
    }

    private bool CheckDamageAni()
    {
        // True only in the first 30% (normalized time below 0.3) of Damage_1 or Damage_2; attack,
        // avoid and skill input is swallowed in that window. The second state read checks the
        // animator's live state rather than the cached CurrentAnim.
        if (CurrentAnim.Equals(HashIDs.Damage_1) || CurrentAnim.Equals(HashIDs.Damage_2))
        {
            int SwingNumber = this.GetAMTCurrentState();

            if (SwingNumber == HashIDs.Damage_1 || SwingNumber == HashIDs.Damage_2)
                return this.GetAMTNormalizedTime() < 0.3f;
            else
                return false;
        }

        return false;
    }

    private void AttackCalculate()
    {
        // Holding the attack button or RemoteAttack keeps the attack flag raised each frame;
        // otherwise it is lowered.
        if (cInterfaceMgr.AttackBtn.IsClick() || RemoteAttack)
        {
            AttackRutine();
        }
        else
        {
            this.AMTSetValue(HashIDs.bAttackBtn, false);
        }
    }

    private void AttackRutine()
    {
        // Handles an attack press: ignored early in a damage animation; during COUNTER it triggers
        // CounterCalculate and counts achievements; with bApproach the first press from Idle may
        // start a chase; otherwise it just raises bAttackBtn.
        if (CheckDamageAni())
        {
            return;
        }

        if (eCounterState.Equals(CounterState.COUNTER))
        {
            CounterCalculate();
            AchievemenInfoManager.GetInstance().AddCount(3, 0, 1, false);
            AchievemenInfoManager.GetInstance().AddCount(7, 3, 1, false);
            AchievemenInfoManager.GetInstance().AddCount(8, 5, 1, false);
        }
        else if (bApproach)
        {
            if (CurrentAnim == HashIDs.Idle && !bFristAttack)
            {
                bFristAttack = true;

                // MinPos stays Vector2.zero when nothing qualifies, which the next check reads as
                // no target; a monster exactly at the origin is treated the same way.
                Vector2 MinPos = new Vector2();
                FindApproachMonster(ref MinPos);

                if (MinPos != Vector2.zero && (MinPos - (Vector2)MyTransform.position).sqrMagnitude > sqrAttackEableRange)      //찾은 몬스터가 작동할 스킬보다 멀리 있을때만 작동함
                {
                    // ApproachAttack raises the attack flag and clears bFristAttack once the run
                    // ends.
                    StartCoroutine(ApproachAttack(MinPos));
                }
                else
                {
                    this.AMTSetValue(HashIDs.bAttackBtn, true);
                    bFristAttack = false;
                }
            }
            else
            {
                // While a chase is running bFristAttack stays true and presses are dropped.
                if (!bFristAttack)
                    this.AMTSetValue(HashIDs.bAttackBtn, true);
            }
        }
        else
        {
            this.AMTSetValue(HashIDs.bAttackBtn, true);
        }
    }

    private void SkillCalculate()
    {
        // Nothing is read while time is paused.
        if (Time.timeScale == 0.0f)
        {
            return;
        }

        for (int i = 0; i < cInterfaceMgr.CardBtn.Length; i++)               //몬스터 소환
        {
            // Button i summons the card at position i+1. The flying effect starts at the button's
            // screen place converted into the game world: the fighter's viewport position is
            // mapped into the second camera's world, and the button's offset from that point is
            // added to the fighter's world position.
            if (cInterfaceMgr.CardBtn[i].IsClickDown())
            {
                EffectMgr.GetStorageEffect(50202, cInterfaceMgr.CardBtn[i].transform);
                Effect_Movement effect = EffectMgr.GetStorageEffect(50200, MyTransform).GetComponent<Effect_Movement>();

                Vector2 SummonReturnPos = ScrollCamera.Instance.Main.WorldToViewportPoint(MyTransform.position);
                SummonReturnPos = Camera.allCameras[1].ViewportToWorldPoint(SummonReturnPos);

                Vector2 SummonPos = (Vector2)MyTransform.position + ((Vector2)cInterfaceMgr.CardBtn[i].transform.position - SummonReturnPos);
                effect.SetPosition(SummonPos);
                effect.Flip(MyTransform.localScale.x < 1.0f ? true : false);

                // This local nIndex shadows the field and is the MonsterCard list index, not the
                // player slot.
                int nIndex = MonsterCard.FindIndex(Card => Card.byPosition == i + 1);

                SummonReturnPos = MyTransform.position;
                SummonReturnPos.y += 0.4f;

                cInterfaceMgr.SetCoolTime(i, MonsterCard[nIndex].GetCoolTime(), true);
                MonsterCardBuffFunc(nIndex);
                // The effect flies to 0.4 above the fighter and then calls ExcuteCardSkill with
                // the card's list index.
                effect.SetFollow(SummonReturnPos, ExcuteCardSkill, nIndex);

            }
        }

        // Above 6 the final attack and skill buttons are skipped; card summons above this check
        // still work.
        if(GetSkillIndex() > 6)
        {
            return; //피니시 인클루드
        }

        // The final attack needs anger exactly at 1000.
        if (cInterfaceMgr.FullGageBtn.IsClickDown() && nAnger == nMaxAnger)
        {
            if (eGameMode == GameMode.Pvp)
            {
                // Against a bot opponent the final attack runs locally; against a human it is
                // requested as action 12 with this player's uid1.
                if (CharacterStorage.OtherCharacter[0].bIsBot)
                {
                    ExcuteFinalAttack();
                }
                else
                {
                    NetworkScript.Instance.SendAction(bInvert ? 1 : 0, 12, (int)CharacterStorage.Current.uid1);     //12번
                }
            }
            else if (eGameMode == GameMode.Rade)
            {
                RadeFinalAttack.Call(this);
            }
            else if (eGameMode == GameMode.Single)
            {
                ExcuteFinalAttack();
            }
        }

        // Skill buttons are also ignored in the early damage window.
        if (CheckDamageAni())
        {
            return;
        }

        for (int i = 0; i < cInterfaceMgr.SkillBtn.Length; i++)
        {
            // Only the first pressed skill button in a frame is used: its index is SKILL_1 + i, it
            // plays HashIDs.Skill[i] and starts the HUD cooldown from the installed slot.
            if (cInterfaceMgr.SkillBtn[i].IsClickDown())
            {
                int nSkillIndex = (int)E_Action_Index.SKILL_1 + i;

                SetSkillIndex(nSkillIndex);
                AMTSetPlay(HashIDs.Skill[i]);
                cInterfaceMgr.SetCoolTime(i, haveSkill[nSkillIndex].GetCoolTime());
                CalculateAutoCard(0);

                if (eGameMode == GameMode.Pvp)
                {
                    NetworkScript.Instance.SendAction(bInvert ? 1 : 0, (int)nSkillIndex, 0);
                }
                else if (eGameMode == GameMode.Rade)
                {
                    NetworkScript.Instance.SendPveAction(nIndex, bInvert ? 1 : 0, (int)nSkillIndex, 0);
                }
                break;
            }
        }
    }

    public override void ResetCoolTime()
    {
        // Zeroes HUD cooldown slots 0–2; slot 3, which SetAvoidCoolTime uses for avoid, is left
        // alone.
        for (int i = 0; i < 3; i++)
        {
            cInterfaceMgr.SetCoolTime(i, 0);
        }
    }

    ///사용자가 아닌 곳에서 몬스터 카드 소환
    public void CalculateAutoCard(int byPosition = 0)
    {
        // Chance-based summon of the card at position byPosition+1, for the own fighter only.
        // Callers pass 0 on attacks, skills, avoid and counter, and 1 when hit or under crowd
        // control.
        if (!bMyCharacter)
        {
            return;
        }

        // An auto flag of 1 for this position turns the roll off; nMonsterAutoCard has two
        // entries, so byPosition must be 0 or 1.
        if (nMonsterAutoCard[byPosition] == 1)
        {
            return;
        }

        for (int i = 0; i < MonsterCard.Count; i++)
        {
            if (MonsterCard[i].byPosition == byPosition + 1)
            {
                if (cInterfaceMgr.CardBtn[byPosition].IsCoolTime())
                {
                    return;
                }

                int Ran = UnityEngine.Random.Range(0, 100);

                // Chance is (rating byte + 1) × 6 percent: a rating byte of 2 needs Ran 0–99 below
                // 18, so 18%. The summon then follows the same path as a manual press.
                if ((Ran) < ((byte)MonsterCard[i].eRating + 1) * 6)
                {
                    EffectMgr.GetStorageEffect(50202, cInterfaceMgr.CardBtn[byPosition].transform);
                    Effect_Movement effect = EffectMgr.GetStorageEffect(50200, MyTransform).GetComponent<Effect_Movement>();

                    Vector2 SummonReturnPos = ScrollCamera.Instance.Main.WorldToViewportPoint(MyTransform.position);
                    SummonReturnPos = Camera.allCameras[1].ViewportToWorldPoint(SummonReturnPos);

                    Vector2 SummonPos = (Vector2)MyTransform.position + ((Vector2)cInterfaceMgr.CardBtn[byPosition].transform.position - SummonReturnPos);
                    effect.SetPosition(SummonPos);
                    effect.Flip(MyTransform.localScale.x < 1.0f ? true : false);

                    SummonReturnPos = MyTransform.position;
                    SummonReturnPos.y += 0.4f;

                    cInterfaceMgr.SetCoolTime(byPosition, MonsterCard[i].GetCoolTime(), true);
                    MonsterCardBuffFunc(i);
                    effect.SetFollow(SummonReturnPos, ExcuteCardSkill, i);

                }
            }
        }
    }

    ///몬스터 카드 랜덤 스킬 발동
    private void MonsterCardBuffFunc(int nIndex)   //몬스터 카드 랜덤 스킬 발동, 안쪽에서 결정(함수 안에서 확률을 거친다)
    {
        // Reset first so a non-S summon reports no buff.
        bCardBuffFlag = false;

        if (MonsterCard[nIndex].eRating == E_Rating.S)
        {
            int Ran = UnityEngine.Random.Range(0, 100);

            // Only S-rated cards roll, against 20 + (level-1) × 15: level 1 gives 20%, level 3
            // gives 50%.
            if (Ran < 20 + (MonsterCard[nIndex].byLevel - 1) * 15)
            {
                ExcuteCardBuff(MonsterCard[nIndex].BuffUID);
                bCardBuffFlag = true;
            }
        }
    }

    // [ 자신용 ] 몬스터 카드 버프 이펙트
    public void ExcuteCardBuff(int buffID)
    {
        // The buff is applied in a coroutine, one frame or more after this call.
        StartCoroutine(ExcuteCardBuffRoutine(buffID));
    }

    IEnumerator ExcuteCardBuffRoutine(int buffID)
    {
        // Spawns the buff's visual from ID 30000 + buff type, then applies the buff a frame later.
        yield return null;

        SkillData.GetData(buffID, out stClientSkillData BuffData);

        Effect_Movement buffEffect = Instantiate(AssetManager.Load<GameObject>(EffectManager.GetEffectPath(30000 + (int)BuffData.eBuffType1))).GetComponent<Effect_Movement>();
        buffEffect.Init(MyTransform);

        yield return null;

        Buff_Node addBuff = AddBuff(BuffData);

        if (addBuff != null)
        {
            int buffIconID = 30030 + (int)BuffData.eBuffType1;

            // An icon is shown only when effect 30030 + buff type is stocked; otherwise the buff
            // runs without an icon or timer entry.
            if (EffectMgr.ContainsKey(buffIconID))
            {
                ListCardBuff.Add(addBuff);

                Effect_Movement icon = EffectMgr.GetStorageEffect(buffIconID, buffIconStand).GetComponent<Effect_Movement>();
                ListBufIcon.Add(icon);

                icon.SetBool(HashIDs.bLoop, true);

                icon.transform.SetParent(buffIconStand);
                icon.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

                // Adding the first entry (count 1) starts the timer loop; later entries join the
                // loop already running.
                if (ListCardBuff.Count <= 1)
                {
                    StartCoroutine(CardBuffTimeCheck());
                }
            }
        }
    }

    IEnumerator CardBuffTimeCheck()
    {
        // Each frame removes expired buffs with their icons and lays the rest out centered under
        // buffIconStand, 0.5 apart, with the order mirrored by facing. The loop ends when the list
        // is empty.
        while (true)
        {
            for (int i = 0; i < ListBufIcon.Count; i++)
            {
                float tempTime = ListCardBuff[i].BeginTime + ListCardBuff[i].BuffTime;

                tempTime -= Time.time;

                if (tempTime <= 0.0f)
                {
                    ListCardBuff.RemoveAt(i);
                    ListBufIcon.RemoveAt(i);
                    // Steps back after removal so the entry that moved into i is not skipped.
                    i--;
                }
                else
                {
                    // With three icons and bInvert false: width -0.5, leftPos -0.5, so the icons
                    // sit at -0.5, 0 and 0.5.
                    float width = bInvert ? 0.5f : -0.5f;
                    float leftPos = width * (ListCardBuff.Count - 1) * 0.5f;
                    ListBufIcon[i].transform.localPosition = new Vector2(leftPos + (-width * i), 0.0f);
                    ListBufIcon[i].transform.localScale = MyTransform.localScale;

                    // The icon's loop flag turns off in its last second.
                    if (tempTime < 1.0f)
                    {
                        ListBufIcon[i].SetBool(HashIDs.bLoop, false);
                    }
                }
            }

            if (ListCardBuff.Count <= 0)
            {
                break;
            }

            yield return null;
        }
    }

    ///속도 계산기
    protected override void CalculateSpeed()
    {
        // Uses one slow factor: cpSlow normally, replaced (not multiplied) by efSlow when that is
        // below 1. AttackSpeed 1.0 plus buff 0.5 with cpSlow 0.5 and efSlow 0.1 gives fSlow 0.1
        // and attack speed 0.15, clamped to 0–2. Move speed is base × (1 + percent + buff) ×
        // fSlow.
        float fSlow = cpSlow;

        if (efSlow < 1.0f)
        {
            fSlow = efSlow;
        }

        fAttackSpeed = Mathf.Clamp((PercentState.AttackSpeed + cBuff.fBufAttackSpeed) * fSlow, 0.0f, 2.0f);
        fMoveSpeed = (FixedState.MoveSpeed + FixedState.MoveSpeed * (PercentState.MoveSpeed + cBuff.fBufMoveSpeed)) * fSlow;
        fAnimationSpeed = fSkillSpeed * fSlow;

        // Gravity follows efSlow, so a hit-stop also slows falling.
        if (cGravity)
            cGravity.SetGravityRate(efSlow);
    }

    public virtual void AvoidBegin()
    {
        // The base version only rolls the automatic summon with CalculateAutoCard(0).
        CalculateAutoCard(0);
    }

    protected virtual void AvoidEnd()
    {
    }

    //링그 회피시 호출됨
    protected virtual void CounterCalculate()
    {
        // The base version sends action 13 with flag 0, the same code AvoidCalculate uses for an
        // avoid release, in PvP and Rade; eCounterState is left unchanged.
        if (eGameMode == GameMode.Pvp)
        {
            if (bInvert)
            {
                NetworkScript.Instance.SendAction(1, 13, 0);
            }
            else
            {
                NetworkScript.Instance.SendAction(0, 13, 0);
            }
        }
        else if (eGameMode == GameMode.Rade)
        {
            if (bInvert)
            {
                NetworkScript.Instance.SendPveAction(nIndex, 1, 13, 0);
            }
            else
            {
                NetworkScript.Instance.SendPveAction(nIndex, 0, 13, 0);
            }
        }
    }

    protected IEnumerator SetAvoidCoolTime(float Deyelay)
    {
        // For the own fighter the HUD cooldown on slot 3 handles timing and bEnableAvoid is set
        // back at once; for others the coroutine waits Deyelay seconds first.
        if (bMyCharacter)
        {
            cInterfaceMgr.SetCoolTime(3, Deyelay, false);   //Avoid의 인터페이스 index는 3번임
        }
        else
        {
            yield return new WaitForSeconds(Deyelay);
        }

        bEnableAvoid = true;
    }

    //카운터 공격 발동 AvoidSkill에서 호출됨
    public IEnumerator ExcuteCounter(float fTime)
    {
        // Opens a counter window of fTime seconds. If the state is still COUNTER afterwards, it
        // fires slot 8 through CreateSkill, counts achievements, reports action 8 for the own
        // fighter, grants 200 anger, returns to DISABLE and restarts time. If the state changed
        // during the wait, none of that happens.
        CalculateAutoCard(0);

        eCounterState = CounterState.COUNTER;
        yield return new WaitForSeconds(fTime);

        if (eCounterState.Equals(CounterState.COUNTER))
        {
            StartCoroutine(CreateSkill(8));

            AchievemenInfoManager.GetInstance().AddCount(3, 1, 1, false);
            AchievemenInfoManager.GetInstance().AddCount(7, 4, 1, false);
            AchievemenInfoManager.GetInstance().AddCount(8, 6, 1, false);

            if (eGameMode == GameMode.Pvp)
            {
                if (bMyCharacter)
                {
                    if (bInvert)
                        NetworkScript.Instance.SendAction(1, 8, 0);
                    else
                        NetworkScript.Instance.SendAction(0, 8, 0);
                }
            }
            else if (eGameMode == GameMode.Rade)
            {

                if (bMyCharacter)
                {
                    if (bInvert)
                        NetworkScript.Instance.SendPveAction(nIndex, 1, 8, 0);
                    else
                        NetworkScript.Instance.SendPveAction(nIndex, 0, 8, 0);
                }
            }

            AngerChange(200);
            eCounterState = CounterState.DISABLE;
            GlobalController.Instance.TimeStart();

        }
    }

    /// <summary>
    /// Empty hook; derived classes run the final attack.
    /// </summary>
    public virtual void ExcuteFinalAttack()
    {
    }

    //파이널(궁) 인스톨
    public IEnumerator FinalAttackInstall(UnityEngine.Object skill = null)
    {
        // Puts a final-attack object into slot 12, from the effect manager or by instantiating the
        // passed prefab. It waits a frame, then applies the skill data and, for remote fighters,
        // the PvP or Rade attack layer.
        int nUID = CharacInfo.GetSkillUID(E_Skill_Classify.FINAL_STRIKE);

        if (skill == null)
        {
            haveSkill[12] = EffectMgr.GetEffect(nUID).GetComponent<Skill_Movement>();
        }
        else
        {
            // The passed object is expected to be a GameObject prefab with a Skill_Movement
            // component.
            GameObject copy = Instantiate(skill) as GameObject;
            haveSkill[12] = copy.GetComponent<Skill_Movement>();
        }

        yield return null;

        SkillData.GetData(nUID, out stClientSkillData SynthesizeData);
        haveSkill[12].SetSkillData(this, SynthesizeData);

        if (!bMyCharacter)
        {
            switch (eGameMode)
            {
                case GameMode.Pvp:
                    haveSkill[12].LayerChange(E_Layer_Index.OtherPlayerAttack);
                    break;
                case GameMode.Rade:
                    haveSkill[12].LayerChange(E_Layer_Index.AllyPlayerAttack);
                    break;
            }
        }
    }

    //점프 체크
    private void CalculateJump()
    {
        // Reads jump and down-jump buttons. A down press sets DirMove.y to -1 (only before a
        // jump), which JumpRutine reads as a drop request.
        bool bJump = cInterfaceMgr.JumpBtn.IsClickDown();                     //점프 검사
        bool bDrop = cInterfaceMgr.DownJumpBtn.IsClickDown();               //드랍

        if (bDrop && !bFristJump)
        {
            DirMove.y = -1;
        }
        else
        {
            bDrop = false;
        }

        // A jump, RemoteJump or drop runs JumpRutine when grounded or while the double jump is
        // unused.
        if (cGravity.bGrounded || !bDoubleJump)
        {
            if (bJump || RemoteJump || bDrop)
            {
                JumpRutine();
            }
        }
    }

    //공중에 떠 있을 경우 점프를 한번 더 할 수 있
    public void JumpRutine()
    {
        // Three outcomes, checked in order: drop through the platform underfoot (DirMove.y below 0
        // and not jumping), double jump (in the air after a first jump, double unused), or a
        // normal jump. Each path that does not bail out sends its own action code (23, 22, 21) for
        // the own fighter, marks the jump started and passes the speed to gravity.
        float nJumpSpeed = FixedState.JumpSpeed;

        if (DirMove.y < 0 && !bFristJump)                                   //드랍 체이스
        {
            RaycastHit2D hit = Physics2D.Raycast(MyTransform.position, -Vector2.up, 0.1f, nGroundLayerMask);

            // The drop bails out with no state change when nothing is within 0.1 below or the
            // ground is tagged Floor.
            if (!hit.collider || hit.collider.gameObject.CompareTag("Floor"))
            {
                return;
            }

            // A speed of -1 pushes the fighter down through the platform instead of up.
            nJumpSpeed = -1.0f;

            // Movement stays locked until something clears bNotMove, such as the return to Idle or
            // StandBy in the action step.
            SettingNotMove();
            AMTSetValue(HashIDs.bDrop, true);
            AMTSetPlay(HashIDs.DownJump);

            if (eGameMode == GameMode.Pvp)
            {
                if (bMyCharacter)
                {
                    if (bInvert)
                        NetworkScript.Instance.SendAction(1, 23, 0);
                    else
                        NetworkScript.Instance.SendAction(0, 23, 0);
                }
            }
            else if (eGameMode == GameMode.Rade)
            {
                if (bMyCharacter)
                {
                    if (bInvert)
                        NetworkScript.Instance.SendPveAction(nIndex, 1, 23, 0);
                    else
                        NetworkScript.Instance.SendPveAction(nIndex, 0, 23, 0);
                }
            }
        }
        else if (!cGravity.bGrounded && !bDoubleJump && bFristJump)         //더블점프 체크
        {
            bDoubleJump = true;
            AMTSetPlay(HashIDs.DoubleJump);
            EffectMgr.GetStorageEffect(60003, MyTransform);

            if (eGameMode == GameMode.Pvp)
            {
                if (bMyCharacter)
                {
                    if (bInvert)
                    {
                        NetworkScript.Instance.SendAction(1, 22, 0);
                    }
                    else
                    {
                        NetworkScript.Instance.SendAction(0, 22, 0);
                    }
                }
            }
            else if (eGameMode == GameMode.Rade)
            {
                if (bMyCharacter)
                {
                    if (bInvert)
                    {
                        NetworkScript.Instance.SendPveAction(nIndex, 1, 22, 0);
                    }
                    else
                    {
                        NetworkScript.Instance.SendPveAction(nIndex, 0, 22, 0);
                    }
                }
            }
        }
        else if (nJumpSpeed > 0.0f)
        {
            EffectMgr.GetStorageEffect(60002, MyTransform);

            if (bMyCharacter)
            {
                if (eGameMode == GameMode.Pvp)
                {
                    if (bInvert)
                    {
                        NetworkScript.Instance.SendAction(1, 21, 0);
                    }
                    else
                    {
                        NetworkScript.Instance.SendAction(0, 21, 0);
                    }
                }
                else if (eGameMode == GameMode.Rade)
                {
                    if (bInvert)
                    {
                        NetworkScript.Instance.SendPveAction(nIndex, 1, 21, 0);
                    }
                    else
                    {
                        NetworkScript.Instance.SendPveAction(nIndex, 0, 21, 0);
                    }
                }
            }
        }


        // RemoteJump is consumed here, so a single remote request jumps once.
        bFristJump = true;
        RemoteJump = false;

        this.AMTSetValue(HashIDs.bFristJump, bFristJump);
        cGravity.SetJumpSpeed(nJumpSpeed);
    }

    //데쉬 가능한 가장 근접한 몬스터를 찾아냄
    public void FindApproachMonster(ref Vector2 MinPos)
    {
        // Finds the nearest living monster within FindMonsterDistance that stands on the same
        // ground collider as this fighter, and writes its position into MinPos.
        Collider2D[] MonsterCol = Physics2D.OverlapCircleAll(MyTransform.position, FindMonsterDistance, LayerMask.GetMask("Monster")); //원 모양 Ray 검출
        float MinMonsterDis = 0.0f;
        // Only squared distances under 50 (about 7.07 units) qualify, so with a larger radius the
        // outer monsters in the circle are still ignored.
        float PrecessDis = 50.0f;

        for (int i = 0; i < MonsterCol.Length; i++)
        {
            MonsterMovement Monster = MonsterCol[i].GetComponent<MonsterMovement>();

            if(Monster == null)
            {
                // A monster collider may sit on a child object, hence the parent lookup.
                Monster = MonsterCol[i].GetComponentInParent<MonsterMovement>();
            }

            if (Monster.IsDeath())          //죽은 몬스터 일경우 건너띔
            {
                continue;
            }

            // Monsters on other ground are skipped. With no ground collider (airborne) the search
            // stops at the first living monster and MinPos keeps its value.
            if(cGravity.GroundCollider != null)
            {
                if(!cGravity.GroundCollider.Equals(Monster.GetCollider()))
                {
                    continue;
                }
            }
            else
            {
                break;
            }

            MinMonsterDis = (MonsterCol[i].transform.position - MyTransform.position).sqrMagnitude;

            if (MinMonsterDis < PrecessDis)
            {
                MinPos = MonsterCol[i].transform.position;
                PrecessDis = MinMonsterDis;
            }
        }
    }

    public IEnumerator Approach(Vector2 Pos)
    {
        // Chase run: after the frame ends it turns toward the target and starts the run blend.
        yield return new WaitForEndOfFrame();
        RunAction = true;
        MustFlip(Pos.x - MyTransform.position.x);

        float Timer = 0.0f;

        while (true)
        {
            // Rewritten every frame because Update rescales DirMoveException in place.
            DirMoveException.x = 7.0f;

            // Ends when RunAction is cleared, after 2 seconds, at a wall, or when the target is
            // inside sqrAttackEableRange; RunAction is cleared at the end in every case.
            if (!RunAction)
                break;

            //시간 오버 하거나 벽에 닿으면 끝냄
            if (Timer > 2.0f || bTouchWall)
                break;

            //사정거리 근접하면 종료함
            if ((Pos - (Vector2)MyTransform.position).sqrMagnitude < sqrAttackEableRange)
                break;

            yield return new WaitForEndOfFrame();
            Timer += Time.deltaTime;
        }

        RunAction = false;
    }

    IEnumerator ApproachAttack(Vector2 Pos)
    {
        // The ban covers the chase with a +1/-1 pair; the frame waits separate the run end, the
        // attack flag and the unban.
        SetControlBan(1);
        yield return StartCoroutine(Approach(Pos));
        yield return null;
        this.AMTSetValue(HashIDs.bAttackBtn, true);
        bFristAttack = false;
        yield return null;
        SetControlBan(-1);
    }

    public void ApproachCancle()
    {
        // Only clears RunAction; Approach notices on its next frame.
        RunAction = false;
    }

    public void ExcuteCardSkill(Vector2 SummonPos, int cardIndex, bool nInvert)
    {
        // Arrival callback of the summon effect. The own fighter reports the summon as action 14 +
        // card index along with bCardBuffFlag.
        if (eGameMode == GameMode.Pvp)
        {
            if (bMyCharacter)
            {
                NetworkScript.Instance.SendMonstercardCardAction(nInvert ? 1 : 0, SummonPos, 14 + cardIndex, bCardBuffFlag);
            }
        }

        if (eGameMode == GameMode.Rade)
        {
            if (bMyCharacter)
            {
                NetworkScript.Instance.SendPveMonsterAction(nIndex, nInvert ? 1 : 0, SummonPos, 14 + cardIndex, bCardBuffFlag);
            }
        }

        // Removes the 0.4 lift added before the follow, so the card appears at the fighter's
        // height.
        SummonPos.y -= 0.4f;
        StartCoroutine(CreateCardSkill(SummonPos, cardIndex, nInvert));
    }

    //몬스터 카드 소환
    IEnumerator CreateCardSkill(Vector2 SummonPos, int cardIndex, bool nInvert)
    {
        // Waits two frames, shows the appear effect (and the HUD effect for the own fighter), then
        // waits until 0.6 s of unscaled time have passed since the call before activating the
        // card's skill at that position and facing.
        float LoadTime = Time.unscaledTime;

        yield return null;
        yield return null;

        EffectMgr.GetStorageEffect(50201, MyTransform).GetComponent<Effect_Movement>().SetPosition(SummonPos);

        if(bMyCharacter)
        {
            cInterfaceMgr.MonsterSummonUIEffectCall();
        }
       
        // Unscaled time keeps this delay running while timeScale is slowed or 0.
        while (Time.unscaledTime - LoadTime < 0.6f)
        {
            yield return new WaitForEndOfFrame();
        }

        EffectMgr.EffectCommonInit(CardSkill[cardIndex].MyGameObject, MyTransform, 0);

        CardSkill[cardIndex].SetPosition(SummonPos);
        CardSkill[cardIndex].Flip(nInvert);
    }

    //몬스터 카드 복귀
    void ExcuteReturnEffect(Transform SummonReturnPos, int nIndex)
    {
        // Called when a card skill ends: plays the appear effect where it stopped, and
        // CreateReturnEffect sends a flying effect back to the card's button.
        EffectMgr.GetStorageEffect(50201, MyTransform).GetComponent<Effect_Movement>().SetPosition(SummonReturnPos.position);
        StartCoroutine(CreateReturnEffect(SummonReturnPos.position, nIndex));
    }

    IEnumerator CreateReturnEffect(Vector2 SummonReturnPos, int nIndex)
    {
        // After 0.6 s the stop point goes through the main camera to screen space, then into the
        // second camera's world, is lifted 0.4, and the effect follows to the button at
        // byPosition-1.
        yield return new WaitForSeconds(0.6f);

        int BtnIndex = MonsterCard[nIndex].byPosition - 1;
        Effect_Movement SummonsEffct = EffectMgr.GetStorageEffect(50200, MyTransform).GetComponent<Effect_Movement>();

        if(bMyCharacter)
        {
            Vector2 SummonPos = ScrollCamera.Instance.Main.WorldToScreenPoint(SummonReturnPos); //몬스터 시작지점은 만들어진지점/
            SummonPos = Camera.allCameras[1].ScreenToWorldPoint(SummonPos);

            SummonPos.y += 0.4f;
            SummonsEffct.SetPosition(SummonPos);
            SummonsEffct.SetFollow(cInterfaceMgr.CardBtn[BtnIndex].transform.position, CreateReturnEndEffect, BtnIndex);
        }
    }

    void CreateReturnEndEffect(Vector2 SummonsPos, int nIndex, bool nInvert = false)
    {
        // End of the return flight: effect on the card's HUD button.
        EffectMgr.GetStorageEffect(50202, cInterfaceMgr.CardBtn[nIndex].transform);
    }

    public void Flip(float nDir)
    {
        // Facing change that respects bNotFlip; MustFlip ignores it.
        if (bNotFlip == true) return;
        MustFlip(nDir);
    }

    public void MustFlip(float nDir)
    {
        // bInvert true means facing positive x: a positive nDir turns it true, a negative one
        // false, and 0 changes nothing. Each real change flips the sign of localScale.x once, e.g.
        // bInvert false with nDir 0.3 becomes true.
        if (nDir == 0.0f) return;
        if (nDir < 0.0f && !bInvert) return;
        if (nDir > 0.0f && bInvert) return;

        bInvert = !bInvert;

        var scale = MyTransform.localScale;
        scale.x = -scale.x;
        MyTransform.localScale = scale;
    }

    public void SetSkillIndex(int nSkillIndex)
    {
        // The action index is the animator's nSkillIndex integer, shared with animator
        // transitions; GetSkillIndex reads it back.
        AMTSetValue(HashIDs.nSkillIndex, nSkillIndex);
    }

    public int GetSkillIndex()
    {
        return AMTGetInteger(HashIDs.nSkillIndex);
    }

    public void SetDeath()
    {
        // With the final attack running (index 12), its time, camera zoom, animator update mode,
        // skill speed and hidden HUD are restored first.
        if(GetSkillIndex() == 12)
        {
            GlobalController.Instance.TimeStart();
            ScrollCamera.Instance.Culling(false);
            ScrollCamera.Instance.ZoomEffect(new stZoomInfo(E_ZoomType.ZoomRestore, AnimatorUpdateMode.UnscaledTime, 2.6f, 3.0f, 0.0f));  //궁 연출 카메라 원래대로 줌인 모드
            AMTSetUpdateMode(AnimatorUpdateMode.Normal);
            fSkillSpeed = 1.0f;
            CalculateSpeed();
            cInterfaceMgr.SetActive(true);

            if(haveSkill[12] != null)
                haveSkill[12].MustDeActive();

            SetSkillIndex((int)E_Action_Index.NONE);
        }

        CancelAttack();
        CancelSkill();

        // The death animation must play before bDeath is set, because AMTSetPlay ignores calls
        // once bDeath is true.
        AMTSetPlay(HashIDs.Death);
        bDeath = true;
        BodyCollider.enabled = !bDeath;

        Effect_Movement DeathEffect = Instantiate(AssetManager.Load<GameObject>("PrefabSkill/EffectGen/Eff_gen_death")).GetComponent<Effect_Movement>();
        DeathEffect.Init(MyTransform);
        // Stored so SetRevival can remove the effect.
        DestroyDeathEffect = DeathEffect.SelfDestroy;

        // The +1 ban is undone only by SetRevival's -1.
        SetControlBan(1);                               //모든 컨트롤 봉인
        ApproachCancle();
        AMTSetValue(HashIDs.bAttackBtn, false);
        AMTSetValue(HashIDs.bAvoidBtn, false);

        StopCoroutine("HpRecoverCalculer");
        CP_DeleteAll();

        // Runs SendDeath and any other subscribers.
        DeathCall.Call();
    }

    //캐릭터 죽었을때 실행
    public void SendDeath()
    {
        // Single: revival popup after 1.5 s via Invoke. PvP: the own fighter reports a loss with
        // false, a bot with true. Rade: the own fighter, or a bot when this client is the Rade
        // host, reports the death with its slot.
        if (eGameMode == GameMode.Single)
        {
            Invoke("OpenPopup", 1.5f);
        }
        else if (eGameMode == GameMode.Pvp)
        {
            if (bMyCharacter)
            {
                NetworkScript.Instance.SendPVPGiveUp(false);
            }
            else if (CharacInfo.bIsBot)
            {
                NetworkScript.Instance.SendPVPGiveUp(true);
            }
        }
        else if (eGameMode == GameMode.Rade)
        {
            if (bMyCharacter)
            {
                NetworkScript.Instance.SendPveDeath(nIndex);
            }
            else if (CharacterStorage.radeHost && CharacInfo.bIsBot)
            {
                NetworkScript.Instance.SendPveDeath(nIndex);
            }
        }
    }

    public void SetRevival(bool ADSRevival = false)                 //부활
    {
        // bDeath is cleared first so AMTSetPlay works again.
        bDeath = false;
        BodyCollider.enabled = !bDeath;
        AMTSetPlay(HashIDs.Idle);
        StartCoroutine("HpRecoverCalculer");

        // Pairs with the +1 in SetDeath.
        SetControlBan(-1);
        // The HUD bar is set directly to full instead of through FuncSetHP.
        cInterfaceMgr.SetHP(1.0f);
        nHp = nMaxHp;
        DestroyDeathEffect();
        SetMaxDownGauge();
        AddBuff(nMaxAnger);

        // Any failure loading or starting revival effect 1001 is swallowed, so revival completes
        // regardless.
        try
        {
            Skill_Movement temp = AssetManager.Load<Skill_Movement>(EffectManager.GetEffectPath(1001));
            temp = Instantiate<Skill_Movement>(temp);
            temp.Init(MyTransform);
        } catch(Exception) { }

        RevivalCnt++;

        // A paid revival uses a revival ticket if one is left, otherwise 30 gems; ADSRevival skips
        // this.
        if(!ADSRevival)
        {
            AchievemenInfoManager.GetInstance().AddCount(3, 4, 1, true);
            AchievemenInfoManager.GetInstance().AddCount(8, 9, 1, true);

            if (CharacterStorage.CharacRevival > 0)
                CharacterStorage.AddRevival(-1);
            else
                CharacterStorage.AddGem(-30);
        }
    }

    private void OpenPopup()
    {
        ///부활할때 은 1인플레이 모드에서만 동작함
        if (RevivalCnt > 0)
        {
            FailedStage();
        }
        else
        {
            cInterfaceMgr.ui_IngameCommon.CommonPopupOpen(E_IngameCommon_Type.REVIVAL, onClickPopupBtn);
        }
    }

    private void onClickPopupBtn(E_MB eMB)
    {
        // Ok asks the server, and only a successful REVIVAL_RESULT revives after logging
        // analytics; Ads revives at once without cost; any other button fails the stage.
        if (eMB.Equals(E_MB.Ok))
        {
            NetworkScript.Instance.SendRevival();
            NetworkScript.Instance.RegisterCallMethod(com.zalronix.p2.OneMessage.Type.REVIVAL_RESULT, (message) =>
            {
                if (message.result.Equals(com.zalronix.p2.OneMessage.ResultCode.RESULT_SUCCESS))
                {
                    UnityEngine.Analytics.Analytics.CustomEvent("Revival", GetAnalyticsBase(true));
                    SetRevival();
                }
            });
        }
        else if (eMB.Equals(E_MB.Ads))
        {
            SetRevival(true);
        }
        else
        {
            UnityEngine.Analytics.Analytics.CustomEvent("FailedStage", GetAnalyticsBase(false));
            FailedStage();
        }
    }

    private Dictionary<string, object> GetAnalyticsBase(bool revival = false)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("StageName", ChapterData.GetStageName(GlobalController.LoadStage));
        data.Add("Job", CharacInfo.CharacData.nUID);

        // RevivalWay is read before SetRevival spends the ticket, so it names the method about to
        // be used.
        if (revival)
        {
            if (CharacterStorage.CharacRevival > 0)
            {
                data.Add("RevivalWay", "RevivalTicket");
            }
            else
            {
                data.Add("RevivalWay", "Gem");
            }
        }

        return data;
    }

    private void FailedStage()
    {
        GlobalController.Instance.StageFailed();
    }

    //스킬 사용
    private IEnumerator CreateAttack(int nAttackIndex)
    {
        // Starts attack slot nAttackIndex: skipped in damage animations, locks facing, reports the
        // index for the own fighter or for a bot on the Rade host.
        if (CurrentAnim == HashIDs.Damage_1 || CurrentAnim == HashIDs.Damage_2)
        {
            yield break;
        }

        SetttingNotFlip();

        if (eGameMode == GameMode.Pvp)
        {
            if (bMyCharacter)
            {
                int flag = 0;

                if (bInvert)
                {
                    NetworkScript.Instance.SendAction(1, nAttackIndex, flag);
                }
                else
                {
                    NetworkScript.Instance.SendAction(0, nAttackIndex, flag);
                }
            }
        }
        else if (eGameMode == GameMode.Rade)
        {
            if (bMyCharacter)
            {
                int flag = 0;

                if (bInvert)
                {
                    NetworkScript.Instance.SendPveAction(nIndex, 1, nAttackIndex, flag);
                }
                else
                {
                    NetworkScript.Instance.SendPveAction(nIndex, 0, nAttackIndex, flag);
                }
            }
            else if(IsBot() && CharacterStorage.radeHost)
            {
                int flag = 0;

                if (bInvert)
                {
                    NetworkScript.Instance.SendPveAction(nIndex, 1, nAttackIndex, flag);
                }
                else
                {
                    NetworkScript.Instance.SendPveAction(nIndex, 0, nAttackIndex, flag);
                }
            }
        }

        // Activates the skill object at the fighter at the current attack speed.
        EffectMgr.EffectCommonInit(haveSkill[nAttackIndex].MyGameObject, MyTransform, 0);
        haveSkill[nAttackIndex].SetAnimSpeed(fAttackSpeed);

        // Indices below 6 also roll the automatic summon with CalculateAutoCard(0).
        if(nAttackIndex < 6)
        {
            CalculateAutoCard(0);
        }

        // Tracked until its DeActiveCallBack removes it.
        ActiveSkill.Add(haveSkill[nAttackIndex]);
        haveSkill[nAttackIndex].DeActiveCallBack = DeActiveSkill;       //스킬 종료시 동작 중인 스킬 리스트에서 종료한 스킬 리무브   
        yield return null;
    }

    //궁 및 카운터 스킬 사용
    public IEnumerator CreateSkill(int nIndex)
    {
        // Skipped in damage animations; otherwise the skill-start effect plays and slot nIndex is
        // activated.
        if (CurrentAnim == HashIDs.Damage_1 || CurrentAnim == HashIDs.Damage_2)
        {
            yield break;
        }

        EffectMgr.GetStorageEffect(50006, MyTransform);
        EffectMgr.EffectCommonInit(haveSkill[nIndex].MyGameObject, MyTransform, 0);

        // Kind 1 only applies the skill's data as a buff and is not tracked in ActiveSkill.
        if (haveSkill[nIndex].GetKind() == 1)
        {
            //버프 발생
            stClientSkillData data = haveSkill[nIndex].StSkillData;
            AddBuff(data);
        }
        else
        {
            CancelAttack();                                 //진행중인 공격 취소
            haveSkill[nIndex].SetAnimSpeed(fAnimationSpeed);

            // The FINAL_STRIKE slot is emptied after use, so FinalAttackInstall has to fill it
            // again.
            if (nIndex == (int)E_Action_Index.FINAL_STRIKE)
            {
                haveSkill[nIndex] = null;
            }
            else
            {
                ActiveSkill.Add(haveSkill[nIndex]);
                haveSkill[nIndex].DeActiveCallBack = DeActiveSkill;       //스킬 종료시 동작 중인 스킬 리스트에서 종료한 스킬 리무브
            }
        }
        yield return null;
    }

    public void DeActiveSkill(Skill_Movement EndSkill)
    {
        // Removing a skill that is not in the list changes nothing.
        ActiveSkill.Remove(EndSkill);
    }

    public void CancelAttack()
    {
        // Deactivates slots 0–5; each must be installed.
        for (int i = 0; i < 6; i++)
        {
            haveSkill[i].DeActive();
        }
    }

    public void CancelSkill()
    {
        // Deactivates slots 9 up to, but not including, FINAL_STRIKE.
        for (int i = 9; i < (int)E_Action_Index.FINAL_STRIKE; i++)
        {
            haveSkill[i].DeActive();
        }
    }

    //수행되고 있는 스킬중에 마지막 스킬의 깊이에 따른 사정거리
    public float GetExcuteSkillSqrRange()
    {
        // Squared range of the most recently added active skill, or sqrAttackEableRange when none
        // runs.
        if (ActiveSkill.Count <= 0)
        {
            return sqrAttackEableRange;
        }

        return ActiveSkill[ActiveSkill.Count - 1].GetSqrRange();
    }

    public float GetSkillSqrRange(E_Action_Index index)
    {
        // Both range getters read the installed slot for the given action.
        return haveSkill[(int)index].GetSqrRange();
    }

    public float GetSkillRange(E_Action_Index index)
    {
        return haveSkill[(int)index].GetRange();
    }

    //Pvp모드에서 타격체크 실행
    public System.Action<TriggerInfo> PvpTriggerCheck(int Skill_ID)
    {
        // 스킬 리스트 중에 ID 동일한 스킬 인덱스를 찾음
        for (int i = 0; i < haveSkill.Length - 1; i++)
        {
            // Searches slots 0–11 for the UID and returns that skill's trigger handler, or null
            // when none matches; slot 12 is not searched.
            if (haveSkill[i].StSkillData.nUID == Skill_ID)
            {
                return haveSkill[i].TriggerEnter2D;
            }
        }

        return null;
    }

    //회피스킬 이펙트
    public void SetAvoidEffect(bool bCounter = false)
    {
        // A counter spawns two effects derived from AvoidID, vibrates when enabled and sends
        // action 24 for the own fighter; a plain avoid spawns effect AvoidID.
        if (bCounter)
        {
            EffectMgr.GetStorageEffect((int)AvoidID + 1, MyTransform); //고정 스킬 이펙트
            EffectMgr.GetStorageEffect(100000 + (int)AvoidID + 1, MyTransform);    //버프 이펙트

            if (Define.vibrationOn)
                Handheld.Vibrate();

            if (eGameMode == GameMode.Pvp && bMyCharacter)
            {
                if (bInvert)
                {
                    NetworkScript.Instance.SendAction(1, 24, 0);
                }
                else
                {
                    NetworkScript.Instance.SendAction(0, 24, 0);
                }
            }
            else if (eGameMode == GameMode.Rade && bMyCharacter)
            {
                if (bInvert)
                {
                    NetworkScript.Instance.SendPveAction(nIndex, 1, 24, 0);
                }
                else
                {
                    NetworkScript.Instance.SendPveAction(nIndex, 0, 24, 0);
                }
            }
        }
        else
        {
            EffectMgr.GetStorageEffect((int)AvoidID, MyTransform);
        }
    }

    public void GetCountAttackRange(ref float fMaxRange, ref float fMinRage)
    {
        // Range pair of slot 7.
        fMaxRange = haveSkill[7].MaxRange;
        fMinRage = haveSkill[7].MinRange;
    }

    //공격 당함 이펙트
    public void ShotSufferCheck()
    {
        // Hit feedback is shown on the HUD only for the own fighter.
        if (bMyCharacter)
        {
            cInterfaceMgr.ShotSufferCheck();
        }
    }

    public void PlayAni(E_PlayAni_Type ePlayAniType)
    {
        // Own fighter only: weakness and resistance animations also count achievements before the
        // HUD plays them.
        if (bMyCharacter)
        {
            switch (ePlayAniType)
            {
                case E_PlayAni_Type.ATTRIBUTE_WEAKNESS_ANI:
                    AchievemenInfoManager.GetInstance().AddCount(3, 2, 1, false);
                    AchievemenInfoManager.GetInstance().AddCount(7, 5, 1, false);
                    AchievemenInfoManager.GetInstance().AddCount(8, 7, 1, false);
                    break;
                case E_PlayAni_Type.ATTRIBUTE_RESIST_ANI:
                    AchievemenInfoManager.GetInstance().AddCount(3, 3, 1, false);
                    AchievemenInfoManager.GetInstance().AddCount(7, 6, 1, false);
                    AchievemenInfoManager.GetInstance().AddCount(8, 8, 1, false);
                    break;
            }

            cInterfaceMgr.PlayAni(ePlayAniType);
        }
    }

    //카메라 이펙트
    public void CameraEffect(E_CCE eCCE)
    {
        // Camera effects apply only to the own fighter.
        if (!bMyCharacter)
        {
            return;
        }

        // Cases share shake or zoom settings; the basic-attack values and Vibration_4 change
        // nothing.
        switch (eCCE)
        {
            //점프 드랍
            case E_CCE.Vibration: ScrollCamera.Instance.Shake(new stShakeInfo(false, AnimatorUpdateMode.Normal, 15.0f, 0.2f, 0.0f, 8)); break;
            case E_CCE.Vibration_1: ScrollCamera.Instance.Shake(new stShakeInfo(true, AnimatorUpdateMode.Normal, 30.0f, 0.4f, 0.2f, 8)); break;
            case E_CCE.Vibration_2: ScrollCamera.Instance.Shake(new stShakeInfo(false, AnimatorUpdateMode.Normal, 40.0f, 0.8f, 0.4f, 8)); break;
            case E_CCE.Vibration_3: ScrollCamera.Instance.Shake(new stShakeInfo(false, AnimatorUpdateMode.Normal, 40.0f, 0.8f, 0.0f, 10)); break;
            //줌 Restore
            case E_CCE.Restore: ScrollCamera.Instance.ZoomEffect(new stZoomInfo(E_ZoomType.ZoomRestore, AnimatorUpdateMode.Normal, 0.0f, 2.2f, 0.0f)); break;
            //1Job 공격 이펙트
            case E_CCE.Ch1_Attack_1:
            case E_CCE.Ch1_Attack_2:
            case E_CCE.Ch1_Attack_3:
            case E_CCE.Ch1_Attack_4:
            case E_CCE.Ch1_Attack_5:
            case E_CCE.Ch1_Attack_6:
                break;
            case E_CCE.Ch1_Skill_2:
            case E_CCE.Ch2_Skill_1: ScrollCamera.Instance.ZoomEffect(new stZoomInfo(E_ZoomType.ZoomInOut, AnimatorUpdateMode.Normal, 2.3f, 2.2f, 1.0f)); break;
            case E_CCE.Ch1_Skill_1:
            case E_CCE.Ch1_Skill_3:
            case E_CCE.Ch2_Attack_5:
            case E_CCE.Ch3_Skill_2: ScrollCamera.Instance.ZoomEffect(new stZoomInfo(E_ZoomType.ZoomOutIn, AnimatorUpdateMode.Normal, 2.9f, 2.2f, 1.0f)); break;
            //2Job 공격 이펙트
            case E_CCE.Ch2_Attack_1:
            case E_CCE.Ch2_Attack_2:
            case E_CCE.Ch2_Attack_3:
            case E_CCE.Ch2_Attack_4:
            case E_CCE.Ch2_Attack_6:
                break;
            case E_CCE.Ch2_Skill_2: ScrollCamera.Instance.ZoomEffect(new stZoomInfo(E_ZoomType.ZoomInOut, AnimatorUpdateMode.Normal, 2.3f, 2.2f, 0.4f)); break;
            case E_CCE.Ch2_Skill_3:
            case E_CCE.Ch3_Skill_3: ScrollCamera.Instance.ZoomEffect(new stZoomInfo(E_ZoomType.ZoomIn, AnimatorUpdateMode.Normal, 2.3f, 2.2f, 0.0f)); break;
            //3Job 공격 이펙트
            case E_CCE.Ch3_Attack_1: 
            case E_CCE.Ch3_Attack_2:           
            case E_CCE.Ch3_Attack_3:           
            case E_CCE.Ch3_Attack_4: 
            case E_CCE.Ch3_Attack_5: 
            case E_CCE.Ch3_Attack_6: 
                break;
            case E_CCE.Ch3_Skill_1: ScrollCamera.Instance.ZoomEffect(new stZoomInfo(E_ZoomType.ZoomOutIn, AnimatorUpdateMode.Normal, 3.0f, 2.2f, 0.4f)); break;
            //격공 이펙트
            case E_CCE.Quake_1: ScrollCamera.Instance.Shake(new stShakeInfo(false, AnimatorUpdateMode.UnscaledTime, 15.0f, 0.4f, 0.5f, 4)); break; 
            //격공 이펙트
            case E_CCE.Quake_2: ScrollCamera.Instance.Shake(new stShakeInfo(true, AnimatorUpdateMode.UnscaledTime, 15.0f, 0.4f, 0.5f, 4)); break;
        }
    }

    //전직 퀄리티 높히놓은 낙하 이벤트
    public void Falling()
    {
        //낙하 사망
        if(eGameMode == GameMode.Rade)
        {
            // In Rade the fall is announced as action 35 before gravity takes over.
            NetworkScript.Instance.SendPveAction(nIndex, bInvert ? 1 : 0, 35, 0);
        }
        
        cGravity.Falling();
    }

    //데미지효과 표시
    protected override void StatCheck()
    {
        // Damage over time by nDamageStat: 1% of max HP for 1, 2% for 2, a random 0.1–0.5% for 3
        // (then CheckAfterHit), 0.5% for 4, each at least 1. With nMaxHp 50000 case 1 deals 500;
        // with 50, 0.5 truncates to 0 and is raised to 1.
        int nDamage = 0;

        switch (cBuff.nDamageStat)
        {
            case 0:
                break;
            case 1:
                nDamage = (int)(nMaxHp * 0.01f);

                if (nDamage < 1)
                    nDamage = 1;

                HPChange(-nDamage);
                SetDamageFont(nDamage, true, false);
                break;
            case 2:
                nDamage = (int)(nMaxHp * 0.02f);

                if (nDamage < 1)
                    nDamage = 1;


                HPChange(-nDamage);
                SetDamageFont(nDamage, true, false);
                break;
            case 3: //독폭탄
                float Damage = UnityEngine.Random.Range(0.001f, 0.005f);

                nDamage = (int)(nMaxHp * Damage);

                if (nDamage < 1)
                    nDamage = 1;

                HPChange(-nDamage);
                SetDamageFont(nDamage, true, false);
                CheckAfterHit();
                break;

            case 4: //독
                nDamage = (int)(nMaxHp * 0.005f);

                if (nDamage < 1)
                    nDamage = 1;

                HPChange(-nDamage);
                SetDamageFont(nDamage, true, false);
                break;
        }
    }

    //폭탄 최종 시전 후 실행 됨
    public virtual void CheckAfterHit()
    {
    }

    //피격시 넉백
    protected override IEnumerator ExcuteKnockback(float Degree)
    {
        // Waits out the hit-stop delay set by HitEvent. Knockbacks stronger than -6 spawn effect
        // 31101, mirrored to the fighter's facing.
        yield return new WaitForSeconds(SlowTimeOfHit);
        if (Degree < -6.0f)
        {
            float fmyScale = EffectScaleFunc(1);
            Effect_Movement effectmovement = EffectMgr.GetStorageEffect(31101, MyTransform).GetComponent<Effect_Movement>();

            // 방향성
            Vector2 tempvec = new Vector2(fmyScale, fmyScale);
            if (MyTransform.localScale.x < 0)
            {
                tempvec.x = -tempvec.x;
            }
            effectmovement.transform.localScale = tempvec;
        }

        while (true)
        {
            // Degree climbs 25 per second and is written as the push until it passes 0: -10 lasts
            // about 0.4 s, after which the push is zeroed.
            Degree += Time.deltaTime * 25.0f;

            if (Degree > 0.0f)
            {
                break;
            }

            DirMoveException.x = Degree;
            yield return new WaitForEndOfFrame();
        }

        DirMoveException.x = 0.0f;
    }

    //공중에서 추가 타격받을 시 에어본
    protected override IEnumerator ExcuteAirBon(float Degree)
    {
        // Launches the fighter and bans control, turning a KnockDown into Damage_1.
        cGravity.SetAirBone(Degree);
        SetControlBan(1);

        if (CurrentAnim == HashIDs.KnockDown)
        {
            AMTSetPlay(HashIDs.Damage_1);
        }

        // Waits first for liftoff and then for landing before the landing effect and the unban.
        while (cGravity.bGrounded)
        {
            yield return new WaitForEndOfFrame();
        }

        while (!cGravity.bGrounded)
        {
            yield return new WaitForEndOfFrame();
        }

        DownValueChange(0);
        float fmyScale = EffectScaleFunc(1);
        Effect_Movement effectmovement = EffectMgr.GetStorageEffect(31104, MyTransform).GetComponent<Effect_Movement>();
        Vector3 tempvec = new Vector3(fmyScale, fmyScale, 1);
        effectmovement.transform.localScale = tempvec;
        SetControlBan(-1);

    }

    //Down 수치 다 달면 다운됨
    public override void ExcuteDown()
    {
        // A knockdown happens only on the ground. The down gauge refills to 100 at once, KnockDown
        // plays, and the own fighter sends action 16.
        if (!cGravity.bGrounded)
        {
            return;
        }

        SetMaxDownGauge();                                              //원상회복 
        AMTSetPlay(HashIDs.KnockDown);                                  //쓰러지기

        if (eGameMode == GameMode.Pvp)
        {
            if (bMyCharacter)
            {
                if (bInvert)
                {
                    NetworkScript.Instance.SendAction(1, 16, 0);
                }
                else
                {
                    NetworkScript.Instance.SendAction(0, 16, 0);
                }
            }
        }
        else if (eGameMode == GameMode.Rade)
        {
            if (bMyCharacter)
            {
                if (bInvert)
                {
                    NetworkScript.Instance.SendPveAction(nIndex, 1, 16, 0);
                }
                else
                {
                    NetworkScript.Instance.SendPveAction(nIndex, 0, 16, 0);
                }
            }
        }

        // DownCheckRoutine is started only if it is not already running.
        if (!bExcuteDown)
        {
            bExcuteDown = true;
            StartCoroutine(DownCheckRoutine());
        }
    }

    IEnumerator DownCheckRoutine()
    {
        // Bans control until the knockdown resolves. Two frame waits let the animator leave the
        // previous state, then it waits for Damage_1 (hit again) or Idle, where an nControlStat of
        // 2 becomes KnockedOut. Afterwards it unbans, clears bExcuteDown and calls AddBuff(999).
        SetControlBan(1);
        AMTSetValue(HashIDs.bAvoidBtn, false);
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();

        while (true)
        {
            if (CurrentAnim == HashIDs.Damage_1)
            {
                break;
            }

            if (CurrentAnim == HashIDs.Idle)
            {
                if (cBuff.nControlStat == 2)
                {
                    AMTSetPlay(HashIDs.KnockedOut);   //기절
                }

                break;
            }

            yield return new WaitForEndOfFrame();
        }

        SetControlBan(-1);
        bExcuteDown = false;
        AddBuff(999);
    }

    private IEnumerator ControlStatCheckRoutine()
    {
        // Keeps the animation in line with nControlStat while it is nonzero: 2 plays KnockedOut
        // and 3 plays Idle, unless the knockdown routine owns the animation. It re-applies on each
        // change, ends in Idle at 0, and clears bExcuteCntrolStat so ControlStatCheck can start it
        // again.
        int PrecessStat = cBuff.nControlStat;

        if (!bExcuteDown)
        {
            if (cBuff.nControlStat == 2)
            {
                AMTSetPlay(HashIDs.KnockedOut);
            }
            else if (cBuff.nControlStat == 3)
            {
                AMTSetPlay(HashIDs.Idle);
            }
        }

        yield return new WaitForEndOfFrame();

        while (true)
        {
            if (cBuff.nControlStat == 0)
            {
                break;
            }

            if (PrecessStat != cBuff.nControlStat && !bExcuteDown)
            {
                if (cBuff.nControlStat == 2)
                {
                    AMTSetPlay(HashIDs.KnockedOut);
                }
                else if (cBuff.nControlStat == 3)
                {
                    AMTSetPlay(HashIDs.Idle);
                }

                PrecessStat = cBuff.nControlStat;
            }

            yield return new WaitForEndOfFrame();
        }

        AMTSetPlay(HashIDs.Idle);
        bExcuteCntrolStat = false;
    }

    //crowed control 스텟에 따른 행동 체크(리버스는 버프 삭제됐을때 리버스가 필요한 스텟을 리버스 시킴)
    protected override void ControlStatCheck(bool bReverse)
    {
        // Every call first deactivates and forgets the current status effects.
        for (int i = 0; i < StatEffectList.Count; i++)
        {
            if (StatEffectList[i] != null && StatEffectList[i].gameObject.activeSelf)
            {
                StatEffectList[i].DeActive();
            }
        }

        StatEffectList.Clear();

        // Being grounded under any crowd control rolls the automatic summon with
        // CalculateAutoCard(1).
        if (cGravity.bGrounded && !cBuff.nControlStat.Equals(0))
        {
            CalculateAutoCard(1);
        }

        // Stats 2, 3 and 4 add a ban and their reverse call removes it, so apply and reverse must
        // pair for the same stat. Stat 1 sets cpSlow to 0.5 and stat 4 sets it to 0; reverse
        // restores 1.
        switch (cBuff.nControlStat)
        {
            case 0: break;
            case 1:
                if (bReverse)
                {
                    cpSlow = 1.0f;
                    CalculateSpeed();
                }
                else
                {
                    cpSlow = 0.5f;
                    CalculateSpeed();

                    float fScale = EffectScaleFunc(1);
                    Effect_Movement effectmovement = EffectMgr.GetStorageEffect(31103, MyTransform).GetComponent<Effect_Movement>();

                    // 방향성
                    Vector3 tempvec = new Vector3(fScale, fScale, 1);
                    effectmovement.transform.localScale = tempvec;

                    StatEffectList.Add(effectmovement);
                }
                break;
            case 2:
                if (bReverse)
                {
                    SetControlBan(-1);
                    break;
                }
                else
                {
                    if (!bExcuteCntrolStat)
                    {
                        bExcuteCntrolStat = true;
                        StartCoroutine(ControlStatCheckRoutine());
                    }

                    float fScale = EffectScaleFunc(1);
                    Effect_Movement effectmovement;
                    Vector2 _size = HitCollider.size;

                    effectmovement = EffectMgr.GetStorageEffect(31102, MyTransform).GetComponent<Effect_Movement>();
                    // The effect sits at the top of the hit box, size.y plus offset.y above the
                    // pivot.
                    effectmovement.OffSet = new Vector3(0, _size.y + HitCollider.offset.y, 0);

                    Vector3 tempvec = new Vector3(fScale, fScale, 1);
                    effectmovement.transform.localScale = tempvec;

                    StatEffectList.Add(effectmovement);

                    SetControlBan(1);
                }
                break;
            case 3:
                if (bReverse)
                {
                    SetControlBan(-1);
                    break;
                }
                else
                {
                    if (!bExcuteCntrolStat)
                    {
                        bExcuteCntrolStat = true;
                        StartCoroutine(ControlStatCheckRoutine());
                    }

                    SetControlBan(1);
                }

                break;
            case 4:
                if (bReverse)
                {
                    cpSlow = 1.0f;
                    CalculateSpeed();
                    SetControlBan(-1);
                }
                else
                {
                    cpSlow = 0.0f;
                    CalculateSpeed();
                    SetControlBan(1);
                }

                break;
            case 5: break;
        }
    }

    //캐릭터 채색 체인지
    protected override void ColorChange(CP_ColorType colorType, float _fTime = 0.0f)
    {
        // Stops the shock blink first so a new color replaces it; stopping by name works because
        // the blink is always started by name.
        StopCoroutine("ElectricShockColorChange");

        Color SpTemp = new Color(1.0f, 1.0f, 1.0f, 1.0f);

        switch (colorType)
        {
            //초기화
            case CP_ColorType.Normal:
                // Normal restores the tint of the newest remaining color buff.
                SpTemp = NowStatColorReturn();
                StatEffectCall(colorType);
                break;
            //독
            case CP_ColorType.Poison:
                SpTemp = new Color(1.0f, 0.2f, 1.0f, 1.0f);
                StatEffectCall(colorType, _fTime);
                break;
            //불
            case CP_ColorType.Burn:
                SpTemp = new Color(1.0f, 0.2f, 0.12f, 1.0f);
                StatEffectCall(colorType, _fTime);
                break;
            //전격
            case CP_ColorType.Shock:
                // Shock starts the blink and returns without calling SetColor.
                StartCoroutine("ElectricShockColorChange");
                return;
            //도발
            case CP_ColorType.Bleed:
                // Bleed shows its effect but keeps the white tint.
                StatEffectCall(colorType, _fTime);
                break;
            //얼음
            case CP_ColorType.Freez:
                SpTemp = new Color(0.0f, 0.59f, 1.0f, 1.0f);
                StatEffectCall(colorType, _fTime);
                break;
            //슬로우
            case CP_ColorType.Slow:
                // Slow tints without spawning an effect.
                SpTemp = new Color(0.47f, 1.0f, 0.47f, 1.0f);
                break;
        }

        SetColor(ref SpTemp);
    }

    IEnumerator ElectricShockColorChange()
    {
        // Alternates blue and white every 0.2 s by restarting itself by name, a 0.4 s cycle that
        // runs until ColorChange stops it.
        Color SpTemp = new Color(0.0f, 0.39f, 1.0f, 1.0f);
        SetColor(ref SpTemp);
        StatEffectCall(CP_ColorType.Shock);

        yield return new WaitForSeconds(0.2f);

        SpTemp = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        SetColor(ref SpTemp);

        yield return new WaitForSeconds(0.2f);
        StartCoroutine("ElectricShockColorChange");
    }

    private void SetColor(ref Color SpTemp)
    {
        // Applies the same tint to every sprite renderer.
        for (int i = 0; i < spRender.Length; i++)
        {
            spRender[i].color = SpTemp;
        }
    }

    //CP상태 이펙트 콜함수 
    private void StatEffectCall(CP_ColorType colorType, float _fTime = 0.0f)
    {
        // Replaces the current status effects with the set for colorType.
        for (int i = 0; i < StatEffectList.Count; i++)
        {
            if (StatEffectList[i] != null && StatEffectList[i].gameObject.activeSelf)
            {
                StatEffectList[i].DeActive();
            }
        }

        StatEffectList.Clear();

        switch (colorType)
        {
            case CP_ColorType.Normal:
                break;
            case CP_ColorType.Poison:
                {
                    float fScale = EffectScaleFunc(1);
                    Effect_Movement effectmovement;
                    Vector2 _size = HitCollider.size;

                    effectmovement = EffectMgr.GetStorageEffect(30101, MyTransform).GetComponent<Effect_Movement>();
                    effectmovement.OffSet = new Vector3(0, _size.y, 0);

                    Vector3 tempvec = new Vector3(fScale, fScale, 1);
                    effectmovement.transform.localScale = tempvec;
                    effectmovement.SetDeActiveTime(_fTime);

                    StatEffectList.Add(effectmovement);
                }
                break;
            //화상
            case CP_ColorType.Burn:
                {
                    float fScale = EffectScaleFunc(0);
                    // Range's upper bound is exclusive, so 3 to 5 pieces of three variants are
                    // placed at random points across the hit box width.
                    int EffectCount = UnityEngine.Random.Range(3, 6);

                    Effect_Movement effectmovement;

                    for (int i = 0; i < EffectCount; i++)
                    {
                        int r = UnityEngine.Random.Range(0, 3);

                        float offset = UnityEngine.Random.Range(-(HitCollider.size.x / 2.0f), HitCollider.size.x / 2.0f);
                        float height = UnityEngine.Random.Range((HitCollider.offset.y - HitCollider.size.y / 2.0f), HitCollider.size.y);

                        int nEffectSN = 30201 + r;
                        effectmovement = EffectMgr.GetStorageEffect(nEffectSN, MyTransform).GetComponent<Effect_Movement>();
                        effectmovement.OffSet = new Vector3(offset, height, 0);

                        Vector3 tempvec = new Vector3(fScale, fScale, 1);
                        effectmovement.transform.localScale = tempvec;
                        effectmovement.SetDeActiveTime(_fTime);
                        StatEffectList.Add(effectmovement);
                    }
                }
                break;
            //전격
            case CP_ColorType.Shock:
                {
                    float fScale = EffectScaleFunc(0);
                    int EffectCount = UnityEngine.Random.Range(3, 6);

                    Effect_Movement effectmovement;

                    for (int i = 0; i < EffectCount; i++)
                    {
                        int r = UnityEngine.Random.Range(0, 3);

                        float offset = UnityEngine.Random.Range(-(HitCollider.size.x / 2.0f), HitCollider.size.x / 2.0f);
                        float height = UnityEngine.Random.Range((HitCollider.offset.y - HitCollider.size.y / 2.0f), HitCollider.size.y);

                        int nEffectSN = 30301 + r;
                        effectmovement = EffectMgr.GetStorageEffect(nEffectSN, MyTransform).GetComponent<Effect_Movement>();
                        effectmovement.OffSet = new Vector3(offset, height, 0);

                        Vector3 tempvec = new Vector3(fScale, fScale, 1);
                        effectmovement.transform.localScale = tempvec;
                        // Shock pieces always last 0.2 s; the other types use _fTime.
                        effectmovement.SetDeActiveTime(0.2f);
                        StatEffectList.Add(effectmovement);
                    }
                }
                break;
            //도발
            case CP_ColorType.Bleed:
                {
                    float fScale = EffectScaleFunc(1);
                    Effect_Movement effectmovement;
                    Vector2 _size = HitCollider.size;

                    effectmovement = EffectMgr.GetStorageEffect(30401, MyTransform).GetComponent<Effect_Movement>();
                    effectmovement.OffSet = new Vector3(0, _size.y, 0);

                    Vector3 tempvec = new Vector3(fScale, fScale, 1);
                    effectmovement.transform.localScale = tempvec;
                    effectmovement.SetDeActiveTime(_fTime);
                    StatEffectList.Add(effectmovement);
                }
                break;
            //슬로우
            case CP_ColorType.Freez:
                {
                    float fScale = EffectScaleFunc(1);
                    Effect_Movement effectmovement;

                    effectmovement = EffectMgr.GetStorageEffect(30501, MyTransform).GetComponent<Effect_Movement>();

                    Vector3 tempvec = new Vector3(fScale, fScale, 1);
                    effectmovement.transform.localScale = tempvec;
                    effectmovement.SetDeActiveTime(_fTime);
                    StatEffectList.Add(effectmovement);
                }
                break;
        }
    }

    /// 현재 CP 상태에 따른 채색 값 반환
    protected Color NowStatColorReturn()
    {
        // FindLast lets the most recently added matching buff decide the tint; without one the
        // tint stays white.
        Color SpTemp = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        Buff_Node Buff = ListBuff.FindLast(Buff => Buff.eBuffType1 == E_Buff_Type.CP_POISON || Buff.eBuffType1 == E_Buff_Type.CP_BURN ||
            Buff.eBuffType1 == E_Buff_Type.CP_SLOW || Buff.eBuffType1 == E_Buff_Type.CP_FREEZ);

        if (Buff != null)
        {
            switch (Buff.eBuffType1)
            {
                case E_Buff_Type.CP_POISON: //독
                    SpTemp = new Color(1.0f, 0.2f, 1.0f, 1.0f);
                    break;
                case E_Buff_Type.CP_BURN: //화상
                    SpTemp = new Color(1.0f, 0.2f, 0.12f, 1.0f);
                    break;
                case E_Buff_Type.CP_SLOW: //슬로우
                    SpTemp = new Color(0.47f, 1.0f, 0.47f, 1.0f);
                    break;
                case E_Buff_Type.CP_FREEZ: //빙결
                    SpTemp = new Color(0.0f, 0.59f, 1.0f, 1.0f);
                    break;
            }

            return SpTemp;
        }

        return SpTemp;
    }

    public Vector2 GetGravityVelocity()
    {
        return cGravity.DirVelocity;
    }

    protected bool TriggerIgnore(E_Layer_Index layer)
    {
        // Decides whether a hit on the given layer is skipped for this fighter. Dead fighters skip
        // all hits, and the own fighter skips Playerattack.
        if (bDeath)
        {
            return true;
        }
        
        if(bMyCharacter && layer == E_Layer_Index.Playerattack)
        {
            return true;
        }

        switch (eGameMode)
        {
            // In PvP a non-bot skips Playerattack, a bot skips OtherPlayerAttack, and a remote
            // human skips everything.
            case GameMode.Pvp:
                if(layer == E_Layer_Index.Playerattack && !CharacInfo.bIsBot)
                {
                    return true;
                }

                if(layer == E_Layer_Index.OtherPlayerAttack && CharacInfo.bIsBot)
                {
                    return true;
                }

                if(!bMyCharacter && !CharacInfo.bIsBot)
                {
                    return true;
                }
                
                break;
            case GameMode.Rade:
                // In Rade everyone skips Playerattack. On the host remote humans skip all hits; on
                // other clients every non-own fighter, bots included, does.
                if(layer == E_Layer_Index.Playerattack)
                {
                    return true;
                }

                if (CharacterStorage.radeHost)
                {
                    if (!bMyCharacter && !CharacInfo.bIsBot)
                    {
                        return true;
                    }
                }
                else
                {
                    if(!bMyCharacter)
                    {
                        return true;
                    }
                }
                break;
        }

        return false;
    }

    private void NoticeFromSkillAttack(Skill_Movement HitSkill)
    {
        // Skipped while invincible or dead; otherwise the hitting skill fills stDamage for this
        // target and CalculateDamage applies it.
        if (CheckInvincibility() || bDeath)
        {
            return;
        }

        stDamage Damage = new stDamage();
        HitSkill.CalculateDamage(this, ref Damage);

        CalculateDamage(ref Damage);
    }

    //진짜 데미지 계산
    public virtual bool CheckInvincibility()
    {
        // Invincible during an invincibility buff, while IsSkillUse is true, and in COUNTER or
        // COUNTERATTACK.
        if (cBuff.nInvincibility > 0)
        {
            return true;
        }

        if (IsSkillUse())
        {
            return true;
        }

        if (eCounterState >= CounterState.COUNTER)
        {
            return true;
        }

        return false;
    }

    public override bool IsSkillUse()
    {
        // True for an action index strictly between 6 and AVOID.
        int nSkillIndex = GetSkillIndex();
        return nSkillIndex > 6 && nSkillIndex < (int)E_Action_Index.AVOID;
    }

    protected void CalculateDamage(ref stDamage Damage, bool statPass = false)
    {
        // Applies a computed hit. Unless statPass is set, buff types of 30001 or more are added as
        // buffs first.
        if ((int)Damage.data.eBuffType1 >= 30001 && !statPass)                       //버프에 해당 되는 항목이면
        {
            AddBuff(Damage.data);
        }

        DownValueChange(-Damage.downValue);

        // A hit motion plays Damage_1 or Damage_2 by critical and also cancels basic attacks.
        if (IsPossibleHitMotion())
        {
            if (!Damage.Critical)
            {
                AMTSetPlay(HashIDs.Damage_1);
            }
            else
            {
                AMTSetPlay(HashIDs.Damage_2);
            }

            CancelAttack();
        }

        // The automatic summon rolls only when grounded and both buff types are below 30007.
        if (cGravity.bGrounded && (int)Damage.data.eBuffType1 < 30007 && (int)Damage.data.eBuffType2 < 30007)
        {
            CalculateAutoCard(1);
        }

        SetDamageFont((int)Damage.fDamage, true, Damage.Critical);
        HPChange(-(int)Damage.fDamage);

        if (eGameMode == GameMode.Pvp && bMyCharacter)
        {
            // In PvP the opponent heals by damage × its HpAbsorbUp for UIDs below 1000: 200 × 0.1
            // heals 20. The opponent is the first object found with tag PlayerOther.
            if (Damage.data.nUID < nMaxAnger) //스킬과 버프를 구별시킴
            {
                CharacterMovement Other = GameObject.FindWithTag("PlayerOther").GetComponent<CharacterMovement>();
                Other.HPChange((int)(Damage.fDamage * Other.PercentState.HpAbsorbUp));
            }

            //반전시에 스킬 UID 음수로 변경
            if (!statPass)
            {
                // Damage is passed by ref, so the caller's struct also carries the negated UID
                // afterwards.
                Damage.data.nUID = -Damage.data.nUID;
            }

            NetworkScript.Instance.SendAttackHit((int)Damage.fDamage, Damage.data.nUID);
        }
        else if(eGameMode == GameMode.Rade)
        {
            if(bMyCharacter)
            {
                //반전시에 스킬 UID 음수로 변경
                int nSkillUID;

                if (!statPass)
                {
                    nSkillUID = -Damage.data.nUID;
                }
                else
                {
                    nSkillUID = Damage.data.nUID;
                }
                

                NetworkScript.Instance.SendPveAttackHit(nIndex, (int)Damage.fDamage, nSkillUID, 0);
            }
            else if(CharacterStorage.radeHost && CharacInfo.bIsBot)
            {
                int nSkillUID;

                if (!statPass)
                {
                    nSkillUID = -Damage.data.nUID;
                }
                else
                {
                    nSkillUID = Damage.data.nUID;
                }

                NetworkScript.Instance.SendPveAttackHit(nIndex, (int)Damage.fDamage, nSkillUID, 0);
            }
        }

        // Death is checked last, after the hit has been reported.
        if (Hp <= 0)
        {
            SetDeath();
        }
    }

    public bool IsPossibleHitMotion()
    {
        // No hit animation while a knockdown or crowd-control routine owns the animation, or with
        // super armor.
        if (bExcuteDown || bExcuteCntrolStat)
        {
            return false;
        }

        if (cBuff.nSuperArmor > 0)
        {
            return false;
        }

        return true;
    }

    //피격 타격에 대한 히트 모션
    public void HitEvent(float _SlowTimeOfHit)
    {
        // Hit-stop: SlowTimeOfHit is also the delay ExcuteKnockback waits, and efSlow 0.1 slows
        // the fighter and its active skills to a tenth.
        SlowTimeOfHit = _SlowTimeOfHit;

        efSlow = 0.1f;
        CalculateSpeed();

        for (int i = 0; i < ActiveSkill.Count; i++)
        {
            ActiveSkill[i].SetAnimSpeed(fAnimationSpeed);
        }

        StartCoroutine(StopMotionCheck(null, SlowTimeOfHit));
    }

    IEnumerator StopMotionCheck(Skill_Movement Stop_Skill, float _SlowTimeOfHit)
    {
        // Counts overlapping hit-stops so only the last to end restores speed. Hits at 0 s and 0.1
        // s of 0.2 s each raise the count to 2; at 0.2 s it drops to 1 and nothing changes, and at
        // 0.3 s it reaches 0 and speeds return.
        StopMotionCnt++;

        yield return new WaitForSeconds(_SlowTimeOfHit);
        StopMotionCnt--;

        if (StopMotionCnt == 0)
        {
            efSlow = 1.0f;
            CalculateSpeed();

            for (int i = 0; i < ActiveSkill.Count; i++)
            {
                ActiveSkill[i].SetAnimSpeed(fAnimationSpeed);
            }
        }
    }

    public void OnCollisionEnter2D(Collision2D Col)
    {
        // Any collision ends an approach run.
        ApproachCancle();

        switch ((E_Layer_Index)(Col.collider.gameObject.layer))
        {
            case E_Layer_Index.MonsterBody:
            case E_Layer_Index.OtherPlayerBody:
                if (cGravity.bGrounded)
                {
                    return;
                }

                foreach (ContactPoint2D Point in Col.contacts)
                {
                    // Landing on a monster or another player while airborne shows as a contact
                    // normal more upward than sideways (|x| < y); the routine restarts with 3 or
                    // -3 picked by the normal's x sign.
                    if (Mathf.Abs(Point.normal.x) < Point.normal.y)
                    {
                        float dir = -3.0f;

                        if (Point.normal.x > 0)
                            dir = 3.0f;

                        StopCoroutine("HeadJumpMoveRoutine");
                        StartCoroutine("HeadJumpMoveRoutine", dir);
                        break;
                    }
                }
                break;
        }
    }

    IEnumerator HeadJumpMoveRoutine(float Dir)
    {
        // Locks movement and turns off the body collider until gravity reports a vertical velocity
        // of 0 or more, then restores both.
        SetNotMove(true);
        BodyCollider.enabled = false;

        while (true)
        {
            yield return new WaitForEndOfFrame();

            if (cGravity.DirVelocity.y >= 0.0f)
            {
                break;
            }
        }

        BodyCollider.enabled = true;

        SetNotMove(false);
    }

    public override void OnDestroy()
    {
        // Base cleanup, then Dispose, then drops the remaining references to skills, cards and
        // callbacks.
        base.OnDestroy();
        Dispose();

        DestroyDeathEffect = null;
        DeathCall = null;

        cGravity = null;
        haveSkill = null;

        CardSkill = null;
        CharacInfo = null;
        MonsterCard = null;
        ActiveSkill = null;
        StatEffectList = null;
    }

    public override void Dispose()
    {
        // Clears the lists without nulling them and drops the HUD and input delegates.
        base.Dispose();

        if (MonsterCard != null)
        {
            MonsterCard.Clear();
        }

        if (ActiveSkill != null)
        {
            ActiveSkill.Clear();
        }

        if (StatEffectList != null)
        {
            StatEffectList.Clear();
        }

        cInterfaceMgr = null;
        ActionCalculer = null;
        DestroyDeathEffect = null;
        FuncSetHP = null;

        FuncSetGauge = null;
        FuncFullGauge = null;
    }

    //////////////////////////////////////////전투력///////////////////////////////////////////

    public float GetPower()                 //전투력
    {
        // Base × (1 + percent + buff): 125 with 0.2 and 0.1 gives 162.5. GetDefence follows the
        // same formula.
        return FixedState.Attack + FixedState.Attack * (PercentState.Attack + cBuff.fBufAttack);
    }

    public float GetDefence()               //방어력
    {
        return FixedState.Defence + FixedState.Defence * (PercentState.Defence + cBuff.fBufDefence);
    }

    public float GetHpPerSecond()           //초별 회복력
    {
        return PercentState.HpRecoverPerSecondUp;
    }

    public float GetHpAbsorbUp()            //피흡(최대 체력배율 식으로 전환)
    {
        return PercentState.HpAbsorbUp;
    }

    public float GetStrikeChance()          //치명타 확률(버프 구조적으로 어쩔수 없이 추가함, 높혀주는 수치를 넣어주는 방향)
    {
        return PercentState.StrikeChance + cBuff.fBufCritical;
    }

    public float GetStrikeResistance()      //치명타 저항(스텟 구조적으로 어쩔수 없이 추가함, 높혀주는 수치를 넣어주는 방향) 
    {
        return PercentState.StrikeResistance + cBuff.fBufCriticalResistance;
    }

    public float GetMoveSpeed()             //이동속도
    {
        // Unlike CalculateSpeed, this includes neither buffs nor slow factors.
        return FixedState.MoveSpeed + FixedState.MoveSpeed * PercentState.MoveSpeed;
    }

    public float GetAttackSpeed()           //공격속도
    {
        return PercentState.AttackSpeed;
    }

    public float GetMaxJump()               //최대 점프력
    {
        return FixedState.JumpSpeed;
    }

    public float GetFireAttack()            //화염계열 공격력 증가
    {
        return PercentState.FireAttack;
    }

    public float GetLightAttack()           //뇌격계열 공격력 증가
    {
        return PercentState.LightAttack;
    }

    public float GetWaterAttack()           //선술계열 공격력 증가
    {
        return PercentState.WaterAttack;
    }

    public float GetPoisonAttack()          //독염계열 공격력 증가
    {
        return PercentState.PoisonAttack;
    }

    public float GetWindAttack()            //촹풍계열 공격력 증가
    {
        return PercentState.WindAttack;
    }

    public float GetFireDefence()           //화염계열 방어력 증가
    {
        return PercentState.FireDefence;
    }

    public float GetLightDefence()          //뇌격계열 방어력 증가
    {
        return PercentState.LightDefence;
    }

    public float GetWaterDefence()          //선술계열 방어력 증가
    {
        return PercentState.WaterDefence;
    }

    public float GetPoisonDefence()         //독염계열 방어력 증가
    {
        return PercentState.PoisonDefence;
    }

    public float GetWindDefence()           //촹풍계열 방어력 증가
    {
        return PercentState.WindDefence;
    }

    public override float GetResistance(E_Buff_Type eBuffType)               //크라우드 컨트롤에대한 저항력
    {
        // Bleed, Dobal and any type not listed return 0.
        switch (eBuffType)
        {
            case E_Buff_Type.CP_POISON:
                return PercentState.CP_PoisonResistance;
            case E_Buff_Type.CP_BURN:
                return PercentState.CP_BurnResistance;
            case E_Buff_Type.CP_SHOCK:
                return PercentState.CP_ElectricResistance;
            case E_Buff_Type.CP_BLEED:
                break;
            case E_Buff_Type.CP_SLOW:
                return PercentState.CP_SlowResistance;
            case E_Buff_Type.CP_STUN:
                return PercentState.CP_StunResistance;
            case E_Buff_Type.CP_MAEHOG:
                return PercentState.CP_MaehogResistance;
            case E_Buff_Type.CP_FREEZ:
                return PercentState.CP_FreezResistance;
            case E_Buff_Type.CP_DOBAL:
                break;
        }

        return 0.0f;
    }
     
    public float GetBossDamageUp()                    //보스 추가 타격
    {
        return PercentState.BossDamageUp;
    }
    
    public float GetBossStrikeChanceUp()              //보스 추가 치명타
    {
        return PercentState.BossStrikeChanceUp;
    }

    public float GetDamageDrop()                      //스킬 데미지 감소율              
    {
        return PercentState.DamageDrop;
    }

    public float GetBossDamageDrop()                  //보스 데미지 감소율
    {
        return PercentState.BossDamageDrop;
    }

    public override void AngerChange(int nChageAnger, bool Smooth = true, bool effect = false)
    {
        // Adds and clamps to 0–1000, so 900 + 200 ends at 1000, then refreshes the gauge and the
        // full-gauge state.
        nAnger += nChageAnger;
        nAnger = Mathf.Clamp(nAnger, 0, nMaxAnger);

        ReplaceAngerGaugeBar(Smooth, effect);
    }

    public override void HPChange(int nChangeHP, bool Smooth = true, bool effect = false)
    {
        // Ignored once dead, so regeneration or damage over time cannot change HP after SetDeath.
        if (bDeath)
        {
            return;
        }

        base.HPChange(nChangeHP);
        ReplaceHpGaugeBar(Smooth, effect);
    }

    public void SetMaxHp()
    {
        // Current HP is set to the new max, filling the bar.
        nMaxHp = FixedState.nMaxHp;
        nHp = nMaxHp;
    }

    //막힘 허용치 100퍼로 재설정
    public void SetMaxDownGauge()
    {
        nDownGauge = 100;
    }

    public void ReplaceHpGaugeBar(bool Smooth = true, bool effect = false)
    {
        // Ratio of current to max HP: 12500 / 50000 gives 0.25.
        FuncSetHP.Call((float)nHp / (float)nMaxHp, Smooth, effect);
    }

    public void ReplaceAngerGaugeBar(bool Smooth = true, bool effect = false)
    {
        // The own fighter's full-gauge button is shown except when LoadStage is 10000. In Rade
        // every refresh also sends action 30, and the bar gets nAnger / 1000, so 250 gives 0.25.
        bool isFull = nAnger == nMaxAnger;

        if (bMyCharacter && GlobalController.LoadStage != 10000) {
            cInterfaceMgr.SetActiveFullGaugeBtn(isFull);
        }

        if(bMyCharacter && eGameMode == GameMode.Rade)
        {
            NetworkScript.Instance.SendPveAction(nIndex, bInvert ? 1 : 0, 30, 0);
        }

        FuncFullGauge.Call("FullGauge", isFull);
        FuncSetGauge.Call(nAnger / 1000.0f, Smooth, effect);
    }

    public void SetNotFlip(bool bNotFlip) { this.bNotFlip = bNotFlip; }
    public void SetttingNotFlip() { bNotFlip = true; }
    public bool IsNotFlip() { return bNotFlip; }
    public override bool GetInvert() { return bInvert; }

    public void SetNotMove(bool bNotMove) { this.bNotMove = bNotMove; }
    public void SettingNotMove() { bNotMove = true; }
    public void CancelNotMove() { bNotMove = false; }
    public bool IsNotMove() { return bNotMove; }

    /// <summary>
    /// ControlBan is a counter: each +1 needs a later -1, and control returns only at 0 or below.
    /// </summary>
    public void SetControlBan(int Value) { ControlBan += Value; }
    public bool IsControlBan() { return ControlBan > 0 ? true : false; }

    public float GetCoolTime(int index)
    {
        // Index 0–2 maps to slots 9–11.
        return haveSkill[9 + index].GetCoolTime();
    }

    public bool IsBot()
    {
        return CharacInfo.bIsBot;
    }

    public bool IsFullAnger()
    {
        return nAnger >= nMaxAnger;
    }

    //그라운드 체크용
    public Collider2D GetCollider()
    {
        return cGravity.GroundCollider;
    }

    public bool IsGrounded()
    {
        return cGravity.bGrounded;
    }

    public float RemoteMoveX(Vector2 TargetPos, float MoveClipping = 0)
    {
        // Sets RemoteDirMove.x to ±1 toward the target when at least MoveClipping away, else 0,
        // and returns the signed x difference. With the default 0, a difference of exactly 0
        // matches neither sign branch and keeps the previous value.
        float nMoveValue = TargetPos.x - MyTransform.position.x;

        if (Mathf.Abs(nMoveValue) >= MoveClipping)
        {
            if (nMoveValue < 0)
            {
                RemoteDirMove.x = -1.0f;
            }
            else if (nMoveValue > 0)
            {
                RemoteDirMove.x = 1.0f;
            }
        }
        else
        {
            RemoteDirMove.x = 0.0f;
        }

        return nMoveValue;
    }

    public float RemoteBackMoveX(Vector2 TargetPos, float MoveClipping = 6)
    {
        // Moves away while within MoveClipping (default 6) and stops beyond it: a target 4 units
        // ahead gives -1, one 8 units ahead gives 0.
        float nMoveValue = TargetPos.x - MyTransform.position.x;

        if (Mathf.Abs(nMoveValue) <= MoveClipping)
        {
            if (nMoveValue < 0)
            {
                RemoteDirMove.x = 1.0f;
            }
            else if (nMoveValue > 0)
            {
                RemoteDirMove.x = -1.0f;
            }
        }
        else
        {
            RemoteDirMove.x = 0.0f;
        }

        return nMoveValue;
    }

    public float MoveX(Vector2 TargetPos, float MoveClipping = 0)
    {
        // Same rule as RemoteMoveX but on DirMove, forced to 0 while bNotMove.
        float nMoveValue = TargetPos.x - MyTransform.position.x;

        if (Mathf.Abs(nMoveValue) >= MoveClipping)
        {
            if (nMoveValue < 0)
            {
                DirMove.x = -1.0f;
            }
            else if (nMoveValue > 0)
            {
                DirMove.x = 1.0f;
            }
        }
        else
        {
            DirMove.x = 0.0f;
        }

        if(bNotMove)
        {
            DirMove.x = 0.0f;
        }

        return nMoveValue;
    }

    public float BackMoveX(Vector2 TargetPos, float MoveClipping = 6)
    {
        // Same away rule as RemoteBackMoveX on DirMove, without the bNotMove check.
        float nMoveValue = TargetPos.x - MyTransform.position.x;

        if (Mathf.Abs(nMoveValue) <= MoveClipping)
        {
            if (nMoveValue < 0)
            {
                DirMove.x = 1.0f;
            }
            else if (nMoveValue > 0)
            {
                DirMove.x = -1.0f;
            }
        }
        else
        {
            DirMove.x = 0.0f;
        }

        return nMoveValue;
    }

    public float RemoteMoveY(Vector2 TargetPos, float MoveClipping = 0)
    {
        // Vertical counterparts: y direction toward the target once at least MoveClipping away.
        float nMoveValue = TargetPos.y - MyTransform.position.y;

        if (Mathf.Abs(nMoveValue) >= MoveClipping)
        {
            if (nMoveValue < 0)
            {
                RemoteDirMove.y = -1.0f;
            }
            else if (nMoveValue > 0)
            {
                RemoteDirMove.y = 1.0f;
            }
        }
        else
        {
            RemoteDirMove.y = 0.0f;
        }

        return nMoveValue;
    }

    public float MoveY(Vector2 TargetPos, float MoveClipping = 0)
    {
        float nMoveValue = TargetPos.y - MyTransform.position.y;

        if (Mathf.Abs(nMoveValue) >= MoveClipping)
        {
            if (nMoveValue < 0)
            {
                DirMove.y = -1.0f;
            }
            else if (nMoveValue > 0)
            {
                DirMove.y = 1.0f;
            }
        }
        else
        {
            DirMove.y = 0.0f;
        }

        return nMoveValue;
    }

    public float GetDistanceTarget(Vector2 TargetPos)
    {
        return Vector2.Distance(TargetPos, MyTransform.position);
    }

    public float GetsqrMagnitudeTarget(Vector2 TargetPos)
    {
        return (TargetPos - (Vector2)MyTransform.position).sqrMagnitude;
    }

    public bool IsLookAt(float PosX)
    {
        // True when the fighter faces PosX: facing positive x with PosX to the right, or facing
        // negative x with PosX to the left; equal x counts as not facing.
        if (bInvert)
        {
            if (MyTransform.position.x < PosX)
            {
                return true;
            }
        }
        else if (MyTransform.position.x > PosX)
        {
            return true;
        }

        return false;
    }

    public void LookAtPos(float PosX)
    {
        // Turns toward PosX unless flipping is locked.
        Flip(PosX - MyTransform.position.x);
    }

    //애니메이션 강제 변환
    public void AMTSetPlay(int ID)
    {
        // Ignored once dead. Restarts the state from time 0 on layer 0 of every animator that has
        // a controller, and updates CurrentAnim at once.
        if (bDeath)
        {
            return;
        }

        for (int i = 0; i < animator.Length; i++)
        {
            if (animator[i].runtimeAnimatorController)
                animator[i].Play(ID, 0, 0.0f);
        }

        CurrentAnim = ID;
    }

    public void AMTSetUpdateMode(AnimatorUpdateMode UpdateMode)
    {
        // SetDeath switches back to Normal after a final attack.
        for (int i = 0; i < animator.Length; i++)
        {
            animator[i].updateMode = UpdateMode;
        }
    }

    public void SetEquipItem()
    {
        // Loads equipment animators. With any costume flag on, each part uses its costume when
        // shown and present (UID above 0), else the normal item; with no flags the five normal
        // items in WearItemData 0–4 are loaded.
        if(CharacInfo.bShowCostume_Weapon || CharacInfo.bShowCostume_Armor || CharacInfo.bShowCostume_Decor)                        //장비 체인지 옵션
        {
            if(CharacInfo.bShowCostume_Weapon && 0 < CharacInfo.WearItemData[(int)E_Item_Kind.COSTUME_WEAPON].nUID)                 //무기 교체 옵션 체크
            {
                ExcuteEquipItem_Costume(CharacInfo.WearItemData[(int)E_Item_Kind.COSTUME_WEAPON].nUID, E_Item_Kind.COSTUME_WEAPON); //코스튬 무기 교체
            }
            else
            {
                ExcuteEquipItem(CharacInfo.WearItemData[(int)E_Item_Kind.WEAPON].nUID, CharacInfo.WearItemData[(int)E_Item_Kind.WEAPON].byChapter, E_Item_Kind.WEAPON);          //원래 무기 
            }

            if (CharacInfo.bShowCostume_Armor && 0 < CharacInfo.WearItemData[(int)E_Item_Kind.COSTUME_ARMOR].nUID)                //상의 교체 옵션 체크 
            {
                SetCostumeSpRender_Swap(true);                                                                                   //화장품 상의 하의 구분을 위한 sortinglayer 바꾸기
                ExcuteEquipItem_Costume(CharacInfo.WearItemData[(int)E_Item_Kind.COSTUME_ARMOR].nUID, E_Item_Kind.COSTUME_ARMOR);//코스튬 갑옷 교체
            }
            else
            {
                SetCostumeSpRender_Swap(false);                                                                                  //화장품 상의 하의 구분을 위한 sortinglayer 바꾸기
                for (int i = (int)E_Item_Kind.HELMET; i < 5; i++)                                                                //기본 갑옷 교체
                {
                    ExcuteEquipItem(CharacInfo.WearItemData[i].nUID, CharacInfo.WearItemData[i].byChapter, CharacInfo.WearItemData[i].eKind);
                }
            }

            // The decor costume goes through the static Gamer and CharacterStorage.Current, and
            // its case in ExcuteEquipItem_Costume loads nothing.
            if (CharacInfo.bShowCostume_Decor && 0 < CharacInfo.WearItemData[10].nUID)                                           //데코 교체 옵션 체크
            {
                Gamer.ExcuteEquipItem_Costume(CharacterStorage.Current.WearItemData[(int)E_Item_Kind.COSTUME_DECOR].nUID, E_Item_Kind.COSTUME_DECOR);
            }
        }
        else
        {
            SetCostumeSpRender_Swap(false);                                         //화장품 상의 하의 구분을 위한 sortinglayer 바꾸기
            for (int i = 0; i < 5; i++)
            {
                ExcuteEquipItem(CharacInfo.WearItemData[i].nUID, CharacInfo.WearItemData[i].byChapter, CharacInfo.WearItemData[i].eKind);
            }
        }
    }

    public void ExcuteEquipItem_Costume(int nUID, E_Item_Kind eKind)
    {
        RuntimeAnimatorController anim;
        // Path is ItemCtrl/<job>/<uid>_<job>_<kind byte>_ plus a part letter per animator: weapon
        // A→1, B→4, D→11; armor B→3, C→7. Each missing controller blanks that animator's sprite.
        StringBuilder uri = new StringBuilder("ItemCtrl/");
        uri.AppendFormat("{0}/", nJob);
        uri.Append(nUID);
        uri.Append("_");
        uri.Append(nJob);
        uri.Append("_");
        uri.Append((int)(byte)eKind);
        uri.Append("_");

        switch (eKind)
        {
            case E_Item_Kind.COSTUME_WEAPON:
                {
                    uri.Append("A");
                    anim = AssetManager.Load<RuntimeAnimatorController>(uri.ToString());
                    animator[1].runtimeAnimatorController = anim;
                    // Removing the last character restores the prefix before the next letter is
                    // appended.
                    uri.Remove(uri.Length - 1, 1);

                    if (anim == null)
                    {
                        animator[1].GetComponent<SpriteRenderer>().sprite = null;
                    }

                    uri.Append("B");
                    anim = AssetManager.Load<RuntimeAnimatorController>(uri.ToString());
                    animator[4].runtimeAnimatorController = anim;
                    uri.Remove(uri.Length - 1, 1);

                    if (anim == null)
                    {
                        animator[4].GetComponent<SpriteRenderer>().sprite = null;
                    }

                    uri.Append("D");
                    anim = AssetManager.Load<RuntimeAnimatorController>(uri.ToString());
                    animator[11].runtimeAnimatorController = anim;

                    if (anim == null)
                    {
                        animator[11].GetComponent<SpriteRenderer>().sprite = null;
                    }
                }
                break;
            case E_Item_Kind.COSTUME_ARMOR:
                {
                    uri.Append("B");
                    anim = AssetManager.Load<RuntimeAnimatorController>(uri.ToString());
                    animator[3].runtimeAnimatorController = anim;
                    uri.Remove(uri.Length - 1, 1);

                    if (anim == null)
                    {
                        animator[3].GetComponent<SpriteRenderer>().sprite = null;
                    }

                    uri.Append("C");
                    anim = AssetManager.Load<RuntimeAnimatorController>(uri.ToString());
                    animator[7].runtimeAnimatorController = anim;
                    uri.Remove(uri.Length - 1, 1);

                    if (anim == null)
                    {
                        animator[7].GetComponent<SpriteRenderer>().sprite = null;
                    }

                    // The armor costume also blanks and unbinds animators 2, 5, 6, 8, 9, 10 and
                    // 12.
                    animator[2].GetComponent<SpriteRenderer>().sprite = null;
                    animator[5].GetComponent<SpriteRenderer>().sprite = null;
                    animator[6].GetComponent<SpriteRenderer>().sprite = null;
                    animator[8].GetComponent<SpriteRenderer>().sprite = null;
                    animator[9].GetComponent<SpriteRenderer>().sprite = null;
                    animator[10].GetComponent<SpriteRenderer>().sprite = null;
                    animator[12].GetComponent<SpriteRenderer>().sprite = null;

                    animator[2].runtimeAnimatorController = null;
                    animator[5].runtimeAnimatorController = null;
                    animator[6].runtimeAnimatorController = null;
                    animator[8].runtimeAnimatorController = null;
                    animator[9].runtimeAnimatorController = null;
                    animator[10].runtimeAnimatorController = null;
                    animator[12].runtimeAnimatorController = null;
                }
                break;
            case E_Item_Kind.COSTUME_DECOR:
                break;
        }
    }

    //화장품 상의 하의 구분을 위한 sortinglayer 바꾸기
    public void SetCostumeSpRender_Swap(bool _bFlag)
    {
        // Makes renderer 10 draw below 11 exactly when _bFlag is true by swapping their sorting
        // orders; orders that already match are left as they are.
        bool temp = spRender[10].sortingOrder < spRender[11].sortingOrder ? true : false;

        if (temp == _bFlag)
        {
            return;
        }

        int SaveSortingOrder = spRender[10].sortingOrder;
        spRender[10].sortingOrder = spRender[11].sortingOrder;
        spRender[11].sortingOrder = SaveSortingOrder;
    }

    public void ExcuteEquipItem(int nUID, int nChapter, E_Item_Kind eKind)
    {

        // Kind bytes above 5 are ignored.
        if ((byte)eKind > 5)
        {
            return;
        }

        RuntimeAnimatorController anim;
        // Like the costume loader but with the chapter in the path: job 1, item 500, chapter 2
        // gives ItemCtrl/1/500_1_2_<kind>_ plus the letter. Parts: weapon A→1, B→4, D→11; helmet
        // C→5, D→12; armor B→3, C→7, D→10; gloves B→2, C→6, D→9; shoes C→8.
        StringBuilder uri = new StringBuilder("ItemCtrl/");
        uri.AppendFormat("{0}/", nJob);
        uri.Append(nUID);
        uri.Append("_");
        uri.Append(nJob);
        uri.Append("_");
        uri.Append(nChapter);
        uri.Append("_");
        uri.Append((int)(byte)eKind);
        uri.Append("_");

        switch (eKind)
        {
            case E_Item_Kind.WEAPON:
                uri.Append("A");
                anim = AssetManager.Load<RuntimeAnimatorController>(uri.ToString());
                animator[1].runtimeAnimatorController = anim;
                uri.Remove(uri.Length - 1, 1);

                uri.Append("B");
                anim = AssetManager.Load<RuntimeAnimatorController>(uri.ToString());
                animator[4].runtimeAnimatorController = anim;
                uri.Remove(uri.Length - 1, 1);

                uri.Append("D");
                anim = AssetManager.Load<RuntimeAnimatorController>(uri.ToString());
                animator[11].runtimeAnimatorController = anim;

                // Only a missing last controller (D, or C for shoes) blanks the item's sprites;
                // earlier misses leave them.
                if (anim == null)
                {
                    animator[1].GetComponent<SpriteRenderer>().sprite = null;
                    animator[4].GetComponent<SpriteRenderer>().sprite = null;
                    animator[11].GetComponent<SpriteRenderer>().sprite = null;
                }
                break;
            case E_Item_Kind.HELMET:
                uri.Append("C");
                anim = AssetManager.Load<RuntimeAnimatorController>(uri.ToString());
                animator[5].runtimeAnimatorController = anim;
                uri.Remove(uri.Length - 1, 1);

                uri.Append("D");
                anim = AssetManager.Load<RuntimeAnimatorController>(uri.ToString());
                animator[12].runtimeAnimatorController = anim;

                if (anim == null)
                {
                    animator[5].GetComponent<SpriteRenderer>().sprite = null;
                    animator[12].GetComponent<SpriteRenderer>().sprite = null;
                }
                break;
            case E_Item_Kind.ARMOR:
                uri.Append("B");
                anim = AssetManager.Load<RuntimeAnimatorController>(uri.ToString());
                animator[3].runtimeAnimatorController = anim;
                uri.Remove(uri.Length - 1, 1);

                uri.Append("C");
                anim = AssetManager.Load<RuntimeAnimatorController>(uri.ToString());
                animator[7].runtimeAnimatorController = anim;
                uri.Remove(uri.Length - 1, 1);

                uri.Append("D");
                anim = AssetManager.Load<RuntimeAnimatorController>(uri.ToString());
                animator[10].runtimeAnimatorController = anim;

                if (anim == null)
                {
                    animator[3].GetComponent<SpriteRenderer>().sprite = null;
                    animator[7].GetComponent<SpriteRenderer>().sprite = null;
                    animator[10].GetComponent<SpriteRenderer>().sprite = null;
                }
                break;
            case E_Item_Kind.GLOVES:
                uri.Append("B");
                anim = AssetManager.Load<RuntimeAnimatorController>(uri.ToString());
                animator[2].runtimeAnimatorController = anim;
                uri.Remove(uri.Length - 1, 1);

                uri.Append("C");
                anim = AssetManager.Load<RuntimeAnimatorController>(uri.ToString());
                animator[6].runtimeAnimatorController = anim;
                uri.Remove(uri.Length - 1, 1);

                uri.Append("D");
                anim = AssetManager.Load<RuntimeAnimatorController>(uri.ToString());
                animator[9].runtimeAnimatorController = anim;

                if (anim == null)
                {
                    animator[2].GetComponent<SpriteRenderer>().sprite = null;
                    animator[6].GetComponent<SpriteRenderer>().sprite = null;
                    animator[9].GetComponent<SpriteRenderer>().sprite = null;
                }
                break;
            case E_Item_Kind.SHOES:
                uri.Append("C");
                anim = AssetManager.Load<RuntimeAnimatorController>(uri.ToString());
                animator[8].runtimeAnimatorController = anim;

                if (anim == null)
                {
                    animator[8].GetComponent<SpriteRenderer>().sprite = null;
                }
                break;
        }
    }

    public void SortLayerrChange(string layer)
    {
        // Applies the layer to this fighter and all its descendants.
        ChangeSortLayers(gameObject, layer);
    }

    public static void ChangeSortLayers(GameObject go, string layer)
    {
        // Sets the sorting layer on go's renderer, if it has one, then recurses into every child.
        Renderer r = go.GetComponent<Renderer>();

        if (r != null)
        {
            r.sortingLayerName = layer;
        }

        Transform t = go.transform;

        foreach (Transform child in t)
        {
            ChangeSortLayers(child.gameObject, layer);
        }
    }

    /// <summary>
    /// Quake_1 is pinned at 100, so members added before it renumber only the earlier ones;
    /// Vibration_4 has no case in CameraEffect.
    /// </summary>
    public enum E_CCE
    {
        Vibration,
        Vibration_1,
        Vibration_2,
        Vibration_3,
        Vibration_4,
        Restore,

        Ch1_Attack_1,
        Ch1_Attack_2,
        Ch1_Attack_3,
        Ch1_Attack_4,
        Ch1_Attack_5,
        Ch1_Attack_6,
        Ch1_Skill_1,
        Ch1_Skill_2,
        Ch1_Skill_3,

        Ch2_Attack_1,
        Ch2_Attack_2,
        Ch2_Attack_3,
        Ch2_Attack_4,
        Ch2_Attack_5,
        Ch2_Attack_6,
        Ch2_Skill_1,
        Ch2_Skill_2,
        Ch2_Skill_3,


        Ch3_Attack_1,
        Ch3_Attack_2,
        Ch3_Attack_3,
        Ch3_Attack_4,
        Ch3_Attack_5,
        Ch3_Attack_6,
        Ch3_Skill_1,
        Ch3_Skill_2,
        Ch3_Skill_3,

        Quake_1 = 100,
        Quake_2,
    }
}
