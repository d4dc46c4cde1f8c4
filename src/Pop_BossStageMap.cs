/*
 * Drives the boss-stage entry popup: for one stage it shows the boss monsters, the reward items,
 * the clear rewards scaled by the chosen difficulty tab, the remaining play points, and three
 * optional paid buffs. ShowPopUp resets the buffs and then calls PopupSetting, which reads the
 * stage's clear mask to light the cleared-difficulty icons and pick a starting tab. TabButtonUp
 * and the toggle handlers change the shared tab and buff fields. OnBaseButton sends the start
 * request with that state. ReceivePVBStart runs only after the server answers; on success it
 * charges gold for the chosen buffs, spends a play point and enters the stage.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using FenneVo;

/// <summary>
/// STAGE_NEW
/// </summary>
public class Pop_BossStageMap : UI_Root
{
    /// <summary>
    /// Bit flags for the buffs chosen in this popup. Toggles set and clear single bits, the start
    /// request sends the whole value as an int, and on success ReceivePVBStart copies it to
    /// GlobalController.BuyBuff and charges gold for each set bit.
    /// </summary>
    private E_BuyBuff eBuyBuff;
    /// <summary>
    /// Index into BuffDescriptImage: 0 is the default description, and 1 to 3 point to the
    /// description of the toggle changed most recently.
    /// </summary>
    private int nBuyBuffDescriptType = 0;
    #region 초기화 및 기본함수
 
    
    public Text PointText;
    public Toggle[] ToggleBtn;

    public Radio_Group RadioBtn;
    public Image ImgEvnetPlayCostAdd_1;
    public Image ImgEvnetRewardX2;

    /// <summary>
    /// Difficulty tab, 0 to 2. It selects the reward multiplier in PopupSetting and is cast to
    /// E_LevelOfDifficulty when the stage starts.
    /// </summary>
    private int nSelectTab;
    /// <summary>
    /// Index into BossCombatData.Data and CharacterStorage.Current.BossCombatList. It is set only
    /// by ShowPopUp.
    /// </summary>
    private int nSelectStage;


    public Text[] ClearRewardText=new Text[2];

    public Text[] MonsterLevelText=new Text[2];
    public Text[] MonsterAtributeText = new Text[2];

    public Image[] BuffDescriptImage = new Image[4];

    public Image[] MonsterIcon=new Image[2];
    public Image[] ItemIcon=new Image[2];

    /// <summary>
    /// One icon per difficulty. An enabled icon marks that difficulty as cleared, and TabButtonUp
    /// reads the same enabled state to refuse that tab.
    /// </summary>
    public Image[] LevelIcon = new Image[3];

    /// <summary>
    /// The popup parents and shows itself on creation. It also registers the start-result handler
    /// here, and OnDestroy removes that handler.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        SetActiveObj(true);
        RadioBtn.SelectCall = TabButtonUp;
        NetworkScript.Instance.RegisterCallMethod(com.zalronix.p2.OneMessage.Type.PVB_START_RESULT, ReceivePVBStart);
        SetActive(true);
    }
    #endregion

    #region 팝업 기본 함수들

    /// <summary>
    /// Hiding the popup also destroys its GameObject, so every later opening needs a new instance,
    /// which runs Awake and registers the handler again.
    /// </summary>
    public override void SetActive(bool Active)
    {
        if (Active)
        {
            MyTransform.SetParent(cPopupMgr.transform);
            MyTransform.localScale = Vector2.one;
            MyTransform.position = new Vector2(0, -9);
            cPopupMgr.SetSiblingIndex(MyTransform);
            OpenSoundPlay();
            ShowShadowBG(true);

            // Each event badge loads the event icon sheet and shows a fixed sprite from it when
            // its event check passes. Otherwise the badge is cleared and hidden.
            if (GlobalController.Instance.IsEvent(2, 0))
            {
                Sprite[] Sp = AssetManager.LoadAll<Sprite>("UI_Image/ui_event_icon");
                ImgEvnetRewardX2.sprite = Sp[1];
                ImgEvnetRewardX2.enabled = true;
                    
            }
            else
            {
                ImgEvnetRewardX2.sprite = null;
                ImgEvnetRewardX2.enabled = false;
            }

            if (GlobalController.Instance.IsEvent(2, 1))
            {
                Sprite[] Sp = AssetManager.LoadAll<Sprite>("UI_Image/ui_event_icon");
                ImgEvnetPlayCostAdd_1.sprite = Sp[2];
                ImgEvnetPlayCostAdd_1.enabled = true;
            }
            else
            {
                ImgEvnetPlayCostAdd_1.sprite = null;
                ImgEvnetPlayCostAdd_1.enabled = false;
            }
        }
        else
        {
            
            MyTransform.position = basePosition;
            ShowShadowBG(false);
            ImgEvnetRewardX2.sprite = null;
            ImgEvnetPlayCostAdd_1.sprite = null;
            ImgEvnetRewardX2.enabled = false;
            ImgEvnetPlayCostAdd_1.enabled = false;



            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Sets the buff state to CANCEL before the popup manager closes this popup. Closing calls
    /// SetActive(false), which destroys the object.
    /// </summary>
    public override void OnBackPressed()
    {
        eBuyBuff = E_BuyBuff.CANCEL;
        cPopupMgr.Dispose();
        cPopupMgr.ShowPopup(E_UI_Index.BOSSCOMBATSTAGEMAP, false);
    }
    #endregion

    /// <summary>
    /// Opens the popup for a stage. PopupSetting must run first with bFrist set, because it
    /// computes the starting tab from the clear mask. TabButtonUp then refreshes the reward text
    /// for that tab, and SelectButton moves the radio highlight to match.
    /// </summary>
    public void ShowPopUp(int _nSelectStage)
    {
        for(int i=0;i<ToggleBtn.Length;++i)
        {
            ToggleBtn[i].isOn = false;
        }

        eBuyBuff = E_BuyBuff.NONE;

        // This reset runs after the toggles are switched off, so any change callback they fire
        // cannot leave a buff description showing.
        nBuyBuffDescriptType = 0;
        BuffDescriptImage[0].enabled = true;
        for (int i = 1; i < 4; ++i)
        {
            BuffDescriptImage[i].enabled = false;
        }

        nSelectStage = _nSelectStage;

        PopupSetting(nSelectStage, true);
        TabButtonUp(nSelectTab);
        RadioBtn.SelectButton(nSelectTab);
    }
    /// <summary>
    /// Fills every stage-dependent label. When bFrist is true it also sets the cleared icons and
    /// nSelectTab from the stored clear mask. Those icons must stay as they are on later tab
    /// changes, which is why later calls pass false.
    /// </summary>
    private void PopupSetting(int _nSelectStage, bool bFrist = false)
    {
        

        for(int i=0; i < MonsterIcon.Length;++i)
        {
            // The card image id is the monster's iconUID offset by 10000. Each of the two monster
            // slots reads the matching index of the stage's iconUID, level and eAttribute arrays.
            MonsterIcon[i].sprite = cPopupMgr.GetCardImg(10000 + BossCombatData.Data[_nSelectStage].iconUID[i]);
            MonsterLevelText[i].text = "레벨 : " + BossCombatData.Data[_nSelectStage].level[i];
            MonsterAtributeText[i].text= "속성 : " + COptionFunction.AttributeFunction(BossCombatData.Data[_nSelectStage].eAttribute[i]);
        }

        ClientPost[] cliPost = RewardPostData.GetPost(BossCombatData.Data[_nSelectStage].rewardPostID);

        for(int i=0; i < ItemIcon.Length;++i)
        {
            // Slots beyond the number of reward posts get the empty icon. With one post and two
            // slots, slot 0 shows the post's icon and slot 1 shows the empty icon.
            if (i + 1 > cliPost.Length)
            {
                ItemIcon[i].sprite = cPopupMgr.GetZeroIcon();
            }
            else
            {
                ItemIcon[i].sprite = cPopupMgr.GetItemImg(cliPost[i].IconID);
            }
                
        }

        int nRewardGot = BossCombatData.Data[_nSelectStage].PVBPointReward;
        int nGoldGot = BossCombatData.Data[_nSelectStage].goldReward;
        // Tab 0 shows the base values. Tab 1 multiplies points by 1.2 (cast to int, which drops
        // the fraction) and doubles gold. Tab 2 multiplies points by 1.8 and gold by 4. For
        // example, 150 points and 100 gold become 180 and 200 on tab 1, and 270 and 400 on tab 2.
        switch(nSelectTab)
        {
            case 0:
                ClearRewardText[0].text = nRewardGot.ToString();
                ClearRewardText[1].text = nGoldGot.ToString();
                break;
            case 1:
                float fCost = nRewardGot * 1.2f;
                nRewardGot = (int)fCost;
                nGoldGot = nGoldGot * 2;
                ClearRewardText[0].text = nRewardGot.ToString();
                ClearRewardText[1].text = nGoldGot.ToString();
                break;
            case 2:
                float fCost2 = nRewardGot * 1.8f;
                nRewardGot = (int)fCost2;
                nGoldGot = nGoldGot * 4;
                ClearRewardText[0].text = nRewardGot.ToString();
                ClearRewardText[1].text = nGoldGot.ToString();
                break;
        }

        // Only a " x2" suffix is added to the gold label; the displayed number itself is not
        // doubled.
        if (GlobalController.Instance.IsEvent(2, 0))
        {
            ClearRewardText[1].text += " x2";
        }

        // The maximum shown after the slash is the constant 5, not a stored value.
        PointText.text=CharacterStorage.Current.pvbPlayPoint + " / " + 5;


        if (bFrist)
        {
            // The stored value acts as a 3-bit mask of cleared difficulties, with bit n lighting
            // LevelIcon[n]. The starting tab is the lowest uncleared difficulty, so 5 (tabs 0 and
            // 2 cleared) starts on tab 1. When all three are cleared (7), the tab becomes 0.
            switch (CharacterStorage.Current.BossCombatList[_nSelectStage])
            {
                case 0:
                    nSelectTab = 0;
                    LevelIcon[0].enabled = false;
                    LevelIcon[1].enabled = false;
                    LevelIcon[2].enabled = false;
                    break;
                case 1:
                    nSelectTab = 1;
                    LevelIcon[0].enabled = true;
                    LevelIcon[1].enabled = false;
                    LevelIcon[2].enabled = false;
                    break;
                case 2:
                    nSelectTab  = 0;
                    LevelIcon[0].enabled = false;
                    LevelIcon[1].enabled = true;
                    LevelIcon[2].enabled = false;
                    break;
                case 3:
                    nSelectTab = 2;
                    LevelIcon[0].enabled = true;
                    LevelIcon[1].enabled = true;
                    LevelIcon[2].enabled = false;
                    break;
                case 4:
                    nSelectTab = 0;
                    LevelIcon[0].enabled = false;
                    LevelIcon[1].enabled = false;
                    LevelIcon[2].enabled = true;
                    break;
                case 5:
                    nSelectTab = 1;
                    LevelIcon[0].enabled = true;
                    LevelIcon[1].enabled = false;
                    LevelIcon[2].enabled = true;
                    break;
                case 6:
                    nSelectTab = 0;
                    LevelIcon[0].enabled = false;
                    LevelIcon[1].enabled = true;
                    LevelIcon[2].enabled = true;
                    break;
                case 7:
                    nSelectTab = 0;
                    LevelIcon[0].enabled = true;
                    LevelIcon[1].enabled = true;
                    LevelIcon[2].enabled = true;
                    break;
            }
        }
    }

    #region Button Method

    /// <summary>
    /// Button 0 closes the popup. Button 1 starts the stage, unless play points are at zero, in
    /// which case it shows a shortage popup instead. Choosing Ok in that popup also closes this
    /// one.
    /// </summary>
    public void OnBaseButton(int _nBtn)
    {
        switch(_nBtn)
        {
            case 0://Close button
                OnBackPressed();
                break;
            case 1:
                if (CharacterStorage.Current.pvbPlayPoint == 0)
                {
                    GlobalController.Instance.OpenPopUp(SystemPopUp.E_Type.PvBPointLack, null, (popup, eSP) =>
                    {
                        popup.Close();
                        if (eSP == E_SP.Ok)
                        {
                            OnBackPressed();
                        }
                        else if (eSP == E_SP.Cancel)
                        {

                        }
                    });
                    return;
                }
                // The server gets the stage number minus 10000, while GotoInGame later receives
                // the full stageNumber.
                int nStageUid = BossCombatData.Data[nSelectStage].stageNumber - 10000;
                // The difficulty is stored globally before the request is sent, so
                // GlobalController.LODValue reflects the selected tab when it is passed to the
                // server.
                GlobalController.LevelOfDifficulty = (E_LevelOfDifficulty)nSelectTab;
                NetworkScript.Instance.SendPVBStart(
                    nStageUid,
                    GlobalController.LODValue,
                    (int)eBuyBuff);
                break;
        }
    }
    #endregion

    /// <summary>
    /// A cleared difficulty cannot be chosen. The radio selection is put back on the current tab
    /// and nothing else changes. Any other tab becomes current and the labels are rebuilt without
    /// touching the cleared icons.
    /// </summary>
    public void TabButtonUp(int nBtn)
    {
        if (LevelIcon[nBtn].enabled)
        {
            RadioBtn.SelectButton(nSelectTab);
            return;
        }
        nSelectTab = nBtn;
        PopupSetting(nSelectStage);
    }

    /// <summary>
    /// The gold check covers this buff plus every buff already selected, but gold is not deducted
    /// here. AUTO_SKILL costs 800 and the other two cost 400 each. For example, with ATTACK_UP and
    /// HP_UP already on, turning this toggle on needs 1600 gold.
    /// </summary>
    public void OnToggleChange_1(bool bToggle)
    {
        if (bToggle)
        {
            int cacheCost = 800;
            if ((eBuyBuff & E_BuyBuff.ATTACK_UP) > 0)
            {
                cacheCost += 400;
            }
            if ((eBuyBuff & E_BuyBuff.HP_UP) > 0)
            {
                cacheCost += 400;
            }
            // When gold is short, the toggle is forced back off and the flag stays clear.
            if (CharacterStorage.CharacGold < cacheCost)
            {
                //토글 내림.
                ToggleBtn[0].isOn = false;
            }
            else
            {
                eBuyBuff |= E_BuyBuff.AUTO_SKILL;
            }
        }
        else
        {
            // Turning the toggle off only clears its bit. No gold has been taken yet, so nothing
            // is refunded.
            eBuyBuff &= ~E_BuyBuff.AUTO_SKILL;
        }

        nBuyBuffDescriptType = 1;
        BuffTypeDescripImageSelect();
    }
    /// <summary>
    /// Same pattern as OnToggleChange_1 for ATTACK_UP, with a base cost of 400.
    /// </summary>
    public void OnToggleChange_2(bool bToggle)
    {
        if (bToggle)
        {
            int cacheCost = 400;
            if ((eBuyBuff & E_BuyBuff.AUTO_SKILL) > 0)
            {
                cacheCost += 800;
            }
            if ((eBuyBuff & E_BuyBuff.HP_UP) > 0)
            {
                cacheCost += 400;
            }
            if (CharacterStorage.CharacGold < cacheCost)
            {
                //토글 내림.
                ToggleBtn[1].isOn = false;
            }
            else
            {
                eBuyBuff |= E_BuyBuff.ATTACK_UP;
            }
        }
        else
        {
            eBuyBuff &= ~E_BuyBuff.ATTACK_UP;
        }

        nBuyBuffDescriptType = 2;
        BuffTypeDescripImageSelect();
    }
    /// <summary>
    /// Same pattern for HP_UP, with a base cost of 400.
    /// </summary>
    public void OnToggleChange_3(bool bToggle)
    {
        if (bToggle)
        {
            int cacheCost = 400;
            if ((eBuyBuff & E_BuyBuff.AUTO_SKILL) > 0)
            {
                cacheCost += 800;
            }
            if ((eBuyBuff & E_BuyBuff.ATTACK_UP) > 0)
            {
                cacheCost += 400;
            }
            if (CharacterStorage.CharacGold < cacheCost)
            {
                //토글 내림.
                ToggleBtn[2].isOn = false;
            }
            else
            {
                eBuyBuff |= E_BuyBuff.HP_UP;
            }
        }
        else
        {
            eBuyBuff &= ~E_BuyBuff.HP_UP;
        }

        nBuyBuffDescriptType = 3;
        BuffTypeDescripImageSelect();
    }

    /// <summary>
    /// Hides all four description images and then shows only the one at nBuyBuffDescriptType, so
    /// exactly one is visible after each toggle change.
    /// </summary>
    private void BuffTypeDescripImageSelect()
    {
        for (int i = 0;i< 4;++i)
        {
            BuffDescriptImage[i].enabled = false;
        }

        BuffDescriptImage[nBuyBuffDescriptType].enabled = true;
    }

    /// <summary>
    /// The handler acts only on RESULT_SUCCESS; any other result changes nothing. Gold is deducted
    /// per buff bit with the same costs the toggles checked: 800 for AUTO_SKILL and 400 for each of
    /// the others. That gold is deducted only after the server has accepted the start.
    /// </summary>
    private void ReceivePVBStart(com.zalronix.p2.OneMessage message)
    {
        if (message.result.Equals(com.zalronix.p2.OneMessage.ResultCode.RESULT_SUCCESS))
        {
            GlobalController.BuyBuff = eBuyBuff;
            if ((eBuyBuff & E_BuyBuff.AUTO_SKILL) > 0)
            {
                CharacterStorage.AddGold(-800);
            }
            if ((eBuyBuff & E_BuyBuff.ATTACK_UP) > 0)
            {
                CharacterStorage.AddGold(-400);
            }
            if ((eBuyBuff & E_BuyBuff.HP_UP) > 0)
            {
                CharacterStorage.AddGold(-400);
            }

            // One play point is spent before the scene changes, and GotoInGame uses the index that
            // was current when the request was sent.
            CharacterStorage.Current.UsePVBPlayPoint();
            cPopupMgr.GotoInGame(BossCombatData.Data[nSelectStage].stageNumber, 0);
        }
    }

    /// <summary>
    /// Registering null removes the start-result handler, so a late server reply does not reach
    /// this destroyed popup. The IsInstance check avoids creating or touching a network object
    /// during teardown.
    /// </summary>
    public override void OnDestroy()
    {
        base.OnDestroy();
        if (NetworkScript.IsInstance)
        {
            NetworkScript.Instance.RegisterCallMethod(com.zalronix.p2.OneMessage.Type.PVB_START_RESULT, null);
        }
        // This fixed loop of 2 requires the reward, level, attribute, monster and item arrays to
        // hold at least two entries. It also nulls the first two monster and item slots.
        for(int i =0; i<2;++i)
        {
            ClearRewardText[i].font = null;
            MonsterLevelText[i].font = null;
            MonsterAtributeText[i].font = null;
            ClearRewardText[i] = null;
            MonsterLevelText[i] = null;
            MonsterAtributeText[i] = null;
            MonsterIcon[i].sprite = null;
            ItemIcon[i].sprite = null;
            MonsterIcon[i] = null;
            ItemIcon[i] = null;
        }

   

        PointText.font = null;
        PointText = null;

        // The null checks skip the slots the loop above already cleared, and only clear the
        // sprites of any extra slots.
        for (int i = 0; i < MonsterIcon.Length; ++i)
        {
            if (MonsterIcon[i] != null)
            {
                MonsterIcon[i].sprite = null;
            }
        }
        for (int i = 0; i < ItemIcon.Length; ++i)
        {
            if (ItemIcon[i] != null)
            {
                ItemIcon[i].sprite = null;
            }
        }
        for (int i = 0; i < 3; ++i)
        {
            LevelIcon[i].sprite = null;
        }
        for (int i = 0; i < 4; ++i)
        {
            BuffDescriptImage[i].sprite = null;
        }


        
        MonsterIcon = null;
        ItemIcon = null;

        LevelIcon = null;
        BuffDescriptImage = null;
        RadioBtn = null;
    }
}
