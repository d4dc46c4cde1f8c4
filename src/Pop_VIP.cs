/*
 * Shows one VIP level per page: the level number, a scrolling list of localized benefit lines, the
 * level's gift box items, an accept button for the gift and left/right arrows for browsing levels.
 * Awake gathers the text rows, hooks the scroll view to ReplaceTrigger and calls SetActive(true),
 * which picks the starting page from the character's VIP level and calls Refresh. Refresh is the
 * single redraw path: GetVipExplanation rebuilds List_String, ReplaceTrigger copies it into the
 * rows and SetVipGiftBoxImg fills the icons. nCurrectPage and nBeforeCurrectPage are shared by the
 * button handler and Refresh so that a page is redrawn only when it changes. Claiming a gift
 * redraws the page after the server replies.
 */
using FenneVo;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using com.zalronix.p2;

/// <summary>
/// Vip 표시용
/// </summary>
public class Pop_VIP : UI_Root
{
    /// <summary>
    /// Number of text rows ReplaceTrigger writes on each call, so the scroll view needs at least
    /// this many Text children. It is also the item count set before the first Refresh.
    /// </summary>
    public const int nItemValue = 9;
    /// <summary>
    /// Each member's value plus one is the number in its localization key, so LIMITED_JEWELRY (3)
    /// loads vip_Explanation_4. The dungeon members are reached by adding a slot offset to
    /// DUNGEON_GOLD_PRODUCTION_INCREASE, so reordering members changes both the text chosen and
    /// that offset.
    /// </summary>
    private enum vip_Explanation : int
    {
        ADVENTURE_POINT,
        ADVENTURE_PLAY,
        RAID_PLAY,

        LIMITED_JEWELRY,
        LIMITED_SOUL,
        LIMITED_RESURRECTION_TICKETS,
        LIMITED_ADVENTURE_POINT,
        LIMITED_ANNIHILATED_TICKETS,

        INVENTORY_EVERASTING_EXPANSION,
        LIMITED_MONSTERCARD,
        LIMITED_PREMIUM_MONSTERCARD,
        LIMITED_ARMOR,
        LIMITED_PREMIUM_ARMOR,
        LIMITED_WEAPON,
        LIMITED_PREMIUM_WEAPON,
        LIMITED_RUNE,
        LIMITED_PREMIUM_RUNE,
        LIMITED_PREMIUM_ACCESSORIES,

        DUNGEON_GOLD_PRODUCTION_INCREASE,
        DUNGEON_SOUL_PRODUCTION_INCREASE,
        DUNGEON_CARD_PRODUCTION_RATING_UP_INCREASE_PROBABILITY
    }
    public SoaItemIcon[] _SoaItemIcon;
    /// <summary>
    /// Only its length is read, as the number of gift icons SetVipGiftBoxImg blanks before filling.
    /// </summary>
    public Image[] ImgItemBtn = new Image[4];
    public Text Text_Rating;
    public SoaScrollView _TextSoaScrollView;
    /// <summary>
    /// Benefit lines for the page on screen, rebuilt by GetVipExplanation and read by
    /// ReplaceTrigger.
    /// </summary>
    public List<string> List_String = new List<string>();
    /// <summary>
    /// Text rows found under the scroll view in Awake, kept in child order.
    /// </summary>
    private Text[] _Text_VIP_Faver;
    /// <summary>
    /// Arrow objects, indexed by E_MoveTuype.
    /// </summary>
    public GameObject[] Go_LeftAndRight = new GameObject[2];
    public GameObject Go_BtnAccept;
    /// <summary>
    /// Copied from the character's VIP level each time the popup opens. It is static, so every
    /// instance shares it.
    /// </summary>
    public static int nVipRating = 1;
    /// <summary>
    /// Level-up effect instances, kept so that closing the popup can destroy them.
    /// </summary>
    private Transform EffectRay, EffectFire;
    /// <summary>
    /// Overwritten with VipData.GetMaxLevel() in SetActive(true), which Awake calls before any page
    /// change.
    /// </summary>
    private int nMaxPage = 21;
    /// <summary>
    /// nBeforeCurrectPage holds the last page drawn by Refresh, so a button press that leaves the
    /// page unchanged skips the redraw.
    /// </summary>
    private int nCurrectPage = 0, nBeforeCurrectPage = 0;
    protected override void Awake()
    {
        base.Awake();

        SetActiveObj(true);


        // Each child of the scroll view must carry a Text component, because every child becomes a
        // row and is cleared and given the main font.
        Transform _ContentTransform = _TextSoaScrollView.transform;
        _Text_VIP_Faver = new Text[_ContentTransform.childCount];
        for (int n = 0; n < _Text_VIP_Faver.Length; ++n)
        {
            _Text_VIP_Faver[n] = _ContentTransform.GetChild(n).GetComponent<Text>();
            _Text_VIP_Faver[n].text = string.Empty;
        }

        for (int n = 0; n < _SoaItemIcon.Length; ++n)
        {
            _SoaItemIcon[n].SetFont(GlobalController.mainFont);
        }

        Text_Rating.font = GlobalController.mainFont;

        for (int n = 0; n < _Text_VIP_Faver.Length; ++n)
        {
            _Text_VIP_Faver[n].font = GlobalController.mainFont;
        }


        // From here on the scroll view calls ReplaceTrigger to refill the rows.
        _TextSoaScrollView.Replace = ReplaceTrigger;



        // Awake opens the popup itself, so creating the object is enough to show the current VIP
        // level.
        SetActive(true);
    }



    /// <summary>
    /// Opening docks the popup under the popup manager, plays the open sound, shows the shadow and
    /// draws the starting page. Closing destroys any effects, resets the page state and destroys
    /// the object, which leads to OnDestroy.
    /// </summary>
    public override void SetActive(bool bActive)
    {
        if (bActive == true)
        {
            MyTransform.SetParent(cPopupMgr.transform);
            MyTransform.localScale = new Vector2(1, 1);
            cPopupMgr.SetSiblingIndex(MyTransform);
            MyTransform.position = new Vector2(0, -9);
            OpenSoundPlay();
            ShowShadowBG(true);

            // The starting page is the character's own level.
            nVipRating = CharacterStorage.VipInfo.VIPLevel;
      

            // The scroll view is sized to the row count and rewound here. GetVipExplanation,
            // inside Refresh, then sets the real list size.
            _TextSoaScrollView.SetMaxItemCount(nItemValue);
            _TextSoaScrollView.ResetIndex(0);

            // -1 matches no page, so the check below always passes and the first Refresh always
            // runs.
            nBeforeCurrectPage = -1;
            nCurrectPage = nVipRating;
            nMaxPage = VipData.GetMaxLevel();
            // A level of 0 opens page 1, and a level above the table's maximum opens the last
            // page.
            if (0 == nCurrectPage)
            {
                nCurrectPage = 1;
            }
            else if (nCurrectPage > nMaxPage)
            {
                nCurrectPage = nMaxPage;
            }

            if (nBeforeCurrectPage != nCurrectPage)
            {
                Refresh();

                nBeforeCurrectPage = nCurrectPage;
            }

        }
        else
        {
            MyTransform.position = basePosition;

            if (EffectRay != null)
            {
                Destroy(EffectRay.gameObject);
            }
            if (EffectFire != null)
            {
                Destroy(EffectFire.gameObject);
            }

            ShowShadowBG(false);
            Text_Rating.text = string.Empty;
            nCurrectPage = 1;
            Destroy(gameObject);
        }
    }
    /// <summary>
    /// Spawns two effect prefabs centred on the popup at unit scale. The ray is moved to first
    /// sibling so it draws under the popup's other children, and the fire draws above them.
    /// </summary>
    public void LevelUpEffect()
    {
        //이펙트..
        EffectRay = Instantiate(AssetManager.Load<GameObject>("PrefabSkill/UI/UI_effect_VIPupgrade_ray")).transform;
        EffectRay.SetParent(MyTransform);
        EffectRay.SetAsFirstSibling();
        EffectRay.localPosition = Vector2.zero;
        EffectRay.localScale = new Vector3(1, 1, 1);

        EffectFire = Instantiate(AssetManager.Load<GameObject>("PrefabSkill/UI/UI_effect_VIPupgrade")).transform;
        EffectFire.SetParent(MyTransform);
        EffectFire.localPosition = Vector2.zero;
        EffectFire.localScale = new Vector3(1, 1, 1);
    }
    /// <summary>
    /// Redraws everything for nCurrectPage: the rating text, the benefit lines from the top, the
    /// gift icons, the accept button and the arrows. It leaves nBeforeCurrectPage alone, and the
    /// callers update it afterwards.
    /// </summary>
    public void Refresh()
    {
        Text_Rating.text = nCurrectPage.ToString();

        GetVipExplanation(nCurrectPage);
        ReplaceTrigger(0);

        SetVipGiftBoxImg(nCurrectPage);
        // The accept button is shown only while CheckVipPresentFlagFunc returns true for this
        // page. A successful claim sets the flag and then calls Refresh.
        if (CharacterStorage.CheckVipPresentFlagFunc(nCurrectPage))
        {
            Go_BtnAccept.SetActive(true);
        }
        else
        {
            Go_BtnAccept.SetActive(false);
        }


        // At the last page and at page 0 only one arrow object is shown. Every page in between
        // shows both.
        if (nCurrectPage == nMaxPage)
        {
            Go_LeftAndRight[(int)E_MoveTuype.RIGHT].SetActive(true);
            Go_LeftAndRight[(int)E_MoveTuype.LEFT].SetActive(false);
        }
        else if (nCurrectPage == 0)
        {
            Go_LeftAndRight[(int)E_MoveTuype.RIGHT].SetActive(false);
            Go_LeftAndRight[(int)E_MoveTuype.LEFT].SetActive(true);
        }
        else
        {
            Go_LeftAndRight[(int)E_MoveTuype.RIGHT].SetActive(true);
            Go_LeftAndRight[(int)E_MoveTuype.LEFT].SetActive(true);
        }
    }
    /// <summary>
    /// Row i shows List_String[StandIndex + i - 1], so the list is shifted down one row. With
    /// StandIndex 0, row 0 is skipped and keeps its old text while row 1 shows entry 0. With
    /// StandIndex 3, row 0 shows entry 2 and row 8 shows entry 10. Rows past the end of the list
    /// are blanked.
    /// </summary>
    private void ReplaceTrigger(int StandIndex)
    {
        for (int i = 0; i < nItemValue; ++i)
        {
            int nMasterDataIndex = StandIndex + i - 1;
            if (nMasterDataIndex < 0)
            {
                continue;
            }
            if (nMasterDataIndex < 0 || nMasterDataIndex >= List_String.Count)
            {
                _Text_VIP_Faver[i].text = string.Empty;
            }
            else
            {
                _Text_VIP_Faver[i].text = List_String[nMasterDataIndex];
            }
        }
    }
    /// <summary>
    /// Back asks the popup manager to hide VIP_POST rather than calling SetActive(false) directly.
    /// </summary>
    public override void OnBackPressed()
    {
        cPopupMgr.ShowPopup(E_UI_Index.VIP_POST, false);
    }
    /// <summary>
    /// Button ids are E_BtnState values.
    /// </summary>
    public void OnBaseButtonUp(int _nBtn)
    {
        switch (_nBtn)
        {
            case (int)E_BtnState.BACK:
                OnBackPressed();
                break;
            case (int)E_BtnState.LEFT:
                {
                    // Moving left stops at page 1. On page 1 the page stays 1, equals
                    // nBeforeCurrectPage, and no redraw happens.
                    nCurrectPage -= 1;
                    if (nCurrectPage < 1)
                    {
                        nCurrectPage = 1;
                    }
                    if (nBeforeCurrectPage != nCurrectPage)
                    {
                        Refresh();
                        nBeforeCurrectPage = nCurrectPage;
                    }
                    break;
                }
            case (int)E_BtnState.RIGHT:
                {
                    // Moving right stops at nMaxPage. For example, with a maximum of 15, pressing
                    // right on page 15 leaves the page at 15 and skips the redraw.
                    nCurrectPage += 1;
                    if (nMaxPage < nCurrectPage)
                    {
                        nCurrectPage = nMaxPage;
                    }
                    if (nBeforeCurrectPage != nCurrectPage)
                    {
                        Refresh();
                        nBeforeCurrectPage = nCurrectPage;
                    }
                    break;
                }
            case (int)E_BtnState.GEM:
                {
                    // StartCoroutine runs SelectTab_Gem up to its first yield at once, so the shop
                    // is opened on the gem tab before this popup is hidden. The coroutine belongs
                    // to GlobalController, not to this popup.
                    GlobalController.Instance.StartCoroutine(SelectTab_Gem());
                    OnBackPressed();
                    break;
                }
            case (int)E_BtnState.ACCEPT:
                {
                    //네트워크 송신
                    int nAcceptPage = nCurrectPage;
                    // nAcceptPage pins the page being claimed, so the reply handler marks and
                    // names that level even if the player has paged elsewhere before the reply
                    // arrives.
                    NetworkScript.Instance.Send_AcceptVipGiftBox(nAcceptPage);
                    // The handler is registered for each claim. It removes itself by registering
                    // null after any reply, successful or not, and Refresh then redraws whichever
                    // page is current.
                    NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.VIP_GIFTBOX_RECEIVE_RESULT, message => 
                    {
                        if (message.result.Equals(com.zalronix.p2.OneMessage.ResultCode.RESULT_SUCCESS))
                        {
                            cPopupMgr.SetObtainItem(message.vipGiftboxReceiveResult.baseContent, VipData.GetVipName(nAcceptPage));
                            CharacterStorage.SetVipPresentFlagFunc(nAcceptPage);
                            Refresh();
                        }

                        NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.VIP_GIFTBOX_RECEIVE_RESULT, null);
                    });

                    break;
                }
        }
    }
    /// <summary>
    /// If the shop is already open, only its tab changes. Otherwise the window at FirstUIIndex is
    /// closed and the shop is opened before the gem tab is chosen. All the work happens before the
    /// single yield.
    /// </summary>
    IEnumerator SelectTab_Gem()
    {
        if (cPopupMgr.IsOpenWindow(E_UI_Index.SHOP) == true)
        {
            cPopupMgr.ui_Shop.SetTab(UI_Shop.Tab.Gem);
        }
        else
        {
            cPopupMgr.SetActiveWindow(cPopupMgr.FirstUIIndex, false);
            UI_Shop ui_shop = cPopupMgr.SetActiveWindow(E_UI_Index.SHOP, true) as UI_Shop;
            ui_shop.SetTab(UI_Shop.Tab.Gem);
        }
        yield return null;
    }
    /// <summary>
    /// Blanks the first ImgItemBtn.Length icons, then fills one icon for each post of the level's
    /// gift box from RewardPostData, using the post's IconID and Count. A level with no data leaves
    /// every icon blank. The gift box must hold no more posts than _SoaItemIcon has entries.
    /// </summary>
    private void SetVipGiftBoxImg(int _nRating)
    {
        VIP_Info_Client _VIP_Info_Client = new VIP_Info_Client();

        for (int n = 0; n < ImgItemBtn.Length; ++n)
        {
            _SoaItemIcon[n].SetItemIcon(cPopupMgr.GetZeroIcon(), cPopupMgr.GetZeroIcon(), -1, E_Rating.D, null);
        }


        if (VipData.GetData(_nRating, out _VIP_Info_Client) == true)
        {
            ClientPost[] _ClientPosts = RewardPostData.GetPost(_VIP_Info_Client.GiftBoxID);
            for (int n = 0; n < _ClientPosts.Length; ++n)
            {
                OneMessage.CommenContent _CommenContent = new OneMessage.CommenContent();
                _CommenContent.id = _ClientPosts[n].IconID;
                _CommenContent.value = _ClientPosts[n].Count;
                _SoaItemIcon[n].SetContent(_CommenContent, cPopupMgr, false);
            }
        }
    }
    /// <summary>
    /// Rebuilds List_String for one level, adding one localized line for each positive benefit in a
    /// fixed order, then gives the scroll view the new item count. When VipData has no entry for
    /// the level it returns false and leaves the list empty. Refresh ignores the result.
    /// </summary>
    private bool GetVipExplanation(int _nRating)
    {
        List_String.Clear();
        // 항상 맨 앞으로..
        _TextSoaScrollView.ResetIndex(0);

        VIP_Info_Client ResultData;
        if (VipData.GetData(_nRating, out ResultData) == true)
        {
            // Plain counts pass 0 as the day argument, and only the count is formatted into their
            // text.
            if (0 < ResultData.nPlayPointRechargeNumber)
            {
                string string_ADVENTURE_POINT = string.Empty;
                GetVipExplanation(ref string_ADVENTURE_POINT, (int)vip_Explanation.ADVENTURE_POINT, 0, ResultData.nPlayPointRechargeNumber);
                List_String.Add(string_ADVENTURE_POINT);
            }

            if (0 < ResultData.nPlayPointBuyNumber)
            {
                string string_ADVENTURE_PLAY = string.Empty;
                GetVipExplanation(ref string_ADVENTURE_PLAY, (int)vip_Explanation.ADVENTURE_PLAY, 0, ResultData.nPlayPointBuyNumber);
                List_String.Add(string_ADVENTURE_PLAY);
            }

            if (0 < ResultData.nRaidPointBuyNumber)
            {
                string string_RAID_PLAY = string.Empty;
                GetVipExplanation(ref string_RAID_PLAY, (int)vip_Explanation.RAID_PLAY, 0, ResultData.nRaidPointBuyNumber);
                List_String.Add(string_RAID_PLAY);
            }

            // The paired arrays hold the day argument at [0] and the count at [1]. A line is added
            // only when both are positive, so {0, 500} adds nothing.
            if (0 < ResultData.nGiftCash[0] && 0 < ResultData.nGiftCash[1])
            {
                string string_LIMITED_JEWELRY = string.Empty;
                GetVipExplanation(ref string_LIMITED_JEWELRY, (int)vip_Explanation.LIMITED_JEWELRY, ResultData.nGiftCash[0], ResultData.nGiftCash[1]);
                List_String.Add(string_LIMITED_JEWELRY);
            }

            if (0 < ResultData.nGiftSoul[0] && 0 < ResultData.nGiftSoul[1])
            {
                string string_LIMITED_SOUL = string.Empty;
                GetVipExplanation(ref string_LIMITED_SOUL, (int)vip_Explanation.LIMITED_SOUL, ResultData.nGiftSoul[0], ResultData.nGiftSoul[1]);
                List_String.Add(string_LIMITED_SOUL);
            }

            if (0 < ResultData.nGiftRecovery[0] && 0 < ResultData.nGiftRecovery[1])
            {
                string string_LIMITED_RESURRECTION_TICKETS = string.Empty;
                GetVipExplanation(ref string_LIMITED_RESURRECTION_TICKETS, (int)vip_Explanation.LIMITED_RESURRECTION_TICKETS, ResultData.nGiftRecovery[0], ResultData.nGiftRecovery[1]);
                List_String.Add(string_LIMITED_RESURRECTION_TICKETS);
            }

            if (0 < ResultData.nGiftPlayPoint[0] && 0 < ResultData.nGiftPlayPoint[1])
            {
                string string_LIMITED_ADVENTURE_POINT = string.Empty;
                GetVipExplanation(ref string_LIMITED_ADVENTURE_POINT, (int)vip_Explanation.LIMITED_ADVENTURE_POINT, ResultData.nGiftPlayPoint[0], ResultData.nGiftPlayPoint[1]);
                List_String.Add(string_LIMITED_ADVENTURE_POINT);
            }

            if (0 < ResultData.nGiftFastClear[0] && 0 < ResultData.nGiftFastClear[1])
            {
                string string_LIMITED_ANNIHILATED_TICKETS = string.Empty;
                GetVipExplanation(ref string_LIMITED_ANNIHILATED_TICKETS, (int)vip_Explanation.LIMITED_ANNIHILATED_TICKETS, ResultData.nGiftFastClear[0], ResultData.nGiftFastClear[1]);
                List_String.Add(string_LIMITED_ANNIHILATED_TICKETS);
            }

            if (0 < ResultData.nGiftInvenExpand)
            {
                string string_INVENTORY_EVERASTING_EXPANSION = string.Empty;
                GetVipExplanation(ref string_INVENTORY_EVERASTING_EXPANSION, (int)vip_Explanation.INVENTORY_EVERASTING_EXPANSION, 0, ResultData.nGiftInvenExpand);
                List_String.Add(string_INVENTORY_EVERASTING_EXPANSION);
            }


            List<int> _ListVipFreeItem;
            // nBuyFree is a flat list of pairs, with pair i at [2i] and [2i+1].
            // _ListVipFreeItem[i] gives that pair's item type, which selects the text. For
            // example, six entries make three pairs, and i = 1 reads [2] and [3]. _ListVipFreeItem
            // needs at least as many entries as there are pairs.
            VipData.GetData_ListVipFreeItem(out _ListVipFreeItem);
            for (int i = 0; i < (ResultData.nBuyFree.Length >> 1); ++i)
            {
                if (0 < ResultData.nBuyFree[(i << 1) + 0] && 0 < ResultData.nBuyFree[(i << 1) + 1])
                {
                    string string_LIMITED_ITEM = string.Empty;
                    switch (_ListVipFreeItem[i])
                    {
                        case (int)CommenTypeBase.Type_Rune:
                            GetVipExplanation(ref string_LIMITED_ITEM, (int)vip_Explanation.LIMITED_RUNE, ResultData.nBuyFree[(i << 1) + 0], ResultData.nBuyFree[(i << 1) + 1]);
                            break;
                        case (int)CommenTypeBase.Type_PremiumRune:
                            GetVipExplanation(ref string_LIMITED_ITEM, (int)vip_Explanation.LIMITED_PREMIUM_RUNE, ResultData.nBuyFree[(i << 1) + 0], ResultData.nBuyFree[(i << 1) + 1]);
                            break;
                        case (int)CommenTypeBase.Type_Card:
                            GetVipExplanation(ref string_LIMITED_ITEM, (int)vip_Explanation.LIMITED_MONSTERCARD, ResultData.nBuyFree[(i << 1) + 0], ResultData.nBuyFree[(i << 1) + 1]);
                            break;
                        case (int)CommenTypeBase.Type_PremiumCard:
                            GetVipExplanation(ref string_LIMITED_ITEM, (int)vip_Explanation.LIMITED_PREMIUM_MONSTERCARD, ResultData.nBuyFree[(i << 1) + 0], ResultData.nBuyFree[(i << 1) + 1]);
                            break;
                        case (int)CommenTypeBase.Type_Armor:
                            GetVipExplanation(ref string_LIMITED_ITEM, (int)vip_Explanation.LIMITED_ARMOR, ResultData.nBuyFree[(i << 1) + 0], ResultData.nBuyFree[(i << 1) + 1]);
                            break;
                        case (int)CommenTypeBase.Type_Weapon:
                            GetVipExplanation(ref string_LIMITED_ITEM, (int)vip_Explanation.LIMITED_WEAPON, ResultData.nBuyFree[(i << 1) + 0], ResultData.nBuyFree[(i << 1) + 1]);
                            break;
                        case (int)CommenTypeBase.Type_PremiumWeapon:
                            GetVipExplanation(ref string_LIMITED_ITEM, (int)vip_Explanation.LIMITED_PREMIUM_WEAPON, ResultData.nBuyFree[(i << 1) + 0], ResultData.nBuyFree[(i << 1) + 1]);
                            break;
                        case (int)CommenTypeBase.Type_PremiumArmor:
                            GetVipExplanation(ref string_LIMITED_ITEM, (int)vip_Explanation.LIMITED_PREMIUM_ARMOR, ResultData.nBuyFree[(i << 1) + 0], ResultData.nBuyFree[(i << 1) + 1]);
                            break;
                        case (int)CommenTypeBase.Type_PremiumAccessories:
                            GetVipExplanation(ref string_LIMITED_ITEM, (int)vip_Explanation.LIMITED_PREMIUM_ACCESSORIES, ResultData.nBuyFree[(i << 1) + 0], ResultData.nBuyFree[(i << 1) + 1]);
                            break;
                    }

                    // A type with no case above leaves the string empty, so no line is added for
                    // it.
                    if (0 < string_LIMITED_ITEM.Length)
                    {
                        List_String.Add(string_LIMITED_ITEM);
                    }
                }
            }

            //던전 점령 리워드 증가
            for (int i = 0; i < ResultData.fDungeonOutputProbability.Length; ++i)
            {
                // A dungeon bonus is listed only when it is positive and differs from the previous
                // level's value, with level 0 compared against itself. A level that keeps its
                // predecessor's bonus therefore shows no line for it.
                if (0 >= ResultData.fDungeonOutputProbability[i])
                {
                    continue;
                }

                string string_RewardIncrase = string.Empty;

                int nBeforeIndex = _nRating - 1;
                int nAfterIndex = _nRating + 1;

                if (0 > nBeforeIndex)
                {
                    nBeforeIndex = 0;
                }
                if (VipData.GetMaxLevel() < nAfterIndex)
                {
                    nAfterIndex = VipData.GetMaxLevel();
                }

                VIP_Info_Client _VIP_Info_Client_Before;
                VipData.GetData(nBeforeIndex, out _VIP_Info_Client_Before);
                if (ResultData.fDungeonOutputProbability[i] != _VIP_Info_Client_Before.fDungeonOutputProbability[i])
                {
                    // Slot i maps to the enum member at offset i from
                    // DUNGEON_GOLD_PRODUCTION_INCREASE. The fraction is shown as a percent, so
                    // 0.25 becomes 25.
                    GetVipExplanation_Float(ref string_RewardIncrase, (int)vip_Explanation.DUNGEON_GOLD_PRODUCTION_INCREASE + i, 0, ResultData.fDungeonOutputProbability[i] * 100.0f);
                    List_String.Add(string_RewardIncrase);
                }
            }

            _TextSoaScrollView.SetMaxItemCount(List_String.Count);

            return true;
        }
        _TextSoaScrollView.SetMaxItemCount(List_String.Count);

        return false;
    }
    /// <summary>
    /// Float counterpart for the dungeon lines: formats fValue as {0} into the member's localized
    /// text. An index with no case leaves _str unchanged and returns false.
    /// </summary>
    private bool GetVipExplanation_Float(ref string _str, int nIndex, int nDay, float fValue)
    {
        string string_Explanation = string.Empty;
        switch (nIndex)
        {
            case (int)vip_Explanation.DUNGEON_GOLD_PRODUCTION_INCREASE:
                string_Explanation = LanguageData.LoadString("vip_Explanation_19");
                string_Explanation = string.Format(string_Explanation, fValue);
                break;
            case (int)vip_Explanation.DUNGEON_SOUL_PRODUCTION_INCREASE:
                string_Explanation = LanguageData.LoadString("vip_Explanation_20");
                string_Explanation = string.Format(string_Explanation, fValue);
                break;
            case (int)vip_Explanation.DUNGEON_CARD_PRODUCTION_RATING_UP_INCREASE_PROBABILITY:
                string_Explanation = LanguageData.LoadString("vip_Explanation_21");
                string_Explanation = string.Format(string_Explanation, fValue);
                break;
        }
        if (0 < string_Explanation.Length)
        {
            _str = string_Explanation;
            return true;
        }
        return false;
    }
    /// <summary>
    /// Loads vip_Explanation_N for the member, where N is its value plus one, and formats it.
    /// Daily-limited members get nDay as {0} and nCount as {1}, and the others get only nCount as
    /// {0}. For an index with no case or an empty localized string it returns false and leaves _str
    /// as it was.
    /// </summary>
    private bool GetVipExplanation(ref string _str, int nIndex, int nDay, int nCount)
    {
        string string_Explanation = string.Empty;
        switch (nIndex)
        {
            case (int)vip_Explanation.ADVENTURE_POINT:
                string_Explanation = LanguageData.LoadString("vip_Explanation_1");
                string_Explanation = string.Format(string_Explanation, nCount);
                break;
            case (int)vip_Explanation.ADVENTURE_PLAY:
                string_Explanation = LanguageData.LoadString("vip_Explanation_2");
                string_Explanation = string.Format(string_Explanation, nCount);
                break;
            case (int)vip_Explanation.RAID_PLAY:
                string_Explanation = LanguageData.LoadString("vip_Explanation_3");
                string_Explanation = string.Format(string_Explanation, nCount);
                break;

            case (int)vip_Explanation.LIMITED_JEWELRY:
                string_Explanation = LanguageData.LoadString("vip_Explanation_4");
                string_Explanation = string.Format(string_Explanation, nDay, nCount);
                break;
            case (int)vip_Explanation.LIMITED_SOUL:
                string_Explanation = LanguageData.LoadString("vip_Explanation_5");
                string_Explanation = string.Format(string_Explanation, nDay, nCount);
                break;
            case (int)vip_Explanation.LIMITED_RESURRECTION_TICKETS:
                string_Explanation = LanguageData.LoadString("vip_Explanation_6");
                string_Explanation = string.Format(string_Explanation, nDay, nCount);
                break;
            case (int)vip_Explanation.LIMITED_ADVENTURE_POINT:
                string_Explanation = LanguageData.LoadString("vip_Explanation_7");
                string_Explanation = string.Format(string_Explanation, nDay, nCount);
                break;
            case (int)vip_Explanation.LIMITED_ANNIHILATED_TICKETS:
                string_Explanation = LanguageData.LoadString("vip_Explanation_8");
                string_Explanation = string.Format(string_Explanation, nDay, nCount);
                break;


            case (int)vip_Explanation.INVENTORY_EVERASTING_EXPANSION:

                string_Explanation = LanguageData.LoadString("vip_Explanation_9");
                string_Explanation = string.Format(string_Explanation, nCount);
                break;

            case (int)vip_Explanation.LIMITED_MONSTERCARD:

                string_Explanation = LanguageData.LoadString("vip_Explanation_10");
                string_Explanation = string.Format(string_Explanation, nDay, nCount);
                break;
            case (int)vip_Explanation.LIMITED_PREMIUM_MONSTERCARD:

                string_Explanation = LanguageData.LoadString("vip_Explanation_11");
                string_Explanation = string.Format(string_Explanation, nDay, nCount);
                break;
            case (int)vip_Explanation.LIMITED_ARMOR:

                string_Explanation = LanguageData.LoadString("vip_Explanation_12");
                string_Explanation = string.Format(string_Explanation, nDay, nCount);
                break;
            case (int)vip_Explanation.LIMITED_PREMIUM_ARMOR:

                string_Explanation = LanguageData.LoadString("vip_Explanation_13");
                string_Explanation = string.Format(string_Explanation, nDay, nCount);
                break;
            case (int)vip_Explanation.LIMITED_WEAPON:

                string_Explanation = LanguageData.LoadString("vip_Explanation_14");
                string_Explanation = string.Format(string_Explanation, nDay, nCount);
                break;
            case (int)vip_Explanation.LIMITED_PREMIUM_WEAPON:

                string_Explanation = LanguageData.LoadString("vip_Explanation_15");
                string_Explanation = string.Format(string_Explanation, nDay, nCount);
                break;
            case (int)vip_Explanation.LIMITED_RUNE:

                string_Explanation = LanguageData.LoadString("vip_Explanation_16");
                string_Explanation = string.Format(string_Explanation, nDay, nCount);
                break;
            case (int)vip_Explanation.LIMITED_PREMIUM_RUNE:

                string_Explanation = LanguageData.LoadString("vip_Explanation_17");
                string_Explanation = string.Format(string_Explanation, nDay, nCount);
                break;
            case (int)vip_Explanation.LIMITED_PREMIUM_ACCESSORIES:

                string_Explanation = LanguageData.LoadString("vip_Explanation_18");
                string_Explanation = string.Format(string_Explanation, nDay, nCount);
                break;
        }
        if (0 < string_Explanation.Length)
        {
            _str = string_Explanation;
            return true;
        }
        return false;
    }
    /// <summary>
    /// After the base cleanup it detaches fonts from the rows and drops references. It runs when
    /// SetActive(false) destroys the object.
    /// </summary>
    public override void OnDestroy()
    {
        base.OnDestroy();

        for (int n = 0; n < _Text_VIP_Faver.Length; ++n)
        {
            _Text_VIP_Faver[n].font = null;
        }
        _Text_VIP_Faver = null;

        EffectRay = null;
        EffectFire = null;

        _SoaItemIcon = null;
        Text_Rating = null;
        List_String.Clear();
    }
}
