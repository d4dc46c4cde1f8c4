/*
 * Drives the friend popup: it fetches the friend list, pending requests and recommendations from
 * the server through NetworkScript, keeps them in local lists (the friend list itself in
 * CharacterStorage.Current), and paints six row slots per list from each scroll view's StandIndex.
 * Awake registers one result handler per friend message type and OnDestroy removes them, while the
 * friend-list handler is registered per request and removes itself after one reply. Button
 * handlers store the chosen row in subjectFriend and send a request, and the matching result
 * handler later edits the local lists through that same object. Opening the search tab chains two
 * requests, the pending-request list and then the recommendation list, so recommendations can be
 * filtered against pending requests. Closing destroys the whole GameObject.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

using FenneVo;
using LitJson;


public class UI_Friend : UI_Root
{    
	/// <summary>
	/// Number of row slots drawn for the friend list; Refresh walks this many entries of the friend
	/// slot arrays, so those arrays need at least this length.
	/// </summary>
	private const int nFirendViewCount = 6;
    /// <summary>
    /// Row slots for the pending-request list; OnDestroy also loops exactly this many times over
    /// its UI arrays.
    /// </summary>
    private const int nRequestWaitingFriendViewCount = 6;
    /// <summary>
    /// Row slots shared by recommendation and search results; Result_FriendRequest also uses it as
    /// the cap passed to SetMaxItemCount.
    /// </summary>
    private const int nList_RecommendationFriendViewCount = 6;

    // Tab 버튼
    public Radio_Group RadioGroup;

    public Transform trGameFriend;
    public Transform trFriendSearch;

    public SoaScrollView ScrollViewGameFriendList;
    public SoaScrollView ScrollViewRequestWaitingFriendList;
    public SoaScrollView ScrollViewRecommendationFriendList;

    /// <summary>
    /// Which tab is showing, stored as the int value of ERROREAR_FRIEND_RESULT; Refresh and
    /// Reset_FriendShipGiftButton branch on it.
    /// </summary>
    private int nSelectTabIndex = 0;

    /// <summary>
    /// The row last acted on by a button. Each result handler applies its change to this object, so
    /// a second click before a reply arrives points that reply at the newer row. List removal finds
    /// it because it is the same instance that was taken from the list.
    /// </summary>
    private FriendInfo subjectFriend;

    // 친구
    public Transform[] _trArrayFriend;

    public Image[] _ImgArrayFriendCharacterImage;
    public Text[] _TextArrayFriendLevel;
    public Text[] _TextArrayFriendName;
    public Text[] _TextArrayFriendFinalConnectionTime;

    public Button[] _BtnFriendShipPointGift;

    public Text _TextFriendTotal;

    // 수락대기
    public Transform[] _trArrayRequestWaitingFriend;

    public Image[] _ImgArrayRequestWaitingFriendCharacterImage;
    public Text[] _TextArrayRequestWaitingFriendLevel;
    public Text[] _TextArrayRequestWaitingFriendName;

    /// <summary>
    /// Filled by Result_FriendRequestList and also consulted to filter recommendations and search
    /// results.
    /// </summary>
    private List<FriendInfo> List_RequestWaitingFriend = new List<FriendInfo>();

    public InputField SearchName;

    // 추천친구
    public Transform[] _trArrayRecommendationFriend;

    public Image[] _ImgArrayRecommendationFriendCharacterImage;
    public Text[] _TextArrayRecommendationFriendLevel;
    public Text[] _TextArrayRecommendationFriendName;

    /// <summary>
    /// Recommendations from the empty-name query, after pending requesters, own characters and
    /// existing friends are filtered out.
    /// </summary>
    private List<FriendInfo> List_RecommendationFriend = new List<FriendInfo>();
    /// <summary>
    /// Results of a named search; while non-empty, this list takes the place of the recommendations
    /// in the shared slots and in OnButtonUp_RecommendationFriendAdd.
    /// </summary>
    private List<FriendInfo> List_SearchFriend = new List<FriendInfo>();

    public Text _TextMyAccountName;

    /// <summary>
    /// Set after accepting a request, so the next switch to the friend tab reloads the list from
    /// the server instead of keeping the locally appended entry.
    /// </summary>
    private bool bRequestFriendList;
    /// <summary>
    /// Lets the pending-request fetch, and the recommendation fetch it triggers, run only once per
    /// opening; SetActive(true) clears it.
    /// </summary>
    private bool bRecvFriendSearch;

    /// <summary>
    /// Marks that the next recommendation reply answers a named search rather than the default
    /// list; Result_FriendReCommendList reads and clears it.
    /// </summary>
    private bool bSearch = false;

    public Image[] background_UI_Main = new Image[2];
    public Image[] background_UI_Tab = new Image[2];
    protected override void Awake()
	{
		base.Awake();

        SetActiveObj(true);

        // Tab clicks from the radio group go to TabButtonUp, and scrolling any list calls a
        // Replace trigger, each of which just repaints through Refresh.
        RadioGroup.SelectCall = TabButtonUp;

        ScrollViewGameFriendList.Replace = ReplaceTriggerRequestWaitingFriendList;
        ScrollViewRequestWaitingFriendList.Replace = ReplaceTriggerRequestWaitingFriendList;
        ScrollViewRecommendationFriendList.Replace = ReplaceTriggerRecommendationFriendList;

        // Places the popup under the popup manager's window root and resets its scale.
        MyTransform.SetParent(cPopupMgr.Window);
        MyTransform.localScale = new Vector2(1, 1);

        // 수신기 설정(친구요청 리스트)
        NetworkScript.Instance.RegisterCallMethod(com.zalronix.p2.OneMessage.Type.FRIEND_REQUEST_LIST_RESULT, Result_FriendRequestList);

        // 수신기 설정(친구삭제:완료)
        NetworkScript.Instance.RegisterCallMethod(com.zalronix.p2.OneMessage.Type.FRIEND_DELETE_RESULT, Result_FriendDelete);

        // 수신기 설정(추천 친구)
        NetworkScript.Instance.RegisterCallMethod(com.zalronix.p2.OneMessage.Type.FRIEND_RECOMMEND_LIST_RESULT, Result_FriendReCommendList);

        // 수신기 설정(친구신청:성공)
        NetworkScript.Instance.RegisterCallMethod(com.zalronix.p2.OneMessage.Type.FRIEND_REQUEST_RESULT, Result_FriendRequest);

        // 수신기 설정(친구요청받음:수락)
        NetworkScript.Instance.RegisterCallMethod(com.zalronix.p2.OneMessage.Type.FRIEND_ACCEPT_RESULT, Result_FriendAccept);

        // 수신기 설정(선물하기:성공)
        NetworkScript.Instance.RegisterCallMethod(com.zalronix.p2.OneMessage.Type.FRIEND_SEND_POINT_RESULT, Result_FriendSendPoint);

        // 수신기 설정(친구요청받음:거절)
        NetworkScript.Instance.RegisterCallMethod(com.zalronix.p2.OneMessage.Type.FRIEND_REQUEST_DELETE_RESULT, Result_FriendRequestDelete);

    }
    /// <summary>
    /// Opening resets to the friend tab and requests the friend list; closing clears the search
    /// state and destroys this GameObject, which runs OnDestroy and unregisters the handlers.
    /// </summary>
    public override void SetActive(bool bActive)
    {
        if(bActive == true)
        {
            // Allows the search tab to fetch pending requests again during this opening.
            bRecvFriendSearch = false;

            RadioGroup.SelectButton(0);
            nSelectTabIndex = (int)ERROREAR_FRIEND_RESULT.FRIEND;
            TabButtonUp(nSelectTabIndex);
            // Moves the main camera to basePosition, offset 10 units back along z.
            Camera.main.transform.position = basePosition + new Vector3(0, 0, -10);
            
            SearchName.text = string.Empty;

            NetworkScript.Instance.SendFriendList();

            // The handler is registered after the send. It rebuilds
            // CharacterStorage.Current.List_Firend from the reply and then unregisters itself
            // whatever the result code, so it handles exactly one reply.
            NetworkScript.Instance.RegisterCallMethod(com.zalronix.p2.OneMessage.Type.FRIEND_LIST_RESULT
            , delegate (com.zalronix.p2.OneMessage _message)
            {
                if(_message.result.Equals(com.zalronix.p2.OneMessage.ResultCode.RESULT_SUCCESS))
                {
                    int nMax = _message.friendListResult.list.Count;

                    // Clearing first means the reply replaces the list rather than merging into
                    // it; an empty reply leaves zero friends.
                    CharacterStorage.Current.List_Firend.Clear();

                    for(int i = 0; i < nMax; ++i)
                    {
                        com.zalronix.p2.OneMessage.Friend resultFriend = _message.friendListResult.list[i];

                        FriendInfo friendInfo = new FriendInfo();
                        friendInfo.uid1 = resultFriend.uid1;
                        friendInfo.uid2 = resultFriend.uid2;
                        friendInfo.nJob = resultFriend.job;
                        friendInfo.nLevel = resultFriend.lv;
                        friendInfo.strName = resultFriend.name;
                        friendInfo.strRandomNumber = resultFriend.id;
                        friendInfo.time = resultFriend.time;
                        friendInfo.bPointSend = resultFriend.point;

                        friendInfo.nPvBScore = resultFriend.pvbScore;
                        friendInfo.nPvPScore = resultFriend.pvpScore;
                        CharacterStorage.Current.List_Firend.Add(friendInfo);
                    }

                    SettingFriendList();
                }
                NetworkScript.Instance.RegisterCallMethod(com.zalronix.p2.OneMessage.Type.FRIEND_LIST_RESULT, null);
            });

            // Shows the player's own name and tag in the same name#number form used for every row.
            _TextMyAccountName.text = CharacterStorage.Current.name + "#" +CharacterStorage.Current.strRandomNumber;

            // Started by name so that the matching StopCoroutine(string) call on close can stop
            // it.
            StartCoroutine("TimeCalculate");
        }
        else
        {
            // Search state is reset before destruction; the friend list in CharacterStorage is
            // left as it was loaded.
            bSearch = false;
            List_SearchFriend.Clear();
            SearchName.text = string.Empty;
            _TextMyAccountName.text = string.Empty;

            StopCoroutine("TimeCalculate");
            Destroy(this.gameObject);
        }
    }
    /// <summary>
    /// Called after the friend list changes wholesale: the scroll view's item count follows the
    /// list, and the view returns to index 0 before Refresh paints.
    /// </summary>
    private void SettingFriendList()
    {
        ScrollViewGameFriendList.SetMaxItemCount(CharacterStorage.Current.List_Firend.Count);
        ScrollViewGameFriendList.ResetIndex(0);

        Refresh();
    }
    /// <summary>
    /// Once a second, checks whether the current time has passed the refresh point from
    /// GlobalController.GetExpectedRefreshTicks. When it has, takes the next refresh point and
    /// clears every friend's gift flag so the gift buttons enable again. The loop has no exit of
    /// its own and is stopped in SetActive(false).
    /// </summary>
    private IEnumerator TimeCalculate()
    {
        long openAfterRefreshTicks = GlobalController.GetExpectedRefreshTicks();

        while (true)
        {
            if (openAfterRefreshTicks < GlobalController.NowTicks)
            {
                openAfterRefreshTicks = GlobalController.GetExpectedRefreshTicks();

                Reset_FriendShipGiftButton();
            }

            yield return new WaitForSeconds(1f);
        }
    }
    /// <summary>
    /// Only local flags change here; no message is sent. Refresh runs only on the friend tab,
    /// because the other tab hides these rows and TabButtonUp repaints when switching back.
    /// </summary>
    public void Reset_FriendShipGiftButton()
    {
        for(int i = 0; i < CharacterStorage.Current.List_Firend.Count; ++i)
        {
            CharacterStorage.Current.List_Firend[i].bPointSend = false;
        }

        if ((int)ERROREAR_FRIEND_RESULT.FRIEND == nSelectTabIndex)
        {
            Refresh();
        }
    }

    // 버튼 : 탭
    public void TabButtonUp(int nBtn)
    {
        // Values other than the two handled cases skip both branches and only reach the final
        // Refresh.
        switch((ERROREAR_FRIEND_RESULT)nBtn)
        {
            case ERROREAR_FRIEND_RESULT.FRIEND:
                // Leaving the search view drops any named-search results, so recommendations show
                // on the next visit.
                bSearch = false;
                List_SearchFriend.Clear();

                nSelectTabIndex = (int)ERROREAR_FRIEND_RESULT.FRIEND;
                trGameFriend.gameObject.SetActive(true);
                trFriendSearch.gameObject.SetActive(false);

                // True only after an accepted request; otherwise the list loaded when the popup
                // opened is reused.
                if (true == bRequestFriendList)
                {
                    bRequestFriendList = false;

                    NetworkScript.Instance.SendFriendList();

                    // Same one-shot handler as in SetActive: on success it rebuilds the friend
                    // list, then it unregisters itself in every case.
                    NetworkScript.Instance.RegisterCallMethod(com.zalronix.p2.OneMessage.Type.FRIEND_LIST_RESULT
                    , delegate (com.zalronix.p2.OneMessage _message)
                    {
                        if (_message.result.Equals(com.zalronix.p2.OneMessage.ResultCode.RESULT_SUCCESS))
                        {
                            int nMax = _message.friendListResult.list.Count;

                            CharacterStorage.Current.List_Firend.Clear();

                            for (int i = 0; i < nMax; ++i)
                            {
                                com.zalronix.p2.OneMessage.Friend resultFriend = _message.friendListResult.list[i];

                                FriendInfo friendInfo = new FriendInfo();
                                friendInfo.uid1 = resultFriend.uid1;
                                friendInfo.uid2 = resultFriend.uid2;
                                friendInfo.nJob = resultFriend.job;
                                friendInfo.nLevel = resultFriend.lv;
                                friendInfo.strName = resultFriend.name;
                                friendInfo.strRandomNumber = resultFriend.id;
                                friendInfo.time = resultFriend.time;
                                friendInfo.bPointSend = resultFriend.point;

                                friendInfo.nPvBScore = resultFriend.pvbScore;
                                friendInfo.nPvPScore = resultFriend.pvpScore;
                                CharacterStorage.Current.List_Firend.Add(friendInfo);
                            }

                            SettingFriendList();
                        }

                        NetworkScript.Instance.RegisterCallMethod(com.zalronix.p2.OneMessage.Type.FRIEND_LIST_RESULT, null);
                    });
                }
                break;

            case ERROREAR_FRIEND_RESULT.FRIEND_SEARCH:
                nSelectTabIndex = (int)ERROREAR_FRIEND_RESULT.FRIEND_SEARCH;
                trGameFriend.gameObject.SetActive(false);
                trFriendSearch.gameObject.SetActive(true);

                // The input box is cleared on every entry to this tab, but List_SearchFriend is
                // kept until the friend tab is chosen.
                SearchName.text = string.Empty;

                // Fetched once per opening; the reply handler Result_FriendRequestList then
                // requests recommendations.
                if (false == bRecvFriendSearch)
                {
                    NetworkScript.Instance.SendFriendRequestList();
                    bRecvFriendSearch = true;
                }
                break;
        }

        // Both branches repaint at once with whatever lists are already held; replies that arrive
        // later update the lists.
        Refresh();
    }

    private void ReplaceTriggerGameFriendList(int StandIndex)
    {
        Refresh();
    }
    // 버튼 : 우정포인트 선물
    public void OnButtonUp_FriendshipPointGift(int _nBtnIndex)
    {
        // Maps a slot button to a list entry the same way Refresh maps slots: with StandIndex 3,
        // button 2 picks entry 4. Indices past the end of the list are ignored.
        int nIndex = _nBtnIndex + ScrollViewGameFriendList.StandIndex - 1;

        if (nIndex >= CharacterStorage.Current.List_Firend.Count)
        {
            return;
        }

        subjectFriend = CharacterStorage.Current.List_Firend[nIndex];

        // The outcome is handled in Result_FriendSendPoint, which marks subjectFriend as gifted.
        NetworkScript.Instance.SendFriendSendPoint(subjectFriend.uid1, subjectFriend.uid2);
    }
    // 버튼 : 친구삭제
    public void OnButtonUp_FriendDelete(int _nBtnIndex)
    {
        // Same slot-to-entry mapping as the gift button; removal from the local list waits for
        // Result_FriendDelete.
        int nIndex = _nBtnIndex + ScrollViewGameFriendList.StandIndex - 1;

        if (nIndex >= CharacterStorage.Current.List_Firend.Count)
        {
            return;
        }

        subjectFriend = CharacterStorage.Current.List_Firend[nIndex];

        NetworkScript.Instance.SendFriendDelete(subjectFriend.uid1, subjectFriend.uid2);
    }


    private void ReplaceTriggerRequestWaitingFriendList(int StandIndex)
    {
        Refresh();
    }
    // 버튼 : 수락
    public void OnButtonUp_FriendAdd(int _nBtnIndex)
    {
        // Uses the pending-request scroll view's StandIndex; on success Result_FriendAccept moves
        // the chosen entry into the friend list.
        int nIndex = _nBtnIndex + ScrollViewRequestWaitingFriendList.StandIndex - 1;

        if (nIndex >= List_RequestWaitingFriend.Count)
        {
            return;
        }
        subjectFriend = List_RequestWaitingFriend[nIndex];

        NetworkScript.Instance.SendFriendAccept(subjectFriend.uid1, subjectFriend.uid2);
    }
    // 버튼 : 삭제
    public void OnButtonUp_RequestRejected(int _nBtnIndex)
    {
        // Same mapping; on success Result_FriendRequestDelete drops the entry from the pending
        // list.
        int nIndex = _nBtnIndex + ScrollViewRequestWaitingFriendList.StandIndex - 1;

        if (nIndex >= List_RequestWaitingFriend.Count)
        {
            return;
        }
        subjectFriend = List_RequestWaitingFriend[nIndex];

        NetworkScript.Instance.SendFriendRequestDelete(subjectFriend.uid1, subjectFriend.uid2);
    }

    private void ReplaceTriggerRecommendationFriendList(int StandIndex)
    {
        Refresh();
    }
    // 버튼 : 신청
    public void OnButtonUp_RecommendationFriendAdd(int _nBtnIndex)
    {
        // The index is checked against whichever list is showing: search results when any exist,
        // otherwise recommendations. With 2 search results and StandIndex 1, button 2 gives index
        // 2 and is ignored.
        int nIndex = _nBtnIndex + ScrollViewRecommendationFriendList.StandIndex - 1;

        if (nIndex >= (0 != List_SearchFriend.Count ? List_SearchFriend.Count : List_RecommendationFriend.Count))
        {
            return;
        }

        if (0 != List_SearchFriend.Count)
        {
            subjectFriend = List_SearchFriend[nIndex];

            NetworkScript.Instance.SendFriendRequest(subjectFriend.uid1, subjectFriend.uid2);
            // The achievement counter is incremented when the request is sent, before any server
            // reply.
            AchievemenInfoManager.GetInstance().AddCount((int)ACHIEVEMENT_REWARD_TYPE.REQUEST_FRIEND, 0, 1, true);
        }
        else
        {
            subjectFriend = List_RecommendationFriend[nIndex];

            NetworkScript.Instance.SendFriendRequest(subjectFriend.uid1, subjectFriend.uid2);
            AchievemenInfoManager.GetInstance().AddCount((int)ACHIEVEMENT_REWARD_TYPE.REQUEST_FRIEND, 0, 1, true);
        }
    }
    /// <summary>
    /// A non-empty name is sent as the recommendation query and sets bSearch, so the reply fills
    /// List_SearchFriend; an empty box sends nothing.
    /// </summary>
    public void OnButtonUp_Search()
    {
        if (SearchName.text.Length > 0)
        {
            NetworkScript.Instance.SendFriendRecommendList(SearchName.text);
            bSearch = true;
        }
    }
    /// <summary>
    /// Hides the friend window and shows the lobby through PopupMgr.
    /// </summary>
    public override void OnBackPressed()
	{
		PopupMgr.Instance.SetActiveWindow(E_UI_Index.FRIEND, false);
        PopupMgr.Instance.SetActiveWindow(E_UI_Index.LOBBY, true);
    }
	public void OnButtonUp_Back()
	{
        OnBackPressed();		 
	}
        
	/// <summary>
	/// Repaints the visible slots from the current lists without touching the network. Slot i shows
	/// entry StandIndex + i - 1, so with StandIndex 1 the six slots show entries 0 to 5. Slots
	/// whose index is negative are left as they were, and slots past the end of the list are
	/// hidden.
	/// </summary>
	private void Refresh()
    {
        if ((int)ERROREAR_FRIEND_RESULT.FRIEND == nSelectTabIndex)
        {
            for (int i = 0; i < nFirendViewCount; ++i)
            {
                int nIndex = ScrollViewGameFriendList.StandIndex + i - 1;

                if (nIndex < 0)
                {
                    continue;
                }

                if (nIndex < CharacterStorage.Current.List_Firend.Count)
                {
                    FriendInfo _friendinfo = CharacterStorage.Current.List_Firend[nIndex];

                    _trArrayFriend[i].gameObject.SetActive(true);

                    // nJob is read as 1-based: job 1 uses Icon[0].
                    _ImgArrayFriendCharacterImage[i].sprite = CharacterStorage.Icon[_friendinfo.nJob - 1];
                    _TextArrayFriendLevel[i].text = _friendinfo.nLevel.ToString();
                    _TextArrayFriendName[i].text = _friendinfo.strName + "#" + _friendinfo.strRandomNumber;

                    // The last-access time is turned into a relative label by
                    // GetString_OperationFinalAccessTime.
                    _TextArrayFriendFinalConnectionTime[i].text = GetString_OperationFinalAccessTime(_friendinfo.time);

                    // A friend already gifted in this refresh period gets a disabled gift button.
                    if (true == _friendinfo.bPointSend)
                    {
                        _BtnFriendShipPointGift[i].interactable = false;
                    }
                    else
                    {
                        _BtnFriendShipPointGift[i].interactable = true;
                    }
                }
                else
                {
                    _trArrayFriend[i].gameObject.SetActive(false);
                }
            }

            // Shows the full friend count, not just the visible rows.
            _TextFriendTotal.text = CharacterStorage.Current.List_Firend.Count.ToString();
        }
        else
        {
            // Every tab other than the friend tab paints the pending-request rows plus the
            // recommendation area.
            for (int i = 0; i < nRequestWaitingFriendViewCount; ++i)
            {
                int nIndex = ScrollViewRequestWaitingFriendList.StandIndex + i - 1;

                if (nIndex < 0)
                {
                    continue;
                }

                if (nIndex < List_RequestWaitingFriend.Count)
                {
                    FriendInfo _RequestWaitingFriend = List_RequestWaitingFriend[nIndex];

                    _trArrayRequestWaitingFriend[i].gameObject.SetActive(true);
                    _ImgArrayRequestWaitingFriendCharacterImage[i].sprite = CharacterStorage.Icon[_RequestWaitingFriend.nJob - 1];
                    _TextArrayRequestWaitingFriendLevel[i].text = _RequestWaitingFriend.nLevel.ToString();
                    _TextArrayRequestWaitingFriendName[i].text = _RequestWaitingFriend.strName + "#" + _RequestWaitingFriend.strRandomNumber;
                }
                else
                {
                    _trArrayRequestWaitingFriend[i].gameObject.SetActive(false);
                }
            }

            // Named-search results take over the recommendation slots whenever that list is
            // non-empty.
            if (0 < List_SearchFriend.Count)
            {
                for (int i = 0; i < nList_RecommendationFriendViewCount; ++i)
                {
                    int nIndex = ScrollViewRecommendationFriendList.StandIndex + i - 1;

                    if (nIndex < 0)
                    {
                        continue;
                    }

                    if (nIndex < List_SearchFriend.Count)
                    {
                        FriendInfo _SearchFriendInfo = List_SearchFriend[nIndex];

                        _trArrayRecommendationFriend[i].gameObject.SetActive(true);
                        _ImgArrayRecommendationFriendCharacterImage[i].sprite = CharacterStorage.Icon[_SearchFriendInfo.nJob - 1];
                        _TextArrayRecommendationFriendLevel[i].text = _SearchFriendInfo.nLevel.ToString();
                        _TextArrayRecommendationFriendName[i].text = _SearchFriendInfo.strName + "#" + _SearchFriendInfo.strRandomNumber;
                    }
                    else
                    {
                        _trArrayRecommendationFriend[i].gameObject.SetActive(false);
                    }
                }
            }
            else if(cPopupMgr.IsOpenPopup(E_UI_Index.COMMONWARNING))
            {
            }
            else
            {
                // Default recommendations are painted only when there are no search results and
                // the common warning popup is not open; while that popup is open, these slots are
                // left untouched.
                for (int i = 0; i < nList_RecommendationFriendViewCount; ++i)
                {
                    int nIndex = ScrollViewRecommendationFriendList.StandIndex + i - 1;

                    if (nIndex < 0)
                    {
                        continue;
                    }

                    if (nIndex < List_RecommendationFriend.Count)
                    {
                        FriendInfo _RecommendationFriend = List_RecommendationFriend[nIndex];

                        _trArrayRecommendationFriend[i].gameObject.SetActive(true);
                        _ImgArrayRecommendationFriendCharacterImage[i].sprite = CharacterStorage.Icon[_RecommendationFriend.nJob - 1];
                        _TextArrayRecommendationFriendLevel[i].text = _RecommendationFriend.nLevel.ToString();
                        _TextArrayRecommendationFriendName[i].text = _RecommendationFriend.strName + "#" + _RecommendationFriend.strRandomNumber;
                    }
                    else
                    {
                        _trArrayRecommendationFriend[i].gameObject.SetActive(false);
                    }
                }
            }
        }
    }
    /// <summary>
    /// A time of 0 returns a fixed label. Otherwise the milliseconds elapsed since that time become
    /// a TimeSpan, and only the largest unit is shown: 5,400,000 ms gives 1 hour 30 minutes,
    /// 90,000,000 ms gives 1 day, and less than a minute gives the fixed short text, each followed
    /// by the suffix appended at the end.
    /// </summary>
    private string GetString_OperationFinalAccessTime(long _lFinalAccessTime)
	{
		// 실시간 접속
		if(_lFinalAccessTime == 0)	return "접속중 ";

		// Elapsed time by subtraction, so the input must use the same millisecond clock as
		// GlobalController.CurrentTimeMillis.
		_lFinalAccessTime = GlobalController.CurrentTimeMillis() - _lFinalAccessTime;

		StringBuilder result = new StringBuilder();

		// Adding the milliseconds to a zero DateTime turns them into ticks (10,000 per
		// millisecond); a negative elapsed value would fall before DateTime.MinValue and make
		// AddMilliseconds throw.
		DateTime temp = new DateTime();
		temp = temp.AddMilliseconds(_lFinalAccessTime);

		TimeSpan timeInterval = new TimeSpan(temp.Ticks);

		// Years are counted as whole 365-day blocks, so 400 days gives 1 year; exactly one branch
		// below runs.
		int year = (int)(timeInterval.TotalDays / 365.0);
		if(0 < year)	result.AppendFormat("{0}년 ", year);
		else if(0 < timeInterval.Days)	result.AppendFormat("{0}일 ", timeInterval.Days);
		else if(0 < timeInterval.Hours)	result.AppendFormat("{0}시간 {1}분 ", timeInterval.Hours, timeInterval.Minutes);
		else if(0 < timeInterval.Minutes)	result.AppendFormat("{0}분 ", timeInterval.Minutes);
		else	result.AppendFormat("조금");

		// The suffix is added in every case, including the under-a-minute one.
		result.Append("전");

		return result.ToString();
	}

    /// <summary>
    /// Friend identity is the (uid1, uid2) pair; each IsMatches_ method scans its list linearly and
    /// reports whether any entry matches both halves.
    /// </summary>
    private bool IsMatches_List_Firend(long _uid1, long _uid2)
    {
        bool bFriend = false;

        for (int i = 0; i < CharacterStorage.Current.List_Firend.Count; ++i)
        {
            if ((CharacterStorage.Current.List_Firend[i].uid1 == _uid1) && (CharacterStorage.Current.List_Firend[i].uid2 == _uid2))
            {
                bFriend = true;
                break;
            }
        }

        if (true == bFriend)
        {
            return true;
        }

        return false;
    }
    private bool IsMatches_List_RequestWaitingFriend(long _uid1, long _uid2)
    {
        bool bRequest = false;

        for (int i = 0; i < List_RequestWaitingFriend.Count; ++i)
        {
            if((List_RequestWaitingFriend[i].uid1 == _uid1) && (List_RequestWaitingFriend[i].uid2 == _uid2))
            {
                bRequest = true;
                break;
            }
        }

        if (true == bRequest)
        {
            return true;
        }

        return false;
    }
    /// <summary>
    /// Compares against every character in CharacterStorage.MyCharacter, reading each one's
    /// two-part id through GetGUID.
    /// </summary>
    private bool IsMatches_MyCharacter(long _uid1, long _uid2)
    {
        bool bMine = false;
   
        foreach (KeyValuePair<int, CharacterInfo> _character in CharacterStorage.MyCharacter)
        {
            long _character_uid1 = 0;
            long _character_uid2 = 0;
            _character.Value.GetGUID(ref _character_uid1, ref _character_uid2);

            if ((_character_uid1 == _uid1) && (_character_uid2 == _uid2))
            {
                bMine = true;
                break;
            }
        }

        if (true == bMine)
        {
            return true;
        }

        return false;
    }


    /// <summary>
    /// On success, replaces the pending list with the reply, asks for the default recommendations
    /// (empty name) so they can be filtered against this fresh list, and resets the pending scroll
    /// view to its first item. A failure reply changes nothing and requests no recommendations.
    /// </summary>
    private void Result_FriendRequestList(com.zalronix.p2.OneMessage _message)
    {
        if (_message.result.Equals(com.zalronix.p2.OneMessage.ResultCode.RESULT_SUCCESS))
        {
            List_RequestWaitingFriend.Clear();

            int nMax = _message.friendRequestListResult.list.Count;

            for (int i = 0; i < nMax; ++i)
            {
                com.zalronix.p2.OneMessage.Friend resultFriendRequestList = _message.friendRequestListResult.list[i];

                FriendInfo requestWaitingFriendinfo = new FriendInfo();
                requestWaitingFriendinfo.uid1 = resultFriendRequestList.uid1;
                requestWaitingFriendinfo.uid2 = resultFriendRequestList.uid2;
                requestWaitingFriendinfo.nJob = resultFriendRequestList.job;
                requestWaitingFriendinfo.nLevel = resultFriendRequestList.lv;
                requestWaitingFriendinfo.strName = resultFriendRequestList.name;
                requestWaitingFriendinfo.strRandomNumber = resultFriendRequestList.id;
                requestWaitingFriendinfo.nPvBScore = resultFriendRequestList.pvbScore;
                requestWaitingFriendinfo.nPvPScore = resultFriendRequestList.pvpScore;

                List_RequestWaitingFriend.Add(requestWaitingFriendinfo);
            }

            // The reply goes to the recommendation list only while bSearch is false.
            NetworkScript.Instance.SendFriendRecommendList(string.Empty);

            ScrollViewRequestWaitingFriendList.SetMaxItemCount(List_RequestWaitingFriend.Count);
            ScrollViewRequestWaitingFriendList.ResetIndex(0);
        }
    }
    /// <summary>
    /// Removes the row chosen in OnButtonUp_FriendDelete from the friend list and repaints.
    /// </summary>
    private void Result_FriendDelete(com.zalronix.p2.OneMessage _message)
    {
        if (_message.result.Equals(com.zalronix.p2.OneMessage.ResultCode.RESULT_SUCCESS))
        {
            if (null == subjectFriend)
            {
                return;
            }

            CharacterStorage.Current.List_Firend.Remove(subjectFriend);

            Refresh();
        }
    }
    /// <summary>
    /// Routes the reply by bSearch: false fills List_RecommendationFriend, and true fills
    /// List_SearchFriend and clears the flag. Both paths skip pending requesters, the player's own
    /// characters and existing friends, then size the shared scroll view to the kept count and
    /// reset it to index 0. Example: 5 entries where one is already a friend leave 4 rows.
    /// </summary>
    private void Result_FriendReCommendList(com.zalronix.p2.OneMessage _message)
    {
        if (_message.result.Equals(com.zalronix.p2.OneMessage.ResultCode.RESULT_SUCCESS))
        {
            if (false == bSearch)
            {
                List_RecommendationFriend.Clear();

                int nMax = _message.friendRecommendListResult.list.Count;

                for (int i = 0; i < nMax; ++i)
                {
                    com.zalronix.p2.OneMessage.Friend resultFriendReCommendList = _message.friendRecommendListResult.list[i];

                    // 친구 신청중
                    if (true == IsMatches_List_RequestWaitingFriend(resultFriendReCommendList.uid1, resultFriendReCommendList.uid2))
                    {
                        continue;
                    }

                    // 내 계정
                    if(true == IsMatches_MyCharacter(resultFriendReCommendList.uid1, resultFriendReCommendList.uid2))
                    {
                        continue;
                    }

                    // 이미 친구
                    if (true == IsMatches_List_Firend(resultFriendReCommendList.uid1, resultFriendReCommendList.uid2))
                    {
                        continue;
                    }

                    FriendInfo recommendationFriendinfo = new FriendInfo();
                    recommendationFriendinfo.uid1 = resultFriendReCommendList.uid1;
                    recommendationFriendinfo.uid2 = resultFriendReCommendList.uid2;
                    recommendationFriendinfo.nJob = resultFriendReCommendList.job;
                    recommendationFriendinfo.nLevel = resultFriendReCommendList.lv;
                    recommendationFriendinfo.strName = resultFriendReCommendList.name;
                    recommendationFriendinfo.strRandomNumber = resultFriendReCommendList.id;
                    recommendationFriendinfo.nPvBScore = resultFriendReCommendList.pvbScore;
                    recommendationFriendinfo.nPvPScore = resultFriendReCommendList.pvpScore;

                    List_RecommendationFriend.Add(recommendationFriendinfo);
                }

                ScrollViewRecommendationFriendList.SetMaxItemCount(List_RecommendationFriend.Count);
            }
            else
            {
                // Clearing here means only one reply per search counts as search results; later
                // replies fill the recommendations.
                bSearch = false;

                List_SearchFriend.Clear();

                int nMax = _message.friendRecommendListResult.list.Count;

                for (int i = 0; i < nMax; ++i)
                {
                    com.zalronix.p2.OneMessage.Friend resultFriendReCommendList = _message.friendRecommendListResult.list[i];

                    // 친구 신청중
                    if (true == IsMatches_List_RequestWaitingFriend(resultFriendReCommendList.uid1, resultFriendReCommendList.uid2))
                    {
                        continue;
                    }

                    // 내 계정
                    if (true == IsMatches_MyCharacter(resultFriendReCommendList.uid1, resultFriendReCommendList.uid2))
                    {
                        continue;
                    }

                    // 이미 친구
                    if (true == IsMatches_List_Firend(resultFriendReCommendList.uid1, resultFriendReCommendList.uid2))
                    {
                        continue;
                    }

                    FriendInfo searchRecommendationFriendinfo = new FriendInfo();
                    searchRecommendationFriendinfo.uid1 = resultFriendReCommendList.uid1;
                    searchRecommendationFriendinfo.uid2 = resultFriendReCommendList.uid2;
                    searchRecommendationFriendinfo.nJob = resultFriendReCommendList.job;
                    searchRecommendationFriendinfo.nLevel = resultFriendReCommendList.lv;
                    searchRecommendationFriendinfo.strName = resultFriendReCommendList.name;
                    searchRecommendationFriendinfo.strRandomNumber = resultFriendReCommendList.id;
                    searchRecommendationFriendinfo.nPvBScore = resultFriendReCommendList.pvbScore;
                    searchRecommendationFriendinfo.nPvPScore = resultFriendReCommendList.pvpScore;

                    List_SearchFriend.Add(searchRecommendationFriendinfo);
                }

                ScrollViewRecommendationFriendList.SetMaxItemCount(List_SearchFriend.Count);
            }

            ScrollViewRecommendationFriendList.ResetIndex(0);
        }
    }
    /// <summary>
    /// Drops the requested row from whichever list is showing, chosen the same way as in
    /// OnButtonUp_RecommendationFriendAdd, then sets the scroll view's item count with a cap of
    /// six: 8 remaining gives 6, 4 gives 4.
    /// </summary>
    private void Result_FriendRequest(com.zalronix.p2.OneMessage _message)
    {
        if (_message.result.Equals(com.zalronix.p2.OneMessage.ResultCode.RESULT_SUCCESS))
        {
            if (null == subjectFriend)
            {
                return;
            }

            // 일반 친구 추천.
            if (0 == List_SearchFriend.Count)
            {
                List_RecommendationFriend.Remove(subjectFriend);

                if (nList_RecommendationFriendViewCount < List_RecommendationFriend.Count)
                {
                    ScrollViewRecommendationFriendList.SetMaxItemCount(nList_RecommendationFriendViewCount);
                }
                else
                {
                    ScrollViewRecommendationFriendList.SetMaxItemCount(List_RecommendationFriend.Count);
                }
            }
            // 검색 친구 추천.
            else
            {
                List_SearchFriend.Remove(subjectFriend);

                if (nList_RecommendationFriendViewCount < List_SearchFriend.Count)
                {
                    ScrollViewRecommendationFriendList.SetMaxItemCount(nList_RecommendationFriendViewCount);
                }
                else
                {
                    ScrollViewRecommendationFriendList.SetMaxItemCount(List_SearchFriend.Count);
                }
            }

            Refresh();
        }
    }
    /// <summary>
    /// Moves the accepted requester into the friend list and flags a full reload for the next
    /// friend-tab visit; no Refresh is called here.
    /// </summary>
    private void Result_FriendAccept(com.zalronix.p2.OneMessage _message)
    {
        if (_message.result.Equals(com.zalronix.p2.OneMessage.ResultCode.RESULT_SUCCESS))
        {
            if (null == subjectFriend)
            {
                return;
            }

            List_RequestWaitingFriend.Remove(subjectFriend);

            CharacterStorage.Current.List_Firend.Add(subjectFriend);
            bRequestFriendList = true;

            ScrollViewGameFriendList.SetMaxItemCount(CharacterStorage.Current.List_Firend.Count);
            ScrollViewGameFriendList.ResetIndex(0);

        }
    }
    /// <summary>
    /// Marks the gifted friend so Refresh disables that row's button until TimeCalculate clears the
    /// flags.
    /// </summary>
    private void Result_FriendSendPoint(com.zalronix.p2.OneMessage _message)
    {
        if (_message.result.Equals(com.zalronix.p2.OneMessage.ResultCode.RESULT_SUCCESS))
        {
            if (null == subjectFriend)
            {
                return;
            }

            subjectFriend.bPointSend = true;
            Refresh();
        }
    }
    /// <summary>
    /// Removes a rejected requester from the pending list and repaints.
    /// </summary>
    private void Result_FriendRequestDelete(com.zalronix.p2.OneMessage _message)
    {
        if (_message.result.Equals(com.zalronix.p2.OneMessage.ResultCode.RESULT_SUCCESS))
        {
            if (null == subjectFriend)
            {
                return;
            }

            List_RequestWaitingFriend.Remove(subjectFriend);

            Refresh();
        }
    }
    /// <summary>
    /// Clears the handlers registered in Awake, but only when a NetworkScript instance exists, then
    /// drops the UI references.
    /// </summary>
    public override void OnDestroy()
    {
        base.OnDestroy();

        // FRIEND_LIST_RESULT is not cleared here; its handler clears itself after a reply.
        if (NetworkScript.IsInstance)
        {
            NetworkScript.Instance.RegisterCallMethod(com.zalronix.p2.OneMessage.Type.FRIEND_REQUEST_LIST_RESULT, null);
            NetworkScript.Instance.RegisterCallMethod(com.zalronix.p2.OneMessage.Type.FRIEND_DELETE_RESULT, null);
            NetworkScript.Instance.RegisterCallMethod(com.zalronix.p2.OneMessage.Type.FRIEND_RECOMMEND_LIST_RESULT, null);
            NetworkScript.Instance.RegisterCallMethod(com.zalronix.p2.OneMessage.Type.FRIEND_REQUEST_RESULT, null);
            NetworkScript.Instance.RegisterCallMethod(com.zalronix.p2.OneMessage.Type.FRIEND_ACCEPT_RESULT, null);
            NetworkScript.Instance.RegisterCallMethod(com.zalronix.p2.OneMessage.Type.FRIEND_SEND_POINT_RESULT, null);
            NetworkScript.Instance.RegisterCallMethod(com.zalronix.p2.OneMessage.Type.FRIEND_REQUEST_DELETE_RESULT, null);
        }
        RadioGroup = null;

        trGameFriend = null;
        trFriendSearch = null;

        ScrollViewGameFriendList = null;
        ScrollViewRequestWaitingFriendList = null;
        ScrollViewRecommendationFriendList = null;

        List_RequestWaitingFriend.Clear();
        List_RecommendationFriend.Clear();
        List_SearchFriend.Clear();


        List_RequestWaitingFriend = null;
        List_RecommendationFriend = null;
        List_SearchFriend = null;

        RadioGroup = null;

        // The friend loop is bounded by _trArrayFriend.Length, so the other friend arrays must be
        // at least that long; each Text's font is cleared before the reference itself.
        for (int i = 0; i < _trArrayFriend.Length; ++i)
        {
            _trArrayFriend[i] = null;
            _ImgArrayFriendCharacterImage[i] = null;
            _BtnFriendShipPointGift[i] = null;
            _TextArrayFriendLevel[i].font = null;
            _TextArrayFriendName[i].font = null;
            _TextArrayFriendFinalConnectionTime[i].font = null;
            _TextArrayFriendLevel[i] = null;
            _TextArrayFriendName[i] = null;
            _TextArrayFriendFinalConnectionTime[i] = null;
        }
        _TextFriendTotal.font = null;
        _TextFriendTotal = null;

        // Bounded by the constant 6, not by the array lengths.
        for (int i = 0; i < nRequestWaitingFriendViewCount; ++i)
        {
            _trArrayRequestWaitingFriend[i] = null;
            _ImgArrayRequestWaitingFriendCharacterImage[i] = null;
            _TextArrayRequestWaitingFriendLevel[i].font = null;
            _TextArrayRequestWaitingFriendName[i].font = null;
            _TextArrayRequestWaitingFriendLevel[i] = null;
            _TextArrayRequestWaitingFriendName[i] = null;
        }
        SearchName = null;
        for (int i = 0; i < _trArrayRecommendationFriend.Length; ++i)
        {
            _trArrayRecommendationFriend[i] = null;
            _ImgArrayRecommendationFriendCharacterImage[i] = null;
            _TextArrayRecommendationFriendLevel[i].font = null;
            _TextArrayRecommendationFriendName[i].font = null;
            _TextArrayRecommendationFriendLevel[i] = null;
            _TextArrayRecommendationFriendName[i] = null;
        }

        // background_UI_Tab is indexed with background_UI_Main's length, so both arrays need the
        // same size.
        for (int i = 0; i < background_UI_Main.Length; i++)
        {
            background_UI_Main[i].sprite = null;
            background_UI_Tab[i].sprite = null;

        }
        background_UI_Main = null;
        background_UI_Tab = null;
    }
}
