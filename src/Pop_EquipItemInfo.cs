/*
 * Shows one equipment item's name, main stat, three sub-options, experience gauge and icon, and
 * decides which action buttons appear. The caller passes the item to Replace, which stores it in
 * viewItem and lays out the view. OnButtonUp hands the pressed index and that stored item to
 * OnResult. Hiding clears viewItem, and OnBackPressed drops the handler, so each opening needs
 * both to be set again.
 */
using FenneVo;
using UnityEngine;
using UnityEngine.UI;

public class Pop_EquipItemInfo : UI_Root
{
    public GaugeBar Gauge_Bar;
    public UnityEngine.UI.Text[] TextSubOptionName = new UnityEngine.UI.Text[3];
    public UnityEngine.UI.Text[] TextSubOptionValue = new UnityEngine.UI.Text[3];
    public UnityEngine.UI.Text TextItmeName;
    public UnityEngine.UI.Text TextMainOption;
    public UnityEngine.UI.Text TextMainValue;
    public UnityEngine.UI.Text TextEquipPlanCard;
    public UnityEngine.UI.Image UpGradeBtnImg;
    public UnityEngine.UI.Image LevelUpBtnImg;
    public UnityEngine.UI.Image GetBtnImg;
    public UnityEngine.UI.Image EquipCancelBtnImg;
    public UnityEngine.UI.Image SellBtnImg;
    public SUB_ItemIcon ItemIcon;
    public Image ItemRatingImg = null;
    public Image SubRatingImg = null;

    public Image ImgEventAdvancementSoul_Half;
    public Image ImgEventReinforceExp_X2;

    /// <summary>
    /// Set by Replace, cleared on hide and passed to OnResult with every button press.
    /// </summary>
    public FenneVo.stIngameItemData viewItem;    

    /// <summary>
    /// >팝업 오픈 시 외부에서 설정하는 결과 처리 함수
    /// </summary>
    public System.Action<int, FenneVo.stIngameItemData> OnResult;

    protected override void Awake()
    {
        base.Awake();
    }

    public override void SetActive(bool Active)
    {
        SetActiveObj(Active);
        if (Active)
        {
            ((RectTransform)MyTransform).anchoredPosition = new Vector2(-320, 0);

            OpenSoundPlay();
            cPopupMgr.SetSiblingIndex(MyTransform);
            OpenEffect();
        }
        else
        {
            MyTransform.position = basePosition;
            viewItem = null;
        }
    }

    public override void OnBackPressed()
    {
        cPopupMgr.ShowPopup(E_UI_Index.EQUIPITEMINFO, false);
        // The handler is cleared after the manager is asked to hide the popup, so a later press
        // does nothing until a new handler is assigned.
        OnResult = null;
    }

    /// <summary>
    /// >버튼 처리
    /// </summary>
    /// <param name="nBtn">
    /// 0 강화 이동
    /// 1 레벨업
    /// 2 구매
    /// 3 장착해제
    /// 4 갯수
    /// 5 공유
    /// </param>
    public void OnButtonUp(int nBtn)
    {
        OnResult.Call(nBtn, viewItem);
    }
           
    public void Replace(FenneVo.stIngameItemData viewItem)
    {
        this.viewItem = viewItem;

        // The quality image is hidden first and shown again only for an item with a positive nUID,
        // so an item without one shows no quality image.
        SubRatingImg.enabled = false;
        this.TextItmeName.text = viewItem.szName;
        if (viewItem.IsWeapon())
        {
            TextMainOption.text = "공격력";
        }
        else
        {
            TextMainOption.text = "방어력";
        }
        TextMainValue.text = viewItem.BasicAbility.ToString();
        // Exactly three option slots are filled, so stOption and both text arrays must hold at
        // least three entries.
        for (int i = 0; i < 3; i++)
        {
            COptionFunction.E_Notation eNotation = COptionFunction.E_Notation.None;
            this.TextSubOptionName[i].text =
                COptionFunction.OptionFunction(viewItem.stOption[i].eOptionType, ref eNotation);

            // An option type above 0 counts as present. Otherwise the value is cleared, but the
            // name above is still whatever OptionFunction returned for that type.
            if (viewItem.stOption[i].eOptionType > 0)
            {
                switch (eNotation)
                {
                    case COptionFunction.E_Notation.None:
                        this.TextSubOptionValue[i].text = viewItem.stOption[i].fOptionValue.ToString();
                        break;
                    case COptionFunction.E_Notation.Percent:
                        // Percent values are stored as whole percents, and "P2" multiplies by 100
                        // again. For example, 12.5 becomes 0.125, which prints as a two-decimal
                        // percentage of 12.50.
                        this.TextSubOptionValue[i].text = ((viewItem.stOption[i].fOptionValue * 0.01f)).ToString("P2");
                        break;
                    case COptionFunction.E_Notation.Percent_100:
                        // Percent_100 values are already fractions, so 0.125 prints directly as
                        // 12.50 percent.
                        this.TextSubOptionValue[i].text = ((viewItem.stOption[i].fOptionValue)).ToString("P2");
                        break;
                    case COptionFunction.E_Notation.Float:
                        this.TextSubOptionValue[i].text = viewItem.stOption[i].fOptionValue.ToString("F2");
                        break;
                }
            }
            else
            {
                this.TextSubOptionValue[i].text = string.Empty;
            }
        }

        float Value = viewItem.GetExpPercent();
        // The gauge shows the fraction GetExpPercent returns, with no extra scaling here.
        Gauge_Bar.SetGauge(Value, false, 0);

        int nItemCode = viewItem.nUID;
        // The icon and rating images are refreshed only for a positive item code; otherwise they
        // keep whatever the previous Replace set.
        if (nItemCode > 0)
        {
            FenneVo.E_Rating eRating = (FenneVo.E_Rating)viewItem.eRating;
            int nEnchantLevel = viewItem.nItemEnchantLevel;

            ItemIcon.SetItemIcon(
                cPopupMgr.GetRatingImg(eRating, IconMgr.RatingImgType.Background),
                cPopupMgr.GetItemImg(nItemCode),
                nEnchantLevel);

            ItemRatingImg.sprite = cPopupMgr.GetRatingImg(eRating, IconMgr.RatingImgType.Rating);
            SubRatingImg.sprite = cPopupMgr.GetQuality(viewItem.eQuality);
            SubRatingImg.enabled = true;
        }
        // While the storage window is open, the get and sell buttons appear and the unequip button
        // and the plan-card text are hidden.
        if (cPopupMgr.IsOpenWindow(E_UI_Index.STORAGE))
        {
            GetBtnImg.enabled = true;
            EquipCancelBtnImg.enabled = false;
            TextEquipPlanCard.enabled = false;
            SellBtnImg.enabled = true;
        }
        else
        {
            SellBtnImg.enabled = false;
            GetBtnImg.enabled = false;
            // Outside storage, only necklaces and rings get an unequip button.
            if (viewItem.eKind == E_Item_Kind.NECKLACE ||
                viewItem.eKind == E_Item_Kind.RING)
            {
                EquipCancelBtnImg.enabled = true;
            }
            else
            {
                EquipCancelBtnImg.enabled = false;
            }
            TextEquipPlanCard.enabled = true;
        }

        // At enchant level 5, level-up is replaced by upgrade, except for S-rated items, which get
        // neither. Below level 5 only level-up is offered.
        if (viewItem.nItemEnchantLevel == 5)
        {
            LevelUpBtnImg.enabled = false;
            if (viewItem.eRating == E_Rating.S)
            {
                UpGradeBtnImg.enabled = false;
            }
            else
            {
                UpGradeBtnImg.enabled = true;
            }
        }
        else
        {
            LevelUpBtnImg.enabled = true;
            UpGradeBtnImg.enabled = false;
        }
                
        if (viewItem.eKind == E_Item_Kind.NECKLACE || 
            viewItem.eKind == E_Item_Kind.RING ||
            viewItem.eKind == E_Item_Kind.COSTUME_WEAPON ||
            viewItem.eKind == E_Item_Kind.COSTUME_ARMOR ||
            viewItem.eKind == E_Item_Kind.COSTUME_DECOR)
        {
            // Accessories and costumes never show level-up or upgrade, whatever the enchant level;
            // this overrides the rule above.
            LevelUpBtnImg.enabled = false;
            UpGradeBtnImg.enabled = false;
        }

        //[EVENT]
        if (!LevelUpBtnImg.enabled && GlobalController.Instance.IsEvent(5, (int)EventActiveID.YEALIM_WEEKEND.AdvancementSoul_Half))
        {
            // Both event badges read LevelUpBtnImg.enabled, so they must be set after every rule
            // above has settled it.
            ImgEventAdvancementSoul_Half.enabled = true;
        }
        else
        {
            ImgEventAdvancementSoul_Half.enabled = false;
        }

        if (LevelUpBtnImg.enabled && GlobalController.Instance.IsEvent(5, (int)EventActiveID.YEALIM_WEEKEND.Reinforce_EXP_X2))
        {
            // The experience-bonus badge appears only while level-up is offered and event ID 5 has
            // the Reinforce_EXP_X2 entry active.
            ImgEventReinforceExp_X2.enabled = true;
        }
        else
        {
            ImgEventReinforceExp_X2.enabled = false;
        }

    }

    public override void OnDestroy()
    {
        base.OnDestroy();

        // Every serialized reference read below must be assigned, or teardown throws before it
        // finishes.
        this.Gauge_Bar = null;

        this.TextItmeName.font = null;
        this.TextMainOption.font = null;
        this.TextMainValue.font = null;
        for (int i = 0; i < TextSubOptionName.Length; i++)
            this.TextSubOptionName[i].font = null;
        for (int i = 0; i < TextSubOptionValue.Length; i++)
            this.TextSubOptionValue[i].font = null;
        this.TextEquipPlanCard.font = null;

        this.TextItmeName = null;
        this.TextMainOption = null;
        this.TextMainValue = null;
        this.TextSubOptionName = null;
        this.TextSubOptionValue = null;
        TextEquipPlanCard = null;

        this.UpGradeBtnImg.sprite = null;
        this.LevelUpBtnImg.sprite = null;
        this.GetBtnImg.sprite = null;
        this.EquipCancelBtnImg.sprite = null;

        this.UpGradeBtnImg = null;
        this.LevelUpBtnImg = null;
        this.GetBtnImg = null;
        this.EquipCancelBtnImg = null;

        this.SellBtnImg = null;

        this.ItemIcon = null;

        this.ItemRatingImg.sprite = null;
        this.ItemRatingImg = null;
        this.SubRatingImg.sprite = null;
        this.SubRatingImg = null;

    }
}
