/*
 * Acts as a persistent singleton that is created on first use and holds game state shared across
 * scenes and services: the selected stage, difficulty and chapter, purchased buffs, a
 * server-aligned clock, saved options, the system popup stack with its loading blind, and timed
 * event activation. Instance builds an overlay canvas object. Its Awake registers the singleton,
 * builds the popup layers and registers mail, attendance and notice handlers with NetworkScript,
 * and ReadData loads the data tables and the event schedule. TimeSync sets the server offset that
 * the tick helpers add. A successful attendance reply starts a daily refresh loop that pings the
 * server and refetches mail once each 05:00 boundary passes. Each Update turns Escape presses into
 * back or quit actions and, while the lobby is open, moves scheduled events into and out of the
 * active set.
 */
using System;
using System.Linq;
using System.Text;
using System.Diagnostics;
using System.Reflection;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using FenneVo;
using com.zalronix.p2;

public class GlobalController : MonoBehaviour {

    //재료이미지 비용
    public enum E_CONSUMPTION_AND_CHARGE_KIND
    {
        E_CONSUMPTION_AND_CHARGE_CONSUMPTION_GOLD =0, //재료 비용 감소 (골드0)
        E_CONSUMPTION_AND_CHARGE_CONSUMPTION_SOUL , //재료 비용 감소 (소울1)
        E_CONSUMPTION_AND_CHARGE_CONSUMPTION_CASH , //재료 비용 감소 (캐시2)


        // 충전 이벤트
        E_CONSUMPTION_AND_CHARGE_CHARGE_CASH, //충전 이벤트 캐시 3
		E_CONSUMPTION_AND_CHARGE_CHARGE_GOLD, //충전 이벤트 골드 4

    }

    //달성과제이벤트
    public enum E_EVENT_ACHIEVEMENTS_KIND
    {
        /// <summary>
        /// Achievement events have kind 0, so their full event key 0*100+detail equals these
        /// values; the activation checks compare keys directly against them.
        /// </summary>
        E_ONEDAY = 0, // 달성과제 1일 이벤트
        E_WEEKLY,     // 달성과제 1주 이벤트
    }

    // 던전 이벤트
    public enum E_EVENT_DUNGEON_KIND
    {
        E_DUNGEON_REWARD_GOLD_INCREASE = 0, ///던전 던전 보상금 증가 이벤트
        E_DUNGEON_REWARD_SOUL_INCREASE,     ///던전 던전 보상소울 증가 이벤트
    }


    // 강화소울
    public enum E_EVENT_EXP_KIND
    {
        E_EXP_EQUIPMENT_REINFORCE_EXP_INCREASE = 0, ///강화소울 장비류 강화경험치 증가
        E_EXP_MONSTERCARD_REINFORCE_EXP_INCREASE,   ///강화소울 몬스터 카드류 강화경험치 증가
        E_EXP_MONSTERCARD_COMBINATION_SOUL_DECREASE, ///강화소울 몬스터 카드류 조합 소울 감소
        E_EXP_EQUIPMENT_ADVANCEMENT_SOUL_DECREASE,  ///강화소울 장비류 전투공격 소울 감소
    }

    // 이벤트
    public enum E_EVENT_KIND
    {
        /// <summary>
        /// These numbers are the kind part of an event key, kind*100 + detail kind. For example,
        /// kind 4 with detail 6 gives key 406, and the event data file stores the same value as the
        /// six-digit field 000406.
        /// </summary>
        E_ACHIEVEMENTS = 0,
        E_PVP = 1,
        E_PVB = 2,
        E_DUNGEON = 3,
        E_STAGE = 4,
        E_EXP = 5,
        E_ITEM = 6,
        E_EVENT_RANDOMBOX = 7,
        E_EVENT_SELL = 8,
        E_PLAY = 9,
        E_PLAY_OEN_DAY_RESRT = 10,
        E_CONSUMPTION_AND_CHARGE = 11,
        E_FRIEND = 12,

    }
    // 판매
    public enum E_EVENT_SELL_KIND
    {
        E_SELL_MONSTER_SOUL =0,       /// 판매 :몬스터 카드 판매시 소울 증가
        E_SELL_SOUL ,               /// 판매 :소울 판매시 소울 증가


    }


    public enum E_EVENT_STAGE_KIND
	{
		E_STAGE_REWARD_MONSTERSOUL_INCREASE_HARD = 0,   ///0. 하드 스테이지 보상 몬스터소울 증가
		E_STAGE_REWARD_MONSTERSOUL_INCREASE_HELL,	    ///1. 헬 스테이지 보상 몬스터소울 증가
		E_STAGE_ONEDAY_PLAYCOUNT_INCREASE_HARD,		    ///2. 하드 스테이지 오늘 플레이 횟수 증가
		E_STAGE_ONEDAY_PLAYCOUNT_INCREASE_HELL,			///3. 헬 스테이지 오늘 플레이 횟수 증가
        E_STAGE_REWARD_GOLD_INCREASE_NORMAL,		    //4  노멀 스테이지 보상 골드 증가
        E_STAGE_REWARD_GOLD_INCREASE_HARD,		         //5 하드 스테이지 보상 골드 증가
        E_STAGE_REWARD_GOLD_INCREASE_HELL,		         //6 헬 스테이지 보상 골드 증가

    }

	public enum E_EVENT_PVB_KIND
	{
		E_PVB_REWARD_GOLD_INCREASE = 0,		/// PVB 보상금 증가 이벤트
		E_PVB_ONEDAY_PLAYCOUNT_INCREASE,		/// PVB 오늘 플레이 횟수 증가
	}
	public enum E_EVENT_PVP_KIND
	{ 
		E_PVP_REWARD_INCREASE = 0,			/// PVP 보상금 증가 이벤트
	}
	public enum E_EVENT_RANDOMBOX_KIND
	{
		E_RANDOMBOX_1 = 0,
    }
    public enum E_EVENT_PLAY_KIND
    {
        E_PLAY_PVP_MODE = 0,			    ///0. PVP 모드 매칭 수 증가
        E_PLAY_PVB_CLAER_NORMAL,	        ///1. PVB 보스격파 수 증가
        E_PLAY_PVB_CLAER_HARD,              ///2. PVB 보스격파 수 증가
        E_PLAY_PVB_CLAER_HELL,              ///3. PVB 보스격파 수 증가
        E_PLAY_STAGE_NORMAL_MODE,	        ///4. 일반 스테이지 클리어 수 증가
        E_PLAY_STAGE_HARD_MODE,             ///5. 일반 스테이지 클리어 수 증가
        E_PLAY_STAGE_HELL_MODE,             ///6. 일반 스테이지 클리어 수 증가
    }

    public enum E_PLAY_OEN_DAY_RESRT_KIND
    {
        E_PLAY_OEN_DAY_RESRT_PVP_SCORE_ACCUMULATE = 0,			    /// PVP 모드 점수 누적
        E_PLAY_OEN_DAY_RESRT_PVB_MODE ,	        /// PVB 격파 횟수
        E_PLAY_OEN_DAY_RESRT_RAID_MODE,	        /// 레이드 클리어 횟수
        E_PLAY_OEN_DAY_RESRT_DUNGEON_GOLD,	        /// 던전 플레이  골드 클리어
        E_PLAY_OEN_DAY_RESRT_DUNGEON_SOUL,	        /// 던전 플레이 소울 클리어
        E_PLAY_OEN_DAY_RESRT_DUNGEON_CARD ,	        /// 던전 플레이  카드 클리어

    }


    // 게임 보조(친구 등록)
    public enum E_FRIEND_KIND
    {
        E_FRIEND_ENROLLMENT = 0, ///  게임 보조(친구 등록)


    }

    // 아이템 판매
    public enum E_ITEM_SALE_KIND
    {
        E_ITEM_SALE_KIND_CASH = 0,  /// 아이템을 캐시로 판매
        E_ITEM_SALE_KIND_GOLD,  /// 아이템을 골드로 판매
        E_ITEM_SALE_KIND_PREMIUM_MONSTER_CARD, /// 프리미엄 몬스터 카드를 캐시로 판매
        E_ITEM_SALE_KIND_PREMIUM_RUNE,/// 프리미엄 룬석 캐시로 판매
        E_ITEM_SALE_KIND_PREMIUM_EQUIPMENT, /// 프리미엄 장비류 캐시로 판매
    }

	#region Static Variable

	/// <summary>
	/// Bit flags read by the second CreateCharacter: 1 turns on auto skill, 2 adds 0.1 attack buff
	/// and 4 adds 0.1 HP buff. A value of 6 grants the two stat buffs but not auto skill.
	/// </summary>
	private static E_BuyBuff eBuyBuff;
	public static E_BuyBuff BuyBuff
	{
		get { return eBuyBuff; }
		set { eBuyBuff = value; }
	}
	/// <summary>
	/// Encodes the stage type read by LoadStageType: below 0 is raid, 0 is PVP, 1 to 9999 is
	/// general, exactly 10000 is tutorial and above 10000 is PVB.
	/// </summary>
	private static int stageNum = 0;
	public static int LoadStage 
	{
		get{ return stageNum; } 
		set{ stageNum = value; }
	}

    /// <summary>
    /// Stage number inside the selected chapter. Unlike the chapter and area indices it starts at
    /// 1, and NowChapterInLevel adds it unchanged.
    /// </summary>
    private static int selectStageIndex = 1;
    public static int SelectChapterInStageNumber
    {
        get { return selectStageIndex; }
        set { selectStageIndex = value; }
    }

    private static int selectChapterIndex = 0;
    public static int SelectChapterIndex
    {
        get { return selectChapterIndex; }
        set { selectChapterIndex = value; }
    }

    /// <summary>
    /// One-based form of SelectChapterIndex: index 0 yields 1.
    /// </summary>
    public static int SelectChapterNum
    {
        get { return (selectChapterIndex + 1); }
    }

    private static int selectAreaIndex = 0;
    public static int SelectAreaIndex
    {
        get { return selectAreaIndex; }
        set { selectAreaIndex = value; }
    }

    /// <summary>
    /// Flattens difficulty, chapter and stage into one number: the difficulty's integer value times
    /// the chapter's stage count, plus the stage number. If the difficulty casts to 2, the chapter
    /// has 10 stages and the stage number is 3, the result is 23.
    /// </summary>
    public static int NowChapterInLevel
    {
        get { return (int)LevelOfDifficulty * ChapterData.GetStageCount(SelectChapterIndex) + SelectChapterInStageNumber; }
    }


    /// <summary>
    /// The checks run in this order so that 10000 is told apart from larger values. For example,
    /// 10001 is PVB, 10000 is tutorial, 5 is general and -1 is raid.
    /// </summary>
    public static StageType LoadStageType 
	{
		get{
			if (stageNum < 0)
				return StageType.Rade;
			else if(0 == stageNum)
				return StageType.PVP;
			else if(stageNum > 10000)
				return StageType.PVB;
			else if(10000 == stageNum)
				return StageType.Tutorial;
			else
				return StageType.General;
		}
	}

	private static E_LevelOfDifficulty _gameLOD;
	public static E_LevelOfDifficulty LevelOfDifficulty
	{
		set { _gameLOD = value; }
		get { return _gameLOD; }
	}

	/// <summary>
	/// Maps difficulty to 1, 2 or 4 for NORMAL, HARD and HELL; any other value falls through the
	/// switch to 0.
	/// </summary>
	public static int LODValue
	{
		get
		{
			switch (_gameLOD)
			{
			case E_LevelOfDifficulty.NORMAL: return 1;
			case E_LevelOfDifficulty.HARD: return 2;
			case E_LevelOfDifficulty.HELL: return 4;
			}

			return 0;
		}
	}

	private static bool loadBossStage = false;
	public static bool LoadBossStage 
	{
		get{ return loadBossStage; } 
		set{ loadBossStage = value; }
	}

	private static bool lobbyToPrevUI = false;
	public static bool LobbyToPrevUI 
	{
		get{ return lobbyToPrevUI; } 
		set{ lobbyToPrevUI = value; }
		
	}

	private static bool lobbyToShop = false;
	public static bool LobbyToShop 
	{
		get{ return lobbyToShop; } 
		set{ lobbyToShop = value; }

	}
	
	private static bool bSuccessFlag = false;
	public static bool BSuccessFlag 
	{
		get{ return bSuccessFlag; } 
		set{ bSuccessFlag = value; }
	}

	private static float PlayTime = 0;
	public static float InGamePlayTime 
	{ 
		get{ return PlayTime; } 
		set{ PlayTime = value; }
	}

	private static float clearRatio = 0;
	public static float ClearRatio
	{
		get{ return clearRatio; } 
		set{ clearRatio = value; }
	}

	/// <summary>
	/// Reference epoch for CurrentTimeMillis. TimeSync replaces it with an epoch shifted by the
	/// server offset, so after a sync it no longer sits exactly at 1970.
	/// </summary>
	private static DateTime Jan1st1970 = new DateTime(1970,1,1,0,0,0, DateTimeKind.Utc);
	public static long NowTicks
	{
		get{
			// This is local wall-clock ticks moved onto server time by the offset TimeSync sets.
			// The offset is in milliseconds and is converted to 100 ns ticks before it is added.
			return DateTime.Now.Ticks + gapTimeOfServer * TimeSpan.TicksPerMillisecond;
		}
	}

	/// <summary>
	/// Same server-adjusted clock as NowTicks, but 100000000 ticks, i.e. 10 seconds, earlier.
	/// </summary>
	public static long NowDelayTicks
	{
		get{
			return DateTime.Now.Ticks + gapTimeOfServer * TimeSpan.TicksPerMillisecond - 100000000;
		}
	}

	/// <summary>
	/// Server-adjusted time recorded when the last successful attendance reply arrived.
	/// </summary>
	public static long PrevRefreshTicks
	{
		get{
			return prevRefreshTicks;
		}
	}

	/// <summary>
	/// Open system popups in opening order. The last element is the topmost popup that IsFirstPopup
	/// and GetFirstPopup refer to.
	/// </summary>
	private static List<SystemPopUp> _listSPopUp = new List<SystemPopUp>();
	#endregion

	public List<com.zalronix.p2.OneMessage.CommenContent> TempContent = new List<OneMessage.CommenContent>();

	/// <summary>
	/// Notices waiting to be shown. The notice on screen stays at the head until its fade ends, and
	/// GeneralNotice relies on that to tell whether the display coroutine is already running.
	/// </summary>
	private Queue<string> noticeQueue = new Queue<string>();

    /// <summary>
    /// eventdata--------------------
    /// </summary>
    private List<string> List_LeftString = new List<string>();
    /// <summary>
    /// Events currently running, keyed by kind*100 + detail kind, each holding its end time in
    /// epoch milliseconds.
    /// </summary>
    private static Dictionary<int, ActivationEventInfo>  Dic_ActivationEventInfo = new Dictionary<int, ActivationEventInfo>();
    /// <summary>
    /// Scheduled events from the data file that had not ended at load time and have not been
    /// activated yet.
    /// </summary>
    private static List<global::EventInfo> List_EventInfo = new List<global::EventInfo>();
    public static int[] nEventPlayPointTimeValue = new int[4];
    
    /// <summary>
    /// Server time minus local UTC time in milliseconds, set by TimeSync. It stays 0 until then, so
    /// every tick helper falls back to the local clock.
    /// </summary>
    private static long gapTimeOfServer = 0;
	private static long prevRefreshTicks;
	public static Font mainFont;
    public static Font subFont;

    private static int logCount = 0;
	private Texture2D ScreenShot;
	/// <summary>
	/// Starts at the two-second threshold, so the first periodic check after the first lobby visit
	/// runs on the next frame.
	/// </summary>
	private float fTickTime_Event = 2.0f;

	public int TempGold;
	public int hideCode;
	public bool IsStageTutortialSkip;
	private bool timeStop;
	private long nextRefreshTicks;

	private static bool IsFristLobby = false;

    /// <summary>
    /// Works only while the lobby window is open. The first visit runs both event checks at once
    /// and refreshes the lobby alarms. After that, the checks rerun once every two seconds of
    /// scaled frame time.
    /// </summary>
    void CheckEventTime()
    {
        if (PopupMgr.IsInstance && PopupMgr.Instance.IsOpenWindow(E_UI_Index.LOBBY))
        {
            // 처음 로비로...
            if (IsFristLobby == false)
            {
                // The flag is static and only ever set to true in this class, so this branch runs
                // once per app run, not once per lobby visit.
                IsFristLobby = true;
                ActivationEvnet_EndTimeCheck();
                DisabledEvnet_StartTimeCheck();
                PopupMgr.Instance.ui_Lobby.CheckAlarmnNew();
            }
            else
            {
                fTickTime_Event += Time.deltaTime;
                if (fTickTime_Event >= 2.0f)
                {
                    fTickTime_Event = 0.0f;
                    ActivationEvnet_EndTimeCheck();
                    DisabledEvnet_StartTimeCheck();
                }
            }
        }
    }

 

    #region Singleton
    private static GlobalController s_Instance;

    /// <summary>
    /// AddComponent runs the new component's Awake immediately, which assigns s_Instance, so the
    /// getter returns the new object. The overlay canvas at sort order 100 gives popups a
    /// screen-space layer above canvases with lower order. The sleep, vsync and 40 fps settings are
    /// applied only when the instance is created through this getter.
    /// </summary>
    public static GlobalController Instance
    {
        get
        {
            if (s_Instance == null)
            {
                GameObject gLobby = new GameObject("GlobalController");

                Canvas cCanvas = gLobby.AddComponent<Canvas>();

                cCanvas.renderMode = RenderMode.ScreenSpaceOverlay;
                cCanvas.sortingOrder = 100;

                GraphicRaycaster gRaycaster = gLobby.AddComponent<GraphicRaycaster>();

                gLobby.AddComponent<GlobalController>();

                // 스크린슬립 방지
                Screen.sleepTimeout = SleepTimeout.NeverSleep;
                QualitySettings.vSyncCount = 0;
                Application.targetFrameRate = 40;
                Input.imeCompositionMode = IMECompositionMode.Auto;
            }

            return s_Instance;
        }
    }

    public static bool IsInstance { get { return s_Instance != null; } }
    #endregion

    /// <summary>
    /// The first instance becomes the singleton and survives scene loads. Any later copy destroys
    /// its own GameObject, so only one controller handles input, popups and network callbacks.
    /// </summary>
    void Awake()
    {
        if (s_Instance == null)
        {
            s_Instance = this;

            AssetManager.MB = this;
            HashIDs.Setting();
            EffectManager.Init();
            // Random.Range with ints excludes the upper bound, so the value is 0 to 999 and fixed
            // for the app run.
            hideCode = UnityEngine.Random.Range(0, 1000);
            DontDestroyOnLoad(gameObject);

            mainFont = Resources.Load<Font>("Font/NanumBarunGothicBold");
            subFont = Resources.Load<Font>("Font/NanumBarunGothic");

            // Pop InGame소환시 필요 Create
            GameObject gSubLayer = new GameObject("subLayer");
            // subLayer and popParent are children of the overlay canvas; SetSubLayerChild and
            // SetPopParentOfChid attach other objects to them.
            subLayer = gSubLayer.AddComponent<RectTransform>();
            subLayer.SetParent(transform);
            subLayer.anchoredPosition = Vector2.zero;

            // Pop 소환시 필요 Create
            GameObject gPopObj = new GameObject("popParentObj");
            popParent = gPopObj.AddComponent<RectTransform>();
            popParent.SetParent(transform);
            popParent.anchoredPosition = Vector2.zero;
            // The 1280x720 image catches taps behind popups and its button routes them to
            // BackOneTouch. It is enabled only while a non-toast popup is open.
            popParent.sizeDelta = new Vector2(1280f, 720f);
            Img_BG = gPopObj.AddComponent<Image>();
            Img_BG.sprite = Resources.Load<Sprite>("Blank");
            Img_BG.enabled = false;
            Button pButton = gPopObj.AddComponent<Button>();
            pButton.onClick.AddListener(BackOneTouch);

            // The blind sits under popParent and carries the loading prefab. SetLoadingProgress
            // shows it and makes it the last sibling, so it covers popups opened earlier.
            blind = new GameObject("Blind");
            RectTransform rtBlind = blind.AddComponent<RectTransform>();
            rtBlind.SetParent(gPopObj.transform);
            rtBlind.anchoredPosition = Vector2.zero;
            Image iBlind = blind.AddComponent<Image>();
            iBlind.sprite = Resources.Load<Sprite>("Empty");

            rtBlind.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 1280f);
            rtBlind.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 720f);

            Transform tLoading = Instantiate(Resources.Load<Transform>("Loading"));
            tLoading.SetParent(rtBlind);
            tLoading.localPosition = Vector2.zero;


            LoadOption();

            NetworkScript.Instance.PushOnOff(Define.pushNotiOn);

            // Only the surviving singleton registers these handlers, so each is registered once.
            NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.MAIL_LIST_RESULT, ReceiveMailResult);
            NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.ATTENDANCE_RESULT, ReceiveAttendance);
            NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.PUBLIC_CHAT, ReceiveGeneralNotice);
            
            //초기화
            IgaworksUnityAOS.IgaworksUnityPluginAOS.InitPlugin();
            //Deferred Deeplink 선언
            IgaworksUnityAOS.IgaworksUnityPluginAOS.Common.setDeferredLinkListener();
            // Deferred deep links received from the native plugin are only logged.
            IgaworksUnityAOS.IgaworksUnityPluginAOS.OnReceiveDeferredLink = mOnReceiveDeferredLink;
        }
        else if (s_Instance != this)
            Destroy(gameObject);
    }

    void mOnReceiveDeferredLink(string deeplink)
    {
        UnityEngine.Debug.Log(string.Format("mOnReceiveDeferredLink deeplink: {0}", deeplink));
    }

    /// <summary>
    /// Ends the plugin session when the app is paused and starts a new one on resume.
    /// </summary>
    void OnApplicationPause(bool pauseStatus) {
        if (pauseStatus) {
            IgaworksUnityAOS.IgaworksUnityPluginAOS.Common.endSession();
        } else {
            IgaworksUnityAOS.IgaworksUnityPluginAOS.Common.startSession();
        }
    }

    /// <summary>
    /// Options are stored inverted, with 0 meaning on, so a fresh install where every key reads 0
    /// starts with all options on. A stored controller alpha below 0.235, including the default 0,
    /// is replaced with 0.47.
    /// </summary>
    void LoadOption()
    {
        Define.sfxOn = PlayerPrefs.GetInt("Option_SoundEffects") == 0;
        Define.musicOn = PlayerPrefs.GetInt("Option_BGM") == 0;
        Define.vibrationOn = PlayerPrefs.GetInt("Option_Vibration") == 0;
        Define.pushNotiOn = PlayerPrefs.GetInt("Option_PushNotifications") == 0f;
        Define.controllerAlpha = PlayerPrefs.GetFloat("Option_ControllerAlpha");

        if (Define.controllerAlpha < 0.235f)
        {
            Define.controllerAlpha = 0.47f;
        }
    }

    /// <summary>
    /// Writes the same inverted encoding that LoadOption reads. PlayerPrefs.Save is not called
    /// here.
    /// </summary>
    public void SaveOption() {
        PlayerPrefs.SetInt("Option_SoundEffects", Define.sfxOn ? 0 : 1);
        PlayerPrefs.SetInt("Option_BGM", Define.musicOn ? 0 : 1);
        PlayerPrefs.SetInt("Option_Vibration", Define.vibrationOn ? 0 : 1);
        PlayerPrefs.SetInt("Option_PushNotifications", Define.pushNotiOn ? 0 : 1);
        PlayerPrefs.SetFloat("Option_ControllerAlpha", Define.controllerAlpha);
    }
    public void SetResolution()
	{
		Screen.SetResolution(1280, 720, true);
	}
	// Class Data 생성
	public void ReadData()
	{
        // Relation data is read before the item, character and other tables. Language, the word
        // filter and then ReadEventData follow, and purchasing is initialized last. ReadEventData
        // fills List_EventInfo, which the lobby checks later activate.
        AssetManager.ReadRelationData();
        // item
        ItemData.ReadData();

        // Character
        CharacterData.ReadData();
        CharacterData.ReadPlaypointData();

        // Skill
        SkillData.ReadData();

        // Monster
        MonsterData.ReadData();
        // Card
        CardData.ReadData();

		// SkiillDescriptData
		SkillDescriptData.ReadData();

        ShopData.ReadData();
        ChapterData.ReadData();
        RewardPostData.ReadData();
        AdvertisingShopData.ReadData();
        BossCombatData.ReadData();

        LanguageData.setLanguage(Define.language, false);
		VipData.ReadData();

        // 필터 단어 조회.
        FilterStorage.ReadFilter();

        ReadEventData();

		NetworkScript.Instance.InitializePurchasing ();
    }

	#region SystemPopUp
	/// <summary>
	/// Each call creates a new popup under popParent and pushes it on the stack. Non-toast types
	/// also switch on the tap-catching background, which onDestroyPopUp turns off again once the
	/// stack empties. The popup is returned so callers can adjust it, as BackOneTouch does with
	/// SetFontSize.
	/// </summary>
	public SystemPopUp OpenPopUp(SystemPopUp.E_Type eType, string addString = null, Action<SystemPopUp, E_SP> onButtonUp = null)
	{
		SystemPopUp sPopUp = Instantiate(Resources.Load<SystemPopUp>("SystemPopUp"));
		sPopUp.transform.SetParent(popParent);
		sPopUp.transform.localPosition = Vector2.zero;
		_listSPopUp.Add(sPopUp);
		sPopUp.OpenPopup(eType, addString, onButtonUp);

		if (eType != SystemPopUp.E_Type.Toast)
			Img_BG.enabled = true;

		return sPopUp;
	}

	/// <summary>
	/// Calls Close on every open popup of the given type but removes nothing here; the stack only
	/// shrinks through onDestroyPopUp or ClosePopupAll.
	/// </summary>
	public void ClosePopup(SystemPopUp.E_Type eType)
	{
		_listSPopUp.ForEach(popup =>
		{
			if (popup.type == eType)
				popup.Close();
		});
	}

	/// <summary>
	/// Walks from the top down, closing and removing each entry, so removing an index never shifts
	/// popups that have not been visited yet.
	/// </summary>
	public void ClosePopupAll()
	{
		for (int i = _listSPopUp.Count - 1; i >= 0; i--)
		{
			_listSPopUp[i].Close();
			_listSPopUp.RemoveAt(i);
		}
	}

	/// <summary>
	/// Returns true when popup is the topmost. It expects at least one open popup: with an empty
	/// stack the index is -1 and the list access throws.
	/// </summary>
	public static bool IsFirstPopup(SystemPopUp popup)
	{
		return _listSPopUp[_listSPopUp.Count - 1].Equals(popup);
	}

	/// <summary>
	/// None means any type, so the call reports whether any popup is open; any other value searches
	/// for that type.
	/// </summary>
	public static bool IsOpenPopup(SystemPopUp.E_Type eType = SystemPopUp.E_Type.None)
	{
		if (eType == SystemPopUp.E_Type.None)
			return _listSPopUp.Count > 0;

		for (int i = 0; i < _listSPopUp.Count; i++)
		{
			if (_listSPopUp[i].type == eType)
				return true;
		}
		return false;
	}

	/// <summary>
	/// Returns the topmost popup. BackOneTouch checks IsOpenPopup before calling it, because an
	/// empty stack throws.
	/// </summary>
	public static SystemPopUp GetFirstPopup()
	{
		return _listSPopUp[_listSPopUp.Count - 1];
	}

	/// <summary>
	/// When the last popup leaves, the background is hidden and unused assets are unloaded.
	/// </summary>
	public void onDestroyPopUp(SystemPopUp popup)
	{
		_listSPopUp.Remove(popup);

		if (_listSPopUp.Count == 0)
		{
			Img_BG.enabled = false;
			Resources.UnloadUnusedAssets();
		}
	}

	/// <summary>
	/// When condition is true, blindCount counts nested loading requests. When condition is false
	/// the count is untouched, but active true still forces the blind on. For example, two show
	/// calls and one hide leave the count at 1, so the blind stays up.
	/// </summary>
	public void SetLoadingProgress(bool active, bool condition = true)
	{
		if (condition)
		{
			if (active)
				blindCount++;
			else
				blindCount--;
		}

		if (blindCount > 0 || active)
		{
			blind.SetActive(true);
			blind.transform.SetAsLastSibling();
		}
		else
			blind.SetActive(false);
	}

	public void SetPopParentOfChid(Transform child)
	{
		child.SetParent(popParent);
	}

	public void SetSubLayerChild(Transform child)
	{
		child.SetParent(subLayer);
	}
	#endregion

	#region TimeScale
	/// <summary>
	/// Ignored while TimeStop is in effect. A scale of 1 cancels any pending reset, and any other
	/// scale with a positive duration schedules a return to 1. The coroutine is started by name so
	/// that StopCoroutine with the same name can cancel it.
	/// </summary>
	public void SetTimeScale(float TimeScale, float Duration = 0)
	{
		if (timeStop) return;

		Time.timeScale = TimeScale;

		if (TimeScale == 1f)
			StopCoroutine("ResetTimeScale");
		else if (Duration > 0f)
			StartCoroutine("ResetTimeScale", Duration);
	}

	/// <summary>
	/// Measures unscaled time, because scaled time slows or stops at the very scale being applied.
	/// For example, with scale 0.2 and duration 1 it restores after one real second. If TimeStop
	/// happened in the meantime, the scale is left at 0.
	/// </summary>
	IEnumerator ResetTimeScale(float Duration)
	{
		float start = Time.unscaledTime;
		while (Time.unscaledTime < start + Duration)
			yield return null;

		if (!timeStop)
			Time.timeScale = 1f;
	}

	/// <summary>
	/// Pairs with TimeStart; while stopped, SetTimeScale calls are dropped.
	/// </summary>
	public void TimeStop()
	{
		timeStop = true;
		Time.timeScale = 0f;
	}

	public void TimeStart()
	{
		timeStop = false;
		Time.timeScale = 1f;
	}
	#endregion

	#region Character
	/// <summary>
	/// GUNSWORD and any unknown job id fall through to the swordsman prefab. Unlike the other
	/// overload, this one applies no purchased buffs and calls MustFlip instead of Init.
	/// </summary>
	public CharacterMovement CreateCharacter(CharacterInfo CharacInfo)
	{
		GameObject gCharacter;
		switch ((E_Job)CharacInfo.CharacData.nUID)
		{
		case E_Job.ARCHER:
			gCharacter = Instantiate(AssetManager.Load<GameObject>("PrefabCharacter/Character_Archer"));
			break;
		case E_Job.THIEF:
			gCharacter = Instantiate(AssetManager.Load<GameObject>("PrefabCharacter/Character_Thief"));
			break;
		case E_Job.GUNSWORD:
		default:
			gCharacter = Instantiate(AssetManager.Load<GameObject>("PrefabCharacter/Character_SwordMan"));
			break;
		}

		CharacterMovement character = gCharacter.GetComponent<CharacterMovement>();
		CharacInfo.CalculateFinalStat(character);
		character.SetCharacInfo(CharacInfo);
		character.MustFlip(1f);
		return character;
	}

	public CharacterMovement CreateCharacter(bool bMyCharacter, CharacterInfo CharacInfo)
	{
		GameObject gCharacter;
		switch ((E_Job)CharacInfo.CharacData.nUID)
		{
		case E_Job.ARCHER:
			gCharacter = Instantiate(AssetManager.Load<GameObject>("PrefabCharacter/Character_Archer"));
			break;
		case E_Job.THIEF:
			gCharacter = Instantiate(AssetManager.Load<GameObject>("PrefabCharacter/Character_Thief"));
			break;
		case E_Job.GUNSWORD:
		default:
			gCharacter = Instantiate(AssetManager.Load<GameObject>("PrefabCharacter/Character_SwordMan"));
			break;
		}

		CharacterMovement character = gCharacter.GetComponent<CharacterMovement>();

		// 구매한 버프 적용
		if (bMyCharacter)
		{
			// Purchased buffs go to the local player's character only, and they are set before
			// CalculateFinalStat runs on it.
			if (((int)eBuyBuff & 1) > 0)
				character.cBuff.bAutoSkill = true;
			if (((int)eBuyBuff & 2) > 0)
				character.cBuff.fBufAttack += 0.1f;
			if (((int)eBuyBuff & 4) > 0)
				character.cBuff.fBufHP += 0.1f;
		}

		CharacInfo.CalculateFinalStat(character);
		character.SetCharacInfo(CharacInfo);
		character.Init(bMyCharacter);
		return character;
	}
	#endregion

	private float timeOfEscape;
	private bool escapeUp = false;

	private bool bSurvey = false;
	private long lSurvey = 0;

	/// <summary>
	/// Example: if the server reports 1000 ms more than local UTC epoch time, the gap is 1000 and
	/// the epoch moves 1000 ms earlier. CurrentTimeMillis then returns server-aligned milliseconds,
	/// and NowTicks adds 1000 ms worth of ticks.
	/// </summary>
	public static void TimeSync(long msTime)
	{
		// The epoch is rebuilt first so that repeated syncs do not stack earlier shifts.
		Jan1st1970 = new DateTime(1970,1,1,0,0,0, DateTimeKind.Utc);
		
		TimeSpan t = DateTime.UtcNow - Jan1st1970;
		
		gapTimeOfServer = msTime - (long)t.TotalMilliseconds;

		Jan1st1970 = Jan1st1970.AddMilliseconds(-gapTimeOfServer);
	}

	/// <summary>
	/// Returns Unix time in milliseconds, server-aligned after TimeSync and local UTC before it.
	/// Event start and end times are compared against this value.
	/// </summary>
	public static long CurrentTimeMillis()
	{
        return (long)(DateTime.UtcNow - Jan1st1970).TotalMilliseconds;
    }

	/// <summary>
	/// Returns the next 05:00 strictly after now on the server-adjusted local clock. 180000000000
	/// ticks is five hours past midnight, and 864000000000 ticks adds a day once today's 05:00 has
	/// passed. At 04:00 it returns today's 05:00; at 06:00 it returns tomorrow's.
	/// </summary>
	public static long GetExpectedRefreshTicks()
	{
		long refreshTicks = DateTime.Today.Ticks + gapTimeOfServer * TimeSpan.TicksPerMillisecond + 180000000000; // 오늘 05:00

		if (NowTicks > refreshTicks)
			refreshTicks += 864000000000;
		return refreshTicks;
	}

	public static long GetNowRefreshTicks()
	{
		// 684000000000 ticks is 19 hours. Midnight minus 19 h is 05:00 of the previous day, and it
		// moves forward a day once now is past today's 05:00. The result is therefore always the
		// most recent 05:00 at or before now.
		long refreshTicks = DateTime.Today.Ticks + gapTimeOfServer * TimeSpan.TicksPerMillisecond - 684000000000; // 전날 05:00

		if (NowTicks > refreshTicks + 864000000000)
			refreshTicks += 864000000000;
		return refreshTicks;
	}

    // 이벤트 체크
    public static int GetNowEventTime_PlayPoint()
    {
        // Returns slot 0 to 3 when now falls inside the hour after 09:00, 12:00, 18:00 or 21:00
        // (36000000000 ticks is one hour), otherwise -1. Both bounds are exclusive, so 09:30 gives
        // 0 while exactly 09:00 and exactly 10:00 give -1.
        int nCurTime = -1;
        long PlayPoint01 = DateTime.Today.Ticks + gapTimeOfServer * TimeSpan.TicksPerMillisecond + 324000000000; //  09:00
        long PlayPoint02 = DateTime.Today.Ticks + gapTimeOfServer * TimeSpan.TicksPerMillisecond + 432000000000; //  12:00
        long PlayPoint03 = DateTime.Today.Ticks + gapTimeOfServer * TimeSpan.TicksPerMillisecond + 648000000000; //  18:00
        long PlayPoint04 = DateTime.Today.Ticks + gapTimeOfServer * TimeSpan.TicksPerMillisecond + 756000000000; //  21:00

        if (NowTicks > PlayPoint01 && NowTicks < PlayPoint01 + 36000000000)
        {
            nCurTime = 0;
        }
        else if(NowTicks > PlayPoint02 && NowTicks < PlayPoint02 + 36000000000)
        {
            nCurTime = 1;
        }
        else if (NowTicks > PlayPoint03 && NowTicks < PlayPoint03 + 36000000000)
        {
            nCurTime = 2;
        }
        else if (NowTicks > PlayPoint04 && NowTicks < PlayPoint04 + 36000000000)
        {
            nCurTime = 3;
        }
        return nCurTime;
    }
    /////////////////////////////////

    public void ReserveUnload()
    {
        StartCoroutine(ExcuteReserveUnload());
    }

    /// <summary>
    /// Waits two frames before unloading the asset bundles.
    /// </summary>
    IEnumerator ExcuteReserveUnload()
    {
        yield return null;
        yield return null;
        AssetManager.UnloadAssetBundle();
    }

	// Server
	private void ReceiveAttendance(com.zalronix.p2.OneMessage message)
	{
		//Attendance
		if (message.result.Equals(OneMessage.ResultCode.RESULT_SUCCESS))
		{
			// Only success results are handled. The VIP notice flag follows whether the VIP level
			// is above 0, and prevLevel is set equal to the new level.
			AchievemenInfoManager.GetInstance ().isAttendance = message.attendanceResult.isAttendance;
			AchievemenInfoManager.GetInstance ().indexAttendace = message.attendanceResult.attendance;
			CharacterStorage.VipInfo.VIPLevel = message.attendanceResult.vipRate;

			if (0 < CharacterStorage.VipInfo.VIPLevel) {
				Pop_VIP_Notice.bShowFlag = true;
			} else {
				Pop_VIP_Notice.bShowFlag = false;
			}

			CharacterStorage.VipInfo.prevLevel = CharacterStorage.VipInfo.VIPLevel;
			CharacterStorage.VipInfo.SetDayByDayPresent (message.attendanceResult.vip1, message.attendanceResult.vip3); // VIP1 데이별 보상
			CharacterStorage.VipInfo.SetItemFreeBuy (message.attendanceResult.vip2); // VIP2 일일1회 무료구매 잔여 개수

			if (message.attendanceResult.isAttendance)
			{
				// On attendance the daily achievements reset; when the server-adjusted local day
				// is Thursday, the weekly set resets too.
				if (new DateTime(NowTicks).DayOfWeek == DayOfWeek.Thursday) {
					AchievemenInfoManager.GetInstance ().Reset_Achievements (0);// 일일 이벤트를 1일 이벤트 재 설정함.
					AchievemenInfoManager.GetInstance ().Reset_Achievements (1);// 주간 이벤트를 주간 이벤트 재 설정함.
				} else {
					AchievemenInfoManager.GetInstance ().Reset_Achievements (0);// 일일 이벤트를 1일 이벤트 재 설정함.
				}
			}

			if (PopupMgr.Instance != null && PopupMgr.Instance.IsOpenWindow (E_UI_Index.LOBBY))
				PopupMgr.Instance.ShowPopup (E_UI_Index.ATTENDANCECHECK, true);
			// Stopping before starting keeps a single refresh loop running even when attendance
			// replies arrive more than once.
			prevRefreshTicks = GlobalController.NowTicks;
			StopCoroutine("TimeCalculate");
			StartCoroutine("TimeCalculate");
		}
    }

    #region DailyRefresh
    /// <summary>
    /// Checks about once per second of unscaled time. Once the expected 05:00 refresh has passed,
    /// it sends a ping and sets Sync as the ping callback. It skips this while a callback is
    /// already set, so pings do not pile up. The loop runs until it is stopped by name.
    /// </summary>
    IEnumerator TimeCalculate()
	{
		float time = 0;

		nextRefreshTicks = GetExpectedRefreshTicks();
		while(true)
		{
			if(time > 1.0f)
			{
				if(nextRefreshTicks < NowTicks)
                {
                    if (NetworkScript.Instance.OnPingReCall == null)
                    {
                        NetworkScript.Instance.SendPing();
                        NetworkScript.Instance.OnPingReCall = Sync;
                    }
				}
				time =0;
			}
			else
			{
				time += Time.unscaledDeltaTime;
			}
			yield return 0;
		}
	}

	/// <summary>
	/// Acts only while the boundary is still in the past, so repeat calls in the same period do
	/// nothing. When due, it moves nextRefreshTicks to the next 05:00, requests the first mail page
	/// and resets the ad count.
	/// </summary>
	public void Sync()
	{
		if(nextRefreshTicks < NowTicks)
		{
			nextRefreshTicks = GetExpectedRefreshTicks();

			NetworkScript.Instance.SendMailList(1);
			CharacterStorage.ADSCount = 0;

        }
    }
	#endregion

	/// <summary>
	/// Ignored when no character is loaded. With postClear set, the list is emptied once and the
	/// flag cleared. Otherwise, held mail whose uid appears in the reply is removed first, so the
	/// new entries replace old ones instead of duplicating them. All received mail is then
	/// appended, and the new-mail marker is set whenever the resulting list is non-empty.
	/// </summary>
	private void ReceiveMailResult(com.zalronix.p2.OneMessage message)
	{
		if(CharacterStorage.Current == null) return;

		//MAIL
		if (message.result.Equals(OneMessage.ResultCode.RESULT_SUCCESS))
		{
			if(postClear)
			{
				CharacterStorage.Current.PostListData.Clear();
				postClear = false;
			}
			else
			{
				for(int i=message.mailListResult.mail.Count -1; 0 <= i; i--)
				{
					PostInfo p = CharacterStorage.Current.PostListData.Find(item => item.loPostGuid == message.mailListResult.mail[i].uid);
					
					if(p != null)
						CharacterStorage.Current.PostListData.Remove(p);
				}
			}
			for(int i=0; i < message.mailListResult.mail.Count; i++)
			{
				CharacterStorage.Current.PostListData.Add(
				new PostInfo(message.mailListResult.mail[i].uid
				, message.mailListResult.mail[i].mailID
				, message.mailListResult.mail[i].reward
				, message.mailListResult.mail[i].leftTime));
			}
			if(0 != CharacterStorage.Current.PostListData.Count)
			{
				PostInfo.newMailReceive = true;
				if(PopupMgr.Instance != null)
				{
					PopupMgr.Instance.ui_Lobby.ReplaceNewMailIcon();
				}
			}
		}
	}

	public bool postClear = false;

	private void ReceiveGeneralNotice(com.zalronix.p2.OneMessage message)
	{
		GeneralNotice(message.publicChat.text);
	}

	/// <summary>
	/// Starts the display coroutine only when this notice is the only one queued. Otherwise the
	/// running coroutine will reach it, because it keeps each notice queued until that notice has
	/// been shown.
	/// </summary>
	public void GeneralNotice(string szText)
	{
		noticeQueue.Enqueue(szText);

		if(noticeQueue.Count == 1)
			StartCoroutine(GeneralNoticeCalculate());
	}
	/// <summary>
	/// One notice object is reused for the whole queue and destroyed once the queue drains.
	/// </summary>
	IEnumerator GeneralNoticeCalculate()
	{
		GameObject NoticeObject = (GameObject)Instantiate(Resources.Load("MainNotice"));
	    NoticeObject.transform.SetParent(transform);
		NoticeObject.transform.localScale = Vector2.one;
		RectTransform NoticeTransform = (RectTransform)NoticeObject.transform;
		NoticeTransform.anchoredPosition = Vector2.zero;

		Text szMainNoticeText = NoticeObject.GetComponentInChildren<Text>();
		szMainNoticeText.font = mainFont;

		Graphic[] graphics = NoticeObject.GetComponentsInChildren<Graphic>();
		
	    while(0 < noticeQueue.Count)
		{
			szMainNoticeText.text = noticeQueue.Peek();
			
			// Waits one frame so the new text is laid out before preferredWidth and
			// preferredHeight are read; the box then gets 40 units of padding each way.
			yield return 0;		

			((RectTransform)NoticeObject.transform).sizeDelta = new Vector2(szMainNoticeText.preferredWidth+40, szMainNoticeText.preferredHeight+40);
			
			// Alpha moves between 0.3 and 0.8 at 0.4 per second of scaled time and reverses at
			// each bound; the tenth reversal ends the notice. Each leg takes about 1.25 s, so a
			// notice pulses for about 12.5 s and stalls while the time scale is 0.
			float alpha = 0.3f;
			float dir = 1;
			int nCount = 0;
			while (true)
			{
				alpha += Time.deltaTime * dir * 0.4f;
				if (alpha > 0.8f || alpha < 0.3f)
				{
					dir = -dir;
					nCount++;
				}

				if (nCount > 9) break;

				for (int i = 0; i < graphics.Length; i++)
					graphics[i].color = new Color(graphics[i].color.r, graphics[i].color.g, graphics[i].color.b, alpha);

				yield return 0;
			}
			noticeQueue.Dequeue();
		} 
       if(null != NoticeObject)
        	Destroy (NoticeObject);
	}
	
		
	#region Debug
	/// <summary>
	/// Draws 360 rays of length 0.25 around Pos, outlining a circle in the editor for one second.
	/// </summary>
	public void SetDebugPos(Vector3 Pos)
	{
		for(int i = 0 ; i < 360 ; i ++)
		{
		Vector3 v = new Vector3(Mathf.Cos(i*Mathf.Deg2Rad)/4, Mathf.Sin(i*Mathf.Deg2Rad)/4, 0);
		UnityEngine.Debug.DrawRay(Pos, v, Color.cyan,1);
		}
	}
        

	/// <summary>
	/// Frames are written from the outermost caller down to index 1, which leaves out StackLog's
	/// own frame 0. Each line shows the declaring type, return type, name and parameter types, and
	/// the message comes last.
	/// </summary>
	public static void StackLog(string log)
	{
		StackTrace stackTrace = new StackTrace();           // get call stack
		StackFrame[] stackFrames = stackTrace.GetFrames();  // get method calls (frames)
		
		// write call stack method names
		StringBuilder sb = new StringBuilder();
		for (int i = stackFrames.Length - 1; i > 0; i--)
		{
			var method = stackFrames[i].GetMethod();
			sb.AppendFormat("{0}    ", method.DeclaringType);
			sb.Append(((MethodInfo)method).ReturnType);
			sb.Append(" ");
			sb.AppendFormat("{0} (", method.Name);
			
			var parameters = method.GetParameters();
			for (int j = 0; j < parameters.Length; j++)
			{
                sb.AppendFormat("{0}", parameters[j].ParameterType);
				if (j + 1 != parameters.Length)
					sb.Append(", ");
			}
			sb.Append(")\r\n");
		}

        sb.Append(log);
        UnityEngine.Debug.Log(sb.ToString());
	}

    /// <summary>
    /// logCount rises on every callback whatever its type, so only the first three log messages of
    /// the run are examined. Among those, errors and exceptions are saved and an upload of the
    /// stored logs is attempted.
    /// </summary>
    public static void LogCallback(string condition, string stackTrace, LogType type)
    {
        if (logCount >= 3) return;
        logCount++;

        if (type == LogType.Exception || type == LogType.Error)
        {
            SaveLog(string.Format("[{0}] {1}\r\n{2}", type, condition, stackTrace));
            LogRecodUpload();
        }
    }

    /// <summary>
    /// Writes one UTF-16 file per call under persistentDataPath/Log, named with the app version,
    /// local time to the second and the connection id. The device model, device id and bundle
    /// directory follow the message.
    /// </summary>
    public static void SaveLog(string log)
    {
        string localDir = string.Format("{0}/Log", Application.persistentDataPath);
        string fileName = string.Format("[{0}]{1} {2}.txt", Application.version, DateTime.Now.ToString("MM.dd tt hh.mm.ss"), NetworkScript.Instance.connectID);
        string filePath = string.Format("{0}/{1}", localDir, fileName);
        if (!Directory.Exists(localDir)) Directory.CreateDirectory(localDir);
        FileStream fileStream = new FileStream(filePath, FileMode.Create);
        StreamWriter streamWriter = new StreamWriter(fileStream, Encoding.Unicode);
        streamWriter.WriteLine(log);
        streamWriter.WriteLine("devModel : " + NetworkScript.deviceModel);
        streamWriter.WriteLine("andId : " + NetworkScript.androidId);
        streamWriter.WriteLine("BundleDir : " + Path.GetDirectoryName(Define.bundleUrl));
        streamWriter.Close(); fileStream.Close();
    }

    /// <summary>
    /// Reads the saved file, sends it as UTF-8 over FTP and deletes the local copy only after the
    /// server response arrives. An upload that throws before then leaves the file for a later
    /// attempt.
    /// </summary>
    private static void FtpUpload(string fullPathName)
    {
        string uriString = "ftp://203.0.113.20/" + Path.GetFileName(fullPathName);
        FtpWebRequest request = (FtpWebRequest)WebRequest.Create(uriString);
        request.Method = WebRequestMethods.Ftp.UploadFile;
        request.Credentials = new NetworkCredential("FTP_USER", "FTP_PASSWORD");

        StreamReader sourceStream = new StreamReader(fullPathName);
        byte[] fileContents = Encoding.UTF8.GetBytes(sourceStream.ReadToEnd());
        sourceStream.Close();

        request.ContentLength = fileContents.Length;
        Stream requestStream = request.GetRequestStream();
        requestStream.Write(fileContents, 0, fileContents.Length);
        requestStream.Close();

        FtpWebResponse response = (FtpWebResponse)request.GetResponse();
        response.Close();
        File.Delete(fullPathName);
    }

    /// <summary>
    /// Uploads at most three .txt log files per call, synchronously, in the order GetFiles returns
    /// them.
    /// </summary>
    public static void LogRecodUpload()
    {
        string localDir = string.Format("{0}/Log", Application.persistentDataPath);
        DirectoryInfo di = new DirectoryInfo(localDir);
        if (di.Exists)
        {
            FileInfo[] files = di.GetFiles("*.txt");
            int count = Mathf.Clamp(files.Length, 0, 3);
            for (int i = 0; i < count; i++)
                FtpUpload(files[i].FullName);
        }
    }
    #endregion

	Image Img_BG;
	RectTransform subLayer;
	RectTransform popParent;
	GameObject blind;
	/// <summary>
	/// Number of outstanding loading requests that keep the blind visible.
	/// </summary>
	int blindCount = 0;

	/// <summary>
	/// Escape uses a 0.5 s unscaled window. The first release arms it, and a second release inside
	/// the window asks to quit. If no second release comes, the window expires into a single back
	/// action, so a single back press takes effect half a second late.
	/// </summary>
	void Update ()
	{
		if (escapeUp)
		{
			if (Time.unscaledTime - timeOfEscape < 0.5f)
			{
				if (Input.GetKeyUp(KeyCode.Escape))
				{
					RequestQuit();
					escapeUp = false;
				}
			}
			else
			{
				BackOneTouch();
				escapeUp = false;
			}
		}
		else
		{
			if (Input.GetKeyUp(KeyCode.Escape))
			{
				escapeUp = true;
				timeOfEscape = Time.unscaledTime;
			}
		}

        // Lobby alarm image 2 shows whether a finished dungeon job is waiting.
        if(PopupMgr.IsInstance)
            PopupMgr.Instance.ui_Lobby.AlarmImage[2].enabled = CheckCompleteProduction();

        CheckEventTime();
	}

	/// <summary>
	/// Priority order: during the tutorial nothing happens. Next comes the topmost system popup,
	/// which receives back only if it sits above an active blind. After that, the lobby UI gets
	/// back when PopupMgr.IsEventEnable is true and no blind is up. Only when no popup manager
	/// exists does an in-game confirmation to give up the battle appear.
	/// </summary>
	public void BackOneTouch()
	{
		if (CharacterStorage.IsProgressTutorial ())
		{
			
		}
		else if (IsOpenPopup(SystemPopUp.E_Type.None))
		{
			var fp = GetFirstPopup();
			if (blind.activeSelf)
			{
				if (fp.transform.GetSiblingIndex() > blind.transform.GetSiblingIndex())
					fp.OnBackPressed();
			}
			else
				fp.OnBackPressed();
		}
		else if(PopupMgr.IsInstance)
		{
			if(PopupMgr.Instance.IsEventEnable() && blind.activeSelf == false)
			{
				if (PopupMgr.Instance.FirstUI == null)
					PopupMgr.Instance.PopFirstUI();
				else
					PopupMgr.Instance.FirstUI.OnBackPressed();
			}
		}
		else
		{
			if(GameController.Instance)
			{
				// The message warns that experience and rewards will not be received. Confirming
				// zeroes the clear ratio and ends the stage as failed.
				OpenPopUp(SystemPopUp.E_Type.Ok_Cancle
	                                 ,"<size=23><color=yellow>경험치 및 보상을 받을수 없습니다.</color></size>\r\n\r\n<size=23>전투를 포기 하시겠습니까?</size>"
	                                 ,(popup, eSp)=>
					{
						popup.Close();
						if(E_SP.Ok == eSp)
						{
							clearRatio = 0f;
							StageFailed();
						}
					}).SetFontSize(10);
			}
		}
	}

	/// <summary>
	/// Opens at most one quit popup. OK quits the app, and any other answer just closes the popup.
	/// </summary>
	public void RequestQuit()
	{
		if (IsOpenPopup(SystemPopUp.E_Type.ApplicationQuit) == false)
		{
			OpenPopUp(SystemPopUp.E_Type.ApplicationQuit
				, null
				, (popup, eSP) =>
				{
					if (eSP == E_SP.Ok)
						Application.Quit();
					else
						popup.Close();
				});
		}
	}



	// 완료된 (4시간)임무 있는지 알림.
	public bool CheckCompleteProduction()
	{
		// Counts only while the lobby is the front window. Index 0 of DungeonData is skipped, so
		// the list needs at least two entries, and any later entry in EndWork makes the result
		// true.
		if(PopupMgr.Instance.FirstWindow is UI_Lobby)
		{
			var dgList = CharacterStorage.Current.DungeonData;
			// 비전투 던전중에서 1개 이상 종료된() 작업대기 처리("보상수령하기" 누르세요)
			if(2 <= dgList.Count)
			{
				for (int i = 1; i < dgList.Count; i++)
				{
					if (dgList[i].detailState == DungeonState.EndWork)
						return true;
				}
			}
		}

		return false;
	}

	////////////////////////////////////////////////////////////////////
	//  Event
	public void ActivationEvnet_EndTimeCheck()
	{
	    // Keys are copied first because entries are removed from the dictionary inside the loop.
	    // Each expired event is dropped and the lobby event display refreshed. When key 0 or 1,
	    // the daily or weekly achievement event, expires, its double reward is also turned off.
	    var keys = Dic_ActivationEventInfo.Keys.ToList();

	    foreach (var key in keys)
	    {
	        if (Dic_ActivationEventInfo[key].lEndTime < CurrentTimeMillis())
	        {
	            Dic_ActivationEventInfo.Remove(key);

	                if( key == (int)E_EVENT_ACHIEVEMENTS_KIND.E_ONEDAY)
	                {
					AchievemenInfoManager.GetInstance ().Set_EventCompensation_2X(0, false);
	                }
	                // 주간 이벤트
	                if( key == (int)E_EVENT_ACHIEVEMENTS_KIND.E_WEEKLY)
	                {
					AchievemenInfoManager.GetInstance ().Set_EventCompensation_2X(1, false);
	                }
	           

	            ActivationEventImage();
	        }
	    }
	}

	public void DisabledEvnet_StartTimeCheck()
	{
	    // Walks backwards so that RemoveAt does not skip entries. Events whose window contains now
	    // move into the active dictionary and overwrite any entry with the same key. Events not
	    // yet started wait for a later check, and events already ended stay in the list without
	    // being activated.
	    for (int i = List_EventInfo.Count - 1; i > -1; i--)
	    {
	        if (List_EventInfo[i].lStartTime < CurrentTimeMillis() && List_EventInfo[i].lEndTime > CurrentTimeMillis())
	        {
	            ActivationEventInfo EvnetInfo = new ActivationEventInfo();
	            EvnetInfo.nKind = List_EventInfo[i].nKind;
	            EvnetInfo.nDetailsKind = List_EventInfo[i].nDetailsKind;
	            EvnetInfo.lEndTime = List_EventInfo[i].lEndTime;
	            int nKey_Temp = (EvnetInfo.nKind * 100) + EvnetInfo.nDetailsKind;
	            Dic_ActivationEventInfo[nKey_Temp] = EvnetInfo;
	            List_EventInfo.RemoveAt(i);
	                     

	                if (nKey_Temp == (int)E_EVENT_ACHIEVEMENTS_KIND.E_ONEDAY)
	                {
					AchievemenInfoManager.GetInstance ().Set_EventCompensation_2X(0, true);
	                }
	                if (nKey_Temp == (int)E_EVENT_ACHIEVEMENTS_KIND.E_WEEKLY)
	                {					
					AchievemenInfoManager.GetInstance ().Set_EventCompensation_2X(1, true);
	                }
	            

	            ActivationEventImage();
	        }
	    }
	}

	 

	private void ActivationEventImage()
	{
	    PopupMgr.Instance.ui_Lobby.InitEvent_Lobby();
	}

	/// <summary>
	/// Each line is fixed-width, with one separator character between fields. It holds a six-digit
	/// kind/detail number (000406 gives kind 4, detail 6), 13-digit start and end times in epoch
	/// milliseconds, then four six-digit monster soul ids, 62 characters in all. Events already
	/// ended at load are dropped; ending is judged by CurrentTimeMillis, so whether TimeSync has
	/// run affects the result.
	/// </summary>
	private void ReadEventData()
	{
	    List_EventInfo.Clear();

	    GetString(ref List_LeftString, "Data/EventData");
	   
	    for (int i = 0; i < List_LeftString.Count; i++)
	    {
	        string strData = List_LeftString[i];
	        global::EventInfo EvnetInfo = new global::EventInfo();

	        int nOffce = 0;
	        int kind_detailKind = Convert.ToInt32(strData.Substring(nOffce, 6));
	        nOffce = nOffce + 7;
	        EvnetInfo.nKind = kind_detailKind / 100;
	        EvnetInfo.nDetailsKind = kind_detailKind % 100;

	        EvnetInfo.lStartTime = Convert.ToInt64(strData.Substring(nOffce, 13));
	        nOffce = nOffce + 14;
	        EvnetInfo.lEndTime = Convert.ToInt64(strData.Substring(nOffce, 13));
	        nOffce = nOffce + 14;

	        EvnetInfo.nArrayMonsterSoulUID[0] = Convert.ToInt32(strData.Substring(nOffce, 6));
	        nOffce = nOffce + 7;
	        EvnetInfo.nArrayMonsterSoulUID[1] = Convert.ToInt32(strData.Substring(nOffce, 6));
	        nOffce = nOffce + 7;
	        EvnetInfo.nArrayMonsterSoulUID[2] = Convert.ToInt32(strData.Substring(nOffce, 6));
	        nOffce = nOffce + 7;
	        EvnetInfo.nArrayMonsterSoulUID[3] = Convert.ToInt32(strData.Substring(nOffce, 6));

	        if (EvnetInfo.lEndTime < CurrentTimeMillis())
	            continue;

	        List_EventInfo.Add(EvnetInfo);
	    }

	    AchievemenInfoManager.GetInstance().SetAchievementsUIDList();
	}

	/// <summary>
	/// Appends every line of the text asset to the given list without clearing it first.
	/// </summary>
	private void GetString(ref List<string> _List_Text, string _FilePath)
	{
	    TextAsset ta = AssetManager.Load<UnityEngine.Object>(_FilePath) as TextAsset;
		
	    char[] c = new char[2] { '\r', '\n' };

	    System.IO.StringReader sr = new System.IO.StringReader(ta.text);
	   
	    string str = sr.ReadLine();
	    string[] temp;
	    while (str != null)
	    {
	        temp = str.Split(c);
	        if (temp.Length == 0)
	        {
	            sr.Close();
	            return;
	        }

	        if (str != null)
	        {
	            _List_Text.Add(str);
	            str = sr.ReadLine();
	        }
	    }
	}

	#region Popup_I_II_III
	public Pop_StageMap CreateStageMapPopup()
	{
		return Instantiate(AssetManager.Load<GameObject>("UI_Prefab/Pop_StageMap")).GetComponent<Pop_StageMap>();
	}

	public Pop_ObtainItem CreateObtainPopup()
	{
		return Instantiate(AssetManager.Load<GameObject>("UI_Prefab/Pop_ObtainItem")).GetComponent<Pop_ObtainItem>();
	}
    public void SendBugReport(string text)
    {
        StringBuilder sb = new StringBuilder();
        // When the device returns no phone number, eleven zeros are sent. All values are appended
        // to the query string as they are.
        string phoneNum = NetworkScript.Instance.activity.Call<string>("GetPhoneNumber");
        if (string.IsNullOrEmpty(phoneNum)) phoneNum = "00000000000";
        string deviceModel = NetworkScript.deviceModel;
        string charName = string.Empty;
        if (CharacterStorage.Current != null) charName = CharacterStorage.Current.name;
        string connectID = string.Empty;
        if (NetworkScript.Instance.connectID != null) connectID = NetworkScript.Instance.connectID;

        sb.Append(Define.bugReportUrl + "?");
        sb.AppendFormat("deviceModel={0}&", deviceModel);
        sb.AppendFormat("phoneNumber={0}&", phoneNum);
        sb.AppendFormat("dateTime={0}&", DateTime.Now.ToString("yyyyMMddHHmmss"));
        sb.AppendFormat("connectID={0}&", connectID);
        sb.AppendFormat("characName={0}&", charName);
        sb.AppendFormat("description={0}&", text);

        NetworkScript.Instance.Get(sb.ToString());
    }
	#endregion

    /// <summary>
    /// nKey must already be in kind*100 + detail form.
    /// </summary>
    public bool IsEvent(int nKey)
    {
        if (Dic_ActivationEventInfo.ContainsKey(nKey) == true)
        {
            return true;
        }
        return false;
    }
    public bool IsEvent(int nKind, int nDetailsKind)
    {
        int nKey_temp = (nKind * 100) + nDetailsKind;
        if (Dic_ActivationEventInfo.ContainsKey(nKey_temp) == true)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns the active event's end in epoch milliseconds, or 0 when the event is not running.
    /// </summary>
    public long GetEventEndTime(int nKind, int nDetailsKind)
    {
        long lEndTime = 0;
        int nKey_temp = (nKind * 100) + nDetailsKind;

        if (Dic_ActivationEventInfo.ContainsKey(nKey_temp) == true)
        {
            lEndTime = Dic_ActivationEventInfo[nKey_temp].lEndTime;
        }
        return lEndTime;
    }
    public long GetEventEndTime(int nEventUID)
    {
        long lEndTime = 0;
        if (Dic_ActivationEventInfo.ContainsKey(nEventUID) == true)
        {
            lEndTime = Dic_ActivationEventInfo[nEventUID].lEndTime;
        }
        return lEndTime;
    }
    #region Survey
    /// <summary>
    /// Only reports whether Verification_Survey has run in this session.
    /// </summary>
    public bool IsSurvey()
    {
        if (true == bSurvey) {
            return true;
        }

        return false;
    }
	/// <summary>
	/// Stores state 1 before prompting, so the prompt returns on later verifications until an
	/// answer moves the state to 2. The dialog is given this object's name, Send_Survey as the
	/// reply method, and three button labels.
	/// </summary>
	public void Open_Survey()
	{
		lSurvey = 1;
		PlayerPrefs.SetString ("{0}Survey", lSurvey.ToString ());
		PlayerPrefs.Save ();
		NetworkScript.Instance.FlexibleAlertDlg( new object[] {"설문조사에 참여하시겠습니까?", "GlobalController", "Send_Survey", "예,아니오,나중에"});
	}

	/// <summary>
	/// "0" opens the survey form and "1" does not; both mark the survey done with state 2. "2"
	/// keeps state 1, so the survey is asked again.
	/// </summary>
	public void Send_Survey(string StrResult)
	{
		if (StrResult == "0") { // 설문조사 예
			lSurvey = 2;
			PlayerPrefs.SetString ("{0}Survey", lSurvey.ToString ());
			PlayerPrefs.Save ();
			Application.OpenURL ("https://docs.google.com/forms/d/e/SURVEY_FORM_ID/viewform");
		} else if (StrResult == "1") { // 설문조사 응모후 다시볼래유
			lSurvey = 2;
			PlayerPrefs.SetString ("{0}Survey", lSurvey.ToString ());
			PlayerPrefs.Save ();
		} else if (StrResult == "2") { // 나중에
			lSurvey = 1;
			PlayerPrefs.SetString ("{0}Survey", lSurvey.ToString ());
			PlayerPrefs.Save ();
		}
	}

	/// <summary>
	/// No stored state, or state 1, opens the prompt; state 2 suppresses it.
	/// </summary>
	public void Verification_Survey()
	{
		bSurvey = true;

		string StrSurvey = PlayerPrefs.GetString ("{0}Survey");

		if (string.IsNullOrEmpty (StrSurvey)) {
			Open_Survey ();
		} else {
			if (StrSurvey == "1") {
				Open_Survey ();
			}
		}
	}
    #endregion
        #region GameObejct
        public void TimeCheck()
	{
		// Adds the time since the current scene loaded to the running total, so each call
		// accumulates rather than replaces.
		PlayTime += Time.timeSinceLevelLoad;
	}
	public void StageFailed()
	{
		BSuccessFlag = false;
		StageResult();
	}

	public void StageClear()
	{
		BSuccessFlag = true;
		StageResult();
	}

	/// <summary>
	/// Play time is added only for general and PVB stages. The screenshot coroutine runs on this
	/// persistent object, so it can finish after the result scene load has started.
	/// </summary>
	void StageResult()
	{
		if(LoadStageType == StageType.General || LoadStageType == StageType.PVB)
			TimeCheck();

		StartCoroutine(ExcuteScreenShot());
		
		if((int)LoadStageType == (int)StageType.PVP)
		{
			AssetManager.LoadLevel("PvpResultPage");
		}
		else {
			AssetManager.LoadLevel("ResultPage");
		}
	}

	/// <summary>
	/// Waits for the end of the frame so it is fully rendered before ReadPixels. One frame later
	/// the player character is destroyed and its static reference cleared.
	/// </summary>
	IEnumerator ExcuteScreenShot()
	{
		yield return new WaitForEndOfFrame();
		ScreenShot = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
		ScreenShot.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
		ScreenShot.Apply();

		yield return 0;

		if(CharacterMovement.Gamer != null)
		{
			Destroy(CharacterMovement.Gamer.gameObject);
			CharacterMovement.Gamer = null;
		}
	}

	/// <summary>
	/// Needs ExcuteScreenShot to have finished. It works once per capture, because the texture
	/// field is cleared afterwards.
	/// </summary>
	public Sprite GetSpriteFromScreenShot()
	{
		Sprite sprite = Sprite.Create(ScreenShot, new Rect(0, 0, Screen.width, Screen.height), new Vector2(0.5f, 0.5f));
		ScreenShot = null;

		return sprite;
	} 
	#endregion

	#region Event Request Condition
	/// <summary>
	/// Tests bit nStep of the character's code. For a value of 5 (binary 101), steps 0 and 2 are
	/// true and step 1 is false.
	/// </summary>
	public static bool IsByteCheck(int nStep, char nBitInfo)
	{
		return 1 == ((nBitInfo >> nStep) & 0x1);
	}
	#endregion
}
