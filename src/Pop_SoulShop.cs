/*
 * Runs a soul-currency shop popup: a list of shop entries, each with a cost and a sold flag, is
 * shown five slots at a time in a scroll view, and the player can buy one entry or pay to refresh
 * the whole list. Opening the popup either reloads the list that was cached per character in
 * PlayerPrefs or asks the server for a free refresh. Server replies arrive through handlers
 * registered in Awake; they change the shared soulShopItemData list, redraw the visible slots and
 * write the list back to PlayerPrefs. Buying goes through a detail popup that holds
 * selectItemInfo, then through a result overlay whose spawned effect must be dismissed before the
 * popup can close.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Runtime.Serialization.Formatters.Binary;
using FenneVo;
using com.zalronix.p2;

/// <summary>
/// Popup controller whose slot, detail and result widgets are assigned as public fields and whose
/// list state lives in the private fields below.
/// </summary>
public class Pop_SoulShop : UI_Root
{
    public SoaScrollView ScrollView;
    public Transform TransBuyPopup;
    public GameObject SelectObj;
    /// <summary>
    /// The five-element slot arrays are indexed by visible slot position, not by list index; slot i
    /// matches child i of the ScrollView transform.
    /// </summary>
    public GameObject[] BuySuccessObj = new GameObject[5];
    public SUB_ItemIcon[] ItemIcon = new SUB_ItemIcon[5];
    public SUB_MonsterBottom[] MonsterIcon = new SUB_MonsterBottom[5];
    public Text[] ArrName = new Text[5];
    public Text[] ArrCost = new Text[5];
    public Text RefreshMoney;
    public Text RefreshTime;

    public SUB_ItemIcon PopupItemIcon;
    public SUB_MonsterBottom PopupMonsterIcon;
    public Text PopupItemName;
    public Text PopupItemDiscript;

    public SUB_ItemIcon ResultItemIcon;
    public SUB_MonsterBottom ResultMonsterIcon;

    /// <summary>
    /// Spawned result effect; while it is non-null the result overlay counts as open, and
    /// EffectCheck uses that to dismiss it.
    /// </summary>
    Transform effectDraw;

    public Transform ResultBackImage;
    public Text ResultItemName;
    public Image[] ResultItemRating = new Image[5];
    public Image ResultItemQuality;
    public Transform AllBackGroundBtn;

    /// <summary>
    /// Upper bound for the loop in TextReset that hides the ResultItemRating images.
    /// </summary>
    const int MAX_STAR = 5;
    /// <summary>
    /// Current shop lineup, null until it is loaded from PlayerPrefs or rebuilt from a refresh
    /// result; it is dropped when a different character opens the shop.
    /// </summary>
    List<SoulShopItemInfo> soulShopItemData;
    /// <summary>
    /// Entry picked in the detail popup; it is compared by reference in SetIconSetting and in the
    /// FindIndex call that picks the buy index.
    /// </summary>
    SoulShopItemInfo selectItemInfo;
    /// <summary>
    /// Set only just before a paid refresh request, so the refresh result handler knows it should
    /// deduct nRefreshMoney gems.
    /// </summary>
    bool bRefreshCash;
    bool bActive;
    /// <summary>
    /// Paid-refresh cost; it is recomputed on every redraw in SetIconSetting and used both for the
    /// affordability check and for the deduction.
    /// </summary>
    int nRefreshMoney;

    /// <summary>
    /// uid1 of the character whose list is cached in soulShopItemData.
    /// </summary>
    long CharacterGuid1;

    /// <summary>
    /// Hides every slot widget and overlay, hooks scroll movement to ReplaceTrigger, and registers
    /// the two network result handlers that OnDestroy later clears.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

        for (int i = 0; i < ItemIcon.Length; i++)
        {
            ItemIcon[i].gameObject.SetActive(false);
            MonsterIcon[i].gameObject.SetActive(false);
            BuySuccessObj[i].gameObject.SetActive(false);
        }
        TransBuyPopup.gameObject.SetActive(false);
        PopupItemIcon.gameObject.SetActive(false);
        PopupMonsterIcon.gameObject.SetActive(false);
        SelectObj.SetActive(false);
        ResultBackImage.gameObject.SetActive(false);

        // Scrolling calls ReplaceTrigger, which redraws the slots for the new StandIndex.
        ScrollView.Replace = ReplaceTrigger;

        NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.SOULSHOP_BUY_RESULT, ReceiveUI_SoulShopBuyResult);
        NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.SOULSHOP_REFRESH_RESULT, ReceiveUI_SoulShopRefreshResult);
    }

    /// <summary>
    /// Opens or closes the popup; opening loads the list, resets the scroll and starts the
    /// countdown, and closing clears every icon and stops the countdown.
    /// </summary>
    public override void SetActive(bool bActive)
    {
        // Repeated calls with the same state return here, so the countdown coroutine is never
        // started twice and no extra refresh is requested.
        if (this.bActive == bActive)
            return;
        this.bActive = bActive;

        SetActiveObj(bActive);
        if (bActive == false)
        {
            MyTransform.position = basePosition;
            ShowShadowBG(false);
            selectItemInfo = null;
            // A coroutine started by its string name can only be stopped by that same name, which
            // matches the StartCoroutine call further down.
            StopCoroutine("TimeCalculate");
            for (int i = 0; i < ItemIcon.Length; i++)
            {
                ItemIcon[i].SetItemIcon(null, null, -1);
                MonsterIcon[i].SetIcon(null, -1, E_Rating.D, false);
            }
            PopupItemIcon.SetItemIcon(null, null, -1);
            PopupMonsterIcon.SetIcon(null, -1, E_Rating.D, false);
            ResultItemIcon.SetItemIcon(null, null, -1);
            ResultMonsterIcon.SetIcon(null, -1, E_Rating.D, false);
            return;
        }

        MyTransform.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;

        OpenSoundPlay();

        cPopupMgr.SetSiblingIndex(MyTransform);

        ShowShadowBG(true);

        TextReset();

        // A different character must not see the previous character's list, so the cache is
        // dropped and LoadSoulShopData reads this character's PlayerPrefs keys instead.
        if (CharacterGuid1 != CharacterStorage.Current.uid1)
        {
            if (soulShopItemData != null)
            {
                soulShopItemData = null;
            }
            CharacterGuid1 = CharacterStorage.Current.uid1;
        }

        // Runs before ResetIndex; if it loads cached data, the slots are drawn at once, otherwise
        // they are drawn when the refresh result arrives.
        SoulShopRefresh();

        ScrollView.ResetIndex();
        StartCoroutine("TimeCalculate");
    }

    /// <summary>
    /// Decides between the cached list and a free server refresh, using the tick value stored under
    /// "{uid1}SoulShopRefreshTicks" by ShopInfomationSave. If the stored value is 1000 and
    /// GetNowRefreshTicks returns 900, the cache is used; if it returns 1000 or more, a refresh is
    /// requested. A missing key also requests a refresh. A stored value that is not a number makes
    /// long.Parse throw.
    /// </summary>
    void SoulShopRefresh()
    {
        StringBuilder strBuider = new StringBuilder();
        strBuider.AppendFormat("{0}SoulShopRefreshTicks", CharacterStorage.Current.uid1);
        string strExpectedTicks = PlayerPrefs.GetString(strBuider.ToString());

        if (string.IsNullOrEmpty(strExpectedTicks))
        {
            // The false argument marks a free refresh, and clearing bRefreshCash keeps the result
            // handler from deducting gems.
            NetworkScript.Instance.SendSoulShopRefresh(false);
            bRefreshCash = false;
            return;
        }

        long expectedTicks = long.Parse(strExpectedTicks);
        long nowTicks = GlobalController.GetNowRefreshTicks();

        if (nowTicks < expectedTicks)
        {
            LoadSoulShopData();
            return;
        }

        NetworkScript.Instance.SendSoulShopRefresh(false);
        bRefreshCash = false;
    }

    /// <summary>
    /// Updates the refresh countdown label once a second for as long as the popup is open.
    /// </summary>
    IEnumerator TimeCalculate()
    {
        // Refresh boundary captured at open time; once NowTicks passes it, the next boundary is
        // read and a free refresh is requested, so the list rolls over while the popup stays open.
        long openAfterRefreshTicks = GlobalController.GetExpectedRefreshTicks();

        while (true)
        {
            long refreshExpectedTicks = GlobalController.GetExpectedRefreshTicks();

            // The remaining ticks are wrapped in a DateTime only to read Hour, Minute and Second,
            // so whole days are dropped; 3 h 5 min 9 s remaining shows as "03:05:09".
            DateTime SDTimeCalculate = new DateTime(refreshExpectedTicks - GlobalController.NowTicks);
            StringBuilder strBuilder = new StringBuilder();
            strBuilder.AppendFormat("{0}:{1}:{2}", SDTimeCalculate.Hour.ToString("D2"), SDTimeCalculate.Minute.ToString("D2"), SDTimeCalculate.Second.ToString("D2"));
            RefreshTime.text = strBuilder.ToString();

            if (openAfterRefreshTicks < GlobalController.NowTicks)
            {
                openAfterRefreshTicks = GlobalController.GetExpectedRefreshTicks();

                NetworkScript.Instance.SendSoulShopRefresh(false);
            }

            yield return new WaitForSeconds(1.0f);
        }
    }

    /// <summary>
    /// If the result effect is showing, the first back press only dismisses it; a later press
    /// closes the popup and hides the detail popup and the selection mark.
    /// </summary>
    public override void OnBackPressed()
    {
        if (EffectCheck())
            return;

        cPopupMgr.ShowPopup(E_UI_Index.SOULSHOP, false);
        TransBuyPopup.gameObject.SetActive(false);
        SelectObj.SetActive(false);
    }

    /// <summary>
    /// Button 0 closes the popup; button 1 requests a paid refresh after checking CharacCache
    /// against the current nRefreshMoney.
    /// </summary>
    public void OnBaseButtonUp(int nBtn)
    {
        switch (nBtn)
        {
            case 0:
                OnBackPressed();
                break;
            case 1:
                {
                    if (CharacterStorage.CharacCache < nRefreshMoney)
                    {
                        ((Pop_CommonWarning)PopupMgr.Instance.ShowPopup(E_UI_Index.COMMONWARNING)).Replace(E_Warning_Type.CASH_LACK);
                        return;
                    }
                    // The flag is set before sending, because the gem deduction happens in
                    // ReceiveUI_SoulShopRefreshResult and not here.
                    bRefreshCash = true;
                    NetworkScript.Instance.SendSoulShopRefresh(true);
                    break;
                }
        }
    }

    /// <summary>
    /// Opens the detail popup for slot nBtn. The list index is nBtn + StandIndex - 1, so StandIndex
    /// 1 with slot 2 gives index 2. Out-of-range indexes and entries whose bSuccess is false, which
    /// BuyCheck sets after a purchase, are ignored.
    /// </summary>
    public void OnSelectItemButtonUp(int nBtn)
    {
        if (soulShopItemData == null)
            return;

        int nIndex = nBtn + ScrollView.StandIndex - 1;

        if (nIndex < 0 || nIndex >= soulShopItemData.Count)
            return;

        if (soulShopItemData[nIndex].bSuccess == false)
            return;

        selectItemInfo = soulShopItemData[nIndex];

        TransBuyPopup.gameObject.SetActive(true);
        SelectObj.SetActive(true);
        Transform transObj = SelectObj.transform;
        // The selection mark is reparented under the slot's child transform so it sits on that
        // slot, and its scale and position are reset to match.
        transObj.SetParent(ScrollView.transform.GetChild(nBtn).transform);
        transObj.localScale = new Vector3(1, 1, 1);
        transObj.localPosition = Vector2.zero;

        PopupSetting();
    }

    /// <summary>
    /// Any button closes the detail popup; only button 1 goes on to the client-side checks and the
    /// buy request.
    /// </summary>
    public void OnPopupButtonUp(int nBtn)
    {
        TransBuyPopup.gameObject.SetActive(false);
        SelectObj.SetActive(false);

        if (nBtn == 1)
        {
            if (CharacterStorage.CharacSoul < selectItemInfo.nCost)
            {
                ((Pop_CommonWarning)PopupMgr.Instance.ShowPopup(E_UI_Index.COMMONWARNING)).Replace(E_Warning_Type.SOUL_LACK);
                return;
            }


            // Entry id 59924 is refused while playPoint already reaches MaxPlayPoint, and id 58004
            // is refused while radePlayPoint is 3 or more.
            if (selectItemInfo.Content.id == 59924 && CharacterStorage.Current.playPoint >= CharacterStorage.Current.MaxPlayPoint)
            {
                ((Pop_CommonWarning)PopupMgr.Instance.ShowPopup(E_UI_Index.COMMONWARNING)).Replace(E_Warning_Type.SHOP_PLAYPOINT_FULL);
                return;
            }
            if (selectItemInfo.Content.id == 58004 && CharacterStorage.Current.radePlayPoint >= 3)
            {
                ((Pop_CommonWarning)PopupMgr.Instance.ShowPopup(E_UI_Index.COMMONWARNING)).Replace(E_Warning_Type.SHOP_RADE_POINT_FULL);
                return;
            }

            FenneVo.stClientItemData itemData;
            ItemData.GetData(selectItemInfo.Content.id, out itemData);
            // Items of the listed equipment kinds are refused when the inventory already holds 24
            // or more entries; other kinds skip this check.
            if (itemData.eKind == E_Item_Kind.WEAPON || itemData.eKind == E_Item_Kind.HELMET || itemData.eKind == E_Item_Kind.ARMOR || itemData.eKind == E_Item_Kind.GLOVES || itemData.eKind == E_Item_Kind.SHOES || itemData.eKind == E_Item_Kind.NECKLACE || itemData.eKind == E_Item_Kind.RING)
            {
                if (CharacterStorage.Current.InvanItemData.Count >= 24)
                {
                    ((Pop_CommonWarning)PopupMgr.Instance.ShowPopup(E_UI_Index.COMMONWARNING)).Replace(E_Warning_Type.SHOP_ITEM_FULL);
                    return;
                }
            }

            // The server gets the list index of the selected entry, found by reference identity;
            // the slot index is not sent.
            NetworkScript.Instance.SendSoulShopBuy(soulShopItemData.FindIndex((SoulShopItemInfo item) => { return item == selectItemInfo; }));
        }
    }

    /// <summary>
    /// Fills soulShopItemData from PlayerPrefs only when it is null: it reads the reset count and a
    /// Base64 string holding a BinaryFormatter-serialized list, then sizes the scroll view. A list
    /// that is already loaded is kept, and the slots are redrawn in both cases.
    /// </summary>
    void LoadSoulShopData()
    {
        if (soulShopItemData == null)
        {
            CharacterStorage.Current.nSoulShopResetCount = PlayerPrefs.GetInt(CharacterStorage.Current.uid1 + "SoulShopResetCount");

            String strItemList = PlayerPrefs.GetString(CharacterStorage.Current.uid1 + "SoulShop");
            if (!string.IsNullOrEmpty(strItemList))
            {
                BinaryFormatter serializer = new BinaryFormatter();
                MemoryStream stream = new MemoryStream(Convert.FromBase64String(strItemList));
                soulShopItemData = serializer.Deserialize(stream) as List<SoulShopItemInfo>;
                stream.Close();
            }
            ScrollView.SetMaxItemCount(soulShopItemData.Count);
        }
        SetIconSetting();
    }

    /// <summary>
    /// The StandIndex argument is not used; SetIconSetting reads ScrollView.StandIndex itself.
    /// </summary>
    void ReplaceTrigger(int StandIndex)
    {
        SetIconSetting();
    }

    /// <summary>
    /// Redraws the five visible slots from soulShopItemData and updates the refresh cost label; it
    /// does nothing while the list is null.
    /// </summary>
    public void SetIconSetting()
    {
        if (soulShopItemData == null)
            return;

        // The paid-refresh cost depends on the character's reset count, which is why every redraw
        // recomputes it.
        nRefreshMoney = CharacterStorage.Current.GetSoulShopResetCost();
        RefreshMoney.text = nRefreshMoney.ToString();

        Sprite nothing = cPopupMgr.GetItemImg(0);
        for (int i = 0; i < ItemIcon.Length; i++)
        {
            // Slot i shows list entry i + StandIndex - 1; with StandIndex 0, slot 0 maps to -1 and
            // is skipped, and slot 1 shows entry 0. Indexes of 5 or more are also skipped.
            int ndx = i + ScrollView.StandIndex - 1;

            if (ndx < 0)
                continue;
            if (ndx >= 5)
                continue;

            // Both icon widgets are first set to the placeholder sprite from GetItemImg(0), so the
            // kind that is not used for this entry keeps no stale image.
            ItemIcon[i].SetItemIcon(ref nothing, ref nothing, -1);
            MonsterIcon[i].SetIcon(nothing, -1, E_Rating.D, false);

            // Ids strictly between 10000 and 20000 are drawn as cards from CardData, with the name
            // followed by @class + 1, so @class 2 shows as 3.
            if (soulShopItemData[ndx].Content.id > 10000 && soulShopItemData[ndx].Content.id < 20000)
            {
                MonsterIcon[i].gameObject.SetActive(true);
                Sprite cardIcon = cPopupMgr.GetCardImg(soulShopItemData[ndx].Content.id);
                MonsterIcon[i].SetIcon(cardIcon, (int)E_SUBEvolvered.NONE, (E_Rating)soulShopItemData[ndx].Content.@class, false);
                FenneVo.stClientCardData ClientCardData;
                CardData.GetData(soulShopItemData[ndx].Content.id, out ClientCardData);
                int nClass = soulShopItemData[ndx].Content.@class + 1;
                ArrName[i].text = ClientCardData.szName + " " + nClass.ToString() + " 성";
            }
            else if (soulShopItemData[ndx].Content.id == 59924)
            {
                ItemIcon[i].gameObject.SetActive(true);
                ItemIcon[i].SetItemIcon(cPopupMgr.GetRatingImg(E_Rating.D, IconMgr.RatingImgType.Background), cPopupMgr.GetItemImg(soulShopItemData[ndx].Content.id), -1);
                ArrName[i].text = "플레이 코스트 최대 충전";
            }
            else if (soulShopItemData[ndx].Content.id == 58004)
            {
                ItemIcon[i].gameObject.SetActive(true);
                ItemIcon[i].SetItemIcon(cPopupMgr.GetRatingImg(E_Rating.D, IconMgr.RatingImgType.Background), cPopupMgr.GetItemImg(soulShopItemData[ndx].Content.id), -1);
                ArrName[i].text = "레이드 포인트 충전";
            }
            else
            {
                ItemIcon[i].gameObject.SetActive(true);
                FenneVo.stClientItemData ClientItemData;
                ItemData.GetData(soulShopItemData[ndx].Content.id, out ClientItemData);
                int nRuneClass = 0;
                // Necklaces, rings and any id above 60000 pass -1 as the last SetItemIcon
                // argument; all other items pass 0.
                if (ClientItemData.eKind == E_Item_Kind.NECKLACE || ClientItemData.eKind == E_Item_Kind.RING || soulShopItemData[ndx].Content.id > 60000)
                    nRuneClass = -1;
                ItemIcon[i].SetItemIcon(cPopupMgr.GetRatingImg((E_Rating)soulShopItemData[ndx].Content.@class, IconMgr.RatingImgType.Background), cPopupMgr.GetItemImg(soulShopItemData[ndx].Content.id), nRuneClass);
                ArrName[i].text = ClientItemData.szName;
            }

            ArrCost[i].text = soulShopItemData[ndx].nCost.ToString();

            // A false bSuccess means the entry is sold, so the sold overlay is moved onto this
            // slot; otherwise the slot's overlay is hidden.
            if (soulShopItemData[ndx].bSuccess == false)
            {
                BuySuccessObj[i].SetActive(true);
                Transform transObj = BuySuccessObj[i].transform;
                transObj.SetParent(ScrollView.transform.GetChild(i).transform);
                transObj.localScale = new Vector3(1, 1, 1);
                transObj.localPosition = Vector2.zero;
            }
            else
                BuySuccessObj[i].SetActive(false);

            // Because slots are reused while scrolling, the selection mark is moved to whichever
            // slot now shows the selected entry.
            if (soulShopItemData[ndx] == selectItemInfo)
            {
                SelectObj.SetActive(true);
                Transform transObj = SelectObj.transform;
                transObj.SetParent(ScrollView.transform.GetChild(i).transform);
                transObj.localScale = new Vector3(1, 1, 1);
                transObj.localPosition = Vector2.zero;
            }
        }
    }

    /// <summary>
    /// Fills the detail popup for selectItemInfo with the same id branches as SetIconSetting, and
    /// adds a description: the card's skill text through nCardSkillUID, empty text for the two
    /// fixed ids, rune option text for ids above 60000, and the ability and option text from
    /// PopupItemOption for other items.
    /// </summary>
    void PopupSetting()
    {
        Sprite nothing = cPopupMgr.GetItemImg(0);

        PopupItemIcon.SetItemIcon(ref nothing, ref nothing, -1);
        PopupMonsterIcon.SetIcon(nothing, -1, E_Rating.D, false);
        if (selectItemInfo.Content.id > 10000 && selectItemInfo.Content.id < 20000)
        {
            PopupMonsterIcon.gameObject.SetActive(true);
            Sprite cardIcon = cPopupMgr.GetCardImg(selectItemInfo.Content.id);
            PopupMonsterIcon.SetIcon(cardIcon, (int)E_SUBEvolvered.NONE, (E_Rating)selectItemInfo.Content.@class, false);
            FenneVo.stClientCardData ClientCardData;
            CardData.GetData(selectItemInfo.Content.id, out ClientCardData);
            int nClass = selectItemInfo.Content.@class + 1;
            PopupItemName.text = ClientCardData.szName + " " + nClass.ToString() + " 성";
            FenneVo.stClientSkillDescriptData ClientSkillData;
            SkillDescriptData.GetData(ClientCardData.nCardSkillUID, out ClientSkillData);
            PopupItemDiscript.text = ClientSkillData.szDescript;
        }
        else if (selectItemInfo.Content.id == 59924)
        {
            PopupItemIcon.gameObject.SetActive(true);
            PopupItemIcon.SetItemIcon(cPopupMgr.GetRatingImg(E_Rating.D, IconMgr.RatingImgType.Background), cPopupMgr.GetItemImg(selectItemInfo.Content.id), -1);
            PopupItemName.text = "플레이 코스트 최대 충전";
            PopupItemDiscript.text = string.Empty;
        }
        else if (selectItemInfo.Content.id == 58004)
        {
            PopupItemIcon.gameObject.SetActive(true);
            PopupItemIcon.SetItemIcon(cPopupMgr.GetRatingImg(E_Rating.D, IconMgr.RatingImgType.Background), cPopupMgr.GetItemImg(selectItemInfo.Content.id), -1);
            PopupItemName.text = "레이드 포인트 충전";
            PopupItemDiscript.text = string.Empty;
        }
        else
        {
            PopupItemIcon.gameObject.SetActive(true);
            FenneVo.stClientItemData ClientItemData;
            ItemData.GetData(selectItemInfo.Content.id, out ClientItemData);
            int nRuneClass = 0;
            if (ClientItemData.eKind == E_Item_Kind.NECKLACE || ClientItemData.eKind == E_Item_Kind.RING || selectItemInfo.Content.id > 60000)
                nRuneClass = -1;
            PopupItemIcon.SetItemIcon(cPopupMgr.GetRatingImg((E_Rating)selectItemInfo.Content.@class, IconMgr.RatingImgType.Background), cPopupMgr.GetItemImg(selectItemInfo.Content.id), nRuneClass);
            PopupItemName.text = ClientItemData.szName;
            if (selectItemInfo.Content.id > 60000)
            {
                PopupItemDiscript.text = FenneVo.COptionFunction.RuneOptionFunction(selectItemInfo.Content.id);
            }
            else
                PopupItemOption();
        }
    }

    void ResultPopupSetting()
    {
        Sprite nothing = cPopupMgr.GetItemImg(0);

        ResultItemIcon.SetItemIcon(ref nothing, ref nothing, -1);
        ResultMonsterIcon.SetIcon(nothing, -1, E_Rating.D, false);

        if (selectItemInfo.Content.id > 10000 && selectItemInfo.Content.id < 20000)
        {
            ResultMonsterIcon.gameObject.SetActive(true);
            Sprite cardIcon = cPopupMgr.GetCardImg(selectItemInfo.Content.id);
            ResultMonsterIcon.SetIcon(cardIcon, (int)E_SUBEvolvered.NONE, (E_Rating)selectItemInfo.Content.@class, false);
            FenneVo.stClientCardData ClientCardData;
            CardData.GetData(selectItemInfo.Content.id, out ClientCardData);
            int nClass = selectItemInfo.Content.@class + 1;
            ResultItemName.text = ClientCardData.szName + " " + nClass.ToString() + " 성";
        }
        else if (selectItemInfo.Content.id == 59924)
        {
            ResultItemIcon.SetItemIcon(cPopupMgr.GetRatingImg(E_Rating.D, IconMgr.RatingImgType.Background), cPopupMgr.GetItemImg(selectItemInfo.Content.id), -1);
            ResultItemName.text = "플레이 코스트 최대 충전";
        }
        else if (selectItemInfo.Content.id == 58004)
        {
            ResultItemIcon.SetItemIcon(cPopupMgr.GetRatingImg(E_Rating.D, IconMgr.RatingImgType.Background), cPopupMgr.GetItemImg(selectItemInfo.Content.id), -1);
            ResultItemName.text = "레이드 포인트 충전";
        }
        else
        {
            ResultItemIcon.gameObject.SetActive(true);
            FenneVo.stClientItemData ClientItemData;
            ItemData.GetData(selectItemInfo.Content.id, out ClientItemData);
            int nRuneClass = 0;
            if (ClientItemData.eKind == E_Item_Kind.NECKLACE || ClientItemData.eKind == E_Item_Kind.RING || selectItemInfo.Content.id > 60000)
                nRuneClass = -1;
            ResultItemIcon.SetItemIcon(cPopupMgr.GetRatingImg((E_Rating)selectItemInfo.Content.@class, IconMgr.RatingImgType.Background), cPopupMgr.GetItemImg(selectItemInfo.Content.id), nRuneClass);
            ResultItemName.text = ClientItemData.szName;
            if (selectItemInfo.Content.id < 60000)
            {
                // @class is used as an index into the five ResultItemRating images, so it has to
                // fall between 0 and 4.
                ResultItemRating[(int)selectItemInfo.Content.@class].enabled = true;
                ResultItemQuality.sprite = cPopupMgr.GetQuality((E_Quality)selectItemInfo.Content.quality);
                ResultItemQuality.enabled = true;
            }
        }
    }

    /// <summary>
    /// Builds the item description: a line for the basic ability, labelled by IsWeapon, then one
    /// line for each of the three options whose type is above zero, formatted according to the
    /// notation that OptionFunction returns.
    /// </summary>
    void PopupItemOption()
    {
        stIngameItemData ClientSelectItem = ItemData.MixClientData(selectItemInfo.Content);

        string strAbility;
        if (ClientSelectItem.IsWeapon())
            strAbility = "공격력 : ";
        else
            strAbility = "방어력 : ";

        string[] strOption = new string[3];
        int nOptionCnt = 0;
        for (int i = 0; i < 3; ++i)
        {
            COptionFunction.E_Notation eNota = COptionFunction.E_Notation.None;
            strOption[i] = COptionFunction.OptionFunction(ClientSelectItem.stOption[i].eOptionType, ref eNota) + " : ";
            if (ClientSelectItem.stOption[i].eOptionType > 0)
            {
                switch (eNota)
                {
                    case COptionFunction.E_Notation.None:
                        strOption[i] += ClientSelectItem.stOption[i].fOptionValue.ToString();
                        break;
                    case COptionFunction.E_Notation.Percent:
                        // Percent values are divided by 100 before the P format, so 15 shows as
                        // 15.00 %; Percent_100 values are already fractions, so 0.15 shows the
                        // same way.
                        strOption[i] += (ClientSelectItem.stOption[i].fOptionValue * 0.01f).ToString("P2");
                        break;
                    case COptionFunction.E_Notation.Percent_100:
                        strOption[i] += ClientSelectItem.stOption[i].fOptionValue.ToString("P2");
                        break;
                    case COptionFunction.E_Notation.Float:
                        strOption[i] += ClientSelectItem.stOption[i].fOptionValue.ToString("F2");
                        break;
                }
                ++nOptionCnt;
            }
        }

        PopupItemDiscript.text = strAbility + ClientSelectItem.BasicAbility;
        // Only the first nOptionCnt entries of strOption are appended, each on its own line.
        for (int i = 0; i < nOptionCnt; ++i)
        {
            PopupItemDiscript.text += ("\n" + strOption[i]);
        }
    }

    /// <summary>
    /// Marks the entry at list index index as sold and shows the sold overlay with the same index.
    /// </summary>
    public void BuyCheck(int index)
    {
        BuySuccessObj[index].SetActive(true);
        soulShopItemData[index].bSuccess = false;
    }

    /// <summary>
    /// On success, the order matters: the entry is marked sold, the soul cost is deducted, the
    /// content is granted, the slots are redrawn, the list is saved, and BuySelectItem shows the
    /// result. selectItemInfo is set from the server's index because ResultPopupSetting reads it.
    /// Any result other than the two handled here is ignored.
    /// </summary>
    private void ReceiveUI_SoulShopBuyResult(OneMessage message)
    {
        if (message.result.Equals(OneMessage.ResultCode.RESULT_SUCCESS))
        {
            BuyCheck(message.soulShopBuyResult.index);
            Transform transObj = BuySuccessObj[message.soulShopBuyResult.index].transform;
            transObj.SetParent(ScrollView.transform.GetChild(message.soulShopBuyResult.index).transform);
            transObj.localScale = new Vector3(1, 1, 1);
            transObj.localPosition = Vector2.zero;
            selectItemInfo = soulShopItemData[message.soulShopBuyResult.index];
            // The soul deduction is done on the client, only after the server reports success.
            CharacterStorage.AddSoul(-selectItemInfo.nCost, false);
            TransBuyPopup.gameObject.SetActive(false);
            SelectObj.SetActive(false);
            CharacterStorage.Current.AddContent(soulShopItemData[message.soulShopBuyResult.index].Content);

            ScrollView.ResetIndex();

            SetIconSetting();
            // Saving after marking the entry sold keeps the cached list in step, so reopening the
            // popup still shows the entry as sold.
            ShopInfomationSave();
            BuySelectItem();
            return;
        }

        // This result also marks the entry sold and saves the list, but it neither deducts soul
        // nor grants content; it only shows a toast.
        if (message.result.Equals(OneMessage.ResultCode.RESULT_MISMATCH_NULL))
        {
            BuyCheck(message.soulShopBuyResult.index);
            Transform transObj = BuySuccessObj[message.soulShopBuyResult.index].transform;
            transObj.SetParent(ScrollView.transform.GetChild(message.soulShopBuyResult.index).transform);
            transObj.localScale = new Vector3(1, 1, 1);
            transObj.localPosition = Vector2.zero;

            TransBuyPopup.gameObject.SetActive(false);
            SelectObj.SetActive(false);
            ShopInfomationSave();

            GlobalController.Instance.OpenPopUp(SystemPopUp.E_Type.Toast, "이미 판매된 아이템입니다.");
        }
    }

    /// <summary>
    /// Shows the result overlay and spawns the effect prefab as the first sibling, behind the
    /// overlay contents. Setting effectDraw is what lets EffectCheck and OnBackPressed dismiss it
    /// later.
    /// </summary>
    public void BuySelectItem()
    {
        AllBackGroundBtn.gameObject.SetActive(true);
        ResultBackImage.gameObject.SetActive(true);
        effectDraw = GameObject.Instantiate<GameObject>(AssetManager.Load<GameObject>("PrefabSkill/UI/UI_effect_shop_ray")).transform;
        effectDraw.SetParent(ResultBackImage.parent.transform);
        effectDraw.SetSiblingIndex(0);
        effectDraw.localPosition = Vector2.zero;
        effectDraw.localScale = new Vector3(1, 1, 1);

        ResultPopupSetting();
    }

    /// <summary>
    /// On a successful refresh, stores the new reset count, hides all slot widgets, deducts gems
    /// only for a paid refresh, and rebuilds the list from the price, isEnable and item arrays at
    /// the same index. It then sizes and resets the scroll, redraws and saves. Other results change
    /// nothing, and bRefreshCash is left as it was.
    /// </summary>
    private void ReceiveUI_SoulShopRefreshResult(OneMessage message)
    {
        if (message.result.Equals(OneMessage.ResultCode.RESULT_SUCCESS))
        {
            CharacterStorage.Current.nSoulShopResetCount = message.soulShopRefreshResult.reset;
            for (int i = 0; i < ItemIcon.Length; i++)
            {
                BuySuccessObj[i].SetActive(false);
                ItemIcon[i].gameObject.SetActive(false);
                MonsterIcon[i].gameObject.SetActive(false);
            }
            TransBuyPopup.gameObject.SetActive(false);
            SelectObj.SetActive(false);
            if (bRefreshCash)
                CharacterStorage.AddGem(-nRefreshMoney);
            if (soulShopItemData == null)
                soulShopItemData = new List<SoulShopItemInfo>();
            else
                soulShopItemData.Clear();
            // The loop runs over soulShopItemlist.Count, so the price and isEnable arrays must
            // have at least that many elements.
            for (int i = 0; i < message.soulShopRefreshResult.soulShopItemlist.Count; i++)
            {
                SoulShopItemInfo SSData = new SoulShopItemInfo(message.soulShopRefreshResult.price[i], message.soulShopRefreshResult.isEnable[i], message.soulShopRefreshResult.soulShopItemlist[i]);
                soulShopItemData.Add(SSData);
            }
            ScrollView.SetMaxItemCount(soulShopItemData.Count);
            ScrollView.ResetIndex();
            SetIconSetting();
            ShopInfomationSave();
            return;
        }
    }

    /// <summary>
    /// Writes three PlayerPrefs keys for the current uid1: the current NowTicks that
    /// SoulShopRefresh compares against, the list serialized with BinaryFormatter and
    /// Base64-encoded that LoadSoulShopData reads, and the reset count.
    /// </summary>
    public void ShopInfomationSave()
    {
        StringBuilder strBuilder = new StringBuilder();
        strBuilder.AppendFormat("{0}SoulShopRefreshTicks", CharacterStorage.Current.uid1);
        PlayerPrefs.SetString(strBuilder.ToString(), GlobalController.NowTicks.ToString());
        PlayerPrefs.Save();

        BinaryFormatter serializer = new BinaryFormatter();
        MemoryStream stream = new MemoryStream();
        serializer.Serialize(stream, soulShopItemData);
        PlayerPrefs.SetString(CharacterStorage.Current.uid1 + "SoulShop", Convert.ToBase64String(stream.GetBuffer()));
        PlayerPrefs.Save();

        PlayerPrefs.SetInt(CharacterStorage.Current.uid1 + "SoulShopResetCount", CharacterStorage.Current.nSoulShopResetCount);
        PlayerPrefs.Save();
        stream.Close();
    }

    /// <summary>
    /// Tapping the full-screen background only dismisses the result effect, if one is showing.
    /// </summary>
    public void AllBackGroundButtonUp()
    {
        EffectCheck();
    }

    /// <summary>
    /// Destroys the result effect and hides the overlay, clears the result text and the selection,
    /// and returns true; it returns false when no effect is showing.
    /// </summary>
    public bool EffectCheck()
    {
        if (effectDraw != null)
        {
            GameObject.Destroy(effectDraw.gameObject);
            effectDraw = null;
            AllBackGroundBtn.gameObject.SetActive(false);
            ResultBackImage.gameObject.SetActive(false);
            TextReset();

            selectItemInfo = null;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Clears the result name and hides all star and quality images, so the next result starts
    /// empty.
    /// </summary>
    void TextReset()
    {
        ResultItemName.text = string.Empty;
        for (int i = 0; i < MAX_STAR; i++)
        {
            ResultItemRating[i].enabled = false;
        }
        ResultItemQuality.enabled = false;
    }

    /// <summary>
    /// Clears both network handlers by registering null, only when NetworkScript.IsInstance is
    /// true, then releases the widget references together with their fonts and sprites.
    /// </summary>
    public override void OnDestroy()
    {
        base.OnDestroy();

        if (NetworkScript.IsInstance)
        {
            NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.SOULSHOP_BUY_RESULT, null);
            NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.SOULSHOP_REFRESH_RESULT, null);
        }

        ScrollView = null;
        TransBuyPopup = null;
        SelectObj = null;
        BuySuccessObj = null;
        ItemIcon = null;
        MonsterIcon = null;
        for (int i = 0; i < ArrName.Length; i++)
        {
            if(ArrName[i] != null)
                ArrName[i].font = null;
        }
        for (int i = 0; i < ArrCost.Length; i++)
        {
            if (ArrCost[i] != null)
                ArrCost[i].font = null;
        }

        if (RefreshMoney != null)
            RefreshMoney.font = null;
        if (RefreshTime != null)
            RefreshTime.font = null;

        ArrName = null;
        ArrCost = null;

        RefreshMoney = null;
        RefreshTime = null;

        // The list is cleared in place rather than set to null.
        if (soulShopItemData != null)
        {
            soulShopItemData.Clear();
        }

        PopupItemIcon = null;
        PopupMonsterIcon = null;
        if (PopupItemName != null)
        {
            PopupItemName.font = null;
            PopupItemName = null;
        }
        if (PopupItemDiscript != null)
        {
            PopupItemDiscript.font = null;
            PopupItemDiscript = null;
        }

        effectDraw = null;

        ResultBackImage = null;
        if (ResultItemName != null)
        {
            ResultItemName.font = null;
            ResultItemName = null;
        }
        for (int i = 0; i < ResultItemRating.Length; i++)
        {
            if (ResultItemRating[i] != null)
                ResultItemRating[i].sprite = null;
        }
        ResultItemRating = null;

        if (ResultItemQuality != null)
        {
            ResultItemQuality.sprite = null;
            ResultItemQuality = null;
        }

        AllBackGroundBtn = null;
    }
}
