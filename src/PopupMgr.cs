/*
 * Acts as the scene-wide manager for UI screens, popups, input blocking and a few lobby visuals,
 * reached through the static Instance set in Awake. Awake finds the main windows in the scene and
 * fills indexToUI, which maps each E_UI_Index to its UI_Root; entries left null are created from
 * prefabs the first time ShowPopup or SetActiveWindow needs them. Two ordered lists, OpenPopup and
 * OpenWindow, record what is open; the last entry of each is treated as the topmost, and the
 * First* properties read from them with popups taking precedence over windows. Other members
 * toggle the EventSystem, stack shadow backdrops, run a tutorial talk box, play a card skill
 * animation, and load icon sprite sheets into per-sheet caches that Dispose clears.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using static com.zalronix.p2.OneMessage;

using FenneVo;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class PopupMgr : IconMgr {
	/// <summary>
	/// Captured from EventSystem.current in Awake; every input-blocking helper below toggles this
	/// same instance, so they all share one on/off switch.
	/// </summary>
	private EventSystem _eventSystem;

	public Pop_CharacterSlotBuy CharacterSlotBuyPopup;
	public Pop_CharacterInfo CharacterInfo;
	public Pop_EquipItemInfo EquipItemInfo;
	public Pop_InvanItemInfo InvanItemInfo;
	public Pop_EquipItemSell ItemSell;
	public Pop_ItemLevelUp puItemLevelUp;
	public Pop_MonsterSelect puMonsterSelect;
	public Pop_MonsterRuneEquip puMonsterRuneEquip;
	public TopPlayerInfo puTopPlayerInfo;
	public Pop_CommonSelectWin puCommonSelectWin;
	public Pop_QuestionCash puQuestionCash;
	public Pop_CommonWarning puCommonWarning;
	public Pop_SoulShop puSoulShop;
	public Pop_AchievementAlarm puAchievementAlarm;
	public Pop_OpenCard puOpenCard;

	public Transform fixLayer;

	private ShadowBackGround shadowBackGround;
	private Image LackBackGround;

	public Image cardSkillGround;
	public Transform cardSkillPos;
	private Skill_Movement cardSkill;

	public Transform Window;
	[HideInInspector] public UI_CharacterSelect ui_CharacterSelect;
	[HideInInspector] public UI_Lobby ui_Lobby;
	[HideInInspector] public UI_Equipment ui_Equipment;
	[HideInInspector] public UI_Storage ui_Storage;
	[HideInInspector] public Ui_MonsterCard ui_MonsterCard;
	[HideInInspector] public UI_Shop ui_Shop;
	[HideInInspector] public UI_AchieveMent ui_AchieveMent;

	[HideInInspector] public TalkBox talkBox;

	/// <summary>
	/// Popups in the order they were opened; the last element is the topmost popup. ShowPopup adds
	/// an index only if it is absent, so each index appears at most once.
	/// </summary>
	private List<E_UI_Index> OpenPopup = new List<E_UI_Index>();
	/// <summary>
	/// Windows in opening order, kept the same way as OpenPopup by SetActiveWindow; used when no
	/// popup is open.
	/// </summary>
	private List<E_UI_Index> OpenWindow = new List<E_UI_Index>();

	/// <summary>
	/// Registry from index to UI object, filled in Awake. A null value means the UI has not been
	/// created yet or was released on close.
	/// </summary>
	private Dictionary<E_UI_Index, UI_Root> indexToUI = new Dictionary<E_UI_Index, UI_Root>();

	/// <summary>
	/// Topmost UI of any kind: the last popup if any is open, otherwise the last window. With both
	/// lists empty, indexing at Count - 1 throws ArgumentOutOfRangeException.
	/// </summary>
	public UI_Root FirstUI {
		get {
			if (OpenPopup.Count > 0) {
				return indexToUI[OpenPopup[OpenPopup.Count - 1]];
			} else {
				return indexToUI[OpenWindow[OpenWindow.Count - 1]];
			}
		}
	}

	public UI_Root FirstPopup {
		get {
			if (OpenPopup.Count > 0) {
				return indexToUI[OpenPopup[OpenPopup.Count - 1]];
			} else {
				return null;
			}
		}
	}

	public UI_Root FirstWindow {
		get {
			if (OpenWindow.Count > 0) {
				return indexToUI[OpenWindow[OpenWindow.Count - 1]];
			} else {
				return null;
			}
		}
	}

	/// <summary>
	/// Same precedence as FirstUI but returns the index, and E_UI_Index.None instead of throwing
	/// when nothing is open.
	/// </summary>
	public E_UI_Index FirstUIIndex {
		get {
			if (OpenPopup.Count > 0) {
				return OpenPopup[OpenPopup.Count - 1];
			}
			if (OpenWindow.Count > 0) {
				return OpenWindow[OpenWindow.Count - 1];
			}
			return E_UI_Index.None;
		}
	}


	public E_UI_Index FirstWindowIndex {
		get {
			if (OpenWindow.Count > 0) {
				return OpenWindow[OpenWindow.Count - 1];
			}
			return E_UI_Index.None;
		}
	}

	private static PopupMgr s_Instance;

	public static PopupMgr Instance {
		get {
			return s_Instance;
		}
	}
	/// <summary>
	/// Uses Unity's object-to-bool conversion, so this is false both before Awake has run and after
	/// the instance has been destroyed.
	/// </summary>
	public static bool IsInstance {
		get {
			return s_Instance ? true : false;
		}
	}



	/// <summary>
	/// Spawned lobby monsters indexed by card position minus one; MonsterSummons fills and replaces
	/// these.
	/// </summary>
	public Transform[] MonsterCard = new Transform[2];

	/// <summary>
	/// Each cache maps a sheet number to all sprites loaded from that sheet, so a sheet is loaded
	/// once and then reused until Dispose clears the cache.
	/// </summary>
	protected Dictionary<int, Sprite[]> dicLobbyCardIcon = new Dictionary<int, Sprite[]>();
	protected Dictionary<int, Sprite[]> dicSkillIcon = new Dictionary<int, Sprite[]>();
	protected Dictionary<int, Sprite[]> dicHighLightRuneIcon = new Dictionary<int, Sprite[]>();

	public Sprite LackImage;
	public Sprite RuneLackImage;
	public Sprite yellowStar;
	public Sprite whiteStar;
	public Sprite runeBundle;

	void Awake() {
		s_Instance = this;
		_eventSystem = EventSystem.current;

		// GameObject.Find only returns active objects, so each of these must exist and be active
		// in the scene when Awake runs, or GetComponent is called on null.
		shadowBackGround = GameObject.Find("ShadowBackGround").GetComponent<ShadowBackGround>();
		LackBackGround = GameObject.Find("LackBackGround").GetComponent<Image>();
		ui_CharacterSelect = GameObject.Find("UI_CharacterSelect").GetComponent<UI_CharacterSelect>();
		ui_Lobby = GameObject.Find("UI_Lobby").GetComponent<UI_Lobby>();
		ui_Equipment = GameObject.Find("UI_Equipment").GetComponent<UI_Equipment>();
		ui_Storage = GameObject.Find("UI_Storage").GetComponent<UI_Storage>();
		ui_MonsterCard = GameObject.Find("UI_MonsterCard").GetComponent<Ui_MonsterCard>();
		ui_Shop = GameObject.Find("UI_Shop").GetComponent<UI_Shop>();
		ui_AchieveMent = GameObject.Find("UI_AchieveMent").GetComponent<UI_AchieveMent>();

		//팝업 등록
		indexToUI.Add(E_UI_Index.CHARACTERSLOTBUY, CharacterSlotBuyPopup);
		indexToUI.Add(E_UI_Index.CHARACTERINFO, CharacterInfo);
		indexToUI.Add(E_UI_Index.EQUIPITEMINFO, EquipItemInfo);
		indexToUI.Add(E_UI_Index.INVANITEMINFO, InvanItemInfo);
		indexToUI.Add(E_UI_Index.EQUIPITEMINFO_SELL, ItemSell);
		indexToUI.Add(E_UI_Index.POPITEMUPGRADE, null);
		indexToUI.Add(E_UI_Index.POPITEMLEVELUP, puItemLevelUp);
		indexToUI.Add(E_UI_Index.POST, null);
		indexToUI.Add (E_UI_Index.CHATING, null);
		indexToUI.Add(E_UI_Index.MONSTERSELECT, puMonsterSelect);
		// Both monster-select indexes point to the same popup object, so showing or hiding either
		// one toggles that single instance.
		indexToUI.Add(E_UI_Index.MONSTERSELECT_COM, puMonsterSelect);
		indexToUI.Add(E_UI_Index.MONSTERRUNEEQUIP, puMonsterRuneEquip);
		indexToUI.Add(E_UI_Index.TOPPLAYERINFO, puTopPlayerInfo);
		indexToUI.Add(E_UI_Index.COMMONSELECT, puCommonSelectWin);
		indexToUI.Add(E_UI_Index.QUESTIONCASH, puQuestionCash);
		indexToUI.Add(E_UI_Index.COMMONWARNING, puCommonWarning);
		indexToUI.Add(E_UI_Index.POPSTAGEMAP, null);
		indexToUI.Add(E_UI_Index.SOULSHOP, puSoulShop);
		indexToUI.Add(E_UI_Index.ACHIEVEMENTALARM, puAchievementAlarm);
		indexToUI.Add(E_UI_Index.ATTENDANCECHECK, null);
		indexToUI.Add(E_UI_Index.BOSSCOMBATSTAGEMAP, null);
		indexToUI.Add(E_UI_Index.OPTION, null);
		indexToUI.Add(E_UI_Index.COUPONINPUT, null);
		indexToUI.Add(E_UI_Index.SECESSION, null);
		indexToUI.Add(E_UI_Index.DUNGEONCARDVIEW, null);
		indexToUI.Add(E_UI_Index.DUNGEONCREATE, null);
		indexToUI.Add(E_UI_Index.DUNGEONCORELVUP, null);
		indexToUI.Add(E_UI_Index.DUNGEONCARDPLACE, null);
		indexToUI.Add(E_UI_Index.STAGE_NAVIGATION, null);
		indexToUI.Add(E_UI_Index.POPITEMMASSSELL, null);
		indexToUI.Add(E_UI_Index.VIP_POST, null);
		indexToUI.Add(E_UI_Index.OBTAINITEM, null);
		indexToUI.Add(E_UI_Index.HELP, null);
		indexToUI.Add(E_UI_Index.VIP_NOTICE, null);
		indexToUI.Add(E_UI_Index.TERMS_AND_CONDITIONS, null);
		indexToUI.Add(E_UI_Index.RANKERINFOMATION, null);
		indexToUI.Add(E_UI_Index.POPEVENT, null);
		indexToUI.Add(E_UI_Index.OPENCARD, puOpenCard);
		indexToUI.Add(E_UI_Index.CHARACTERCREATE, null);
		indexToUI.Add(E_UI_Index.CHARACTERSELECT, ui_CharacterSelect);
		indexToUI.Add(E_UI_Index.LOBBY, ui_Lobby);
		indexToUI.Add(E_UI_Index.EQUIPMENT, ui_Equipment);
		indexToUI.Add(E_UI_Index.STORAGE, ui_Storage);
		indexToUI.Add(E_UI_Index.SKILL, null);
		indexToUI.Add(E_UI_Index.CARD, ui_MonsterCard);
		indexToUI.Add(E_UI_Index.SHOP, ui_Shop);
		indexToUI.Add(E_UI_Index.PVPLOBBY, null);
		indexToUI.Add(E_UI_Index.RADELOBBY, null);
		indexToUI.Add(E_UI_Index.MONSTERBOOK, null);
		indexToUI.Add(E_UI_Index.ACHIEVEMENT, ui_AchieveMent);
		indexToUI.Add(E_UI_Index.PVBLOBBY, null);
		indexToUI.Add(E_UI_Index.WORLDMAP, null);
		indexToUI.Add(E_UI_Index.STAGEMAP, null);
		indexToUI.Add(E_UI_Index.FRIEND, null);
		indexToUI.Add(E_UI_Index.EVENT, null);
		indexToUI.Add(E_UI_Index.DUNGEONVIEWER, null);
		indexToUI.Add(E_UI_Index.ADS, null);


		//====다른 UI가 팝업이나 윈도우에 핸들링 될 경우 여기에 등록됩니다.===
	}

	/// <summary>
	/// The cast throws InvalidCastException if the registered UI is not a T, and the lookup throws
	/// KeyNotFoundException for an index never registered; a null entry comes back as null.
	/// </summary>
	public T GetUI<T>(E_UI_Index uiIndex) where T : UI_Root {
		return (T)indexToUI[uiIndex];
	}

	public bool IsEventEnable() {
		return _eventSystem.enabled;
	}

	public void EventEnable(bool enable) {
		_eventSystem.enabled = enable;
	}

	/// <summary>
	/// Must be started with StartCoroutine; input is re-enabled after delay seconds unless the
	/// coroutine is stopped first. Another caller may still change the same EventSystem in between.
	/// </summary>
	public IEnumerator EventBanForSeconds(float delay) {
		_eventSystem.enabled = false;
		yield return new WaitForSeconds(delay);
		_eventSystem.enabled = true;
	}

	/// <summary>
	/// First updates OpenPopup, then shows or hides the UI itself. Cases with a prefab create the
	/// instance on first use and store it in indexToUI; later calls reuse the stored one and pass
	/// bShow to it. Returns the UI_Root it worked on.
	/// </summary>
	public UI_Root ShowPopup(E_UI_Index Index, bool bShow = true) {
		// The achievement alarm is never put on the OpenPopup stack, so it can be shown without
		// becoming FirstPopup or counting for IsOpenPopup.
		if (Index != E_UI_Index.ACHIEVEMENTALARM) {
			if (bShow) {
				if (!OpenPopup.Contains(Index)) {
					OpenPopup.Add(Index);
				}
			} else {
				// List.Remove deletes only the first match and does nothing if the index is
				// absent, so hiding a popup that is not open is harmless for the stack.
				OpenPopup.Remove(Index);
			}
		}

		UI_Root popup = null;
		switch (Index) {
		case E_UI_Index.POPITEMUPGRADE:
			if (indexToUI[Index] == null) {
				popup = Instantiate(AssetManager.Load<GameObject>("UI_Prefab/Pop_ItemUpGrade")).GetComponent<Pop_ItemUpGrade>();
			} else {
				popup = indexToUI[Index];
				popup.SetActive(bShow);
			}
			indexToUI[Index] = popup;
			break;
		case E_UI_Index.POST:
			if (indexToUI[Index] == null) {
				popup = Instantiate(AssetManager.Load<GameObject>("UI_Prefab/Pop_PostPopup")).GetComponent<Pop_PostPopup>();
			} else {
				popup = indexToUI[Index];
				popup.SetActive(bShow);
			}
			indexToUI[Index] = popup;
			break;
		case E_UI_Index.CHATING:
			if (indexToUI[Index] == null) {
				popup = Instantiate(AssetManager.Load<GameObject>("UI_Prefab/Pop_Chating")).GetComponent<Pop_Chating>();
			} else {
				popup = indexToUI[Index];
				popup.SetActive(bShow);
			}
			indexToUI[Index] = popup;
			break;
		case E_UI_Index.POPSTAGEMAP:
			if (indexToUI[Index] == null) {
				// The stage map popup is built by GlobalController instead of a direct prefab
				// load; the result is stored the same way as the other lazy popups.
				popup = GlobalController.Instance.CreateStageMapPopup();
			} else {
				popup = indexToUI[Index];
				popup.SetActive(bShow);
			}
			indexToUI[Index] = popup;
			break;
		case E_UI_Index.ATTENDANCECHECK:
			if (indexToUI[Index] == null) {
				popup = Instantiate(AssetManager.Load<GameObject>("UI_Prefab/Pop_AttendanceCheck")).GetComponent<Pop_AttendanceCheck>();
			} else {
				popup = indexToUI[Index];
				popup.SetActive(bShow);
			}
			indexToUI[Index] = popup;
			break;
		case E_UI_Index.BOSSCOMBATSTAGEMAP:
			if (indexToUI[Index] == null) {
				popup = Instantiate(AssetManager.Load<GameObject>("UI_Prefab/Pop_BossStageMap")).GetComponent<Pop_BossStageMap>();
			} else {
				popup = indexToUI[Index];
				popup.SetActive(bShow);
			}
			indexToUI[Index] = popup;
			break;
		case E_UI_Index.OPTION:
			if (indexToUI[Index] == null) {
				popup = Instantiate(AssetManager.Load<GameObject>("UI_Prefab/Pop_Option")).GetComponent<Pop_Option>();
			} else {
				popup = indexToUI[Index];
				popup.SetActive(bShow);
			}
			indexToUI[Index] = popup;
			break;
		case E_UI_Index.POPEVENT:
			if (indexToUI[Index] == null) {
				popup = Instantiate(AssetManager.Load<GameObject>("UI_Prefab/Pop_Event")).GetComponent<Pop_Event>();
			} else {
				popup = indexToUI[Index];
				popup.SetActive(bShow);
			}
			indexToUI[Index] = popup;
			break;
		case E_UI_Index.COUPONINPUT:
			if (indexToUI[Index] == null) {
				popup = Instantiate(AssetManager.Load<GameObject>("UI_Prefab/Pop_CouponInput")).GetComponent<Pop_CouponInput>();
			} else {
				popup = indexToUI[Index];
				popup.SetActive(bShow);
			}
			indexToUI[Index] = popup;
			break;
		case E_UI_Index.SECESSION:
			if (indexToUI[Index] == null) {
				popup = Instantiate(AssetManager.Load<GameObject>("UI_Prefab/Pop_Secession")).GetComponent<Pop_Secession>();
			} else {
				popup = indexToUI[Index];
				popup.SetActive(bShow);
			}
			indexToUI[Index] = popup;
			break;
		case E_UI_Index.DUNGEONCARDVIEW:
			if (indexToUI[Index] == null) {
				popup = Instantiate(AssetManager.Load<GameObject>("UI_Prefab/UI_Dungeon/Pop_DungeonCardView")).GetComponent<Pop_DungeonCardView>();
			} else {
				popup = indexToUI[Index];
				popup.SetActive(bShow);
			}
			indexToUI[Index] = popup;
			break;
		case E_UI_Index.DUNGEONCREATE:
			if (indexToUI[Index] == null) {
				popup = Instantiate(AssetManager.Load<GameObject>("UI_Prefab/UI_Dungeon/Pop_DungeonNewCreate")).GetComponent<Pop_DungeonNewCreate>();
			} else {
				popup = indexToUI[Index];
				popup.SetActive(bShow);
			}
			indexToUI[Index] = popup;
			break;
		case E_UI_Index.DUNGEONCORELVUP:
			if (indexToUI[Index] == null) {
				popup = Instantiate(AssetManager.Load<GameObject>("UI_Prefab/UI_Dungeon/Pop_DungeonCoreLevelUp")).GetComponent<Pop_DungeonCoreLevelUp>();
			} else {
				popup = indexToUI[Index];
				popup.SetActive(bShow);
			}
			indexToUI[Index] = popup;
			break;
		case E_UI_Index.DUNGEONCARDPLACE:
			if (indexToUI[Index] == null) {
				popup = Instantiate(AssetManager.Load<GameObject>("UI_Prefab/UI_Dungeon/Pop_DungeonCardPlace")).GetComponent<Pop_DungeonCardPlace>();
			} else {
				popup = indexToUI[Index];
				popup.SetActive(bShow);
			}
			indexToUI[Index] = popup;
			break;
		case E_UI_Index.STAGE_NAVIGATION:
			if (indexToUI[Index] == null) {
				popup = Instantiate(AssetManager.Load<GameObject>("UI_Prefab/Pop_Navigation")).GetComponent<Pop_Navigation>();
			} else {
				popup = indexToUI[Index];
				popup.SetActive(bShow);
			}
			indexToUI[Index] = popup;
			break;
		case E_UI_Index.POPITEMMASSSELL:
			if (indexToUI[Index] == null) {
				popup = Instantiate(AssetManager.Load<GameObject>("UI_Prefab/Pop_ItemMassSell")).GetComponent<Pop_ItemMassSell>();
			} else {
				popup = indexToUI[Index];
				popup.SetActive(bShow);
			}
			indexToUI[Index] = popup;
			break;
		case E_UI_Index.VIP_POST:
			if (indexToUI[Index] == null) {
				popup = Instantiate(AssetManager.Load<GameObject>("UI_Prefab/Pop_VIP")).GetComponent<Pop_VIP>();
			} else {
				popup = indexToUI[Index];
				popup.SetActive(bShow);
			}
			indexToUI[Index] = popup;
			break;
		case E_UI_Index.TERMS_AND_CONDITIONS:
			if (indexToUI[Index] == null) {
				popup = Instantiate(AssetManager.Load<GameObject>("UI_Prefab/Pop_TermsAndConditions")).GetComponent<PoP_TermsandConditions>();
			} else {
				popup = indexToUI[Index];
				popup.SetActive(bShow);
			}
			indexToUI[Index] = popup;
			break;
		case E_UI_Index.OBTAINITEM:
			if (indexToUI[Index] == null) {
				popup = GlobalController.Instance.CreateObtainPopup();
			} else {
				popup = indexToUI[Index];
				popup.SetActive(bShow);
			}
			indexToUI[Index] = popup;
			break;
		case E_UI_Index.HELP:
			if (indexToUI[Index] == null) {
				popup = Instantiate(AssetManager.Load<GameObject>("UI_Prefab/Pop_Help")).GetComponent<Pop_Help>();
			} else {
				popup = indexToUI[Index];
				popup.SetActive(bShow);
			}
			indexToUI[Index] = popup;
			break;
		case E_UI_Index.VIP_NOTICE:
			if (indexToUI[Index] == null) {
				popup = Instantiate(AssetManager.Load<GameObject>("UI_Prefab/Pop_VIP_Notice")).GetComponent<Pop_VIP_Notice>();
			} else {
				popup = indexToUI[Index];
				popup.SetActive(bShow);
			}
			indexToUI[Index] = popup;
			break;
		case E_UI_Index.RANKERINFOMATION:
			if (indexToUI[Index] == null) {
				popup = Instantiate(AssetManager.Load<GameObject>("UI_Prefab/Pop_RankerInfomation")).GetComponent<Pop_RankerInfomation>();
			} else {
				popup = indexToUI[Index];
				popup.SetActive(bShow);
			}
			indexToUI[Index] = popup;
			break;
		// Popups registered in Awake or through RegisterUI go here; the entry is shown or hidden
		// directly with no creation step.
		default:
			popup = indexToUI[Index];
			popup.SetActive(bShow);
			break;
		}

		return popup;
	}

	/// <summary>
	/// Adds or overwrites the entry for Index, unlike the Add calls in Awake, so it can replace a
	/// UI at any time.
	/// </summary>
	public void RegisterUI(E_UI_Index Index, UI_Root ui) {
		indexToUI[Index] = ui;
	}
	/// <summary>
	/// With an index, reports whether that popup is on the stack; with the default None, reports
	/// whether any popup is open at all.
	/// </summary>
	public bool IsOpenPopup(E_UI_Index Index = E_UI_Index.None) {
		if (Index != E_UI_Index.None) {
			return OpenPopup.Contains(Index);
		}
		return OpenPopup.Count == 0 ? false : true;
	}

	/// <summary>
	/// Removes only the topmost index from tracking and does not hide the UI itself. Popups are
	/// removed before windows; with both lists empty RemoveAt(-1) throws.
	/// </summary>
	public void PopFirstUI() {
		if (OpenPopup.Count > 0) {
			OpenPopup.RemoveAt(OpenPopup.Count - 1);
		} else {
			OpenWindow.RemoveAt(OpenWindow.Count - 1);
		}
	}

	/// <summary>
	/// Removes the index from tracking only; the popup object stays active.
	/// </summary>
	public void RemoveOpenPopup(E_UI_Index Index) {
		OpenPopup.Remove(Index);
	}

	/// <summary>
	/// Holds one subject per pending shadow request, so nested requests can be unwound in reverse
	/// order.
	/// </summary>
	Stack<Transform> shadowSubject = new Stack<Transform>();

	/// <summary>
	/// Showing pushes the subject and points the shadow at it. Hiding pops one entry and, if others
	/// remain, re-targets the shadow at the one below; for example after showing for A then B, one
	/// hide moves the shadow back to A and a second hide turns it off.
	/// </summary>
	public void ShowShadowBG(bool show, Transform subject = null) {
		if (show) {
			shadowSubject.Push(subject);
			shadowBackGround.ScreenPosition(show, subject);
		} else {
			if (shadowSubject.Count > 0) {
				shadowSubject.Pop();
			}
			if (shadowSubject.Count > 0) {
				shadowBackGround.ScreenPosition(true, shadowSubject.Peek());
			} else {
				shadowBackGround.ScreenPosition(false, null);
			}
		}
	}

	/// <summary>
	/// Window counterpart to ShowPopup: updates OpenWindow, then activates or deactivates the
	/// window. For the prefab-based cases, closing deactivates the instance and sets its entry to
	/// null, so the next open instantiates a new copy.
	/// </summary>
	public UI_Root SetActiveWindow(E_UI_Index Index, bool bActive = true) {
		if (bActive) {
			if (!OpenWindow.Contains(Index)) {
				OpenWindow.Add(Index);
			}
		} else {
			OpenWindow.Remove(Index);
		}

		UI_Root ui = null;
		switch (Index) {
		case E_UI_Index.CHARACTERCREATE:
			if (bActive) {
				if (indexToUI[Index] == null) {
					// Stored immediately so the following line reads the new instance back from
					// indexToUI.
					ui = Instantiate(AssetManager.Load<GameObject>("UI_Prefab/UI_CharacterCreate")).GetComponent<UI_CharacterCreate>();
					indexToUI[Index] = ui;
				}
				ui = indexToUI[Index];
				ui.SetActive(bActive);
			} else {
				if (indexToUI[Index] != null) {
					ui = indexToUI[Index];
					ui.SetActive(bActive);
					// Clearing the entry drops the registry's reference; the object itself stays
					// in the scene, only deactivated.
					indexToUI[Index] = null;
				}
			}
			break;
		case E_UI_Index.SKILL:
			if (indexToUI[Index] == null && bActive) {
				if (indexToUI[Index] == null) {
					ui = Instantiate(AssetManager.Load<GameObject>("UI_Prefab/UI_Skill")).GetComponent<UI_Skill>();
					indexToUI[Index] = ui;
				}
				ui.SetActive(bActive);
			} else {
				if (indexToUI[Index] != null) {
					ui = indexToUI[Index];
					ui.SetActive(bActive);
					indexToUI[Index] = null;
				}
			}
			break;
		case E_UI_Index.PVPLOBBY:
			if (indexToUI[Index] == null && bActive) {
				if (indexToUI[Index] == null) {
					ui = Instantiate(AssetManager.Load<GameObject>("UI_Prefab/UI_PvpLobby")).GetComponent<UI_PvpLobby>();
					indexToUI[Index] = ui;
				}
				ui.SetActive(bActive);
			} else {
				if (indexToUI[Index] != null) {
					ui = indexToUI[Index];
					ui.SetActive(bActive);
					indexToUI[Index] = null;
				}
			}
			break;
		case E_UI_Index.RADELOBBY:
			if (indexToUI[Index] == null && bActive) {
				if (indexToUI[Index] == null) {
					ui = Instantiate(AssetManager.Load<GameObject>("UI_Prefab/UI_RadeLobby")).GetComponent<UI_RadeLobby>();
					indexToUI[Index] = ui;
				}
				ui.SetActive(bActive);
			} else {
				if (indexToUI[Index] != null) {
					ui = indexToUI[Index];
					ui.SetActive(bActive);
					indexToUI[Index] = null;
				}
			}
			break;
		case E_UI_Index.MONSTERBOOK:
			if (indexToUI[Index] == null && bActive) {
				if (indexToUI[Index] == null) {
					ui = Instantiate(AssetManager.Load<GameObject>("UI_Prefab/UI_MonsterBook")).GetComponent<UI_MonsterBook>();
					indexToUI[Index] = ui;
				}
				ui.SetActive(bActive);
			} else {
				if (indexToUI[Index] != null) {
					ui = indexToUI[Index];
					ui.SetActive(bActive);
					indexToUI[Index] = null;
				}
			}
			break;
		case E_UI_Index.PVBLOBBY:
			if (indexToUI[Index] == null && bActive) {
				if (indexToUI[Index] == null) {
					ui = Instantiate(AssetManager.Load<GameObject>("UI_Prefab/UI_BvpLobby")).GetComponent<UI_BvpLobby>();
					indexToUI[Index] = ui;
				}
				ui.SetActive(bActive);
			} else {
				if (indexToUI[Index] != null) {
					ui = indexToUI[Index];
					ui.SetActive(bActive);
					indexToUI[Index] = null;
				}
			}
			break;
		case E_UI_Index.WORLDMAP:
			if (indexToUI[Index] == null && bActive) {
				if (indexToUI[Index] == null) {
					ui = Instantiate(AssetManager.Load<GameObject>("UI_Prefab/UI_WorldMap")).GetComponent<UI_WorldMap>();
					indexToUI[Index] = ui;
				}
				ui.SetActive(bActive);
			} else {
				if (indexToUI[Index] != null) {
					ui = indexToUI[Index];
					ui.SetActive(bActive);
					indexToUI[Index] = null;
				}
			}
			break;
		case E_UI_Index.FRIEND:
			if (indexToUI[Index] == null && bActive) {
				if (indexToUI[Index] == null) {
					ui = Instantiate(AssetManager.Load<GameObject>("UI_Prefab/UI_Friend")).GetComponent<UI_Friend>();
					indexToUI[Index] = ui;
				}
				ui.SetActive(bActive);
			} else {
				if (indexToUI[Index] != null) {
					ui = indexToUI[Index];
					ui.SetActive(bActive);
					indexToUI[Index] = null;
				}
			}
			break;
		case E_UI_Index.EVENT:
			if (indexToUI[Index] == null && bActive) {
				if (indexToUI[Index] == null) {
					ui = Instantiate(AssetManager.Load<GameObject>("UI_Prefab/UI_Event")).GetComponent<UI_Event>();
					indexToUI[Index] = ui;
				}
				ui.SetActive(bActive);
			} else {
				if (indexToUI[Index] != null) {
					ui = indexToUI[Index];
					ui.SetActive(bActive);
					indexToUI[Index] = null;
				}
			}
			break;
		case E_UI_Index.DUNGEONVIEWER:
			if (indexToUI[Index] == null && bActive) {
				if (indexToUI[Index] == null) {
					ui = Instantiate(AssetManager.Load<GameObject>("UI_Prefab/UI_Dungeon/UI_DungeonViewer")).GetComponent<UI_DungeonViewer>();
					indexToUI[Index] = ui;
				}
				ui.SetActive(bActive);
			} else {
				if (indexToUI[Index] != null) {
					ui = indexToUI[Index];
					ui.SetActive(bActive);
					indexToUI[Index] = null;
				}
			}
			break;
		case E_UI_Index.ADS:
			if (indexToUI[Index] == null && bActive) {
				if (indexToUI[Index] == null) {
					ui = Instantiate(AssetManager.Load<GameObject>("UI_Prefab/UI_ADs")).GetComponent<UI_ADs>();
					indexToUI[Index] = ui;
				}
				ui.SetActive(bActive);
			} else {
				if (indexToUI[Index] != null) {
					ui = indexToUI[Index];
					ui.SetActive(bActive);
					indexToUI[Index] = null;
				}
			}
			break;
		// Windows found in Awake take this path and are toggled in place without being released.
		default:
			ui = indexToUI[Index];
			ui.SetActive(bActive);
			break;
		}
		// The top player info bar is hidden only while the character select window is being
		// activated; any other call to this method, including closing character select, shows it
		// again.
		if (Index == E_UI_Index.CHARACTERSELECT && bActive) {
			puTopPlayerInfo.SetActive(false);
		} else {
			puTopPlayerInfo.SetActive(true);
		}
		return ui;
	}

	public bool IsOpenWindow(E_UI_Index Index) {
		return OpenWindow.Contains(Index);
	}

	/// <summary>
	/// Both blind helpers just forward to GlobalController's loading progress display.
	/// </summary>
	public void OpenBlind() {
		GlobalController.Instance.SetLoadingProgress(true);
	}

	public void CloseBlind() {
		GlobalController.Instance.SetLoadingProgress(false);
	}

	/// <summary>
	/// Turns the LackBackGround image on or off and, when a subject is given, moves it to the
	/// sibling slot just before the subject's index, clamped at 0; for example a subject at index 4
	/// sends the backdrop to index 3.
	/// </summary>
	public void LackBackGroundFunction(bool bShow = false, Transform subject = null) {
		LackBackGround.enabled = bShow;
		if (subject != null) {
			int subindex = subject.GetSiblingIndex() - 1;
			if (subindex < 0) {
				subindex = 0;
			}
			LackBackGround.transform.SetSiblingIndex(subindex);
		}
	}

	/// <summary>
	/// Spawns a lobby monster for each of the first two entries in ViewCardData whose byPosition is
	/// above 0. The position is 1-based and used as pos - 1 into MonsterCard; any monster already
	/// in that slot is destroyed before the new one is placed.
	/// </summary>
	public void MonsterSummons() {
		bool[] bSpawn = { true, true, true, true };
		for (int i = 0; i < 2; i++) {
			if (i < CharacterStorage.Current.ViewCardData.Count) {
				int pos = CharacterStorage.Current.ViewCardData[i].byPosition;
				if (pos > 0) {
					StringBuilder card = new StringBuilder();
					// The prefab number is the card UID minus 10000; a card with nUID 10023 loads
					// PrefabMonster/Mon23.
					card.AppendFormat("PrefabMonster/Mon{0}", CharacterStorage.Current.ViewCardData[i].nUID - 10000);

					if (MonsterCard[pos - 1] != null) {
						Destroy(MonsterCard[pos - 1].gameObject);
					}
					MonsterCard[pos - 1] = Instantiate(AssetManager.Load<GameObject>(card.ToString())).transform;
					Vector2 scale = new Vector2(1.3f, 1.3f);
					// Position 1 gets a negative x scale, which mirrors the monster horizontally;
					// other positions keep 1.3 on both axes.
					if (pos < 2) {
						scale.x = -scale.x;
					}
					MonsterCard[pos - 1].localScale = scale;
					AI_Pattern_1 ai = MonsterCard[pos - 1].GetComponent<AI_Pattern_1>();
					// Every sprite renderer of the monster is put on the Character sorting layer
					// at order 100 so it draws with the lobby characters.
					for (int j = 0; j < ai.spRender.Length; j++) {
						ai.spRender[j].sortingLayerName = "Character";
						ai.spRender[j].sortingOrder = 100;
					}
					// The Gravity component is removed from the spawned monster. bSpawn then marks
					// the slot as filled so the cleanup loop below leaves it alone.
					Gravity grav = MonsterCard[pos - 1].GetComponent<Gravity>();
					Destroy(grav);
					bSpawn[pos - 1] = false;
				}
			}
		}
		for (int i = 0; i < bSpawn.Length; i++) {
			if (bSpawn[i]) {
				if (MonsterCard[i] != null) {
					Destroy(MonsterCard[i].gameObject);
				}
			}
		}
	}

	/// <summary>
	/// The static stage values are written before the scene load so the next scene can read them
	/// from GlobalController.
	/// </summary>
	public void GotoInGame(int loadStage, int chapterInNumber) {
		GlobalController.LoadStage = loadStage;
		GlobalController.SelectChapterInStageNumber = chapterInNumber;
		if (ui_CharacterSelect.SelectAni != null) {
			Destroy(ui_CharacterSelect.SelectAni.gameObject);
		}

		// Unparents the player's transform, moving it to the scene root before InGameUI is loaded.
		CharacterMovement.Gamer.MyTransform.SetParent(null);
		AssetManager.LoadLevel("InGameUI");
	}

	public void SetObtainItem(List<CommenContent> content, string text) {
		SetObtainItemRoutine(content, text);
	}
	/// <summary>
	/// Copies the array into a new list so both overloads share the list-based routine.
	/// </summary>
	public void SetObtainItem(CommenContent[] content, string text) {
		List<CommenContent> list = new List<CommenContent>();
		list.AddRange(content);
		SetObtainItemRoutine(list, text);
	}
	/// <summary>
	/// The contents are added to the current character's storage before the popup opens; the popup
	/// only displays them. ShowPopup's result is cast to Pop_ObtainItem, which holds as long as the
	/// OBTAINITEM entry is that type.
	/// </summary>
	private void SetObtainItemRoutine(List<CommenContent> content, string text) {
		CharacterStorage.Current.AddContents(content);

		Pop_ObtainItem popup = (Pop_ObtainItem)ShowPopup(E_UI_Index.OBTAINITEM, true);
		popup.Init(text, this, content);
	}
	public void SetTalkActive(bool Active) {
		talkBox.SetActive(Active);
	}
	/// <summary>
	/// Creates the talk box on first use, shows the LackBackGround just behind it, and returns the
	/// started coroutine so a caller can yield on it until the talk finishes.
	/// </summary>
	public Coroutine SetTalk(string talk, TalkBox.BoxType boxType = TalkBox.BoxType.TalkBox1, bool touchEnable = true) {
		if (talkBox == null) {
			talkBox = InstantaiteTutoImage("PrefabSkill/Tutorial/TalkBox");
		}
		LackBackGroundFunction(true, talkBox.transform);
		return StartCoroutine(talkBox.SetTalk(talk, boxType, touchEnable));
	}
	public void SetFace(int ID, int nTutoIndex) {
		if (talkBox == null) {
			talkBox = InstantaiteTutoImage("PrefabSkill/Tutorial/TalkBox");
		}
		talkBox.SetFace(ID, nTutoIndex);
	}

	/// <summary>
	/// Places the new talk box under fixLayer as its first child, with unit scale and zero local
	/// position, so it lines up with that layer.
	/// </summary>
	private TalkBox InstantaiteTutoImage(string name) {
		TalkBox tuto = Instantiate(AssetManager.Load<GameObject>(name)).GetComponent<TalkBox>();
		tuto.transform.SetParent(fixLayer);
		tuto.transform.SetAsFirstSibling();
		tuto.transform.localScale = new Vector3(1f, 1f, 1f);
		tuto.transform.localPosition = Vector2.zero;
		return tuto;
	}

	/// <summary>
	/// Shows the card skill backdrop and blocks input, then builds the card skill from the prefab
	/// for cardUID and plays the skill data looked up by skillUID. Input is restored by CardDestory
	/// when the card reports its end through EndCardSkill, or right away in the catch if any setup
	/// step throws.
	/// </summary>
	public void ExcuteCardSkill(int cardUID, int skillUID, E_Rating eRating = E_Rating.B) {
		cardSkillGround.enabled = true;
		EventEnable(false);
		try {
			StringBuilder memberCard = new StringBuilder();
			memberCard.AppendFormat("PrefabSkill/Card/MonsterCard{0}", cardUID);
			GameObject tempCard = Instantiate(AssetManager.Load<GameObject>(memberCard.ToString()));
			cardSkill = tempCard.GetComponent<Skill_Movement>();
			// This callback is the normal path that ends the effect; without it the backdrop and
			// input block stay in place.
			cardSkill.EndCardSkill = CardSkillDie;

			E_UseCount count = E_UseCount.NONE;

			stClientSkillData stdata;
			SkillData.GetData(skillUID, out stdata);
			cardSkill.SetSkillData(cardSkillPos, stdata, (int)count);

			cardSkill.Init(cardSkillPos);

			// Scale grows by 0.1 for each step of the rating's byte value; a rating whose value is
			// 3 gives 1.8 + 0.3 = 2.1.
			float size = 1.8f + ((byte)eRating * 0.1f);
			cardSkill.SetScale(size);
		} catch (Exception) {
			cardSkillGround.enabled = false;
			EventEnable(true);
		}
	}

	void CardSkillDie(Transform _Trans, int _nIndex) {
		StartCoroutine(CardDestory());
	}

	/// <summary>
	/// Waits half a second after the skill ends, then removes the backdrop, re-enables input,
	/// destroys the card object, clears all effects and unloads assets that are no longer used.
	/// </summary>
	IEnumerator CardDestory() {
		yield return new WaitForSeconds(0.5f);
		cardSkillGround.enabled = false;
		EventEnable(true);
		if (cardSkill != null) {
			Destroy(cardSkill.gameObject);
			cardSkill = null;
		}
		EffectManager.Instance.DestroyAll();
		AssetManager.UnloadUnusedAssets();
	}

	/// <summary>
	/// Moving the popup to first first and then to childCount - 2 places it just below the last
	/// child; with 5 children it lands at index 3, leaving one child drawn above it.
	/// </summary>
	public void SetSiblingIndex(Transform popup) {
		popup.SetAsFirstSibling();
		popup.SetSiblingIndex(this.transform.childCount - 2);
	}


	/// <summary>
	/// Card icons are stored 81 per sheet. The UID minus 10000 picks sheet nKey + 1 and the slot
	/// within it; for example 10100 gives 100, sheet key 1 (file suffix 2) and slot 100 - 81 = 19.
	/// Returns null if the sheet has fewer sprites than the slot.
	/// </summary>
	public Sprite GetLobbyCardImg(int nUID) {
		if (nUID <= 0) {
			return GetZeroIcon();
		}
		nUID -= 10000;
		int nKey = nUID / 81;

		if (!dicLobbyCardIcon.ContainsKey(nKey)) {
			Sprite[] list = AssetManager.LoadAll<Sprite>("monstercard_icon/ui_monstercard_1_" + (nKey + 1));
			dicLobbyCardIcon.Add(nKey, list);
		}

		nUID -= nKey * 81;

		if (dicLobbyCardIcon[nKey].Length <= nUID) {
			return null;
		}
		return dicLobbyCardIcon[nKey][nUID];
	}
	/// <summary>
	/// Same scheme as card icons with a base of 20100: for example 20190 gives 90, sheet key 1
	/// (file suffix 2) and slot 9. UIDs of 0 or less return the zero icon.
	/// </summary>
	public Sprite GetSkillImg(int nUID) {
		if (nUID <= 0) {
			return GetZeroIcon();
		}
		nUID -= 20100;
		int nKey = nUID / 81;

		if (!dicSkillIcon.ContainsKey(nKey)) {
			Sprite[] list = AssetManager.LoadAll<Sprite>("Icon_Common/ui_monsterskill_icon_" + (nKey + 1));
			dicSkillIcon.Add(nKey, list);
		}

		nUID -= nKey * 81;

		if (dicSkillIcon[nKey].Length <= nUID) {
			return null;
		}
		return dicSkillIcon[nKey][nUID];
	}

	/// <summary>
	/// Rune highlight sheets hold 36 sprites each and use a base of 60000: 60040 gives 40, sheet
	/// key 1 (file suffix 2) and slot 4. There is no check for UIDs of 0 or less here.
	/// </summary>
	public Sprite GetRuneHighLightImg(int nUID) {
		nUID -= 60000;
		int nKey = nUID / 36;

		if (!dicHighLightRuneIcon.ContainsKey(nKey)) {
			Sprite[] list = AssetManager.LoadAll<Sprite>("monstercard_icon/ui_monstercard_rune2_" + (nKey + 1));
			dicHighLightRuneIcon.Add(nKey, list);
		}

		nUID -= nKey * 36;

		if (dicHighLightRuneIcon[nKey].Length <= nUID) {
			return null;
		}
		return dicHighLightRuneIcon[nKey][nUID];
	}

	/// <summary>
	/// Runs Dispose first so the icon caches are cleared and bundles unloaded, then clears the
	/// singleton and drops references to popups, windows, lists and sprites.
	/// </summary>
	public override void OnDestroy() {
		Dispose();
		s_Instance = null;
		CharacterSlotBuyPopup = null;
		CharacterInfo = null;
		EquipItemInfo = null;
		InvanItemInfo = null;
		ItemSell = null;
		puItemLevelUp = null;
		puMonsterSelect = null;
		puMonsterRuneEquip = null;
		puTopPlayerInfo = null;
		puCommonSelectWin = null;
		puQuestionCash = null;
		puCommonWarning = null;
		puSoulShop = null;
		puAchievementAlarm = null;

		shadowBackGround = null;
		ui_CharacterSelect = null;
		ui_Lobby = null;
		ui_Equipment = null;
		ui_Storage = null;
		ui_MonsterCard = null;
		ui_Shop = null;
		ui_AchieveMent = null;
		MonsterCard = null;

		OpenPopup.Clear();
		OpenWindow.Clear();
		indexToUI.Clear();

		OpenPopup = null;
		OpenWindow = null;
		indexToUI = null;
		talkBox = null;

		LackImage = null;
		RuneLackImage = null;
		yellowStar = null;
		whiteStar = null;
		runeBundle = null;
	}

	/// <summary>
	/// Empties all three sprite caches so later lookups load their sheets again, and then unloads
	/// the asset bundles.
	/// </summary>
	public override void Dispose() {
		base.Dispose();
		dicLobbyCardIcon.Clear();
		dicSkillIcon.Clear();
		dicHighLightRuneIcon.Clear();
		AssetManager.UnloadAssetBundle();
	}
}
