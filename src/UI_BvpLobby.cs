/*
 * Runs the boss-combat lobby screen, which has a stage list and a ranking board with the player's
 * own row. On activation, SetActive asks the server for stage progress and for rankings, and can
 * use a ranking list cached in PlayerPrefs instead. The two reply handlers registered in Awake
 * fill the shared state: LRankInfo for the top ranking, and
 * CharacterStorage.Current.BossCombatList for per-stage clear flags. Both scroll views call back
 * through their Replace delegates whenever their visible window shifts, and those callbacks redraw
 * the fixed slot widgets from the shared state. Deactivating destroys the object, and OnDestroy
 * unregisters the reply handlers.
 */
using UnityEngine;
using System.Collections.Generic;
using FenneVo;

public class UI_BvpLobby : UI_Root 
{
	#region VARIABLES
    // RankerInfo
    public SoaScrollView ScrollViewRanking;
    /// <summary>
    /// One widget per visible ranking row; each array has nRankingViewCount (5) entries, and the
    /// refresh and OnDestroy loops index them up to that count.
    /// </summary>
    public UnityEngine.UI.Image[] RankingCharacterIcon = new UnityEngine.UI.Image[5];
    public UnityEngine.UI.Text[] BvpRanking_Ranking = new UnityEngine.UI.Text[5];
    public UnityEngine.UI.Text[] BvpRanking_Level = new UnityEngine.UI.Text[5];
    public UnityEngine.UI.Text[] BvpRanking_Job = new UnityEngine.UI.Text[5];
    public UnityEngine.UI.Text[] BvpRanking_Name = new UnityEngine.UI.Text[5];
    public UnityEngine.UI.Text[] BvpRanking_BvpPoint = new UnityEngine.UI.Text[5];

    // Bvp_MyRankingInfomation
    public UnityEngine.UI.Image MyRankingCharacterIcon;
    public UnityEngine.UI.Text MyBvpRanking_Ranking;
    public UnityEngine.UI.Text MyBvpRanking_Level;
    public UnityEngine.UI.Text MyBvpRanking_Job;
    public UnityEngine.UI.Text MyBvpRanking_Name;
    public UnityEngine.UI.Text MyBvpRanking_BvpPoint;

    // Bvp_StageInfomation
    public SoaScrollView ScrollViewStage;
    /// <summary>
    /// One widget per visible stage slot; each array has nStageViewCount (6) entries, which is also
    /// the window size checked in ReplaceTriggerStage.
    /// </summary>
    public UnityEngine.UI.Image[] StageMonserIcon_1 = new UnityEngine.UI.Image[6];
    public UnityEngine.UI.Image[] StageMonserIcon_2 = new UnityEngine.UI.Image[6];
    public UnityEngine.UI.Text[] BvpStage_Number = new UnityEngine.UI.Text[6];
    public UnityEngine.UI.Text[] BvpStage_MapName = new UnityEngine.UI.Text[6];
    public UnityEngine.UI.Text[] BvpStage_Atribute = new UnityEngine.UI.Text[6];

    // StageLevelClear
    public UnityEngine.UI.Image[] StageLevelClear_1 = new UnityEngine.UI.Image[6];
    public UnityEngine.UI.Image[] StageLevelClear_2 = new UnityEngine.UI.Image[6];
    public UnityEngine.UI.Image[] StageLevelClear_3 = new UnityEngine.UI.Image[6];

    /// <summary>
    /// Per slot, the lack image marks a stage beyond the player's progress list, and the clear
    /// image marks a stage whose flag value is 7.
    /// </summary>
    public UnityEngine.UI.Image[] StageLackImage = new UnityEngine.UI.Image[6];
    public UnityEngine.UI.Image[] StageClearImage = new UnityEngine.UI.Image[6];

    // Pop_TopMenu
    public UnityEngine.UI.Image[] backgroundPiece = new UnityEngine.UI.Image[2];

    // select Pvb stage
    public GameObject SelectObj; 
    /// <summary>
    /// Its selection callback is TabButtonUp, so the button index it passes picks the ranking tab.
    /// </summary>
    public Radio_Group RadioGroup;

    /// <summary>
    /// Last state applied by SetActive; a call with the same value returns early.
    /// </summary>
    private bool bActive = false;

    /// <summary>
    /// 0 shows the top ranking from LRankInfo, 1 shows the friend list.
    /// </summary>
    private int nSelectTab = 0;

    /// <summary>
    /// Per-difficulty bits in a BossCombatList entry; 7 has all three set, and 3, 5 and 6 are the
    /// two-bit combinations tested in BossStageRefresh.
    /// </summary>
    private const int nNormalClear = 1;
    private const int nHardClear = 2;
    private const int nHellClear = 4;
    private const int nStageViewCount = 6;
    private const int nRankingViewCount = 5;

    /// <summary>
    /// Top ranking rows in rank order; null until a server reply or the PlayerPrefs cache fills it.
    /// </summary>
    private List<FenneVo.RankInfo> LRankInfo = null;
    /// <summary>
    /// Row count for the top-ranking tab; it stays at 20 until ranking data arrives and is then set
    /// to the list's count.
    /// </summary>
    private int nTopRankingMax = 20; // default 20
    /// <summary>
    /// 1-based stage number of the highlighted stage; values below 1 mean no stage is chosen.
    /// </summary>
    private int nSelectStage = 0;
    [HideInInspector]
    public bool bRefreshTime = false;

    public GameObject goEventIcon;

    /// <summary>
    /// JsonUtility cannot serialize a bare List at the top level, so the ranking list is wrapped in
    /// this serializable class for the PlayerPrefs cache.
    /// </summary>
    [System.Serializable]
    private class RankInfoList
    {
        public List<RankInfo> list;
    }
    #endregion
	#region MONOBEHAVIOURS
    /// <summary>
    /// Wiring happens before base.Awake so that the delegates and network handlers are set when
    /// base code runs.
    /// </summary>
    protected override void Awake()
    {
        // radioGroup Select Init
        RadioGroup.SelectCall = TabButtonUp;

        // ScrollViewInit
        ScrollViewRanking.Replace = ReplaceTriggerRanking;
        ScrollViewStage.Replace = ReplaceTriggerStage;

        // These two handlers stay registered until OnDestroy clears them with null.
        NetworkScript.Instance.RegisterCallMethod(com.zalronix.p2.OneMessage.Type.PVB_RANKING_RESULT, ReceivePvB_TopRankingInfo);
        NetworkScript.Instance.RegisterCallMethod(com.zalronix.p2.OneMessage.Type.PVB_INFO_RESULT, ReceivePvB_InfoResult);

		base.Awake ();

        SetActiveObj(true);


        // Reparents under the popup manager's window root, then resets the scale that reparenting
        // can change.
        MyTransform.SetParent(cPopupMgr.Window);
        MyTransform.localScale = Vector3.one;
	}
	#endregion
	#region PUBLIC_FUNCTIONS
	/// <summary>
	/// Activation refreshes every panel; deactivation clears the monster sprites and destroys the
	/// object, so a later show needs a new instance.
	/// </summary>
	public override void SetActive (  bool bActive    )
	{
		if (this.bActive == bActive) {
			return;
		}
		this.bActive = bActive;
		
		if (bActive) {
            // Places the main camera 10 units back on z from this UI's basePosition.
            Camera.main.transform.position = basePosition + new Vector3(0.0f, 0.0f, -10.0f);

            // The event icon is shown when either IsEvent check with these arguments returns true.
            if (GlobalController.Instance.IsEvent(2, 1) ||
                GlobalController.Instance.IsEvent(2, 0))
            {
                goEventIcon.SetActive(true);
            }
            else
                goEventIcon.SetActive(false);

            // Only the first activation can ask for stage info, and only while the progress list
            // is empty; later activations just redraw the ranking text.
            if (!bRefreshTime)
            {
                if (CharacterStorage.Current.BossCombatList.Count == 0)
                   NetworkScript.Instance.SendPVBInfo();

                bRefreshTime = true;
            }
            else
            {
                RankingInfoTextRefresh();
            }

            PvbPlayPointRefresh();

            // Reset before the selection is chosen below, so nothing stays from the previous
            // visit.
            nSelectStage = -1;
            nSelectTab = 0;

            if (GlobalController.LobbyToPrevUI)
            {
                GlobalController.LobbyToPrevUI = false;
                // LoadStage holds the stage offset by 10000, so returning from stage 10003
                // reselects stage 3.
                nSelectStage = GlobalController.LoadStage - 10000;
            }
            else
            {
                // After ReceivePvB_InfoResult this count includes the appended 0 entry, so it
                // points at the first unplayed stage.
                nSelectStage = CharacterStorage.Current.BossCombatList.Count;
            }
            
            SelectObj.SetActive(true);

            // The stage list spans all stage data, not just the stages the player has reached;
            // BossStageRefresh shows the rest as locked.
            ScrollViewStage.SetMaxItemCount(BossCombatData.Data.Length);
            ScrollViewStage.AutoScroll(nSelectStage - 1);

            // StageButtonUp treats its argument as a slot and adds the current StandIndex, so the
            // stage it selects depends on where AutoScroll left the window.
            StageButtonUp(nSelectStage);   

            // Opening always starts on the top-ranking tab, and the radio group is set to match.
            TabButtonUp(0);
            RadioGroup.SelectButton(0);

            // Friends are fetched only when the cached list is empty; a list that is already there
            // is only re-sorted by PvB score.
            if (CharacterStorage.Current.List_Firend.Count == 0)
            {
                NetworkScript.Instance.SendFriendList();
                // One-shot handler: on success it rebuilds List_Firend from the reply and sorts
                // it, and on any result it unregisters itself.
                NetworkScript.Instance.RegisterCallMethod(com.zalronix.p2.OneMessage.Type.FRIEND_LIST_RESULT, _message =>
                {
                    if (_message.result.Equals(com.zalronix.p2.OneMessage.ResultCode.RESULT_SUCCESS))
                    {
                        int size = _message.friendListResult.list.Count;
                        CharacterStorage.Current.List_Firend.Clear();
                        for (int i = 0; i < size; ++i)
                        {
                            com.zalronix.p2.OneMessage.Friend value = _message.friendListResult.list[i];
                            FriendInfo info = new FriendInfo();

                            info.uid1 = value.uid1;
                            info.uid2 = value.uid2;
                            info.nJob = value.job;
                            info.nLevel = value.lv;
                            info.strName = value.name;
                            info.strRandomNumber = value.id;
                            info.time = value.time;
                            info.bPointSend = value.point;
                            info.nPvBScore = value.pvbScore;
                            info.nPvPScore = value.pvpScore;

                            CharacterStorage.Current.List_Firend.Add(info);
                        }

                        CharacterStorage.Current.Sort_PvBFriendList();
                    }

                    NetworkScript.Instance.RegisterCallMethod(com.zalronix.p2.OneMessage.Type.FRIEND_LIST_RESULT, null);
                });
            }
            else
            {
                CharacterStorage.Current.Sort_PvBFriendList();
            }
		}
		else 
		{
            // Drops the monster sprite references before the object is destroyed.
            for (int i = 0; i < StageMonserIcon_1.Length; i++)
            {
                StageMonserIcon_1[i].sprite = null;
                StageMonserIcon_2[i].sprite = null;
            }

            goEventIcon.SetActive(false);

			// Destroy runs OnDestroy, which unregisters the network handlers.
			Destroy(gameObject);
		}
	}

    /// <summary>
    /// The ranking is cached and is requested again only when the saved receive time falls in a
    /// different time bucket than now, or when no cache can be read.
    /// </summary>
    void PvbPlayPointRefresh()
    {
        // 이전에 송신을 했는지 체크.
        string buffer = PlayerPrefs.GetString(string.Format("{0}PvbPlayPointRefreshTicks", CharacterStorage.Current.uid1));
        // The key is prefixed with uid1, so each character keeps its own timestamp; an empty value
        // means no ranking was ever received.
        if (string.IsNullOrEmpty(buffer))
        {
            NetworkScript.Instance.SendPVBRanking();
        }
        else
        {
            long conformity = long.Parse(buffer);
            // Integer division groups tick counts into buckets 36000000000 wide; a saved
            // 72000000001 and a current 107999999999 both give 2 and use the cache, while
            // 108000000000 gives 3 and refetches.
            long nowConformity = GlobalController.NowDelayTicks / 36000000000;
            long prevConformity = conformity / 36000000000;
            if(nowConformity == prevConformity)
            {
                // Loads the JSON cache only when LRankInfo is still null; a missing or unreadable
                // cache leaves it null and falls through to a server request.
                RankingDataRefresh();
                if (LRankInfo == null)
                {
                    NetworkScript.Instance.SendPVBRanking();
                    return;
                }
                // The cached list length replaces the default 20, so the scroll view never shows
                // more rows than there is data for.
                nTopRankingMax = LRankInfo.Count;
                RankingInfoTextRefresh();
                ScrollViewRanking.SetMaxItemCount(nTopRankingMax);
            }
            else
            {
                NetworkScript.Instance.SendPVBRanking();
            }
        }
    }

	/// <summary>
	/// Closes this lobby and reopens the world map, and also closes the ranker-info popup so it
	/// does not outlive the lobby.
	/// </summary>
	public override void OnBackPressed()
	{
        cPopupMgr.SetActiveWindow(E_UI_Index.PVBLOBBY, false);
        cPopupMgr.SetActiveWindow(E_UI_Index.WORLDMAP, true);

        if (cPopupMgr.IsOpenPopup(E_UI_Index.RANKERINFOMATION))
        {
            cPopupMgr.ShowPopup(E_UI_Index.RANKERINFOMATION, false);
        }
    }


    public void OnBaseButtonUp( int _nBtn )
	{
        // 0 is back, 1 opens the map of the selected stage, 2 opens the PvB help; other values do
        // nothing.
        switch (_nBtn)
        {
            case 0:
                OnBackPressed();
                break;
            case 1:
                // nSelectStage is the chosen 1-based stage; it is below 1 until a stage is chosen,
                // and the map cannot open then. The map popup takes a 0-based stage index.
                if (nSelectStage > 0)
                {
                    if (cPopupMgr.IsOpenPopup(E_UI_Index.RANKERINFOMATION))
                    {
                        cPopupMgr.ShowPopup(E_UI_Index.RANKERINFOMATION, false);
                    }

                    Pop_BossStageMap Stage = (Pop_BossStageMap)cPopupMgr.ShowPopup(E_UI_Index.BOSSCOMBATSTAGEMAP, true);
                    Stage.ShowPopUp(nSelectStage - 1);
                }
                break;
            case 2:
                Pop_Help popup = (Pop_Help)cPopupMgr.ShowPopup(E_UI_Index.HELP, true);
                popup.SetHelpType(Pop_Help.eHelpType.E_PVB);
                break;
        }

        return;
	}

    public void StageButtonUp(int nBtn)
    {
        // nBtn is the slot within the visible window. StandIndex is the scroll offset, and their
        // sum is the 1-based stage number. Slot 0 at StandIndex 0 gives 0, which is no stage.
        int nSelectIndex = nBtn + ScrollViewStage.StandIndex;
        if (nSelectIndex < 1) return;
        // With no progress data there is nothing to select, and indexes past the list are stages
        // the player has not reached.
        if (CharacterStorage.Current.BossCombatList.Count == 0) return;
        if (nSelectIndex > CharacterStorage.Current.BossCombatList.Count) return;
        // A stage whose flag value is 7 has all three difficulties cleared and cannot be selected;
        // the highlight stays where it was.
        if (CharacterStorage.Current.BossCombatList[nSelectIndex - 1] == 7)
            return;

        nSelectStage = nSelectIndex;
        Transform highLight = SelectObj.transform;
        // The highlight object is moved under the slot's child, so it scrolls with that slot until
        // ReplaceTriggerStage moves it again.
        highLight.SetParent(ScrollViewStage.transform.GetChild(nBtn).transform);

        highLight.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        highLight.localPosition = Vector2.zero;
    }
    
    /// <summary>
    /// Called by the radio group and by SetActive; any value other than 0 or 1 sets a row count of
    /// 0 and leaves nSelectTab unchanged.
    /// </summary>
    public void TabButtonUp(int nBtn)
    {
        int nTabCount = 0;
        switch (nBtn)
        {
            case 0:
                nTabCount = nTopRankingMax;
                nSelectTab = 0;
                break;
            case 1:
                nTabCount = CharacterStorage.Current.List_Firend.Count;
                nSelectTab = 1;
                break;
        }
        
        // Redraw happens before the count and index reset, and those also trigger a redraw through
        // the scroll view if it calls Replace.
        RankingInfoTextRefresh();
        ScrollViewRanking.SetMaxItemCount(nTabCount);
        ScrollViewRanking.ResetIndex(0);
    }

    /// <summary>
    /// The index arithmetic matches RankingInfoTextRefresh: slot plus StandIndex minus 1 is the
    /// 0-based row, so the top slot at offset 0 maps to -1 and is ignored.
    /// </summary>
    public void OnButtonRankingInfoOpen(int _nBtn)
    {
        if (nSelectTab == 0)
        {
            if (LRankInfo == null)
            {
                return;
            }

            if (LRankInfo.Count > 0)
            {
                int nIndex = _nBtn + ScrollViewRanking.StandIndex - 1;
                if (nIndex < 0) return;
                if (nIndex >= LRankInfo.Count) return;

                long uid1 = LRankInfo[nIndex].uid1;
                long uid2 = LRankInfo[nIndex].uid2;
                NetworkScript.Instance.SendRankerInfo(uid1, uid2);
                // One-shot handler for the ranker details; it reuses an open ranker popup or opens
                // one, fills it on success, and always unregisters itself.
                NetworkScript.Instance.RegisterCallMethod(com.zalronix.p2.OneMessage.Type.HERO_INFO_RESULT, message =>
                {
                    if (message.result.Equals(com.zalronix.p2.OneMessage.ResultCode.RESULT_SUCCESS))
                    {
                        Pop_RankerInfomation popup = cPopupMgr.GetUI<Pop_RankerInfomation>(E_UI_Index.RANKERINFOMATION);
                        if (popup == null) 
                            popup = (Pop_RankerInfomation)cPopupMgr.ShowPopup(E_UI_Index.RANKERINFOMATION, true);

                        // The row is read again through nIndex when the reply arrives, not when
                        // the button is pressed.
                        popup.CharacterSettingCallFunc(LRankInfo[nIndex].nJob, LRankInfo[nIndex].nLv,
                                                       LRankInfo[nIndex].szName, message);
                    }

                    NetworkScript.Instance.RegisterCallMethod(com.zalronix.p2.OneMessage.Type.HERO_INFO_RESULT, null);
                });
            }
        }
        else
        {
            // The friend branch has no null or empty check beyond the bounds test, because
            // List_Firend is read as a list that already exists.
            List<FriendInfo> friend = CharacterStorage.Current.List_Firend;
            int nIndex = _nBtn + ScrollViewRanking.StandIndex - 1;
            if (nIndex < 0) return;
            if (nIndex >= friend.Count) return;

            long uid1 = friend[nIndex].uid1;
            long uid2 = friend[nIndex].uid2;
            NetworkScript.Instance.SendRankerInfo(uid1, uid2);
            NetworkScript.Instance.RegisterCallMethod(com.zalronix.p2.OneMessage.Type.HERO_INFO_RESULT, message =>
            {
                if (message.result.Equals(com.zalronix.p2.OneMessage.ResultCode.RESULT_SUCCESS))
                {
                    Pop_RankerInfomation popup = cPopupMgr.GetUI<Pop_RankerInfomation>(E_UI_Index.RANKERINFOMATION);
                    if (popup == null)
                        popup = (Pop_RankerInfomation)cPopupMgr.ShowPopup(E_UI_Index.RANKERINFOMATION, true);

                    popup.CharacterSettingCallFunc(friend[nIndex].nJob, friend[nIndex].nLevel,
                                                    friend[nIndex].strName, message);
                }

                NetworkScript.Instance.RegisterCallMethod(com.zalronix.p2.OneMessage.Type.HERO_INFO_RESULT, null);
            });
        }
    }
    #endregion

	#region SUB_FUNCTIONS
    /// <summary>
    /// Scroll callback for the ranking view; the new offset is read from
    /// ScrollViewRanking.StandIndex inside the refresh, not from this argument.
    /// </summary>
    void ReplaceTriggerRanking(int StandIndex)
    {
        RankingInfoTextRefresh();
    }

    /// <summary>
    /// Scroll callback for the stage view: repositions the highlight for the new offset, then
    /// redraws the six slots.
    /// </summary>
    void ReplaceTriggerStage(int StandIndex)
    {
        Transform highLight = SelectObj.transform;
        // The selected stage's slot is nSelectStage minus StandIndex; stage 8 at offset 5 lands in
        // slot 3, and anything outside 0 to 5 is not visible.
        if (nSelectStage - StandIndex >= 0 &&
            nSelectStage - StandIndex < 6)
        {
            highLight.SetParent(ScrollViewStage.transform.GetChild(nSelectStage - StandIndex).transform);
            highLight.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            highLight.localPosition = Vector2.zero;
        }
        else
        {
            // The highlight cannot be parented to a visible slot here, so it is pushed far off to
            // the side instead of being hidden.
            highLight.localPosition = new Vector2(100000.0f, 0.0f);
        }
        BossStageRefresh();
    }

    /// <summary>
    /// Redraws the six stage slots from BossCombatData and the player's clear flags for the current
    /// scroll offset.
    /// </summary>
    void BossStageRefresh()
    {        
        for (int i = 0; i < nStageViewCount; ++i)
        {
            // Slot plus offset minus 1 gives the 0-based stage index; the slot that maps to -1 and
            // slots past the data are left unchanged.
            int nIndex = i + ScrollViewStage.StandIndex - 1;
            if (nIndex < 0) continue;
            if (nIndex >= BossCombatData.Data.Length) continue;
            
            // A stage beyond the progress list is locked: no clear marks and default icons, and
            // its number, name and attribute texts are not rewritten.
            if (nIndex >= CharacterStorage.Current.BossCombatList.Count)
            {
                StageLackImage[i].enabled = true;
                StageClearImage[i].enabled = false;
                StageLevelClear_1[i].enabled = false;
                StageLevelClear_2[i].enabled = false;
                StageLevelClear_3[i].enabled = false;

                // Card image 0 is the fallback icon, used here and whenever a stage's iconUID is
                // 0.
                StageMonserIcon_1[i].sprite = cPopupMgr.GetCardImg(0);
                StageMonserIcon_2[i].sprite = cPopupMgr.GetCardImg(0);
            }
            else
            {
                StageLackImage[i].enabled = false;
                // Value 7 means normal, hard and hell are all cleared, which is also the value
                // StageButtonUp refuses to select.
                if (CharacterStorage.Current.BossCombatList[nIndex] == 7)
                {
                    StageClearImage[i].enabled = true;
                }
                else
                {
                    StageClearImage[i].enabled = false;
                }
                

                int nStageNumber = nIndex + 1;
                BvpStage_Number[i].text = nStageNumber.ToString();
                BvpStage_MapName[i].text = BossCombatData.Data[nIndex].name;
                BvpStage_Atribute[i].text = COptionFunction.AttributeFunction(BossCombatData.Data[nIndex].eAttribute[0]);
                
                // Monster icons are looked up by the icon UID plus 10000, the same offset used
                // elsewhere for stage numbers.
                if (BossCombatData.Data[nIndex].iconUID[0] != 0)
                {
                    StageMonserIcon_1[i].sprite = cPopupMgr.GetCardImg(10000 + BossCombatData.Data[nIndex].iconUID[0]);
                }
                else
                {
                    StageMonserIcon_1[i].sprite = cPopupMgr.GetCardImg(0);
                }

                if (BossCombatData.Data[nIndex].iconUID[1] != 0)
                {
                    StageMonserIcon_2[i].sprite = cPopupMgr.GetCardImg(10000 + BossCombatData.Data[nIndex].iconUID[1]);
                }
                else
                {
                    StageMonserIcon_2[i].sprite = cPopupMgr.GetCardImg(0);
                }
                
                // These checks are a bit test on the flag value: mark 1 lights for any value with
                // bit 1 (1, 3, 5, 7), so 5, which is normal plus hell, lights marks 1 and 3.
                if (CharacterStorage.Current.BossCombatList[nIndex] == nNormalClear ||
                         CharacterStorage.Current.BossCombatList[nIndex] == 3 ||
                         CharacterStorage.Current.BossCombatList[nIndex] == 7 ||
                         CharacterStorage.Current.BossCombatList[nIndex] == 5)
                {
                    StageLevelClear_1[i].enabled = true;
                }
                else
                {
                    StageLevelClear_1[i].enabled = false;
                }

                // Mark 2 is the hard bit (2): lit for 2, 3, 6 and 7.
                if (CharacterStorage.Current.BossCombatList[nIndex] == nHardClear ||
                             CharacterStorage.Current.BossCombatList[nIndex] == 3 ||
                             CharacterStorage.Current.BossCombatList[nIndex] == 7 ||
                             CharacterStorage.Current.BossCombatList[nIndex] == 6)
                {
                    StageLevelClear_2[i].enabled = true;
                }
                else
                {
                    StageLevelClear_2[i].enabled = false;
                }

                // Mark 3 is the hell bit (4): lit for 4, 5, 6 and 7.
                if (CharacterStorage.Current.BossCombatList[nIndex] == nHellClear ||
                             CharacterStorage.Current.BossCombatList[nIndex] == 5 ||
                             CharacterStorage.Current.BossCombatList[nIndex] == 7 ||
                             CharacterStorage.Current.BossCombatList[nIndex] == 6)
                {
                    StageLevelClear_3[i].enabled = true;
                }
                else
                {
                    StageLevelClear_3[i].enabled = false;
                }
            }
        }
    }

    /// <summary>
    /// Redraws the player's own row, then the five visible rows of the current tab.
    /// </summary>
    void RankingInfoTextRefresh()
    {
        // Character UIDs are 1-based and the shared Icon array is 0-based, hence the minus 1; the
        // same rule applies to row job icons below.
        MyRankingCharacterIcon.sprite = CharacterStorage.Icon[CharacterStorage.Current.CharacData.nUID - 1];
        // With zero points the player is shown as unranked ("-") whatever pvbMyRanking holds.
        if(CharacterStorage.Current.pvbPoint == 0)
            MyBvpRanking_Ranking.text = "-";
        else
            MyBvpRanking_Ranking.text = CharacterStorage.Current.pvbMyRanking.ToString();
        MyBvpRanking_Level.text = CharacterStorage.Current.level.ToString();
        MyBvpRanking_Job.text = LanguageData.LoadString("Job_" + CharacterStorage.Current.CharacData.nUID);
        MyBvpRanking_Name.text = CharacterStorage.Current.name;
        MyBvpRanking_BvpPoint.text = CharacterStorage.Current.pvbPoint.ToString();

        // With no ranking data yet the five rows keep whatever they showed before.
        if (nSelectTab == 0)
        {
            if (LRankInfo == null)
            {
                return;
            }

            if (LRankInfo.Count > 0)
            {
                for (int i = 0; i < nRankingViewCount; ++i)
                {
                    // Row index is slot plus offset minus 1; at offset 3 slot 2 shows row 4, which
                    // is drawn as rank 5.
                    int nIndex = i + ScrollViewRanking.StandIndex - 1;
                    if (nIndex < 0) continue;
                    if (nIndex >= LRankInfo.Count)
                    {
                        // Slots past the end of the list are blanked and given the empty icon, so
                        // rows from a longer list do not linger.
                        BvpRanking_Ranking[i].text = null;
                        BvpRanking_Level[i].text = null;
                        BvpRanking_Job[i].text = null;
                        BvpRanking_Name[i].text = null;
                        BvpRanking_BvpPoint[i].text = null;

                        RankingCharacterIcon[i].sprite = cPopupMgr.GetZeroIcon();
                    }
                    else
                    {
                        // The rank is the row's position in the list, but a row with a zero score
                        // is shown as unranked ("-").
                        int nRank = nIndex + 1;
                        if(LRankInfo[nIndex].nScore == 0)
                            BvpRanking_Ranking[i].text = "-";
                        else
                            BvpRanking_Ranking[i].text = nRank.ToString();

                        BvpRanking_Level[i].text = LRankInfo[nIndex].nLv.ToString();
                        BvpRanking_Job[i].text = LanguageData.LoadString("Job_" + LRankInfo[nIndex].nJob);
                        BvpRanking_Name[i].text = LRankInfo[nIndex].szName;
                        BvpRanking_BvpPoint[i].text = LRankInfo[nIndex].nScore.ToString();

                        RankingCharacterIcon[i].sprite = CharacterStorage.Icon[LRankInfo[nIndex].nJob - 1];
                    }
                }                
            }
        }
        else
        {
            // Friends are ranked by position in the list that Sort_PvBFriendList ordered, with
            // zero-score friends shown as "-".
            List<FriendInfo> friend = CharacterStorage.Current.List_Firend;
            for (int i = 0; i < nRankingViewCount; ++i)
            {
                int nIndex = i + ScrollViewRanking.StandIndex - 1;
                if (nIndex < 0) continue;
                if (nIndex >= friend.Count)
                {
                    BvpRanking_Ranking[i].text = null;
                    BvpRanking_Level[i].text = null;
                    BvpRanking_Job[i].text = null;
                    BvpRanking_Name[i].text = null;
                    BvpRanking_BvpPoint[i].text = null;
                    RankingCharacterIcon[i].sprite = cPopupMgr.GetZeroIcon();
                }
                else
                {
                    int nRank = nIndex + 1;
                    if (friend[nIndex].nPvBScore == 0)
                        BvpRanking_Ranking[i].text = "-";
                    else
                        BvpRanking_Ranking[i].text = nRank.ToString();


                    BvpRanking_Level[i].text = friend[nIndex].nLevel.ToString();
                    BvpRanking_Job[i].text = LanguageData.LoadString("Job_" + friend[nIndex].nJob);
                    BvpRanking_Name[i].text = friend[nIndex].strName;
                    BvpRanking_BvpPoint[i].text = friend[nIndex].nPvBScore.ToString();
                    RankingCharacterIcon[i].sprite = CharacterStorage.Icon[friend[nIndex].nJob - 1];
                }
            }
        }
    }
	#endregion

    /// <summary>
    /// Fills LRankInfo from the JSON cache only when it is null; otherwise the list in memory is
    /// kept.
    /// </summary>
    void RankingDataRefresh()
    {
        if (LRankInfo == null)
        {
            // Unlike the timestamp key, this cache key has no uid1 prefix.
            string temp = PlayerPrefs.GetString("PvBTopRanking");
            
            if (!string.IsNullOrEmpty(temp))
            {
                try
                {
                    // A JSON string that fails to parse is caught below, and LRankInfo stays null
                    // so the caller requests the ranking from the server.
                    RankInfoList saved = JsonUtility.FromJson<RankInfoList>(temp);
                    if (saved != null)
                        LRankInfo = saved.list;
                }
                catch (System.ArgumentException)
                {
                    LRankInfo = null;
                }
            }
        }
    }
	#region PACKET_FUNCTION
    /// <summary>
    /// Success replaces the whole list, stores the receive time and the JSON cache, then resizes
    /// and redraws the ranking view; a failed reply changes nothing.
    /// </summary>
    void ReceivePvB_TopRankingInfo(com.zalronix.p2.OneMessage message)
    {
        if (message.result.Equals(com.zalronix.p2.OneMessage.ResultCode.RESULT_SUCCESS))
        {
            if (LRankInfo == null)
            {
                // The existing list is cleared rather than replaced, so references to it see the
                // new rows.
                LRankInfo = new List<RankInfo>();
            }
            else
            {
                LRankInfo.Clear();
            }
            // The time is saved even if the reply has no ranking body, and that starts a new cache
            // period for PvbPlayPointRefresh.
            PlayerPrefs.SetString(string.Format("{0}PvbPlayPointRefreshTicks", CharacterStorage.Current.uid1),
                                    GlobalController.NowTicks.ToString());
            PlayerPrefs.Save();
            if (message.pvbRankingResult != null)
            {
                for (int i = 0; i < message.pvbRankingResult.rankInfo.Count; ++i)
                {
                    // RankInfo is built without new, so every one of its fields must be assigned
                    // before Add, or the compiler rejects the use.
                    RankInfo info;
                    info.nJob = message.pvbRankingResult.rankInfo[i].job;
                    info.szName = message.pvbRankingResult.rankInfo[i].name;
                    info.nLv = message.pvbRankingResult.rankInfo[i].lv;
                    info.nScore = message.pvbRankingResult.rankInfo[i].score;
                    info.uid1 = message.pvbRankingResult.rankInfo[i].uid1;
                    info.uid2 = message.pvbRankingResult.rankInfo[i].uid2;
                    LRankInfo.Add(info);
                }
            }
             
            // Saved after the copy so the cache always matches the list just received.
            RankInfoList saved = new RankInfoList();
            saved.list = LRankInfo;
            PlayerPrefs.SetString("PvBTopRanking", JsonUtility.ToJson(saved));
            PlayerPrefs.Save();

            // The tab's row count follows the received list, which also covers the default-20 case
            // from before any data.
            nTopRankingMax = LRankInfo.Count;
            ScrollViewRanking.SetMaxItemCount(nTopRankingMax);
            RankingInfoTextRefresh();
        }
    }

    /// <summary>
    /// Rebuilds the player's progress list from the reply, then selects and scrolls to the first
    /// unplayed stage.
    /// </summary>
    void ReceivePvB_InfoResult(com.zalronix.p2.OneMessage message)
    {
        if (message.result.Equals(com.zalronix.p2.OneMessage.ResultCode.RESULT_SUCCESS))
        {
            // Cleared first so repeated replies do not append duplicate stages.
            CharacterStorage.Current.BossCombatList.Clear();
            CharacterStorage.Current.SetPVBPoint(message.pvbInfoResult.score);
            CharacterStorage.Current.pvbMyRanking = message.pvbInfoResult.rank;

            for (int i = 0; i < message.pvbInfoResult.clearInfo.Count; ++i)
            {
                CharacterStorage.Current.BossCombatList.Add(message.pvbInfoResult.clearInfo[i]);
            }

            // The extra 0 entry, with no clear bits, adds the next stage as reachable, so
            // StageButtonUp accepts it and BossStageRefresh draws it unlocked.
            CharacterStorage.Current.BossCombatList.Add(0);

            // With three cleared stages the list has four entries, so stage 4 becomes the
            // selection.
            nSelectStage = CharacterStorage.Current.BossCombatList.Count;
            BossStageRefresh();
            RankingInfoTextRefresh();

            // Scrolls so the selected stage is in view, then moves the highlight by the
            // stage-number-as-slot rule of StageButtonUp.
            ScrollViewStage.AutoScroll(nSelectStage - 1);
            StageButtonUp(nSelectStage);   
        }
    }
    #endregion

    #region DESTROY
    /// <summary>
    /// Unregisters the handlers from Awake and drops widget references and fonts so that this
    /// destroyed object holds no assets.
    /// </summary>
    public override void OnDestroy()
    {
        base.OnDestroy();
        
        // The handlers are cleared only while a NetworkScript instance exists.
        if (NetworkScript.IsInstance)
        {
            NetworkScript.Instance.RegisterCallMethod(com.zalronix.p2.OneMessage.Type.PVB_RANKING_RESULT, null);
            NetworkScript.Instance.RegisterCallMethod(com.zalronix.p2.OneMessage.Type.PVB_INFO_RESULT, null);
        }

        // Font references are cleared on each text before the text reference itself is nulled,
        // since the text is reached through that reference.
        ScrollViewRanking = null;
        ScrollViewStage = null;
        for (int i = 0; i < backgroundPiece.Length; ++i)
        {
            backgroundPiece[i].sprite = null;
        }
        backgroundPiece = null;
        RadioGroup = null;
        MyRankingCharacterIcon = null;
        MyBvpRanking_Ranking.font = null;
        MyBvpRanking_Level.font = null;
        MyBvpRanking_Job.font = null;
        MyBvpRanking_Name.font = null;
        MyBvpRanking_BvpPoint.font = null;
        MyBvpRanking_Ranking = null;
        MyBvpRanking_Level = null;
        MyBvpRanking_Job = null;
        MyBvpRanking_Name = null;
        MyBvpRanking_BvpPoint = null;
        for (int i = 0; i < nRankingViewCount; ++i)
        {
            RankingCharacterIcon[i] = null;
            BvpRanking_Ranking[i].font = null;
            BvpRanking_Level[i].font = null;
            BvpRanking_Job[i].font = null;
            BvpRanking_Name[i].font = null;
            BvpRanking_BvpPoint[i].font = null;
            BvpRanking_Ranking[i] = null;
            BvpRanking_Level[i] = null;
            BvpRanking_Job[i] = null;
            BvpRanking_Name[i] = null;
            BvpRanking_BvpPoint[i] = null;
        }
        for (int i = 0; i < nStageViewCount; ++i)
        {
            StageMonserIcon_1[i] = null;
            StageMonserIcon_2[i] = null;
            BvpStage_Number[i].font = null;
            BvpStage_MapName[i].font = null;
            BvpStage_Atribute[i].font = null;
            BvpStage_Number[i] = null;
            BvpStage_MapName[i] = null;
            BvpStage_Atribute[i] = null;
            StageLevelClear_1[i] = null;
            StageLevelClear_2[i] = null;
            StageLevelClear_3[i] = null;
            StageLackImage[i] = null;
            StageClearImage[i] = null;
        }

        SelectObj = null;

        // The list is cleared before the reference is dropped; the PlayerPrefs cache is left in
        // place for the next lobby instance.
        if (LRankInfo != null)
        {
            LRankInfo.Clear();
            LRankInfo = null;
        }
    }
    #endregion
}
