/*
 * Drives the lobby screen. When shown, it places the camera, the player character and the popup
 * manager's monster cards, fills the character icon, the name and two monster slots, refreshes the
 * alarm and event badges, and starts a chain of notice popups. When hidden, it hides those objects
 * and stores an attendance timestamp in PlayerPrefs. Button handlers either hide the lobby through
 * the shared popup manager and open another window, or open a popup on top of it. Every refresh
 * reads shared static state from CharacterStorage, AchievemenInfoManager, PostInfo and
 * GlobalController, so the refresh methods can be re-run at any time to resync the view.
 */
using UnityEngine;
using UnityEngine.UI;
using FenneVo;

public class UI_Lobby : UI_Root
{
    public Font[] useFont;

    public AudioClip BgmClip;
    public Image CharacterIcon;					    // 내 캐릭터 아이콘
    public Text CharacterLevelName;                 // 내 캐릭터 명칭

    public Transform CharacterPos;					// 캐릭터 위치
    /// <summary>
    /// Indexed in step with cPopupMgr.MonsterCard, so it needs an entry for every index that can
    /// hold a non-null card.
    /// </summary>
    public Transform[] MonsterPos;

    /// <summary>
    /// Two bottom slots; SetMonsterIcon maps a card's 1-based position 1 to slot 0 and position 2
    /// to slot 1.
    /// </summary>
    public SUB_MonsterBottom[] sub_MonsterBottom = new SUB_MonsterBottom[2];
    /// <summary>
    /// Badge slots as used in this class: index 0 is new achievements, 1 is new mail and 3 is new
    /// events.
    /// </summary>
    public Image[] AlarmImage = new Image[4];

    public Transform TrBtnEvent;
    /// <summary>
    /// One badge for each pair of events that InitEvent_Lobby checks, in the same order.
    /// </summary>
    public GameObject[] GoEvent = new GameObject[4];
    public Transform[] BtnPos;
    public Image StarShopImage;


    private bool bActive;

    protected override void Awake()
    {
        base.Awake();
        SetActiveObj(true);
    }

    public void Start()
    {
        // Starts the lobby music once when the component first runs; SetActive does not call
        // PlayBgm, so showing the lobby again does not restart it.
        SoundMgr.Instance.PlayBgm(BgmClip);
    }

    private bool TimeCheck()
    {
        return true;
    }

    /// <summary>
    /// Showing rebuilds every part of the view from the current shared state each time rather than
    /// keeping what was drawn before; hiding only disables objects, saves the attendance time and
    /// disposes the popup manager's content.
    /// </summary>
    public override void SetActive(bool _bActive)
    {
        bActive = _bActive;
        if (bActive)
        {
            // The camera sits 10 units back along -z from the lobby's base position so the layout
            // is in view.
            Camera.main.transform.position = basePosition + new Vector3(0, 0, -10);
            // nUID is used as 1-based here: a character with nUID 1 takes Icon[0]. An nUID of 0
            // would index -1 and throw.
            CharacterIcon.sprite = CharacterStorage.Icon[CharacterStorage.Current.CharacData.nUID-1];
            CharacterLevelName.text = CharacterStorage.Current.levelName;

            SetMonsterIcon();
            // Attainment is rechecked before CheckAlarmnNew reads the completion flags, so the
            // badges use the updated progress.
            AchievemenInfoManager.GetInstance().AllCheck_AchievementAttainment();
            CheckAlarmnNew();
            NoticeCheck();

            ReplaceNewMailIcon();
            if (CharacterMovement.Gamer) 
            {
                CharacterMovement.Gamer.gameObject.SetActive(true);
                // The character is detached from its parent before moving, so
                // CharacterPos.position is applied in world space and the character no longer
                // follows its former parent.
                CharacterMovement.Gamer.MyTransform.SetParent(null);
                CharacterMovement.Gamer.MyTransform.position = CharacterPos.position;
                CharacterMovement.Gamer.AMTSetPlay(HashIDs.LobbyStop);
            }                        
            // Each non-null card i is shown at MonsterPos[i]; null entries are skipped and keep
            // their state.
            for (int i = 0; i < cPopupMgr.MonsterCard.Length; ++i)
            {
                if (cPopupMgr.MonsterCard[i] != null)
                {
                    cPopupMgr.MonsterCard[i].gameObject.SetActive(true);
                    cPopupMgr.MonsterCard[i].position = MonsterPos[i].position;
                }
            }

            cPopupMgr.Dispose();
            AssetManager.CreateBundle("UI_Prefab/Pop_PostPopup");
            InitEvent_Lobby();
        }
        else
        {
            if (CharacterMovement.Gamer)
            {
                CharacterMovement.Gamer.gameObject.SetActive(false);
            }
            for (int i = 0; i < cPopupMgr.MonsterCard.Length; ++i)
            {
                if (cPopupMgr.MonsterCard[i] != null)
                {
                    cPopupMgr.MonsterCard[i].gameObject.SetActive(false);
                }
            }
            // The key is per character, so each character keeps its own last time of leaving the
            // lobby.
            SetAttendanceInfomationSave();
            cPopupMgr.Dispose();
        }
    }
    /// <summary>
    /// Shows at most one notice popup per call, in priority order: attendance, then VIP, then
    /// event. Each popup's CloseCall points back here, so closing one re-runs the checks and can
    /// open the next. The chain ends only when a call finds no condition true, so a condition must
    /// become false once its popup has been handled, or the same popup opens again.
    /// </summary>
    public void NoticeCheck()
    {
        if (AchievemenInfoManager.GetInstance().isAttendance)
        {
            Pop_AttendanceCheck popup = (Pop_AttendanceCheck)cPopupMgr.ShowPopup(E_UI_Index.ATTENDANCECHECK, true);
            popup.CloseCall = NoticeCheck;
            return;
        }
        // While the VIP flag is set, this branch returns even when there is no bonus to show, so
        // the event popup is not reached in that call.
        if (Pop_VIP_Notice.bShowFlag == true)
        {
            if (CharacterStorage.VipInfo.HaveVipBonus() == true)
            {
                Pop_VIP_Notice popup = (Pop_VIP_Notice)cPopupMgr.ShowPopup(E_UI_Index.VIP_NOTICE, true);
                popup.CloseCall = NoticeCheck;
            }
            return;
        }
        if (Pop_Event.StopToday == false && Pop_Event.bEventDisplay == true)
        {
            Pop_Event popup = (Pop_Event)cPopupMgr.ShowPopup(E_UI_Index.POPEVENT, true);
            popup.CloseCall = NoticeCheck;
            return;
        }

    }
    /// <summary>
    /// Sets each badge from its own flag. Then, if either flag is new and there is at least one
    /// output entry, it opens the achievement alarm popup and feeds it every output list.
    /// </summary>
    public void CheckAlarmnNew()
    {
        bool isNewEvent = AchievemenInfoManager.GetInstance().IsCompletionNewEvent();
        bool isNewAchievemen = AchievemenInfoManager.GetInstance().IsCompletionNewAchievements();
        if (isNewEvent)
        {
            AlarmImage[3].enabled = true;
        }
        else
        {
            AlarmImage[3].enabled = false;
        }
        if (isNewAchievemen)
        {
            AlarmImage[0].enabled = true;
        }
        else
        {
            AlarmImage[0].enabled = false;
        }

        if (isNewEvent || isNewAchievemen)
        {
            if (0 < AchievemenInfoManager.GetInstance().GetTotalCount_List_OutputAchievemenInfo())
            {
                PopupMgr.Instance.ShowPopup(E_UI_Index.ACHIEVEMENTALARM, true);
                // Each list is handed over through ToArray and then cleared, so the same entries
                // are not fed to the alarm again on the next lobby refresh.
                for (int i = 0; i < AchievemenInfoManager.GetInstance().List_OutputAchievemenInfo.Length; ++i)
                {
                    PopupMgr.Instance.puAchievementAlarm.SetAchievementInfo(AchievemenInfoManager.GetInstance().List_OutputAchievemenInfo[i].ToArray());
                    AchievemenInfoManager.GetInstance().List_OutputAchievemenInfo[i].Clear();
                }
            }
        }
        // Only an ADSCount of exactly 10 hides the star shop image; any other value, including
        // values above 10, shows it.
        if (CharacterStorage.ADSCount == 10)
        {
            StarShopImage.enabled = false;
        }
        else
        {
            StarShopImage.enabled = true;
        }
    }
    /// <summary>
    /// The key is the character's uid1 followed by a fixed suffix, so uid1 42 gives
    /// "42AttendanceRefreshTicks"; the value is the current tick count as text. Save writes
    /// PlayerPrefs to storage at once instead of waiting for the application to exit.
    /// </summary>
    private void SetAttendanceInfomationSave()
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        sb.AppendFormat("{0}AttendanceRefreshTicks", CharacterStorage.Current.uid1);       
        PlayerPrefs.SetString(sb.ToString(),GlobalController.NowTicks.ToString());
        PlayerPrefs.Save();        
    }
    /// <summary>
    /// Pressing back in the lobby asks the global controller to quit; no other window is opened.
    /// </summary>
    public override void OnBackPressed()
    {
        GlobalController.Instance.RequestQuit();
    }

    public void ReplaceNewMailIcon()
    {        
        AlarmImage[1].enabled = PostInfo.newMailReceive;
    }

    /// <summary>
    /// Most buttons hide the lobby first and then open the target window through the shared popup
    /// manager. Buttons 10 and 13 open popups over the lobby without hiding it, 12 does nothing,
    /// and unknown numbers match no case and are ignored.
    /// </summary>
    public void OnButtonUp(int nBtn)
    {
        switch (nBtn)
        {            
            case 0:

                cPopupMgr.SetActiveWindow(E_UI_Index.LOBBY, false);
                cPopupMgr.SetActiveWindow(E_UI_Index.WORLDMAP, true);
                break;
            case 1:
                cPopupMgr.SetActiveWindow(E_UI_Index.LOBBY, false);
                cPopupMgr.SetActiveWindow(E_UI_Index.CHARACTERSELECT, true);
                break;
            case 2:
                cPopupMgr.SetActiveWindow(E_UI_Index.LOBBY, false);
                cPopupMgr.SetActiveWindow(E_UI_Index.EQUIPMENT, true);
                break;
            case 3:
                cPopupMgr.SetActiveWindow(E_UI_Index.LOBBY, false);
                cPopupMgr.SetActiveWindow(E_UI_Index.SKILL, true);
                break;
            case 4:
                cPopupMgr.SetActiveWindow(E_UI_Index.LOBBY, false);
                cPopupMgr.SetActiveWindow(E_UI_Index.ACHIEVEMENT, true);
                break;
            case 5:
                cPopupMgr.SetActiveWindow(E_UI_Index.LOBBY, false);
                cPopupMgr.SetActiveWindow(E_UI_Index.FRIEND, true);
                break;
            case 6:
                cPopupMgr.SetActiveWindow(E_UI_Index.LOBBY, false);
                cPopupMgr.SetActiveWindow(E_UI_Index.CARD, true);
                break;
            case 7:
                cPopupMgr.SetActiveWindow(E_UI_Index.LOBBY, false);
                // The returned window is cast to UI_Shop so the shop can be opened on its rune
                // tab.
                UI_Shop ui_Shop = (UI_Shop)cPopupMgr.SetActiveWindow(E_UI_Index.SHOP, true);
                ui_Shop.SetTab(UI_Shop.Tab.Rune);
                break;
            case 8:
                cPopupMgr.SetActiveWindow(E_UI_Index.LOBBY, false);
                cPopupMgr.SetActiveWindow(E_UI_Index.STORAGE, true);
                break;
            case 9:
                cPopupMgr.SetActiveWindow(E_UI_Index.LOBBY, false);
                cPopupMgr.SetActiveWindow(E_UI_Index.MONSTERBOOK, true);
                break;
            case 10: // 우편창
                cPopupMgr.ShowPopup(E_UI_Index.POST, true);
                break;
            case 11:
                cPopupMgr.SetActiveWindow(E_UI_Index.LOBBY, false);
                cPopupMgr.SetActiveWindow(E_UI_Index.EVENT, true);
                break;

            case 12: // 구매
                break;

            case 13: // 영혼상점
                cPopupMgr.ShowPopup(E_UI_Index.SOULSHOP, true);
                break;                        
            case 14: // 던전
                // Requires level 15. A level-14 character gets the mine-level warning popup and
                // returns before the lobby is hidden, so the lobby stays in place.
                if (CharacterStorage.Current.level < 15)
                {
                    Pop_CommonWarning popup = (Pop_CommonWarning)cPopupMgr.ShowPopup(E_UI_Index.COMMONWARNING, true);
                    popup.Replace(E_Warning_Type.MINE_LEVEL_WARNING);
                    return;
                }
                cPopupMgr.SetActiveWindow(E_UI_Index.LOBBY, false);
                cPopupMgr.SetActiveWindow(E_UI_Index.DUNGEONVIEWER, true);
                break;
        }
    }

    /// <summary>
    /// Secondary button row. Number 3 has no case and is ignored, like any other unknown number.
    /// </summary>
    public void SubOnButtonUp(int nBtn)
    {
        switch (nBtn)
        {

            case 0:
                cPopupMgr.SetActiveWindow(E_UI_Index.LOBBY, false);
                cPopupMgr.SetActiveWindow(E_UI_Index.EQUIPMENT, true);
                break;
            case 1:
                cPopupMgr.SetActiveWindow(E_UI_Index.LOBBY, false);
                cPopupMgr.SetActiveWindow(E_UI_Index.SKILL, true);
                break;
            case 2:
                cPopupMgr.SetActiveWindow(E_UI_Index.LOBBY, false);
                cPopupMgr.SetActiveWindow(E_UI_Index.ADS, true);
                break;
            case 4:
                cPopupMgr.SetActiveWindow(E_UI_Index.LOBBY, false);
                cPopupMgr.SetActiveWindow(E_UI_Index.CARD, true);
                break;
        }

    }

    /// <summary>
    /// Both slots are first reset to the base sprite with level -1 and rating D, so a slot that no
    /// card fills shows this empty state.
    /// </summary>
    public void SetMonsterIcon()
    {
        // 아이디 0은 덱 UI 의 최상단 오른쪽 베이스 아이콘
        Sprite baseSprite = cPopupMgr.GetItemImg(0);
        for (int i = 0; i < sub_MonsterBottom.Length; ++i)
        {
            sub_MonsterBottom[i].SetIcon(baseSprite, -1, FenneVo.E_Rating.D, false);
        }
       

        for (int i = 0; i < sub_MonsterBottom.Length; ++i)
        {
            // Stops at the end of the card list; with fewer than two cards, the remaining slots
            // keep the empty icon.
            if (CharacterStorage.Current.MonsterCardData.Count <= i) break;

            int nPos = CharacterStorage.Current.MonsterCardData[i].byPosition;
            // byPosition is 1-based: 1 fills slot 0 and 2 fills slot 1. Any other value, including
            // 0, ends the loop, so later cards in the list are not placed either.
            nPos--;
            if (nPos < 0 || nPos >= 2) break;
            Sprite sprite = cPopupMgr.GetLobbyCardImg(CharacterStorage.Current.MonsterCardData[i].nUID);

            sub_MonsterBottom[nPos].SetIcon(sprite, CharacterStorage.Current.MonsterCardData[i].byLevel, CharacterStorage.Current.MonsterCardData[i].eRating, false);
            sub_MonsterBottom[nPos].AppendString(CharacterStorage.Current.MonsterCardData[i].szName);
        }
    }
   
    /// <summary>
    /// Each of the four badges turns on if either of its two events is active in GlobalController.
    /// The event button is shown only when IsEventAchievement finds at least one achievement event.
    /// </summary>
    public void InitEvent_Lobby()
    {
        if (GlobalController.Instance.IsEvent((int)E_Event_Group.PURCHASE, (int)E_PURCHASE_EVENT.GOLD_SALE) == true
             || GlobalController.Instance.IsEvent((int)E_Event_Group.PURCHASE, (int)E_PURCHASE_EVENT.GOLD_BONUS) == true)
        {
            GoEvent[0].SetActive(true);
        }
        else
        {
            GoEvent[0].SetActive(false);
        }

        if (GlobalController.Instance.IsEvent((int)E_Event_Group.GACHA, (int)E_PURCHASE_EVENT.GOLD_SALE) == true
             || GlobalController.Instance.IsEvent((int)E_Event_Group.GACHA, (int)E_PURCHASE_EVENT.CRYSTAL_SALE) == true)
        {
            GoEvent[1].SetActive(true);
        }
        else
        {
            GoEvent[1].SetActive(false);
        }

        if (GlobalController.Instance.IsEvent((int)E_Event_Group.SOUL_SHOP, (int)E_PURCHASE_EVENT.GOLD_SALE) == true
             || GlobalController.Instance.IsEvent((int)E_Event_Group.SOUL_SHOP, (int)E_PURCHASE_EVENT.GOLD_BONUS) == true)
        {
            GoEvent[2].SetActive(true);
        }
        else
        {
            GoEvent[2].SetActive(false);
        }

        if (GlobalController.Instance.IsEvent((int)E_Event_Group.GACHA, (int)E_PURCHASE_EVENT.GOLD_BONUS) == true
             || GlobalController.Instance.IsEvent((int)E_Event_Group.GACHA, (int)E_PURCHASE_EVENT.CRYSTAL_BONUS) == true)
        {
            GoEvent[3].SetActive(true);
        }
        else
        {
            GoEvent[3].SetActive(false);
        }

        // 업적 이벤트가 하나라도 있나요?
        if (IsEventAchievement() == true)
            TrBtnEvent.gameObject.SetActive(true);
        else
            TrBtnEvent.gameObject.SetActive(false);
    }

    /// <summary>
    /// Checks the listed events of the four achievement groups in order. The || operator
    /// short-circuits, so the method returns true at the first active event and returns false only
    /// after every check has failed.
    /// </summary>
    public bool IsEventAchievement()
    {
        if (GlobalController.Instance.IsEvent((int)E_Event_Group.ACHIEVEMENT, (int)E_ACHIEVEMENT_EVENT.DIE_1_TIMIES) == true
           || GlobalController.Instance.IsEvent((int)E_Event_Group.ACHIEVEMENT, (int)E_ACHIEVEMENT_EVENT.ACQUIRE_2_ITEMS) == true
           || GlobalController.Instance.IsEvent((int)E_Event_Group.ACHIEVEMENT, (int)E_ACHIEVEMENT_EVENT.TO_2_NPC) == true
           || GlobalController.Instance.IsEvent((int)E_Event_Group.ACHIEVEMENT, (int)E_ACHIEVEMENT_EVENT.TO_WORLD_MAP) == true
           || GlobalController.Instance.IsEvent((int)E_Event_Group.ACHIEVEMENT, (int)E_ACHIEVEMENT_EVENT.DESTROY_BARREL) == true
           || GlobalController.Instance.IsEvent((int)E_Event_Group.ACHIEVEMENT, (int)E_ACHIEVEMENT_EVENT.PROGRESS_AWHILE) == true
           || GlobalController.Instance.IsEvent((int)E_Event_Group.ACHIEVEMENT, (int)E_ACHIEVEMENT_EVENT.SET_2_LEVELPASS) == true

           || GlobalController.Instance.IsEvent((int)E_Event_Group.ACHIEVEMENT_2, (int)E_ACHIEVEMENT_EVENT.OVERCOME) == true
           || GlobalController.Instance.IsEvent((int)E_Event_Group.ACHIEVEMENT_2, (int)E_ACHIEVEMENT_EVENT.DESTROY_MORE_5_JELLY) == true
           || GlobalController.Instance.IsEvent((int)E_Event_Group.ACHIEVEMENT_2, (int)E_ACHIEVEMENT_EVENT.DESTROY_MORE_6_JELLY) == true
           || GlobalController.Instance.IsEvent((int)E_Event_Group.ACHIEVEMENT_2, (int)E_ACHIEVEMENT_EVENT.DESTROY_MORE_7_JELLY) == true
           || GlobalController.Instance.IsEvent((int)E_Event_Group.ACHIEVEMENT_2, (int)E_ACHIEVEMENT_EVENT.SURVICE_SECCOND) == true
           || GlobalController.Instance.IsEvent((int)E_Event_Group.ACHIEVEMENT_2, (int)E_ACHIEVEMENT_EVENT.TO_LAST_OF_PROLOGUE) == true

           || GlobalController.Instance.IsEvent((int)E_Event_Group.ACHIEVEMENT_3, (int)E_ACHIEVEMENT_EVENT.ADULT) == true
           || GlobalController.Instance.IsEvent((int)E_Event_Group.ACHIEVEMENT_3, (int)E_ACHIEVEMENT_EVENT.CHILD) == true
           || GlobalController.Instance.IsEvent((int)E_Event_Group.ACHIEVEMENT_3, (int)E_ACHIEVEMENT_EVENT.MADE_AFFINITY) == true
           || GlobalController.Instance.IsEvent((int)E_Event_Group.ACHIEVEMENT_3, (int)E_ACHIEVEMENT_EVENT.KILL_ATTACK_WAR) == true
           || GlobalController.Instance.IsEvent((int)E_Event_Group.ACHIEVEMENT_3, (int)E_ACHIEVEMENT_EVENT.DIE_ADVENTURE) == true

           || GlobalController.Instance.IsEvent((int)E_Event_Group.ACHIEVEMENT_4, (int)E_ACHIEVEMENT_EVENT.METSUBO) == true)
            return true;
        return false;
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        StopCoroutine("TimeCalculate");

        BgmClip = null;
        CharacterIcon = null;

        sub_MonsterBottom = null;
    }
}
