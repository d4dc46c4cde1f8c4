/*
 * Lets the player equip runes from the rune inventory onto the selected monster card, and shows
 * that card's four rune slots. A selection delegate passed to SetActive feeds the card into
 * OnSelect. Tapping an inventory slot records selectRunSlot and opens the equip popup from
 * PopupMgr, whose nCashEquip mode then gates the equip-slot buttons. OnButtonUpRuneEquipSlot sends
 * the request through NetworkScript, sometimes after a confirmation popup, and the
 * RUNE_EQUIP_RESULT callback registered in Awake applies the change locally through
 * CalculateRunEquip. Replace redraws every slot from InvanRunData, nPageNum, selectRunSlot and
 * selectCard, so it runs after each state change.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using FenneVo;

/// <summary>
/// UI The monster rune page.
/// </summary>
public class UI_MonsterRunePage : CWindowSound
{

    /// <summary>
    /// Option name and value labels, one per equip slot, filled by Replace with the same index as
    /// the card's stRuneData, so they need at least as many entries as that array.
    /// </summary>
    public Text[] RuneOptionName = new Text[4];
    public Text[] RuneOptionValue = new Text[4];
    public Transform EquipRuneCollet;
    /// <summary>
    /// These per-slot equip arrays are filled in Awake from the first four children of
    /// EquipRuneCollet; each child needs an Image at child 0, a highlight Image at child 1 and a
    /// count object at child 2.
    /// </summary>
    private Button[] equipButton = new Button[4];
    private Image[] RuneEquipIcon = new Image[4];
    private GameObject[] RuneEquipCount = new GameObject[4];
    private Image[] equipHighLight = new Image[4];
    private Text[] RuneEquipText = new Text[4];
    public Transform InvanRuneCollect;
    /// <summary>
    /// The ten visible inventory cells, filled in Awake from InvanRuneCollect; one page of
    /// InvanRunData maps onto them, which is why paging elsewhere steps by 10.
    /// </summary>
    private GameObject[] InvanRune = new GameObject[10];
    private Image[] RuneInvanIcon = new Image[10];
    private Text[] RuneInvanText = new Text[10];
    //룬 인벤토리.
    private List<stIngameItemData> InvanRunData;

    /// <summary>
    /// Rune-equip effect, created on the first successful equip, moved to each newly equipped slot
    /// and destroyed when the page is turned off.
    /// </summary>
    private Transform equipEffect;

    private PopupMgr cPopupMgr;

    //choice card.
    private FenneVo.IngameCardData selectCard = null;
    //choice rune slot.
    private int selectRunSlot = -1;
    /// <summary>
    /// Last state passed to SetActive, so a repeated call with the same value doesn't add or remove
    /// the selection handler twice.
    /// </summary>
    private bool bActive = false;
    /// <summary>
    /// Equip slot chosen in OnButtonUpRuneEquipSlot; SendChoice sends it and CalculateRunEquip
    /// applies the server result to it.
    /// </summary>
    private int nEquipSelectIndex;
    //rune inven paging num.
    private int nPageNum;

    /// <summary>
    /// 오브젝트가 깨어나면 컴포넌트들을 초기화해준다.
    /// </summary>
    private void Awake()
    {
        cPopupMgr = PopupMgr.Instance; // 팝업메니저 클래스의 참조를 멤버에 저장.

        for (int i = 0; i < 4; ++i)
        {
            Transform trans = EquipRuneCollet.GetChild(i);
            equipButton[i] = trans.GetComponent<Button>();
            RuneEquipIcon[i] = trans.GetChild(0).GetComponent<Image>();
            equipHighLight[i] = trans.GetChild(1).GetComponent<Image>();
            RuneEquipCount[i] = trans.GetChild(2).gameObject;
            RuneEquipText[i] = trans.GetComponentInChildren<Text>();
        }

        for (int i = 0; i < 10; ++i)
        {
            Transform trans = InvanRuneCollect.GetChild(i);
            InvanRune[i] = trans.gameObject;
            RuneInvanIcon[i] = trans.GetComponentInChildren<Image>();
            RuneInvanText[i] = trans.GetComponentInChildren<Text>();
        }
        // Equip results arrive later through this callback rather than as a return value of the
        // send call.
        NetworkScript.Instance.RegisterCallMethod(com.zalronix.p2.OneMessage.Type.RUNE_EQUIP_RESULT, ReceiveUI_MonsterRuneEquip);
    }

    /// <summary>
    /// 몬스터 룬 페이지 on 상태 세팅시 실행.
    /// </summary>
    public void SetActive(bool bActive, ref Action<FenneVo.IngameCardData> onSelect)
    {

        // Ignores calls that don't change the state; otherwise OnSelect would be added to or
        // removed from the caller's delegate a second time.
        if (this.bActive == bActive) return;
        this.bActive = bActive;

        gameObject.SetActive(bActive);

        if (bActive) // 만약 몬스터 룬 페이지가 on 상태로 변경 됬을시 
        {
            //onSelect에 OnSelect 이벤트 추가시킴.
            onSelect += OnSelect;
            // 룬 인벤토리 리스트를 불러옴.
            InvanRunData = CharacterStorage.Current.InvanRunData;
            
            // A fresh activation starts with no inventory rune selected, which also keeps
            // HighLightOn from doing anything until a rune is picked.
            selectRunSlot = -1;
            // 룬 슬롯 하이라이트 오프.
            HighLightOff();            
        }
        else
        {
            //OnSelect 이벤트 제거.
            onSelect -= OnSelect;
            // 선택한 카드 객체 초기화.
            selectCard = null;

            // 룬 아이콘 초기화.
            Sprite sprite = cPopupMgr.GetZeroIcon();
            // Resetting every icon to the zero icon on close leaves no rune images from the
            // previous card when the page opens again.
            for (int i = 0; i < RuneInvanIcon.Length; i++)
                RuneInvanIcon[i].sprite = sprite;
            for (int i = 0; i < RuneEquipIcon.Length; i++)
                RuneEquipIcon[i].sprite = sprite;

            //룬 장착 팝업의 비활성화 여부 확인.
            if(cPopupMgr.puMonsterRuneEquip.gameObject.activeSelf)
            {
                // The equip popup works on this page's selected rune, so it is closed together
                // with the page.
                cPopupMgr.ShowPopup(E_UI_Index.MONSTERRUNEEQUIP, false);
            }
            // 룬 장착시 나오는 interval effect 제거.
            if (equipEffect)
            {
                // The effect is destroyed rather than hidden, so CalculateRunEquip instantiates a
                // new one on the next equip.
                Destroy(equipEffect.gameObject);
                equipEffect = null;
            }
        }
    }

    /// <summary>
    /// 몬스터 선택시 호출되는 콜벡.
    /// </summary>
    /// <param name="selectCard"></param>
    private void OnSelect(IngameCardData selectCard)
    {
        //몬스터 룬 창에 선택한 몬스터를 넘김.
        this.selectCard = selectCard;
        //장착 룬과, 룬 인벤토리 값 초기화.
        Replace();
        // 선택한 룬 슬롯 하이아이트.
        HighLightOff();
        // HighLightOff clears every slot first; HighLightOn re-enables slots only when a rune is
        // already selected, since it returns early while selectRunSlot is -1.
        HighLightOn();
    }

    /// <summary>
    /// 룬 인벤토리 페이지 넘김 버튼이 눌렀을때 호출되는 콜벡.
    /// </summary>
    /// <param name="nBtn"> 버튼 인덱스 0 이면 감소. 1 이면 증가. </param>
    public void OnButtonUpLeftRight(int nBtn)
    {
        // Index 0 pages back and stops at page 0; any other value pages forward.
        if (nBtn == 0)
        {
            if (nPageNum == 0) return;

            nPageNum--;
            Replace();
        }
        else
        {
            // Moving forward needs at least one entry past the next page start: with 25 runes,
            // page 0 to 1 (25 > 10) and 1 to 2 (25 > 20) are allowed, but 2 to 3 is not (25 <=
            // 30).
            if (InvanRunData.Count <= ((nPageNum + 1) * 10)) return;

            nPageNum++;
            Replace();
        }
    }

    /// <summary>
    /// 장착룬 슬롯 하이라이트 오프.
    /// </summary>
    public void HighLightOff()
    {
        // Turns off all four slots regardless of the card's rating and makes their buttons
        // non-interactive.
        for (int i = 0; i < 4; ++i)
        {
            equipHighLight[i].enabled = false;
            equipButton[i].interactable = false;
        }
    }

    /// <summary>
    /// 장착룬 슬롯에서 선택한 카드 레어도 갯수에 따른 슬롯 하이라이트 온.
    /// </summary>
    public void HighLightOn()
    {
        if (selectCard == null) return;
        if (selectRunSlot < 0) return;

        // -1 means the selected rune isn't on the card, a slot index means it is, and -2 means
        // that slot already holds 10 of it.
        int nSelectValue = -1;

        for (int i = 0; i < selectCard.stRuneData.Length; i++)
        {
            if (selectCard.stRuneData[i].nUID == InvanRunData[selectRunSlot].nUID)
            {
                // A slot holding the same rune accepts at most 10 copies, the count at which
                // CalculateRunEquip reports the enforce achievement; reaching it shows a toast and
                // lights no slot.
                if (selectCard.stRuneData[i].nBundleCnt >= 10)
                {
                    GlobalController.Instance.OpenPopUp(SystemPopUp.E_Type.Toast, "장착 룬 개수 초과", null);
                    nSelectValue = -2;
                    break;
                }
                else
                {
                    nSelectValue = i;
                    break;
                }
            }
        }

        // Only the first eRating slots are touched, so the rating cast to byte is the number of
        // usable slots. Example: rating value 3 with the rune already in slot 1 at 4 copies gives
        // nSelectValue 1, so only slot 1 lights up; if the rune weren't equipped, slots 0 to 2
        // light up.
        for (int i = 0; i < (byte)selectCard.eRating; i++)
        {
            equipHighLight[i].enabled = ((i == nSelectValue) || (-1 == nSelectValue));
            equipButton[i].interactable = ((i == nSelectValue) || (-1 == nSelectValue));
        }
    }

    /// <summary>
    /// 룬 인벤토리 슬롯 버튼 눌렀을때 호출콜벡.
    /// </summary>
    /// <param name="nBtn"> 선택한 인덱스.</param>
    public void OnButtonUpRuneSlot(int nBtn)
    {
        // No inventory rune can be picked until a card is selected.
        if (selectCard == null) return;

        // 선택한 룬 인벤토리 슬롯 인덱스. 
        this.selectRunSlot = (nPageNum * 10) + nBtn;

        //만약 룬 인벤토리 룬 개수가 0이면 리턴.
        if (InvanRunData[this.selectRunSlot].nBundleCnt <= 0) return;

        // Reaching here means entry page*10+button (page 1, button 3 gives 13) has at least one
        // copy; the popup gets that entry before it is shown.
        cPopupMgr.puMonsterRuneEquip.stSelectRune = InvanRunData[this.selectRunSlot];
        cPopupMgr.ShowPopup(E_UI_Index.MONSTERRUNEEQUIP, true);

        // rune equip pop-up connect.
        if (cPopupMgr.puMonsterRuneEquip.nCashEquip != 0)
            HighLightOn();

        // Redraws so the chosen inventory cell switches to its highlight image; slot highlighting
        // above happens only when the popup already reports a nonzero nCashEquip.
        Replace();
    }

    /// <summary>
    /// 장착한 룬 슬롯 버튼 눌렀을때 호출되는 콜벡.
    /// </summary>
    /// <param name="nBtn"> 선택한 인덱스.</param>
    public void OnButtonUpRuneEquipSlot(int nBtn)
    {
        // Equip slots do nothing until the equip popup has set a nonzero nCashEquip mode.
        if (cPopupMgr.puMonsterRuneEquip.nCashEquip == 0) return;
        // Slots at or beyond the card's rating are locked; with rating value 2, buttons 2 and 3
        // return here.
        if ((byte)selectCard.eRating <= nBtn) return;
        this.nEquipSelectIndex = nBtn;
        // An empty slot, or one already holding the same rune, is sent at once; replacing a
        // different rune first opens a RUNE_EQUIP confirmation whose ChoiceFunction calls
        // SendChoice.
        if (selectCard.stRuneData[nBtn].nUID <= 0 || selectCard.stRuneData[nBtn].nUID == cPopupMgr.puMonsterRuneEquip.stSelectRune.nUID)
        {
            SendChoice();
        }
        else
        {
            cPopupMgr.puCommonSelectWin.nType = E_Choice_Type.RUNE_EQUIP;
            cPopupMgr.puCommonSelectWin.ChoiceFunction = SendChoice;
            cPopupMgr.ShowPopup(E_UI_Index.COMMONSELECT, true);
        }        
    }

    public void SendChoice()
    {
        // Mode 1 sends with the last argument false and mode 2 with true; on success mode 2 also
        // costs 30 gems in ReceiveUI_MonsterRuneEquip. Any other mode sends nothing.
        if (cPopupMgr.puMonsterRuneEquip.nCashEquip == 1)
        {
            NetworkScript.Instance.SendRuneEquip(cPopupMgr.puMonsterRuneEquip.stSelectRune.nUID, selectCard.LIndex1, selectCard.LIndex2, this.nEquipSelectIndex, false);
        }
        else if (cPopupMgr.puMonsterRuneEquip.nCashEquip == 2)
        {
            NetworkScript.Instance.SendRuneEquip(cPopupMgr.puMonsterRuneEquip.stSelectRune.nUID, selectCard.LIndex1, selectCard.LIndex2, this.nEquipSelectIndex, true);
        }
    }

    /// <summary>
    /// Drops the inventory selection and redraws, so the previously highlighted inventory cell
    /// returns to its normal icon.
    /// </summary>
    public void InitSelect()
    {
        this.selectRunSlot = -1;
        Replace();
    }

    //sloat content 갱신.
    public void Replace()
    {
        //룬 인벤토리 슬롯 값 갱신.
        for (int i = 0; i < InvanRune.Length; ++i)
        {
            // Maps visible cell i to an entry on the current page; cells past the end of the list
            // are hidden and their count cleared.
            int nSlotIndex = i + (nPageNum * 10);
            if (nSlotIndex < InvanRunData.Count)
            {
                InvanRune[i].SetActive(true);
                // The selected entry uses the highlight variant of its rune image.
                if (this.selectRunSlot == nSlotIndex)
                { RuneInvanIcon[i].sprite = cPopupMgr.GetRuneHighLightImg(InvanRunData[nSlotIndex].nUID); }
                else
                { RuneInvanIcon[i].sprite = cPopupMgr.GetItemImg(InvanRunData[nSlotIndex].nUID); }

                int nCount = InvanRunData[nSlotIndex].nBundleCnt;
                // Counts above 99 are shown as 99+.
                if (nCount > 99)
                    RuneInvanText[i].text = "99+";
                else
                    RuneInvanText[i].text = nCount.ToString();
            }
            else
            {
                InvanRune[i].SetActive(false);
                RuneInvanText[i].text = string.Empty;
            }
        }

        // 선택한 몬스터 카드 정보(장착 룬) 가 널이면 초기화 해줌.
        if (selectCard == null)
        {
            // Without a card, all four equip slots show the lack image with empty labels.
            for (int i = 0; i < RuneEquipCount.Length; i++)
            {
                RuneEquipCount[i].SetActive(false);
                RuneEquipIcon[i].sprite = cPopupMgr.RuneLackImage;
                RuneEquipText[i].text = string.Empty;

                RuneOptionName[i].text = string.Empty;
                RuneOptionValue[i].text = string.Empty;
            }
        }
        else // 널이 아닐시 장착 룬 정보대로 값 초기화.
        {
            // Each rune entry of the card drives the equip slot and option labels with the same
            // index.
            for (int i = 0; i < selectCard.stRuneData.Length; i++)
            {
                if (selectCard.stRuneData[i].nUID > 0)
                {
                    RuneEquipCount[i].SetActive(true);
                    RuneEquipIcon[i].sprite = cPopupMgr.GetItemImg(selectCard.stRuneData[i].nUID);
                    RuneEquipText[i].text = selectCard.stRuneData[i].nBundleCnt.ToString();

                    RuneOptionName[i].text = COptionFunction.RuneOptionFunction(selectCard.stRuneData[i].nUID);
                    // The first option's value is formatted with P2, so 0.125 appears as 12.50
                    // with a percent sign.
                    RuneOptionValue[i].text = (selectCard.stRuneData[i].stOption[0].fOptionValue).ToString("P2");
                }
                else
                {
                    RuneEquipCount[i].SetActive(false);
                    // Empty slots inside the card's rating show the zero icon as open slots; those
                    // beyond it show the lack image.
                    if ((byte)selectCard.eRating > i)
                        RuneEquipIcon[i].sprite = cPopupMgr.GetZeroIcon();
                    else
                        RuneEquipIcon[i].sprite = cPopupMgr.RuneLackImage;
                    RuneEquipText[i].text = string.Empty;
                    
                    RuneOptionName[i].text = string.Empty;
                    RuneOptionValue[i].text = string.Empty;
                }
            }
        }
    }

    /// <summary>
    /// 룬 장착 결과를 받았을때 호출되는 콜벡.
    /// </summary>
    /// <param name="message"> 서버 메시지.</param>
    private void ReceiveUI_MonsterRuneEquip(com.zalronix.p2.OneMessage message)
    {
        switch (message.type)
        {
            case com.zalronix.p2.OneMessage.Type.RUNE_EQUIP_RESULT:
                // A failed result changes nothing; on success the local card and inventory are
                // updated to match.
                if (message.result.Equals(com.zalronix.p2.OneMessage.ResultCode.RESULT_SUCCESS))
                {
                    CalculateRunEquip(message.runeEquipResult.totalValue);
                    if (cPopupMgr.puMonsterRuneEquip.nCashEquip == 2)
                    {
                        // Mode 2 equips cost 30 gems, taken only after the server reports success.
                        CharacterStorage.AddGem(-30);
                    }
                    // && binds before ||, so the popup closes when mode 2 meets
                    // CharacterStorage.CharacCache below 1, or when the selected inventory rune
                    // has run out; otherwise the selection stays and slots are re-highlighted for
                    // another equip.
                    if (cPopupMgr.puMonsterRuneEquip.nCashEquip == 2 && CharacterStorage.CharacCache < 1 || InvanRunData[selectRunSlot].nBundleCnt <= 0)
                    {
                        cPopupMgr.ShowPopup(E_UI_Index.MONSTERRUNEEQUIP, false);
                        this.selectRunSlot = -1;
                        Replace();
                        HighLightOff();
                    }
                    else
                    {
                        Replace();
                        HighLightOn();
                    }
                }
                break;
            default: break;
        }
    }

    /// <summary>
    /// 룬 강화 데이터를 강화된 값으로 바꿔 넣어주는 함수.
    /// </summary>
    /// <param name="fTotalValue"></param>
    public void CalculateRunEquip(float fTotalValue)
    {
        // Equipping the rune already in the slot stacks it; the RUNEENFORCE achievement is counted
        // when the stack reaches exactly 10.
        if (cPopupMgr.puMonsterRuneEquip.stSelectRune.nUID == selectCard.stRuneData[nEquipSelectIndex].nUID)
        {
            selectCard.stRuneData[nEquipSelectIndex].nBundleCnt++;

            if (selectCard.stRuneData[nEquipSelectIndex].nBundleCnt == 10)
            {
                AchievemenInfoManager.GetInstance().AddCount(1, (byte)eAchievementCondition.RUNEENFORCE, 1, true);
            }
        }
        else
        {
            // Overwriting counts the achievements only when the slot wasn't empty; afterwards the
            // slot holds one copy of the new rune.
            if (selectCard.stRuneData[nEquipSelectIndex].nUID != 0)
            {
                AchievemenInfoManager.GetInstance().AddCount(1, (byte)eAchievementCondition.RUNEENCHANT, 1, true);
                AchievemenInfoManager.GetInstance().AddCount(8, 0, 1, true);
            }

            selectCard.stRuneData[nEquipSelectIndex].nUID = cPopupMgr.puMonsterRuneEquip.stSelectRune.nUID;
            selectCard.stRuneData[nEquipSelectIndex].nBundleCnt = 1;
        }

        // The entry is copied out, decremented and written back so the list itself holds the new
        // count even when its element type is a value type.
        stIngameItemData stRune = InvanRunData[selectRunSlot];
        stRune.nBundleCnt--;
        InvanRunData[selectRunSlot] = stRune;

        // The slot's option type follows the rune UID, while its value comes from the server's
        // total.
        selectCard.stRuneData[nEquipSelectIndex].stOption[0].eOptionType = CardData.ConverOptionType(selectCard.stRuneData[nEquipSelectIndex].nUID);
        selectCard.stRuneData[nEquipSelectIndex].stOption[0].fOptionValue = fTotalValue;
        //룬 장착시 이펙트 출력 && 기존 이펙트가 있으면 해당 슬롯으로 옮겨줌.
        if (equipEffect == null)
        {
            // The first equip instantiates the effect; later ones reactivate and reuse the same
            // instance.
            equipEffect = Instantiate(AssetManager.Load<GameObject>("PrefabSkill/UI/UI_effect_monstercard_runeequip")).transform;
        }
        else
        {
            equipEffect.gameObject.SetActive(true);
        }

        // Parenting to the slot icon moves the effect onto the slot just equipped, centred on it,
        // with the scale applied in the icon's local space.
        equipEffect.SetParent(RuneEquipIcon[nEquipSelectIndex].transform);
        equipEffect.localPosition = new Vector2(0, 0);
        equipEffect.localScale = new Vector3(100, 100, 100);
    }

    /// <summary>
    /// Raises the destroy event.
    /// </summary>
    public void OnDestroy()
    {
        // Releases font and sprite references from each cached element before dropping the arrays
        // and other references.
        Dispose();

        for (int i = 0; i < RuneOptionName.Length; ++i)
        {
            RuneOptionName[i].font = null;
        }
        for (int i = 0; i < RuneOptionValue.Length; ++i)
        {
            RuneOptionValue[i].font = null;
        }

        RuneOptionName = null;
        RuneOptionValue = null;

        EquipRuneCollet = null;
        equipButton = null;

        for (int i = 0; i < RuneEquipIcon.Length; ++i)
        {
            RuneEquipIcon[i].sprite = null;
        }
        RuneEquipIcon = null;

        RuneEquipCount = null;

        for (int i = 0; i < equipHighLight.Length; ++i)
        {
            equipHighLight[i].sprite = null;
        }
        equipHighLight = null;

        for (int i = 0; i < RuneEquipText.Length; ++i)
        {
            RuneEquipText[i].font = null;
        }
        RuneEquipText = null;

        InvanRuneCollect = null;
        InvanRune = null;

        for (int i = 0; i < RuneInvanIcon.Length; ++i)
        {
            RuneInvanIcon[i].sprite = null;
        }
        RuneInvanIcon = null;

        for (int i = 0; i < RuneInvanText.Length; ++i)
        {
            RuneInvanText[i].font = null;
        }
        RuneInvanText = null;

        InvanRunData = null;

        equipEffect = null;

        cPopupMgr = null;
    }

    #region Dispose
    /// <summary>
    /// Empty override; OnDestroy calls it before releasing references.
    /// </summary>
    public override void Dispose()
    {
    }
    #endregion
}
