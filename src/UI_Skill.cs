/*
 * Runs the skill window: it shows five skill slots (three for an active tab, two for the passive
 * tab), lets the player pick a tab and a slot, and asks the server to level up the selected skill
 * or to reset all skills. The button handlers read and write two shared selection fields, and
 * ConvertIndex turns them into the skill classification and sub-index that CharacterStorage uses.
 * Level-up and reset requests go out through NetworkScript, and local character data changes only
 * in the result callbacks registered in Awake, each of which ends by calling Replace to redraw
 * levels, costs and descriptions. The two Trickery methods make the same level-up and reset
 * changes locally with no network round trip. Closing the window destroys it, and OnDestroy
 * unregisters the callbacks.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text;

//스킬 UI
//스킬셋 조정하여 CharacData에 세팅함
//스킬 변경버튼 누르면 스킬 설명이 바뀌도록 스킬 선택창벼 이미지 LIST를 가지고 있도록함
//업그레이드버튼 누르면 바로 켜지지않고 에니메이션이 재생된 후 최종 데이터에 작용됨.

public class UI_Skill : UI_Root
{
    /// <summary>
    /// Selected tab: 0 to 2 are the active skill pages, 3 is the passive page and 5 is the counter
    /// page, as the cases in OnButtonUpSkillChoice show. It is cast straight to
    /// FenneVo.E_Skill_Classify in Replace and ConvertIndex.
    /// </summary>
    int nNowSelectSkillTapIndex;
    /// <summary>
    /// Selected slot, 0 to 4, which indexes every five-element slot array below. Slots 0 to 2
    /// belong to active and counter tabs, and slots 3 and 4 belong to the passive tab.
    /// </summary>
    int nNowSelectSkillIndex;

    public Text[] NowSkillLevelText = new Text[5];
    public Text[] NeedSkillPointText = new Text[5];
    public Text[] NowSkillLevelInfoText = new Text[5];
    public Text[] NextSkillLevelInfoText = new Text[5];

    public Image[] SkillBtnImage = new Image[5];

    /// <summary>
    /// Hidden while a level-up request is pending, so no second request can be sent before the
    /// result arrives. They are shown again in ReceiveSkill or SkillUp_Trickery.
    /// </summary>
    public GameObject[] ButtonCollection = new GameObject[3];

    public Image[] ArrowImage = new Image[5];
    public Image[] SelectSkillIcon = new Image[5];

    /// <summary>
    /// Page sprites loaded per character in SetActive and indexed by tab number in
    /// OnButtonUpSkillChoice, so the sheet needs at least four sprites.
    /// </summary>
    Sprite[] Skill_Page_Image;
    /// <summary>
    /// Shared sheet used by every character: index 0 is the counter page, index 1 is the default
    /// second page, and index 2 is the passive second page.
    /// </summary>
    Sprite[] Skill_Page_Image_Pasive;

    public Image Skill_Page1;
    public Image Skill_Page2;

    public Text SkillPointText;
    public Text SkillPointResetText;

    public Transform SkillAniBig;
    public Transform SkillAniSmall;

    /// <summary>
    /// Guards SetActive against repeated calls with the same value. The field shares its name with
    /// the SetActive parameter, so it must be written as this.bActive there.
    /// </summary>
    private bool bActive;
    
    /// <summary>
    /// Skill points saved by SkillUp_Trickery and restored by SkillPointReset_Trickery. It stays 0
    /// if the reset runs first.
    /// </summary>
    private int nTutoralCharacSkillPoint;


    protected override void Awake()
    {
        base.Awake();
        SetActiveObj( true );

        // The window is re-parented under the popup manager's window root at sibling index 4, and
        // its scale is reset so the parent's scale does not carry over.
        MyTransform.SetParent(cPopupMgr.Window);
        MyTransform.SetSiblingIndex(4);
        MyTransform.localScale = Vector3.one;

        // Both result handlers stay registered for the object's lifetime, and OnDestroy replaces
        // them with null.
        NetworkScript.Instance.RegisterCallMethod(com.zalronix.p2.OneMessage.Type.SKILL_LEVELUP_RESULT, ReceiveSkill);
        NetworkScript.Instance.RegisterCallMethod(com.zalronix.p2.OneMessage.Type.SKILL_RESET_RESULT, ReceiveSkillPointReset);

    }

    public override void SetActive( bool bActive )
    {
        // Repeated calls with the same state do nothing, so sprites are not reloaded and the
        // selection is not reset twice.
        if (this.bActive == bActive)
            return;

        this.bActive = bActive;

        if (bActive)
        {
            // The main camera is moved 10 units back along z from this window's base position.
            Camera.main.transform.position = base.basePosition + new Vector3(0, 0, -10f);
            // Every slot is hidden first, then slot 0's marker and slots 0 to 2 are shown, so the
            // window always opens on tab 0, slot 0.
            for (int i = 0; i < 5; ++i)
            {
                ArrowImage[i].enabled = false;
                SelectSkillIcon[i].enabled = false;
                SkillBtnImage[i].enabled = false;
                NowSkillLevelText[i].enabled = false;
                NeedSkillPointText[i].enabled = false;
                NowSkillLevelInfoText[i].enabled = false;
                NextSkillLevelInfoText[i].enabled = false;
                nNowSelectSkillIndex = 0;
                nNowSelectSkillTapIndex = 0;
            }

            ArrowImage[0].enabled = true;
            SelectSkillIcon[0].enabled = true;
            SkillBtnImage[0].enabled = true;
            SkillBtnImage[1].enabled = true;
            SkillBtnImage[2].enabled = true;

            NowSkillLevelText[0].enabled = true;
            NowSkillLevelText[1].enabled = true;
            NowSkillLevelText[2].enabled = true;

            NeedSkillPointText[0].enabled = true;
            NeedSkillPointText[1].enabled = true;
            NeedSkillPointText[2].enabled = true;
            
            NowSkillLevelInfoText[0].enabled = true;
            NowSkillLevelInfoText[1].enabled = true;
            NowSkillLevelInfoText[2].enabled = true;

            NextSkillLevelInfoText[0].enabled = true;
            NextSkillLevelInfoText[1].enabled = true;
            NextSkillLevelInfoText[2].enabled = true;

            //데이터 폴더에서 이미지 가져오는 방식
            int nSkillSetUID = CharacterStorage.Current.CharacData.nUID;
            // The sprite sheet path ends in the current character's UID. Index 0 is the first
            // active page, which matches the tab reset above.
            Skill_Page_Image = AssetManager.LoadAll<Sprite>("UI_Image/ui_skill_2_" + nSkillSetUID);
            this.Skill_Page1.sprite = Skill_Page_Image[0];

            Skill_Page_Image_Pasive = AssetManager.LoadAll<Sprite>("UI_Image/ui_skill_2_13");
            this.Skill_Page2.sprite = Skill_Page_Image_Pasive[1];

            // Replace must run after the selection is reset, because it reads both selection
            // fields.
            Replace();
        }
        else
        {
            // Closing the window destroys it instead of hiding it. The return skips the highlight
            // placement below, which would touch a destroyed object.
            Destroy( gameObject );
            return;
        }
        // The large highlight is attached to the selected slot's button, offset 250 units to the
        // left and scaled up 100 times. The same placement is repeated in both selection handlers.
        SkillAniBig.gameObject.SetActive(true);
        SkillAniBig.SetParent(SkillBtnImage[nNowSelectSkillIndex].transform);
        SkillAniBig.localPosition = new Vector2(-250, 0);
        SkillAniBig.localScale = new Vector3(100, 100, 1);
    }

    public override void OnBackPressed()
    {
        cPopupMgr.SetActiveWindow(FenneVo.E_UI_Index.SKILL, false);
        cPopupMgr.SetActiveWindow(FenneVo.E_UI_Index.LOBBY, true);
    }


    /// <summary>
    /// Shared handler for the window's base buttons. 0 closes the window, 1 starts a skill reset, 2
    /// levels up the selected skill, and any other value does nothing.
    /// </summary>
    public void OnButtonUpSkillBase(int nBtn)
    {
        switch(nBtn)
        {
            case 0: 
                    {
                        OnBackPressed();
                    }
                    break;
            case 1:
                    {
                        //스킬포인트 초기화

						// 보유량 확인
						if ( CharacterStorage.CharacCache < CharacterStorage.Current.GetSkillResetCost() )
						{
							Pop_CommonWarning popUp = (Pop_CommonWarning)cPopupMgr.ShowPopup( FenneVo.E_UI_Index.COMMONWARNING, true );
							popUp.Replace( FenneVo.E_Warning_Type.CASH_LACK );
							return;
						}

                        Pop_QuestionCash popup= (Pop_QuestionCash)cPopupMgr.ShowPopup( FenneVo.E_UI_Index.QUESTIONCASH, true );
                        popup.Replace( FenneVo.E_CashQuestion_Type.SKILL_RESET );
                        // The confirmation popup calls SendChoice, which sends the reset only when
                        // the player answers Ok.
                        popup.CashQuestionFunc = this.SendChoice;
                    }
                    break;

            case 2:
                    {
                        //스킬레벨업
                        //(캐릭터 레벨이 5 미만이면 액티브 스킬2, 10 미만이면 액티브 스킬 3 레벨업 불가)
                        if(nNowSelectSkillTapIndex == 1 && CharacterStorage.Current.level <5)
						{
							Pop_CommonWarning popUp = (Pop_CommonWarning)cPopupMgr.ShowPopup( FenneVo.E_UI_Index.COMMONWARNING, true );
							popUp.Replace( FenneVo.E_Warning_Type.SKILL_LEVEL_1 );
							return;
                            
                        }
                        if (nNowSelectSkillTapIndex == 2 && CharacterStorage.Current.level < 10)
                        {
							Pop_CommonWarning popUp = (Pop_CommonWarning)cPopupMgr.ShowPopup( FenneVo.E_UI_Index.COMMONWARNING, true );
							popUp.Replace( FenneVo.E_Warning_Type.SKILL_LEVEL_2 );
							return;
                        }

                        FenneVo.E_Skill_Classify skillTabIdx;
                        int nSkillIndex;
                        ConvertIndex(out skillTabIdx, out nSkillIndex);    //스킬포인트와 테이블 인덱스 비교를 위해 형변환
                                               
                        int nSkillMaxLevel = CharacterInfo.GetMaxSkillLevel(skillTabIdx);
                        int nNowSkillLevel = CharacterStorage.Current.GetSkillLevel(skillTabIdx, nSkillIndex);
                        // A skill already at its maximum level is ignored with no warning.
                        if(nSkillMaxLevel == nNowSkillLevel)
                        {
                            break;
                        }
                        CalculateSkillUp();
                    }
                    break;

            default:
                break;
        }
    }

    /// <summary>
    /// Sends a level-up request once the player has enough points. The level itself is raised only
    /// when ReceiveSkill gets a success result.
    /// </summary>
    void CalculateSkillUp()
    {
        int nSkillUID = 0;
        FenneVo.E_Skill_Classify skillTabIdx;
        int nSkillIndex;
        ConvertIndex(out skillTabIdx, out nSkillIndex);    //스킬포인트와 테이블 인덱스 비교를 위해 형변환

        // The UID sent to the server is looked up with sub-index -1 and level 0, not with the
        // selected slot. The slot is sent separately as nSkillIndex.
        nSkillUID = CharacterStorage.Current.GetSkillUID(skillTabIdx, -1, 0);
        
        // Only the point balance is checked here, and nothing is deducted locally before the
        // server replies.
        if ( CharacterStorage.Current.skillPoint >= CharacterStorage.Current.GetNeedSkillPoint( skillTabIdx, nSkillIndex ) )
        {
            NetworkScript.Instance.SendSkillLevelUp(nSkillUID, nSkillIndex);

            for (int i = 0; i < ButtonCollection.Length; ++i)
            {
                ButtonCollection[i].SetActive(false);
            }
        }
        else
        {
            Pop_CommonWarning popUp = (Pop_CommonWarning)cPopupMgr.ShowPopup(FenneVo.E_UI_Index.COMMONWARNING, true);
            popUp.Replace(FenneVo.E_Warning_Type.SKILL_LACK);
        }
    }

    /// <summary>
    /// Switches the page to tab nBtn: it swaps the page sprites, moves the selection to the first
    /// slot of the new tab, toggles which slots are visible, and redraws.
    /// </summary>
    public void OnButtonUpSkillChoice(int nBtn)
    {
        nNowSelectSkillTapIndex = nBtn;
        // Tab 4 has no case here, so the page sprites stay as they were for that value.
        switch (nBtn)
        {
            case 0: //스킬 첫번째 페이지
                Skill_Page1.sprite = Skill_Page_Image[nNowSelectSkillTapIndex];
                Skill_Page2.sprite = Skill_Page_Image_Pasive[1];
                break;

            case 1://스킬 두번째 페이지
                Skill_Page1.sprite = Skill_Page_Image[nNowSelectSkillTapIndex];
                Skill_Page2.sprite = Skill_Page_Image_Pasive[1];
                break;

            case 2://스킬 세번째 페이지
                Skill_Page1.sprite = Skill_Page_Image[nNowSelectSkillTapIndex];
                Skill_Page2.sprite = Skill_Page_Image_Pasive[1];
                break;

            case 3://패시브스킬

                Skill_Page1.sprite = Skill_Page_Image[nNowSelectSkillTapIndex];
                Skill_Page2.sprite = Skill_Page_Image_Pasive[2];
                break;

            case 5://카운터 스킬

                Skill_Page1.sprite = Skill_Page_Image_Pasive[0];
                Skill_Page2.sprite = Skill_Page_Image_Pasive[1];
                break;
        }

        // The old slot's marker is hidden before the index changes, because it is found through
        // the old nNowSelectSkillIndex.
        ArrowImage[nNowSelectSkillIndex].enabled = false;
        SelectSkillIcon[nNowSelectSkillIndex].enabled = false;

        // The passive tab starts on slot 3. Every other tab starts on slot 0.
        if (nBtn == 3)//패시브 스킬이면
        {
            nNowSelectSkillIndex = nBtn;
            ArrowImage[nBtn].enabled = true;
            SelectSkillIcon[nBtn].enabled = true;
            
            SkillBtnImage[0].enabled = false;
            SkillBtnImage[1].enabled = false;
            SkillBtnImage[2].enabled = false;
            SkillBtnImage[3].enabled = true;
            SkillBtnImage[4].enabled = true;

            NowSkillLevelText[0].enabled = false;
            NowSkillLevelText[1].enabled = false;
            NowSkillLevelText[2].enabled = false;
            NowSkillLevelText[3].enabled = true;
            NowSkillLevelText[4].enabled = true;

            NeedSkillPointText[0].enabled = false;
            NeedSkillPointText[1].enabled = false;
            NeedSkillPointText[2].enabled = false;
            NeedSkillPointText[3].enabled = true;
            NeedSkillPointText[4].enabled = true;
            
            NowSkillLevelInfoText[0].enabled = false;
            NowSkillLevelInfoText[1].enabled = false;
            NowSkillLevelInfoText[2].enabled = false;
            NowSkillLevelInfoText[3].enabled = true;
            NowSkillLevelInfoText[4].enabled = true;

            NextSkillLevelInfoText[0].enabled = false;
            NextSkillLevelInfoText[1].enabled = false;
            NextSkillLevelInfoText[2].enabled = false;
            NextSkillLevelInfoText[3].enabled = true;
            NextSkillLevelInfoText[4].enabled = true;
        }
        else
        {
            nNowSelectSkillIndex = 0;
            ArrowImage[0].enabled = true;
            SelectSkillIcon[0].enabled = true;

            // The counter tab shows the selection icon but no arrow, the same rule
            // OnButtonUpSkillInfo follows for slots 0 to 2.
            if(nBtn == 5)
            {
                ArrowImage[0].enabled = false;
            }
            SkillBtnImage[0].enabled = true;
            SkillBtnImage[1].enabled = true;
            SkillBtnImage[2].enabled = true;
            SkillBtnImage[3].enabled = false;
            SkillBtnImage[4].enabled = false;

            NowSkillLevelText[0].enabled = true;
            NowSkillLevelText[1].enabled = true;
            NowSkillLevelText[2].enabled = true;
            NowSkillLevelText[3].enabled = false;
            NowSkillLevelText[4].enabled = false;

            NeedSkillPointText[0].enabled = true;
            NeedSkillPointText[1].enabled = true;
            NeedSkillPointText[2].enabled = true;
            NeedSkillPointText[3].enabled = false;
            NeedSkillPointText[4].enabled = false;
            
            NowSkillLevelInfoText[0].enabled = true;
            NowSkillLevelInfoText[1].enabled = true;
            NowSkillLevelInfoText[2].enabled = true;
            NowSkillLevelInfoText[3].enabled = false;
            NowSkillLevelInfoText[4].enabled = false;

            NextSkillLevelInfoText[0].enabled = true;
            NextSkillLevelInfoText[1].enabled = true;
            NextSkillLevelInfoText[2].enabled = true;
            NextSkillLevelInfoText[3].enabled = false;
            NextSkillLevelInfoText[4].enabled = false;
        }

        // The highlight is switched off and on before it moves, so it is re-enabled under the new
        // slot's button.
        SkillAniBig.gameObject.SetActive(false);
        SkillAniBig.gameObject.SetActive(true);
        SkillAniBig.SetParent(SkillBtnImage[nNowSelectSkillIndex].transform);
        SkillAniBig.localPosition = new Vector2(-250, 0);
        SkillAniBig.localScale = new Vector3(100, 100, 1);

        Replace();
    }
    /// <summary>
    /// Changes the selected slot within the current tab. nBtn must be 0 to 4 because it indexes the
    /// five-element arrays, and a slot outside the visible group is not rejected.
    /// </summary>
    public void OnButtonUpSkillInfo(int nBtn)
    {
        ArrowImage[nNowSelectSkillIndex].enabled = false;
        SelectSkillIcon[nNowSelectSkillIndex].enabled = false;

        // The index is updated before the switch so the new slot's marker is shown and the
        // highlight follows it.
        nNowSelectSkillIndex = nBtn;

        switch (nBtn)
        {
            case 0:
                if(nNowSelectSkillTapIndex != 5)
                {
                    ArrowImage[nNowSelectSkillIndex].enabled = true;
                }
                SelectSkillIcon[nNowSelectSkillIndex].enabled = true;
                break;
            case 1:
                if (nNowSelectSkillTapIndex != 5)
                {
                    ArrowImage[nNowSelectSkillIndex].enabled = true;
                }
                SelectSkillIcon[nNowSelectSkillIndex].enabled = true; 
                break;
            case 2:
                if (nNowSelectSkillTapIndex != 5)
                {
                    ArrowImage[nNowSelectSkillIndex].enabled = true;
                }
                SelectSkillIcon[nNowSelectSkillIndex].enabled = true; 
                break;
            case 3:
                ArrowImage[nNowSelectSkillIndex].enabled = true;
                SelectSkillIcon[nNowSelectSkillIndex].enabled = true; 
                break;
            case 4:
                ArrowImage[nNowSelectSkillIndex].enabled = true;
                SelectSkillIcon[nNowSelectSkillIndex].enabled = true; 
                break;
        }

        SkillAniBig.gameObject.SetActive(false);
        SkillAniBig.gameObject.SetActive(true);
        SkillAniBig.SetParent(SkillBtnImage[nNowSelectSkillIndex].transform);
        SkillAniBig.localPosition = new Vector2(-250, 0);
        SkillAniBig.localScale = new Vector3(100, 100, 1);
    }

    /// <summary>
    /// Redraws the point balance, the reset cost, and each visible slot's level, cost and current
    /// and next descriptions, all from CharacterStorage.Current and the selected tab.
    /// </summary>
    public void Replace()
    {
        CharacterInfo info = CharacterStorage.Current;
        // The maximum level comes from the selected tab only. On the passive tab, slot 4 also uses
        // tab 3's maximum even though its level is read from tab 4.
        int nSkillMaxLevel = CharacterInfo.GetMaxSkillLevel((FenneVo.E_Skill_Classify)nNowSelectSkillTapIndex);
        string CurrentDescript = string.Empty;
        string NextDescript = string.Empty;
        SkillPointText.text = CharacterStorage.Current.skillPoint.ToString();
        SkillPointResetText.text = CharacterStorage.Current.GetSkillResetCost().ToString();

        if (nNowSelectSkillTapIndex == 3)//패시브 스킬이면
        {
            // Shows the level as "level/max". For example, level 2 of 5 shows "2/5".
            StringBuilder builder = new StringBuilder().AppendFormat("{0}/{1}", info.GetSkillLevel((FenneVo.E_Skill_Classify)nNowSelectSkillTapIndex,0), nSkillMaxLevel);
            NowSkillLevelText[3].text = builder.ToString();
            NeedSkillPointText[3].text = info.GetNeedSkillPoint((FenneVo.E_Skill_Classify)nNowSelectSkillTapIndex, 0).ToString();

            // Slot 4 reads classification tab+1 at sub-index 0, the same mapping ConvertIndex uses
            // for passive slot 4.
            builder = new StringBuilder().AppendFormat("{0}/{1}", info.GetSkillLevel((FenneVo.E_Skill_Classify)nNowSelectSkillTapIndex+1, 0), nSkillMaxLevel);
            NowSkillLevelText[4].text = builder.ToString();
            NeedSkillPointText[4].text = info.GetNeedSkillPoint((FenneVo.E_Skill_Classify)nNowSelectSkillTapIndex + 1, 0).ToString();
            
            DescriptFunction(nNowSelectSkillTapIndex, 0, ref CurrentDescript, ref NextDescript);
            NowSkillLevelInfoText[3].text = CurrentDescript;
            NextSkillLevelInfoText[3].text = NextDescript;

            DescriptFunction(nNowSelectSkillTapIndex + 1, 0, ref CurrentDescript, ref NextDescript);
            NowSkillLevelInfoText[4].text = CurrentDescript;
            NextSkillLevelInfoText[4].text = NextDescript;
        }
        else
        {
            // Active and counter tabs show sub-indices 0 to 2 of the selected classification in
            // slots 0 to 2, one to one.
            StringBuilder builder = new StringBuilder().AppendFormat( "{0}/{1}", info.GetSkillLevel( (FenneVo.E_Skill_Classify)nNowSelectSkillTapIndex, 0 ), nSkillMaxLevel );
            NowSkillLevelText[0].text = builder.ToString();
            NeedSkillPointText[0].text = info.GetNeedSkillPoint((FenneVo.E_Skill_Classify)nNowSelectSkillTapIndex, 0).ToString();

            builder = new StringBuilder().AppendFormat("{0}/{1}", info.GetSkillLevel((FenneVo.E_Skill_Classify)nNowSelectSkillTapIndex, 1), nSkillMaxLevel);
            NowSkillLevelText[1].text = builder.ToString();
            NeedSkillPointText[1].text = info.GetNeedSkillPoint((FenneVo.E_Skill_Classify)nNowSelectSkillTapIndex, 1).ToString();

            builder = new StringBuilder().AppendFormat("{0}/{1}", info.GetSkillLevel((FenneVo.E_Skill_Classify)nNowSelectSkillTapIndex, 2), nSkillMaxLevel);
            NowSkillLevelText[2].text = builder.ToString();
            NeedSkillPointText[2].text = info.GetNeedSkillPoint((FenneVo.E_Skill_Classify)nNowSelectSkillTapIndex, 2).ToString();

            DescriptFunction(nNowSelectSkillTapIndex, 0, ref CurrentDescript, ref NextDescript);
            NowSkillLevelInfoText[0].text = CurrentDescript;
            NextSkillLevelInfoText[0].text = NextDescript;

            DescriptFunction(nNowSelectSkillTapIndex, 1, ref CurrentDescript, ref NextDescript);
            NowSkillLevelInfoText[1].text = CurrentDescript;
            NextSkillLevelInfoText[1].text = NextDescript;

            DescriptFunction(nNowSelectSkillTapIndex, 2, ref CurrentDescript, ref NextDescript);
            NowSkillLevelInfoText[2].text = CurrentDescript;
            NextSkillLevelInfoText[2].text = NextDescript;

        }

    }

    /// <summary>
    /// Undoes SkillUp_Trickery locally: it restores the saved point balance and zeroes every skill
    /// level. No request is sent to the server, and the gem balance and reset count are not
    /// touched.
    /// </summary>
    public void SkillPointReset_Trickery()
    {
        CharacterStorage.Current.SetSkillPoint(nTutoralCharacSkillPoint);

        // Sub-indices 0 to 2 are cleared for each active and passive classification, and only
        // sub-index 0 for the two counter classifications. ReceiveSkillPointReset clears the same
        // set.
        for (int i = 0; i < 3; ++i)
        {
            CharacterStorage.Current.SetSkillLevel(FenneVo.E_Skill_Classify.ACTIVE_1, i, 0);
            CharacterStorage.Current.SetSkillLevel(FenneVo.E_Skill_Classify.ACTIVE_2, i, 0);
            CharacterStorage.Current.SetSkillLevel(FenneVo.E_Skill_Classify.ACTIVE_3, i, 0);
            CharacterStorage.Current.SetSkillLevel(FenneVo.E_Skill_Classify.PASSIVE, i, 0);
        }
        CharacterStorage.Current.SetSkillLevel(FenneVo.E_Skill_Classify.COUNTER_BUFF, 0, 0);
        CharacterStorage.Current.SetSkillLevel(FenneVo.E_Skill_Classify.COUNTER_ATTACK, 0, 0);
        Replace();
    }
    /// <summary>
    /// Levels up the selected skill locally with no network request. It saves the current point
    /// balance first so SkillPointReset_Trickery can restore it. The rest matches the success
    /// branch of ReceiveSkill.
    /// </summary>
    public void SkillUp_Trickery()
    {
        nTutoralCharacSkillPoint = CharacterStorage.Current.skillPoint;
        FenneVo.E_Skill_Classify skillTabIdx;
        int nSkillIndex;
        ConvertIndex(out skillTabIdx, out nSkillIndex);
        CharacterStorage.Current.CalculateSkillLevelUp(skillTabIdx, nSkillIndex);
        for (int i = 0; i < ButtonCollection.Length; ++i)
        {
            ButtonCollection[i].SetActive(true);
        }
        // The small effect is enabled and moved onto the leveled slot. It is never disabled in
        // this class, so later level-ups only move it.
        SkillAniSmall.gameObject.SetActive(true);

        SkillAniSmall.SetParent(SkillBtnImage[nNowSelectSkillIndex].transform);
        SkillAniSmall.localPosition = new Vector2(-250, 0);
        SkillAniSmall.localScale = new Vector3(100, 100, 1);
        Replace();
}

    void ReceiveSkill(com.zalronix.p2.OneMessage message)
    {
        switch (message.type)
        {
            case com.zalronix.p2.OneMessage.Type.SKILL_LEVELUP_RESULT:
                {
                        // The level is raised locally only after the server reports success, using
                        // whatever tab and slot are selected now. On any other result the buttons
                        // hidden by CalculateSkillUp are shown again.
                        if (message.result.Equals(com.zalronix.p2.OneMessage.ResultCode.RESULT_SUCCESS))
                        {
                            FenneVo.E_Skill_Classify skillTabIdx;
                            int nSkillIndex;
                            ConvertIndex(out skillTabIdx, out nSkillIndex);
                            CharacterStorage.Current.CalculateSkillLevelUp(skillTabIdx, nSkillIndex);
                            for (int i = 0; i < ButtonCollection.Length; ++i)
                            {
                                ButtonCollection[i].SetActive(true);
                            }
                            // The small effect marks the slot that was just leveled, using the
                            // same offset and scale as the large highlight.
                            SkillAniSmall.gameObject.SetActive(true);
                            SkillAniSmall.SetParent(SkillBtnImage[nNowSelectSkillIndex].transform);
                            SkillAniSmall.localPosition = new Vector2(-250, 0);
                            SkillAniSmall.localScale = new Vector3(100, 100, 1);
                            Replace();
                        }
                        else
                        {
                            for (int i = 0; i < ButtonCollection.Length; ++i)
                            {
                                ButtonCollection[i].SetActive(true);
                            }
                        }
                }
                break;
        }
    }

    /// <summary>
    /// Applies a successful reset: the returned points are added to the balance, all skill levels
    /// are set to zero, the reset cost is charged in gems, and the reset count goes up. A failed
    /// result changes nothing and shows no message.
    /// </summary>
    void ReceiveSkillPointReset(com.zalronix.p2.OneMessage message)
    {
        switch (message.type)
        {
            case com.zalronix.p2.OneMessage.Type.SKILL_RESET_RESULT:
                {
                    if (message.result.Equals(com.zalronix.p2.OneMessage.ResultCode.RESULT_SUCCESS))
                    {
                        // The returned points are added to the current balance, not assigned to
                        // it. For example, 3 unspent points plus 12 returned points gives 15.
                        CharacterStorage.Current.SetSkillPoint(CharacterStorage.Current.skillPoint + message.skillResetResult.points);

                        for (int i = 0; i < 3; ++i)
                        {
                            CharacterStorage.Current.SetSkillLevel(FenneVo.E_Skill_Classify.ACTIVE_1, i, 0);
                            CharacterStorage.Current.SetSkillLevel(FenneVo.E_Skill_Classify.ACTIVE_2, i, 0);
                            CharacterStorage.Current.SetSkillLevel(FenneVo.E_Skill_Classify.ACTIVE_3, i, 0);
                            CharacterStorage.Current.SetSkillLevel(FenneVo.E_Skill_Classify.PASSIVE, i, 0);
                        }
                        CharacterStorage.Current.SetSkillLevel(FenneVo.E_Skill_Classify.COUNTER_BUFF, 0, 0);
                        CharacterStorage.Current.SetSkillLevel(FenneVo.E_Skill_Classify.COUNTER_ATTACK, 0, 0);
						// The cost is read before the reset count is raised, and Replace then
						// shows the cost read after the raise.
						CharacterStorage.AddGem( -CharacterStorage.Current.GetSkillResetCost() );
						CharacterStorage.Current.nSkillResetCount++;
                        Replace();
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Fills both description strings for one skill: the current text is empty at level 0, and the
    /// next text is a fixed max-level message once the maximum is reached. Otherwise the entry for
    /// the next level is looked up.
    /// </summary>
    private void DescriptFunction(int nSkillTapIndex,int nSkillSubIndex, ref string CurrentDescript, ref string NextDescript)
    {
        int nSkillMaxLevel = CharacterInfo.GetMaxSkillLevel((FenneVo.E_Skill_Classify)nSkillTapIndex);
        int nNowSkillLevel = CharacterStorage.Current.GetSkillLevel((FenneVo.E_Skill_Classify)nSkillTapIndex, nSkillSubIndex);
       

        FenneVo.stClientSkillDescriptData data;
        if (nNowSkillLevel == 0)
        {
            CurrentDescript = string.Empty;
        }
        else
        {
            // The current description is looked up with level argument 0, not with nNowSkillLevel.
            int nSkillUID = CharacterStorage.Current.GetSkillUID((FenneVo.E_Skill_Classify)nSkillTapIndex, nSkillSubIndex, 0);
            SkillDescriptData.GetData(nSkillUID, out data);
            CurrentDescript = data.szDescript;
        }
        

        if (nSkillMaxLevel == nNowSkillLevel)
        {
            NextDescript = "최대 레벨 입니다.";
        }
        else
        {
            // The next description uses the next level. For example, at level 2 of 5 it looks up
            // the level 3 entry.
            int nSkillUID = CharacterStorage.Current.GetSkillUID((FenneVo.E_Skill_Classify)nSkillTapIndex, nSkillSubIndex, nNowSkillLevel + 1);
            SkillDescriptData.GetData(nSkillUID, out data);
            NextDescript = data.szDescript;
        }
    }

    public void SendChoice(Respond result)
	{
		if ( result == Respond.Ok )
		{
			NetworkScript.Instance.SendSkillReset();
		}
	}

    /// <summary>
    /// Turns the selection fields into the classification and sub-index used by CharacterStorage.
    /// On the passive tab, slots 3 and 4 become classifications 3 and 4, each with sub-index 0. On
    /// other tabs, the tab and slot pass through unchanged.
    /// </summary>
    void ConvertIndex(out FenneVo.E_Skill_Classify nTabIndex,out int nSubIndex)
    {
        nTabIndex = (FenneVo.E_Skill_Classify)nNowSelectSkillTapIndex;
        nSubIndex = nNowSelectSkillIndex;

        if (nNowSelectSkillTapIndex == 3)
        {
            // For example, slot 4 gives 4 - 3 = 1, so the classification becomes 3 + 1 = 4 and the
            // sub-index becomes 0.
            nSubIndex = nSubIndex - 3;
            nTabIndex = nTabIndex + nSubIndex;
            nSubIndex = 0;
        }
    }

    public override void OnDestroy()
    {
        base.OnDestroy();

		// The callbacks are unregistered only when a NetworkScript instance exists, so a result
		// arriving after destruction does not reach this object.
		if ( NetworkScript.IsInstance == true )
		{
			NetworkScript.Instance.RegisterCallMethod( com.zalronix.p2.OneMessage.Type.SKILL_LEVELUP_RESULT, null );
			NetworkScript.Instance.RegisterCallMethod( com.zalronix.p2.OneMessage.Type.SKILL_RESET_RESULT, null );
		}

        // After the callbacks are removed, the sprite, font and component references held by this
        // window are cleared.
        Skill_Page_Image = null;
        Skill_Page_Image_Pasive = null;
        Skill_Page1.sprite = null;
        Skill_Page1 = null;

        SkillPointText.font = null;
        SkillPointResetText.font = null;
        SkillPointText = null;
        SkillPointResetText = null;

        for (int i = 0; i < NowSkillLevelText.Length; ++i )
        {
            NowSkillLevelText[i].font = null;
        }
        for (int i = 0; i < NeedSkillPointText.Length; ++i)
        {
            NeedSkillPointText[i].font = null;
        }
        NowSkillLevelText = null;
        NeedSkillPointText = null;

        for (int i = 0; i < NowSkillLevelInfoText.Length; ++i)
        {
            NowSkillLevelInfoText[i].font = null;
        }
        for (int i = 0; i < NextSkillLevelInfoText.Length; ++i)
        {
            NextSkillLevelInfoText[i].font = null;
        }
        NowSkillLevelInfoText = null;
        NextSkillLevelInfoText = null;

        SkillBtnImage = null;
        ButtonCollection = null;

        for (int i = 0; i < ArrowImage.Length; ++i)
        {
            ArrowImage[i].sprite = null;
        }
        ArrowImage = null;

        for (int i = 0; i < SelectSkillIcon.Length; ++i)
        {
            SelectSkillIcon[i].sprite = null;
        }
        SelectSkillIcon = null;
        SkillAniBig = null;
        SkillAniSmall = null;
    }
}
