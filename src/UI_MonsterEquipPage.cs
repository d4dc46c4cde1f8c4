/*
 * Shows two monster-card equip slots and keeps them in step with the server and with a
 * per-character auto setting. When the page is activated, SetActive fills equipCards from the
 * current character's card list by each card's 1-based byPosition and subscribes SelectCard to the
 * caller's selection event. Replace then redraws both slots from equipCards. The equip toggles
 * send equip or unequip requests. Each request registers a one-shot result callback that updates
 * local state, re-sorts storage, calls MonsterSummons, redraws and raises OnSort. The auto toggles
 * persist one PlayerPrefs flag per slot.
 */
using UnityEngine;
using UnityEngine.UI;
using FenneVo;
using com.zalronix.p2;
using System;

public class UI_MonsterEquipPage : CWindowSound
{
    /// <summary>
    /// Each of these arrays has one entry per slot, indexed 0 or 1; slot index is a card's
    /// byPosition minus one.
    /// </summary>
    public SUB_MonsterBottom[] sub_MonsterBottom = new SUB_MonsterBottom[2];
    public Transform[] TransRuneIcon = new Transform[2];
    public Image[] SkillIcon = new Image[2];
    public SoaToggle[] equipToggle = new SoaToggle[2];
    public SoaToggle[] autoToggle = new SoaToggle[2];
    public Text[] MonsterName = new Text[2];
    public Text[] MonsterAttribute = new Text[2];
    public Text[] MonsterAttack = new Text[2];

    public System.Action OnSort;

    private IngameCardData selectCard;

    private IngameCardData[] equipCards = new IngameCardData[2];
    /// <summary>
    /// Rune widgets are flattened as slot*4 + rune, so slot 1, rune 2 lives at index 6.
    /// </summary>
    private Image[] RuneIcon = new Image[2 * 4];
    private Text[] RuneText = new Text[2 * 4];

    private PopupMgr cPopupMgr;
    /// <summary>
    /// Holds the last applied state so a repeated SetActive call returns early instead of
    /// subscribing SelectCard to OnSelect twice.
    /// </summary>
    private bool bActive = false;

    private void Awake()
    {
        cPopupMgr = PopupMgr.Instance;

        // Each TransRuneIcon must have at least four children; each child provides one rune's
        // Image and the Text under it.
        for (int i = 0; i < 2; ++i)
        {
            for (int j = 0; j < 4; ++j)
            {
                int index = (i * 4) + j;
                Transform childIndex = TransRuneIcon[i].GetChild(j);

                RuneIcon[index] = childIndex.GetComponent<Image>();
                RuneText[index] = childIndex.GetComponentInChildren<Text>();
            }
        }
    }

    /// <summary>
    /// OnSelect is taken by ref so the += and -= below change the caller's own delegate variable.
    /// </summary>
    public void SetActive(bool bActive, ref Action<IngameCardData> OnSelect)
    {
        if (this.bActive == bActive)
            return;

        this.bActive = bActive;
        gameObject.SetActive(bActive);

        // Slots are rebuilt from storage on every activation, so a stale card never survives a
        // hide and show.
        for (int i = 0; i < equipCards.Length; ++i)
            equipCards[i] = null;

        if (bActive)
        {
            CharacterStorage.Current.ViewCardData.ForEach(delegate (IngameCardData Card)
            {
                // byPosition 0 means unequipped; 1 and 2 map to slots 0 and 1.
                if (Card.byPosition > 0)
                    equipCards[Card.byPosition - 1] = Card;
            });

            OnSelect += SelectCard;
        }
        else
        {
            OnSelect -= SelectCard;
            selectCard = null;
        }
    }

    /// <summary>
    /// The chosen card is not drawn here; it is only kept as the candidate for EquipCard.
    /// </summary>
    void SelectCard(IngameCardData selectCard)
    {
        this.selectCard = selectCard;
        Replace();
    }

    void Replace()
    {
        Sprite nullImg = cPopupMgr.GetZeroIcon();

        for (int i = 0; i < equipCards.Length; ++i)
        {
            if (equipCards[i] != null)
            {
                sub_MonsterBottom[i].SetIcon(cPopupMgr.GetCardImg(equipCards[i].nUID),
                                             equipCards[i].byLevel,
                                             equipCards[i].eRating);

                SkillIcon[i].sprite = cPopupMgr.GetSkillImg(equipCards[i].nCardSkillUID);

                for (int j = 0; j < equipCards[i].stRuneData.Length; ++j)
                {
                    int runeIndex = (i * 4) + j;
                    // Each rune widget is shown first and then hidden again when its rune slot has
                    // no item (nUID 0).
                    RuneIcon[runeIndex].gameObject.SetActive(true);
                    if (equipCards[i].stRuneData[j].nUID > 0)
                        SetRuneIcon(i, runeIndex, equipCards[i].stRuneData[j].nUID, j);
                    else
                        RuneIcon[runeIndex].gameObject.SetActive(false);
                }

                equipToggle[i].SetToggle(true);
                MonsterName[i].text = equipCards[i].szName;
                MonsterAttribute[i].text = COptionFunction.AttributeFunction(equipCards[i].eCardAttribute);
                MonsterAttack[i].text = "공격력 : " + equipCards[i].nAttack;
            }
            else
            {
                // A level of -1 with rating D is the empty-slot form used with SetIcon, as on the
                // level page.
                sub_MonsterBottom[i].SetIcon(nullImg, -1, E_Rating.D);
                SkillIcon[i].sprite = nullImg;
                for (int j = 0; j < 4; ++j)
                {
                    int runeIndex = (i * 4) + j;
                    RuneIcon[runeIndex].gameObject.SetActive(false);
                }
                equipToggle[i].SetToggle(false);
                MonsterName[i].text = string.Empty;
                MonsterAttribute[i].text = string.Empty;
                MonsterAttack[i].text = "공격력 : " + string.Empty;
            }

            // PlayerPrefs.GetInt returns 0 for a missing key, and 0 means auto on, so a character
            // with no saved value starts with auto enabled.
            if (PlayerPrefs.GetInt(CharacterStorage.Current.uid1 + "MonsterAouto_" + i) == 0)
                autoToggle[i].SetToggle(true);
            else
                autoToggle[i].SetToggle(false);
        }
    }

    /// <summary>
    /// nCount is the slot, nIndex is the flattened widget index, and nRuneIndex is the rune within
    /// the card; the text shows that rune's bundle count.
    /// </summary>
    void SetRuneIcon(int nCount, int nIndex, int nRuneID, int nRuneIndex)
    {
        RuneIcon[nIndex].gameObject.SetActive(true);
        RuneIcon[nIndex].sprite = cPopupMgr.GetItemImg(nRuneID);
        RuneText[nIndex].text = equipCards[nCount].stRuneData[nRuneIndex].nBundleCnt.ToString();
    }

    #region 버튼 이벤트 함수
    /// <summary>
    /// Toggle 0 sends position 1 and toggle 1 sends position 2, because server positions are
    /// 1-based.
    /// </summary>
    public void OnEquip_0(bool equip)
    {
        if (equip)
            EquipCard(1);
        else
            UnEquip(1);
    }
    public void OnEquip_1(bool equip)
    {
        if (equip)
            EquipCard(2);
        else
            UnEquip(2);
    }

    /// <summary>
    /// A missing selection or an already equipped card is rejected with a toast, and the toggle is
    /// switched back off.
    /// </summary>
    void EquipCard(int pos)
    {
        if (selectCard == null)
        {
            GlobalController.Instance.OpenPopUp(SystemPopUp.E_Type.Toast, "선택한 카드가 없습니다.", null);
            equipToggle[pos - 1].SetToggle(false);
            return;
        }
        if (selectCard.byPosition > 0)
        {
            GlobalController.Instance.OpenPopUp(SystemPopUp.E_Type.Toast, "이미 장착 중인 카드 입니다.", null);
            equipToggle[pos - 1].SetToggle(false);
            return;
        }

        IngameCardData card = selectCard;
        long uid1 = card.LIndex1;
        long uid2 = card.LIndex2;
        
        NetworkScript.Instance.SendMonsterCardEquip(uid1, uid2, pos);

        // The handler is stored per message type; registering null at the end of the callback
        // makes it fire only once per request.
        NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.MONSTERCARD_EQUIP_RESULT, delegate (OneMessage message)
        {
            // Local state changes only after the server confirms, so the flow is byPosition, then
            // slot, then re-sort, then redraw.
            if (message.result.Equals(OneMessage.ResultCode.RESULT_SUCCESS))
            {
                card.byPosition = pos;
                equipCards[pos - 1] = card;
                CharacterStorage.Current.SortCardData();

                cPopupMgr.MonsterSummons();
                
                Replace();
                ExtensionMethods.Call(OnSort);
            }
            else
                Replace();

            NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.MONSTERCARD_EQUIP_RESULT, null);
        });
    }
    void UnEquip(int pos)
    {
        int index = pos - 1;
        // The card comes from the slot itself rather than from selectCard, so any equipped card
        // can be removed without selecting it.
        IngameCardData card = equipCards[index];
        long uid1 = card.LIndex1;
        long uid2 = card.LIndex2;

        NetworkScript.Instance.SendMonsterCardUnEquip(uid1, uid2);

        NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.MONSTERCARD_UNEQUIP_RESULT, delegate (OneMessage message)
        {
            if (message.result.Equals(OneMessage.ResultCode.RESULT_SUCCESS))
            {
                card.byPosition = 0;
                equipCards[index] = null;
                CharacterStorage.Current.SortCardData();

                cPopupMgr.MonsterSummons();

                Replace();
                ExtensionMethods.Call(OnSort);
            }

            NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.MONSTERCARD_UNEQUIP_RESULT, null);
        });
    }

    public void OnAuto_0(bool auto)
    {
        if (auto)
            AutoCard(0);
        else
            CancelCard(0);
    }
    public void OnAuto_1(bool auto)
    {
        if (auto)
            AutoCard(1);
        else
            CancelCard(1);
    }
    /// <summary>
    /// AutoCard writes 0 and CancelCard writes 1, which matches how Replace reads the flag; Save
    /// flushes it to disk at once.
    /// </summary>
    void AutoCard(int index)
    {
        PlayerPrefs.SetInt(CharacterStorage.Current.uid1 + "MonsterAouto_" + index, 0);
        PlayerPrefs.Save();
    }
    void CancelCard(int index)
    {
        PlayerPrefs.SetInt(CharacterStorage.Current.uid1 + "MonsterAouto_" + index, 1);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Pressing the skill button on an empty slot does nothing.
    /// </summary>
    public void SkillButtonUp(int index)
    {
        if (equipCards[index] != null)
        {
            cPopupMgr.ExcuteCardSkill(equipCards[index].nUID, equipCards[index].nCardSkillUID, equipCards[index].eRating);
        }
    }

    #endregion 버튼 이벤트 함수

    /// <summary>
    /// Sprites and fonts are detached before the arrays are dropped; Dispose is empty in this
    /// class.
    /// </summary>
    public void OnDestroy()
    {
        cPopupMgr = null;
        sub_MonsterBottom = null;
        for (int i = 0; i < SkillIcon.Length; ++i)
            SkillIcon[i].sprite = null;
        SkillIcon = null;
        for (int i = 0; i < RuneText.Length; ++i)
            RuneText[i].font = null;
        RuneText = null;
        TransRuneIcon = null;
        for (int i = 0; i < MonsterName.Length; ++i)
            MonsterName[i].font = null;
        for (int i = 0; i < MonsterAttribute.Length; ++i)
            MonsterAttribute[i].font = null;
        for (int i = 0; i < MonsterAttack.Length; ++i)
            MonsterAttack[i].font = null;
        MonsterName = null;
        MonsterAttribute = null;
        MonsterAttack = null;
        equipCards = null;
        Dispose();
    }
    public override void Dispose()
    {
    }
}
