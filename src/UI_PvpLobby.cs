/*
 * Runs the PvP lobby window: it shows the player's standing, fills a ranking list for the selected
 * tab, and starts matchmaking that ends in the fight. Awake hooks the tab and scroll callbacks and
 * registers network handlers for the info and matching replies. SetActive(true) draws the cached
 * standing, asks the server for fresh values and opens tab 0; ReceivePvP_Info stores the reply in
 * CharacterStorage.Current and redraws. The start button checks soul and today's wins before
 * StartMatching. ReceivePvP_Matching builds the opponent into CharacterStorage.OtherCharacter and
 * runs PvpMatchingAni, which enters the game. TabButtonUp fills LRankInfo and
 * ReplaceTriggerRanking reads it together with nSelectTab.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using com.zalronix.p2;
using FenneVo;

/// <summary>
/// PvP lobby (arena): the player's standing, the ranking tabs (0 top, 1 friends) and the start
/// button, which matches like PvpResultWindow's rematch and then goes to the fight.
/// </summary>
public class UI_PvpLobby : UI_Root
{
	#region VARIABLES
    // InfomationText
    public Text MyPvp_Level;
    public Text MyPvp_Name;
    public Text MyPvp_Ranking;
    public Text MyPvp_Score;
    /// <summary>
    /// MyInfoRefresh fills this with the win and lose counts in a fixed format string.
    /// </summary>
    public Text MyPvp_Record;

    // RankingScroll
    public SoaScrollView ScrollViewRanking;
    /// <summary>
    /// ReplaceTriggerRanking indexes these arrays by on-screen row 0 to nRankingViewCount - 1, so
    /// each needs at least that many slots; Unity's serialized inspector size replaces the size 6
    /// set in the initializer.
    /// </summary>
    public Image[] RankingCharacterIcon = new Image[6];
    public Text[] PvpRanking_Ranking = new Text[6];
    public Text[] PvpRanking_Level = new Text[6];
    public Text[] PvpRanking_Job = new Text[6];
    public Text[] PvpRanking_Name = new Text[6];
    public Text[] PvpRanking_Score = new Text[6];

    // TabBtn
    public Radio_Group RadioGroup;

    /// <summary>
    /// Lets SetActive ignore a call that repeats the current state; it starts false, so the first
    /// SetActive(true) always runs.
    /// </summary>
    private bool bActive = false;
    /// <summary>
    /// ReplaceTriggerRanking reads it to pick the rank number, and the async replies read it to
    /// decide whether to redraw.
    /// </summary>
    private int nSelectTab = 0;
    /// <summary> The tutorial points at RankingBtn_6, so the list shows six rows. </summary>
    private const int nRankingViewCount = 6;
    /// <summary> PvpResultWindow enables a rematch from 2 soul. </summary>
    private const int nNeedSoul = 2;
    /// <summary> Rows of the selected tab: the player's own entry (the only ranking the client holds), or friends by PvP score. </summary>
    private List<RankInfo> LRankInfo = new List<RankInfo>();
    #endregion

	#region MONOBEHAVIOURS
    protected override void Awake()
    {
        // The tab and scroll callbacks are hooked up before base.Awake, so they are already in
        // place if anything in it selects a tab or scrolls.
        RadioGroup.SelectCall = TabButtonUp;
        ScrollViewRanking.Replace = ReplaceTriggerRanking;

        // These two handlers stay registered for the window's whole life; OnDestroy registers null
        // for the same two types.
        NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.PVP_MATCHINGRESULT, ReceivePvP_Matching);
        NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.PVP_INFO_RESULT, ReceivePvP_Info);

		base.Awake();

        SetActiveObj(true);

        // SetParent keeps the world transform by default, so the local scale is set back to one
        // afterwards to match the parent window.
        MyTransform.SetParent(cPopupMgr.Window);
        MyTransform.localScale = Vector3.one;
	}
	#endregion

	#region PUBLIC_FUNCTIONS
	public override void SetActive(bool bActive)
	{
		// Because of this early return, a second SetActive(true) does not send another SendPVPInfo
		// request or rebuild the tab.
		if (this.bActive == bActive)
			return;
		this.bActive = bActive;

		if (bActive)
		{
            // The main camera is placed 10 units back along z from basePosition.
            Camera.main.transform.position = basePosition + new Vector3(0.0f, 0.0f, -10.0f);

            // The cached values appear right away; ReceivePvP_Info later overwrites them when the
            // server answers SendPVPInfo.
            MyInfoRefresh();
            NetworkScript.Instance.SendPVPInfo();

            TabButtonUp(0);
            RadioGroup.SelectButton(0);
		}
		else
		{
			// Deactivating destroys the whole window, so each visit builds a new one and OnDestroy
			// removes its handlers.
			Destroy(gameObject);
		}
	}

	public override void OnBackPressed()
	{
        // The lobby is switched off first, which destroys it through SetActive(false), and only
        // then is the world map shown.
        cPopupMgr.SetActiveWindow(E_UI_Index.PVPLOBBY, false);
        cPopupMgr.SetActiveWindow(E_UI_Index.WORLDMAP, true);
	}

    public void OnBaseButtonUp(int _nBtn)
	{
        // Button indices: 0 back, 1 start matching, 2 help; any other value does nothing.
        switch (_nBtn)
        {
            case 0:
                OnBackPressed();
                break;
            case 1:
                // With fewer than nNeedSoul soul, only the warning is shown and no matching
                // request is sent.
                if (CharacterStorage.CharacSoul < nNeedSoul)
                {
                    Pop_CommonWarning popup = (Pop_CommonWarning)cPopupMgr.ShowPopup(E_UI_Index.COMMONWARNING, true);
                    popup.Replace(E_Warning_Type.SOUL_LACK);
                }
                // At 20 or more wins today no reward soul is given, so the player confirms first.
                else if (CharacterStorage.Current.winCount >= 20)
                {
                    // The popup closes on either answer, and matching starts only when the player
                    // picks Ok.
                    GlobalController.Instance.OpenPopUp(SystemPopUp.E_Type.PvpWinCountOver, null, (popup, eSP) =>
                    {
                        popup.Close();
                        if (eSP == E_SP.Ok)
                            StartMatching();
                    });
                }
                else
                {
                    StartMatching();
                }
                break;
            case 2:
                Pop_Help help = (Pop_Help)cPopupMgr.ShowPopup(E_UI_Index.HELP, true);
                help.SetHelpType(Pop_Help.eHelpType.E_PVP);
                break;
        }
	}

    public void TabButtonUp(int nBtn)
    {
        // LRankInfo is cleared before the friend list is fetched, so while tab 1 waits for the
        // reply the scroll shows zero rows.
        nSelectTab = nBtn;
        LRankInfo.Clear();
        if (nSelectTab == 0)
        {
            // Tab 0 always holds exactly one row, built from the player's own cached values.
            CharacterInfo my = CharacterStorage.Current;
            RankInfo info = new RankInfo();
            // CharacData.nUID holds the job id here; ReceivePvP_Matching sets it from result.job
            // in the same way.
            info.nJob = my.CharacData.nUID;
            info.szName = my.name;
            info.nLv = my.level;
            info.nScore = my.score;
            LRankInfo.Add(info);
        }
        else if (CharacterStorage.Current.List_Firend.Count == 0)
        {
            // The friend list is fetched once, then this tab is drawn again from it.
            NetworkScript.Instance.SendFriendList();
            // The handler is registered after the request is sent and removes itself on its first
            // call, so it runs only once per fetch.
            NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.FRIEND_LIST_RESULT, message =>
            {
                NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.FRIEND_LIST_RESULT, null);
                // On failure or an empty reply List_Firend stays empty, so the next switch to tab
                // 1 sends the request again.
                if (!message.result.Equals(OneMessage.ResultCode.RESULT_SUCCESS) || message.friendListResult.list.Count == 0)
                    return;
                foreach (OneMessage.Friend value in message.friendListResult.list)
                {
                    FriendInfo friend = new FriendInfo();
                    friend.uid1 = value.uid1;
                    friend.uid2 = value.uid2;
                    friend.nJob = value.job;
                    friend.nLevel = value.lv;
                    friend.strName = value.name;
                    friend.strRandomNumber = value.id;
                    friend.time = value.time;
                    friend.bPointSend = value.point;
                    friend.nPvBScore = value.pvbScore;
                    friend.nPvPScore = value.pvpScore;
                    CharacterStorage.Current.List_Firend.Add(friend);
                }
                // The Unity null check skips the redraw if the window has been destroyed
                // meanwhile. The redraw also needs tab 1 to still be selected, and with the list
                // now filled it goes to the else branch.
                if (this != null && nSelectTab == 1)
                    TabButtonUp(1);
            });
        }
        else
        {
            // The rank shown for a friend is its position in the list after this call, so the
            // order set here decides the numbers.
            CharacterStorage.Current.Sort_PvPFriendList();
            foreach (FriendInfo friend in CharacterStorage.Current.List_Firend)
            {
                RankInfo info = new RankInfo();
                info.nJob = friend.nJob;
                info.szName = friend.strName;
                info.nLv = friend.nLevel;
                info.nScore = friend.nPvPScore;
                LRankInfo.Add(info);
            }
        }

        // The scroll is sized to the row count, moved back to the top, and drawn at once rather
        // than waiting for a scroll event.
        ScrollViewRanking.SetMaxItemCount(LRankInfo.Count);
        ScrollViewRanking.ResetIndex(0);
        ReplaceTriggerRanking(0);
    }
	#endregion

    void MyInfoRefresh()
    {
        CharacterInfo my = CharacterStorage.Current;
        MyPvp_Level.text = my.level.ToString();
        MyPvp_Name.text = my.name;
        MyPvp_Ranking.text = my.score == 0 ? "-" : my.ranking.ToString();
        MyPvp_Score.text = my.score.ToString();
        MyPvp_Record.text = string.Format("{0}승 {1}패", my.win, my.lose);
    }

    /// <summary>
    /// The parameter is not read; row positions come from ScrollViewRanking.StandIndex.
    /// </summary>
    void ReplaceTriggerRanking(int StandIndex)
    {
        for (int i = 0; i < nRankingViewCount; ++i)
        {
            // Row i shows entry i + StandIndex - 1. With StandIndex 1, rows 0 to 5 show entries 0
            // to 5. With StandIndex 0, row 0 gets index -1 and is skipped, keeping what it showed
            // before.
            int nIndex = i + ScrollViewRanking.StandIndex - 1;
            if (nIndex < 0) continue;
            // Rows past the end of the list are blanked and given the zero icon, so a short friend
            // list leaves empty rows below it.
            if (nIndex >= LRankInfo.Count)
            {
                PvpRanking_Ranking[i].text = null;
                PvpRanking_Level[i].text = null;
                PvpRanking_Job[i].text = null;
                PvpRanking_Name[i].text = null;
                PvpRanking_Score[i].text = null;
                RankingCharacterIcon[i].sprite = cPopupMgr.GetZeroIcon();
                continue;
            }

            // A zero score is unranked. The top tab shows the server's ranking, the friend tab the place in the list.
            RankInfo info = LRankInfo[nIndex];
            if (info.nScore == 0)
                PvpRanking_Ranking[i].text = "-";
            else
                PvpRanking_Ranking[i].text = (nSelectTab == 0 ? CharacterStorage.Current.ranking : nIndex + 1).ToString();
            PvpRanking_Level[i].text = info.nLv.ToString();
            // The job name comes from the language key "Job_" followed by the job id, for example
            // "Job_3" for job 3.
            PvpRanking_Job[i].text = LanguageData.LoadString("Job_" + info.nJob);
            PvpRanking_Name[i].text = info.szName;
            PvpRanking_Score[i].text = info.nScore.ToString();
            // The icon table is indexed from job id 1, so job 1 uses Icon[0]; a job id of 0 would
            // index -1.
            RankingCharacterIcon[i].sprite = CharacterStorage.Icon[info.nJob - 1];
        }
    }

    /// <summary>
    /// Sends the matching request and shows the matching popup; closing it asks the server to
    /// stop, and the popup closes once the stop succeeds (as PvpResultWindow does).
    /// </summary>
    void StartMatching()
    {
        // The request is sent before the popup opens, and the popup's callback runs on any button,
        // always sending the stop request.
        NetworkScript.Instance.SendPVPMatching();
        GlobalController.Instance.OpenPopUp(SystemPopUp.E_Type.PVPCancel, null, (popup, eSP) =>
        {
            NetworkScript.Instance.SendPVPMatchingStop();
            NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.PVP_MATCHING_STOP_RESULT, message =>
            {
                if (message.result.Equals(OneMessage.ResultCode.RESULT_SUCCESS))
                {
                    popup.Close();
                }
                // The stop handler removes itself after the first reply whatever its result, so
                // after a failed stop the popup stays open and pressing it again registers a new
                // one.
                NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.PVP_MATCHING_STOP_RESULT, null);
            });
        });
    }

	#region PACKET_FUNCTION
    /// <summary> The server's standing (score, ranking, wins, losses) goes where the lobby and PvPStartAniInfo read it. </summary>
    void ReceivePvP_Info(OneMessage message)
    {
        // On failure the cached standing and the screen are left unchanged.
        if (!message.result.Equals(OneMessage.ResultCode.RESULT_SUCCESS))
            return;

        CharacterStorage.Current.score = message.pvpInfoResult.score;
        CharacterStorage.Current.ranking = message.pvpInfoResult.ranking;
        CharacterStorage.Current.win = message.pvpInfoResult.win;
        CharacterStorage.Current.lose = message.pvpInfoResult.lose;
        MyInfoRefresh();
        // Only tab 0 is rebuilt, because its single row copies the score and ranking that were
        // just stored.
        if (nSelectTab == 0)
            TabButtonUp(0);
    }

    /// <summary> Stores the opponent under OtherCharacter[0] as PvpResultWindow does, then goes to the fight. </summary>
    void ReceivePvP_Matching(OneMessage message)
    {
        if (!message.result.Equals(OneMessage.ResultCode.RESULT_SUCCESS))
            return;

        // A successful match closes the cancel popup, so its stop request is never sent.
        GlobalController.Instance.ClosePopup(SystemPopUp.E_Type.PVPCancel);

        var result = message.pvpMatchingResult;
        // The two sides are opposite: the player takes result.left and the opponent takes
        // !result.left.
        CharacterStorage.Current.leftRight = result.left;
        // Clearing first leaves key 0 free for the Add further down.
        CharacterStorage.OtherCharacter.Clear();

        stClientCharacterData characterData;
        CharacterData.CalculateState(result.job, result.lv, out characterData);
        CharacterInfo otherInfo = new CharacterInfo(result.uid1, result.uid2, result.name, result.lv, characterData);

        // Costume bits: 1 weapon, 2 armor, 4 decor.
        int view = System.Convert.ToInt32(result.cosnView.data);
        otherInfo.bShowCostume_Weapon = 0 < (1 & view);
        otherInfo.bShowCostume_Armor = 0 < (2 & view);
        otherInfo.bShowCostume_Decor = 0 < (4 & view);

        otherInfo.bIsBot = result.isBot;
        otherInfo.leftRight = !result.left;
        // nUID is set to the job id, the same meaning TabButtonUp gives it for the player.
        otherInfo.CharacData.nUID = result.job;
        otherInfo.ranking = result.ranking;
        otherInfo.score = result.score;

        for (int i = 0; i < result.item.Count; i++)
        {
            stIngameItemData stItem = ItemData.MixClientData(result.item[i]);
            // Each item goes to slot eKind - 1; if two items share a kind, the later one wins.
            otherInfo.WearItemData[(byte)stItem.eKind - 1] = stItem;
        }

        // Counter skills carry only their first level.
        for (int i = 0; i < result.skill.Count; i++)
        {
            E_Skill_Classify eSkillClassify = otherInfo.GetUIDToSkillClassify(result.skill[i].id);
            // The (byte) cast keeps only the low 8 bits, so a level of 300 would be stored as 44.
            otherInfo.SetSkillLevel(eSkillClassify, 0, (byte)result.skill[i].lv1);
            if (eSkillClassify != E_Skill_Classify.COUNTER_BUFF && eSkillClassify != E_Skill_Classify.COUNTER_ATTACK)
            {
                otherInfo.SetSkillLevel(eSkillClassify, 1, (byte)result.skill[i].lv2);
                otherInfo.SetSkillLevel(eSkillClassify, 2, (byte)result.skill[i].lv3);
            }
        }

        for (int i = 0; i < result.monsterCard.Count; i++)
        {
            // Cards are added in the order the message lists them.
            otherInfo.MonsterCardData.Add(CardData.MixClientData(result.monsterCard[i]));
        }

        CharacterStorage.OtherCharacter.Add(0, otherInfo);

        // Starting by name allows stopping by name, so a repeated match result restarts the
        // 2-second wait instead of running a second overlay.
        StopCoroutine("PvpMatchingAni");
        StartCoroutine("PvpMatchingAni");
    }
    #endregion

    /// <summary> Shows the VS overlay for 2 seconds, then enters the PvP stage (LoadStage 0). </summary>
    IEnumerator PvpMatchingAni()
    {
        Transform trfLoading = Instantiate(AssetManager.Load<GameObject>("PrefabSkill/UI/PvP_VS")).transform;
        // The overlay is parented to this window and made its last sibling so it draws on top;
        // destroying the lobby also destroys the overlay.
        trfLoading.SetParent(MyTransform);
        trfLoading.SetAsLastSibling();
        trfLoading.localPosition = Vector3.zero;
        trfLoading.localScale = Vector3.one;

        yield return new WaitForSeconds(2f);

        cPopupMgr.GotoInGame(0, 0);
    }

    #region DESTROY
    public override void OnDestroy()
    {
        base.OnDestroy();

        // IsInstance is checked before Instance is touched, so the handlers are only cleared while
        // the network singleton still exists.
        if (NetworkScript.IsInstance)
        {
            NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.PVP_MATCHINGRESULT, null);
            NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.PVP_INFO_RESULT, null);
        }

        ScrollViewRanking = null;
        RadioGroup = null;
        LRankInfo.Clear();
    }
    #endregion
}
