/*
 * Runs the achievement screen by reusing five row objects under a scroll view instead of building
 * one object per record. Awake binds each row's parts and registers ReplaceTrigger, which the
 * scroll view calls with a new StandIndex to refill the rows. SetActive(true) loads the sheet
 * sprites, resets highlights and event badges, and opens tab 0 through OnTapButtonUp.
 * OnTapButtonUp copies that tab's records into list_DisplayAchievementInfo and resets the scroll
 * view. Both ReplaceTrigger and OnButtonUp map row i to record StandIndex + i - 1, so the two must
 * stay in step.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using FenneVo;

public class UI_AchieveMent : UI_Root
{
	// 스크롤뷰
    public SoaScrollView ScrollView;

	/// <summary>
	/// Receives sprites 0 and 1 of the ui_achievement_1 sheet when the screen opens, and loses them
	/// when it closes.
	/// </summary>
	public Image[] backgroundPiece = new Image[2];
    /// <summary>
    /// Entry i is the button for tab i. ActiveTabButton makes the selected one non-interactable,
    /// which marks it as the current tab.
    /// </summary>
    public Button[] btTabButton = new Button[5];
    /// <summary>
    /// Has no fixed size, but SetNewAchievementsImage and OnTapButtonUp index it by tab number 0 to
    /// 4, so it needs at least five entries.
    /// </summary>
    public Image[] ImgNewAchieveMent;
    /// <summary>
    /// Entry 0 is the badge for the building gold event and entry 1 the badge for the chase gold
    /// event; InitEvent sets both.
    /// </summary>
    public Image[] ImgEvent = new Image[2];
	/// <summary>
	/// A copy of the records for the selected tab. Rows and reward taps index into it, and
	/// OnTapButtonUp replaces its contents.
	/// </summary>
	public List<stGetAchievementInfo> list_DisplayAchievementInfo = new List<stGetAchievementInfo>();

    /// <summary>
    /// Cache filled by GetZeroIcon on first use.
    /// </summary>
    private Sprite ZeroIcon;

    // 스크롤 하단부 레이아웃 요소들
    private Image[] Image_BackGround = new Image[5];

    /// <summary>
    /// Each per-row array has one slot for each of the five pooled rows, in the same order as the
    /// scroll view's children. Awake fills them all.
    /// </summary>
    private Button[] Btn_CompensationIcon = new Button[5];
    private GaugeBar[] AchieveMentBar = new GaugeBar[5];
    private Image[] Image_Gage = new Image[5];
    private Image[] Image_Completion = new Image[5];
    private Image[] highLight = new Image[5];
    private Image[] ImgEventRewardX2 = new Image[5];

    private Text[] Text_CompensationCount = new Text[5];
    private Text[] Text_Title = new Text[5];
    private Text[] Text_Explication = new Text[5];
    private Text[] Text_Gage = new Text[5];

    /// <summary>
    /// Loaded on open and set to null on close. Index nSelectTab supplies the row background and
    /// index 5 the highlight sprite, so the sheet needs at least six sprites.
    /// </summary>
    private Sprite[] BaseKindImage;

    /// <summary>
    /// Index of the current tab, 0 to 4. It selects the records, the row background sprite and the
    /// event rules in ReplaceTrigger.
    /// </summary>
    private int nSelectTab;
    /// <summary>
    /// Number of pooled rows. It must not exceed the length-5 row arrays or the scroll view's child
    /// count, or Awake and ReplaceTrigger go out of range.
    /// </summary>
    private int nMaskInScollCount = 5;
	private int nAchieveMentMax;
    /// <summary>
    /// Last state passed to SetActive, so that repeated calls with the same value do nothing.
    /// </summary>
    private bool bActive;

    /// <summary>
    /// Turns on the highlight of one row only and leaves the others as they are; call
    /// SetBackGroundImgDeActive first if only one row should be lit.
    /// </summary>
    public void SetBackGroundImgActive(int nIndex)
    {
        highLight[nIndex].enabled = true;
    }

    public void SetBackGroundImgDeActive()
    {
		for( int i = 0 ; i < highLight.Length ; i++ )
		{
			highLight[i].enabled = false;
		}
    }

    /// <summary>
    /// Loads the "Empty" sprite once and returns the cached reference on later calls.
    /// </summary>
    public Sprite GetZeroIcon()
    {
        if (ZeroIcon == null)
        {
            ZeroIcon = AssetManager.Load<Sprite>("Empty");
        }
        return ZeroIcon;
    }

    protected override void Awake()
    {
        // Binds row i by child position: 0 is the reward button with its count text, 1 the title,
        // 2 the explanation, 3 the gauge and its fill image, 4 the gauge text, 5 the x2 badge, 6
        // the highlight and 7 the completion mark. Reordering the prefab's children breaks this
        // binding.
        for (int i = 0; i < nMaskInScollCount; ++i)
        {
            Transform child = ScrollView.transform.GetChild(i);
            Image_BackGround[i] = child.GetComponent<Image>();
            Btn_CompensationIcon[i] = child.GetChild(0).GetComponent<Button>();
            Text_CompensationCount[i] = child.GetChild(0).GetChild(0).GetComponent<Text>();
            Text_Title[i] = child.GetChild(1).GetComponent<Text>();
            Text_Explication[i] = child.GetChild(2).GetComponent<Text>();
            AchieveMentBar[i] = child.GetChild(3).GetComponent<GaugeBar>();
            Image_Gage[i] = child.GetChild(3).GetChild(0).GetComponent<Image>();
            Text_Gage[i] = child.GetChild(4).GetComponent<Text>();
            Image_Completion[i] = child.GetChild(7).GetComponent<Image>();
            highLight[i] = child.GetChild(6).GetComponent<Image>();
            ImgEventRewardX2[i] = child.GetChild(5).GetComponent<Image>();
        }

        // The callback is registered before base.Awake, so the scroll view can refill rows through
        // ReplaceTrigger from then on.
        ScrollView.Replace = new System.Action<int>(ReplaceTrigger);
        base.Awake();
    }

    /// <summary>
    /// Closes the achievement window and shows the lobby window again.
    /// </summary>
    public override void OnBackPressed()
    {
        cPopupMgr.SetActiveWindow(E_UI_Index.ACHIEVEMENT, false);
        cPopupMgr.SetActiveWindow(E_UI_Index.LOBBY, true);
    }

	public void ActiveTabButton( int _nIndex )
	{
		// For example, _nIndex 2 disables button 2 and enables the rest. An index outside the
		// array leaves every button enabled.
		for( int i = 0 ; i < btTabButton.Length ; i++ )
		{
			if( _nIndex == i )
			{
				btTabButton[i].interactable = false;
			}
			else
			{
				btTabButton[i].interactable = true;
			}
		}
	}

    public void InitEvent()
    {
        // Each of the two badges depends on its own event, so either, both or neither can show.
        if (GlobalController.Instance.IsEvent(E_Event_ID.GOLD_X2, E_Event_Sub_ID.GOLD_X2_BUILD) == true) // 일반 건설시 골드 2배
		{
            Sprite[] sprs = AssetManager.LoadAll<Sprite>("UI_Image/ui_event_icon");
            ImgEvent[0].sprite = sprs[(int)E_Achi_Event_Icon_Index.GOLD_X2];    //건설
            ImgEvent[0].enabled = true;
        }
        else
        {
			ImgEvent[0].sprite = null;
            ImgEvent[0].enabled = false;
        }

        if (GlobalController.Instance.IsEvent(E_Event_ID.GOLD_X2, E_Event_Sub_ID.GOLD_X2_CHASE) == true) // 추격 성공시 골드 2배
		{
			Sprite[] sprs = AssetManager.LoadAll<Sprite>("UI_Image/ui_event_icon");
            ImgEvent[1].sprite = sprs[(int)E_Achi_Event_Icon_Index.GOLD_X2];
            ImgEvent[1].enabled = true;
        }
        else
        {
			ImgEvent[1].sprite = null;
            ImgEvent[1].enabled = false;
        }
    }

    /// <summary>
    /// The early return means the loading work below runs once per open and the clearing work once
    /// per close.
    /// </summary>
    public override void SetActive(bool bActive)
    {
        if (this.bActive == bActive) return;

        this.bActive = bActive;

        SetActiveObj(bActive);

        if (bActive)
        {
            // The new-record marks are set here first. OnTapButtonUp(0) below then clears tab 0's
            // mark and flag, because that tab is the one being opened.
            SetNewAchievementsImage();
            SetBackGroundImgDeActive();
            InitEvent();

            // Places the main camera 10 units back along z from basePosition.
            Camera.main.transform.position = basePosition + new Vector3(0, 0, -10);

            // 홈 화면 달성과제 알람 이미지 비활성
            cPopupMgr.ui_Lobby.AlarmImage[0].enabled = false;

            // 백그라운드 조정
            Sprite[] sprs = AssetManager.LoadAll<Sprite>("UI_Image/ui_achievement_1");
            // Sprites 0 and 1 of this sheet go to the two background pieces and sprite 2 goes to
            // every gauge fill.
            backgroundPiece[0].sprite = sprs[0];
            backgroundPiece[1].sprite = sprs[1];
            for (int i = 0; i < Image_Gage.Length; i++)
            {
                Image_Gage[i].sprite = sprs[2];
            }

            // ReplaceTrigger reads BaseKindImage, so it is loaded here, before the tab is selected
            // and the rows are filled.
            BaseKindImage = AssetManager.LoadAll<Sprite>("achievement/ui_achievement_3");

			for( int i = 0 ; i < highLight.Length ; i++ )
			{
	            highLight[i].sprite = BaseKindImage[5];
			}

            // Every opening starts again on the first tab, whatever tab was selected before.
            nSelectTab = 0;
            OnTapButtonUp(0);
        }
        else
        {
            // On close the sheet sprites are released from every image that received them, and the
            // row backgrounds and highlights are emptied as well.
            backgroundPiece[0].sprite = null;
            backgroundPiece[1].sprite = null;
            for (int i = 0; i < Image_Gage.Length; i++)
            {
                Image_Gage[i].sprite = null;
            }

            BaseKindImage = null;
            for (int i = 0; i < Image_BackGround.Length; i++)
            {
                Image_BackGround[i].sprite = null;
            }

			for( int i = 0 ; i < highLight.Length ; i++ )
			{
		        highLight[i].sprite = null;
			}
        }
    }

    public void  SetNewAchievementsImage()
    {
        // Copies five per-tab flags from the manager onto the mark images.
        for (int i = 0; i < 5; ++i)
        {
            if (AchievemenInfoManager.GetInstance().bDisplayKindNewAchievementsImage[i])
            {
                ImgNewAchieveMent[i].enabled = true;
            }
            else
            {
                ImgNewAchieveMent[i].enabled = false;
            }
        }
    }

    public void OnBackButton()
    {
        OnBackPressed();
    }

    /// <summary>
    /// Input is switched off while the tap is handled and switched back on at the end. The
    /// row-to-record mapping is the same as in ReplaceTrigger: with StandIndex 3, button 1 maps to
    /// record 3.
    /// </summary>
    public void OnButtonUp(int nButtonIndex)
    {
        cPopupMgr.EventEnable(false);
        int nAchieveMentIndex = ScrollView.StandIndex + nButtonIndex - 1;
        // A reward request is sent only when the UID is not negative and nProgressKind equals 1.
        // Any other record just clears the highlights.
        if (0 <= list_DisplayAchievementInfo[nAchieveMentIndex].nAchievementUID)
        {
            if (list_DisplayAchievementInfo[nAchieveMentIndex].nProgressKind == 1)
            {
                AchievemenInfoManager.GetInstance().RequestOfCompensation(list_DisplayAchievementInfo[nAchieveMentIndex].nAchievementUID,
                                                                           list_DisplayAchievementInfo[nAchieveMentIndex].nStepInfo);
            }
        }
        SetBackGroundImgDeActive();
        cPopupMgr.EventEnable(true);
    }

    public void OnTapButtonUp(int _nBtn)
    {
        nSelectTab = _nBtn;
        // Opening a tab clears its new-record flag in the manager as well as its mark image.
        AchievemenInfoManager.GetInstance().bDisplayKindNewAchievementsImage[_nBtn] = false;
        ImgNewAchieveMent[_nBtn].enabled = false;
        stGetAchievementInfo[] list_Info = AchievemenInfoManager.GetInstance().GetAllAchievementInfo(nSelectTab);
        // The list is cleared before the copy, so it holds only the records of the new tab.
        list_DisplayAchievementInfo.Clear();
        nAchieveMentMax = list_Info.Length;
        for (int i = 0; i < list_Info.Length; ++i)
        {
            list_DisplayAchievementInfo.Add(list_Info[i]);
        }

        ActiveTabButton( nSelectTab );
        // The scroll view is told the new item count and then sent back to index 0.
        ScrollView.SetMaxItemCount(nAchieveMentMax);
        ScrollView.ResetIndex(0);
    }

    /// <summary>
    /// For each pooled row, computes its record index and fills or hides the row. With StandIndex 0
    /// and two records, row 0 maps to -1 and is skipped, rows 1 and 2 show records 0 and 1, and
    /// rows 3 and 4 are hidden.
    /// </summary>
    private void ReplaceTrigger(int StandIndex)
    {
        for (int i = 0; i < nMaskInScollCount; ++i)
        {
            int nAchieveMentIndex = StandIndex + i - 1;
            // A row whose index is below zero is skipped, so it keeps whatever it showed before.
            if (nAchieveMentIndex < 0)
            {
                // 지정된 인덱스 값이 0보다 작다면 오브젝트를 지정하지 않고 다음으로 넘어간다.
                continue;
            }
            else if (nAchieveMentIndex < list_DisplayAchievementInfo.Count)
            {
                Image_BackGround[i].enabled = true;
                Image_BackGround[i].sprite = BaseKindImage[nSelectTab];
                // On the building and chase tabs, while either gold event is active, the icon and
                // count come from the first entry of the record's event post. If no post is found,
                // or on other tabs, they come from the record's own reward.
                if( nSelectTab == (int)E_Achi_Kind_Index.BUILDING || nSelectTab == (int)E_Achi_Kind_Index.CHASE )
				{
		            // 이벤트 중일 경우 보상에 이벤트 표시
		            if( GlobalController.Instance.IsEvent(E_Event_ID.GOLD_X2, E_Event_Sub_ID.GOLD_X2_BUILD) == true ||
		            	GlobalController.Instance.IsEvent(E_Event_ID.GOLD_X2, E_Event_Sub_ID.GOLD_X2_CHASE) == true )
		            {
						ClientPost[] kPost = RewardPostData.GetPost( list_DisplayAchievementInfo[nAchieveMentIndex].nEventPostUID );
						if( kPost != null )
						{
							Btn_CompensationIcon[i].enabled = true;
		                    Btn_CompensationIcon[i].image.sprite = cPopupMgr.GetItemImg(kPost[0].IconID);
		                	Text_CompensationCount[i].enabled = true;
							Text_CompensationCount[i].text = kPost[0].Count.ToString();
						}
						else
						{
							Btn_CompensationIcon[i].enabled = true;
		                    Btn_CompensationIcon[i].image.sprite = cPopupMgr.GetItemImg(list_DisplayAchievementInfo[nAchieveMentIndex].nCompensationUID);
		                	Text_CompensationCount[i].enabled = true;
							Text_CompensationCount[i].text = list_DisplayAchievementInfo[nAchieveMentIndex].nCompensationCount.ToString();
						}
		            }
		            else
		            {
						Btn_CompensationIcon[i].enabled = true;
	                    Btn_CompensationIcon[i].image.sprite = cPopupMgr.GetItemImg(list_DisplayAchievementInfo[nAchieveMentIndex].nCompensationUID);
	                	Text_CompensationCount[i].enabled = true;
						Text_CompensationCount[i].text = list_DisplayAchievementInfo[nAchieveMentIndex].nCompensationCount.ToString();
		            }
				}
				else
				{
					Btn_CompensationIcon[i].enabled = true;
                    Btn_CompensationIcon[i].image.sprite = cPopupMgr.GetItemImg(list_DisplayAchievementInfo[nAchieveMentIndex].nCompensationUID);
                	Text_CompensationCount[i].enabled = true;
					Text_CompensationCount[i].text = list_DisplayAchievementInfo[nAchieveMentIndex].nCompensationCount.ToString();
				}

                Text_Title[i].enabled = true;
                Text_Title[i].text = list_DisplayAchievementInfo[nAchieveMentIndex].strTitle;

                Text_Explication[i].enabled = true;
                Text_Explication[i].text = list_DisplayAchievementInfo[nAchieveMentIndex].strExplanation;

                Image_Gage[i].enabled = true;
                // Progress is nMinCount / nMaxCount in float, so 3 of 10 gives 0.3 and the text "3
                // / 10". Because this is float division, a zero maximum yields infinity or NaN and
                // does not throw.
                float fValue = (float)list_DisplayAchievementInfo[nAchieveMentIndex].nMinCount / (float)list_DisplayAchievementInfo[nAchieveMentIndex].nMaxCount;
                AchieveMentBar[i].SetGauge(fValue,false,0);
                Text_Gage[i].enabled = true;
                Text_Gage[i].text = list_DisplayAchievementInfo[nAchieveMentIndex].nMinCount.ToString() + " / " + list_DisplayAchievementInfo[nAchieveMentIndex].nMaxCount.ToString();

                // The x2 badge needs the event that matches the tab. This is stricter than the
                // icon rule above, which accepts either event on either of the two tabs.
                if( (nSelectTab == (int)E_Achi_Kind_Index.BUILDING && GlobalController.Instance.IsEvent(E_Event_ID.GOLD_X2, E_Event_Sub_ID.GOLD_X2_BUILD) == true) || 
                	(nSelectTab == (int)E_Achi_Kind_Index.CHASE && GlobalController.Instance.IsEvent(E_Event_ID.GOLD_X2, E_Event_Sub_ID.GOLD_X2_CHASE) == true )  )
                {
                    Sprite[] sprs = AssetManager.LoadAll<Sprite>("UI_Image/ui_event_icon");
                    ImgEventRewardX2[i].sprite = sprs[(int)E_Achi_Event_Icon_Index.GOLD_X2];
                    ImgEventRewardX2[i].enabled = true;
                }
                else
                {
                    ImgEventRewardX2[i].sprite = null;
                    ImgEventRewardX2[i].enabled = false;
                }

                // In every state, a reward UID of 0 or less hides the count and disables the
                // button. With a reward: completed states show the mark with the button disabled,
                // PENDANCY shows the mark and makes the button tappable, and REWARD_RECEIVED hides
                // the mark. The count shows only when it is above zero. Any other value leaves
                // these parts as they were.
                switch (list_DisplayAchievementInfo[nAchieveMentIndex].nProgressKind)
                {
                    case (int)E_AchievementProgress.COMPLETION_REWARD_RECEIVED:
                    case (int)E_AchievementProgress.COMPLETION:
                        {
                            if (0 < (int)list_DisplayAchievementInfo[nAchieveMentIndex].nCompensationUID)
                            {
                                Image_Completion[i].enabled = true;
                                Btn_CompensationIcon[i].interactable = false;
                                if (0 < (int)list_DisplayAchievementInfo[nAchieveMentIndex].nCompensationCount)
                                {
                                    Text_CompensationCount[i].enabled = true;
                                }
                                else
                                {
                                    Text_CompensationCount[i].enabled = false;
                                }

                                
                            }
                            else
                            {
                                Image_Completion[i].enabled = true;
                                Btn_CompensationIcon[i].interactable = false;
                                Text_CompensationCount[i].enabled = false;
                            }
                        }
                        break;
                    case (int)E_AchievementProgress.PENDANCY:
                        {
                            if (0 < (int)list_DisplayAchievementInfo[nAchieveMentIndex].nCompensationUID)
                            {
                                Image_Completion[i].enabled = true;
                                Btn_CompensationIcon[i].interactable = true;
                                Text_CompensationCount[i].enabled = true;

                                if (0 < (int)list_DisplayAchievementInfo[nAchieveMentIndex].nCompensationCount)
                                {
                                    Text_CompensationCount[i].enabled = true;
                                }
                                else
                                {
                                    Text_CompensationCount[i].enabled = false;
                                }
                            }
                            else
                            {
                                Image_Completion[i].enabled = false;
                                Btn_CompensationIcon[i].interactable = false;
                                Text_CompensationCount[i].enabled = false;
                            }
                        }
                        break;
                    case (int)E_AchievementProgress.REWARD_RECEIVED:
                        {
                            if (0 < (int)list_DisplayAchievementInfo[nAchieveMentIndex].nCompensationUID)
                            {
                                Image_Completion[i].enabled = false;
                                Btn_CompensationIcon[i].interactable = false;
                                Text_CompensationCount[i].enabled = true;

                                if (0 < (int)list_DisplayAchievementInfo[nAchieveMentIndex].nCompensationCount)
                                {
                                    Text_CompensationCount[i].enabled = true;
                                }
                                else
                                {
                                    Text_CompensationCount[i].enabled = false;
                                }
                            }
                            else
                            {
                                Image_Completion[i].enabled = false;
                                Btn_CompensationIcon[i].interactable = false;
                                Text_CompensationCount[i].enabled = false;
                            }
                        }
                        break;
                }
            }
            else
            {
                // 생성할 리스트 정보가 없을 경우 오브젝트 숨기기
                Image_BackGround[i].enabled = false;

                // Rows past the end of the list are hidden and given the pop-up manager's empty
                // icon. Their x2 badge and highlight are left as they are.
                Btn_CompensationIcon[i].enabled = false;
                Btn_CompensationIcon[i].image.sprite = cPopupMgr.GetZeroIcon();
                Text_CompensationCount[i].enabled = false;

                Text_Title[i].enabled = false;

                Text_Explication[i].enabled = false;

                Image_Gage[i].enabled = false;
                Text_Gage[i].enabled = false;
                Image_Completion[i].enabled = false;
            }
        }
    }

    public override void OnDestroy()
    {
        // Clears sprite and font references on the bound components, then drops the arrays and the
        // record list. Each element is null-checked because a bound object may already be gone.
        base.OnDestroy();

        ScrollView = null;

        for (int i = 0; i < backgroundPiece.Length; i++)
        {
            if (backgroundPiece[i] != null)
            {
                backgroundPiece[i].sprite = null;
            }
        }
        backgroundPiece = null;
        btTabButton = null;
        for (int i = 0; i < ImgNewAchieveMent.Length; i++)
        {
            if (ImgNewAchieveMent[i] != null)
            {
                ImgNewAchieveMent[i].sprite = null;
            }
        }
        ImgNewAchieveMent = null;

        list_DisplayAchievementInfo.Clear();
        list_DisplayAchievementInfo = null;
        BaseKindImage = null;

        for(int i=0; i<Image_BackGround.Length; i++)
        {
            if(Image_BackGround[i] != null)
            {
                Image_BackGround[i].sprite = null;
            }
        }

        for (int i = 0; i < Image_Gage.Length; i++)
        {
            if (Image_Gage[i] != null)
            {
                Image_Gage[i].sprite = null;
            }
        }

        for (int i = 0; i < Image_Completion.Length; i++)
        {
            if (Image_Completion[i] != null)
            {
                Image_Completion[i].sprite = null;
            }
        }

        for (int i = 0; i < highLight.Length; i++)
        {
            if (highLight[i] != null)
            {
                highLight[i].sprite = null;
            }
        }

        for (int i = 0; i < ImgEventRewardX2.Length; i++)
        {
            if (ImgEventRewardX2[i] != null)
            {
                ImgEventRewardX2[i].sprite = null;
            }
        }

        Image_BackGround = null;
        Image_Gage = null;
        Image_Completion = null;
        highLight = null;
        Btn_CompensationIcon = null;
        AchieveMentBar = null;

        // The text components keep their font references until these loops clear them.
        for(int i=0; i<Text_CompensationCount.Length; i++)
        {
            if(Text_CompensationCount[i] != null)
            {
                Text_CompensationCount[i].font = null;
            }
        }

        for (int i = 0; i < Text_Title.Length; i++)
        {
            if (Text_Title[i] != null)
            {
                Text_Title[i].font = null;
            }
        }

        for (int i = 0; i < Text_Explication.Length; i++)
        {
            if (Text_Explication[i] != null)
            {
                Text_Explication[i].font = null;
            }
        }

        for (int i = 0; i < Text_Gage.Length; i++)
        {
            if (Text_Gage[i] != null)
            {
                Text_Gage[i].font = null;
            }
        }

        Text_CompensationCount = null;
        Text_Title = null;
        Text_Explication = null;
        Text_Gage = null;
    }
}
