/*
 * Shows one item's grade upgrade: its name and enchant level, the soul cost, its current and next
 * grade, and whether the upgrade button can be used. Replace loads an item into the view, and the
 * upgrade button passes a button number and the loaded item to whatever handler was set in
 * OnResult. While the popup is open it disables the equipment page's auto-equip button, and it
 * destroys itself on close.
 */
using UnityEngine;
using UnityEngine.UI;
using FenneVo;
using System;

public class Pop_ItemUpGrade : UI_Root
{
    #region Public Fields

    public Button btnUpgrade;
    public Image FinishBtn;

    public Text TextItmeName;
    public Text TextLevelMoney;
    public Image RatingImg;
    public Image ResultRatingImg;
    public Image FinishRatingImg;
    public Image ImageArrow;

    public SUB_ItemIcon ItemIcon;

    #endregion

    #region Private Fields

    private FenneVo.stIngameItemData selectItem;
    public int nUpgradeSoul = 0;

    public Image ImgEventAdvancementSoul_Half;

    #endregion

    #region Events

    /// <summary>
    /// Invoked by OnButtonUp with the pressed button number and the item last passed to Replace;
    /// that item is set to null on close.
    /// </summary>
    public Action<int, FenneVo.stIngameItemData> OnResult;

    #endregion

    #region Unity Methods

    protected override void Awake()
    {
        base.Awake();

        SetActiveObj(true);
        SetActive(true);
    }

    #endregion

    #region Public Methods

    public override void SetActive(bool Active)
    {
        if (Active)
        {
            MyTransform.SetParent(cPopupMgr.transform);
            MyTransform.localScale = new Vector2(1f, 1f);

            cPopupMgr.SetSiblingIndex(MyTransform);
            MyTransform.position = new Vector2(0f, -9f);

            OpenSoundPlay();
            ShowShadowBG(true);
            OpenEffect();

            cPopupMgr.ui_Equipment.AutoEquipBtn.enabled = false;

            ActivationEventImg();
        }
        else
        {
            MyTransform.position = basePosition;
            selectItem = null;

            ShowShadowBG(false);

            // Auto-equip is turned back on unless both the storage window and the level-up popup
            // are open.
            if (cPopupMgr.IsOpenWindow(FenneVo.E_UI_Index.STORAGE) == false || cPopupMgr.IsOpenPopup(FenneVo.E_UI_Index.POPITEMLEVELUP) == false)
            {
                cPopupMgr.ui_Equipment.AutoEquipBtn.enabled = true;
            }

            ImgEventAdvancementSoul_Half.enabled = false;

            Destroy(this.gameObject);
        }
    }

    public void ActivationEventImg()
    {
        // Event (5, 3) both shows the half-price badge here and halves the cost in Replace.
        if (GlobalController.Instance.IsEvent(5, 3))
        {
            ImgEventAdvancementSoul_Half.enabled = true;
        }
        else
        {
            ImgEventAdvancementSoul_Half.enabled = false;
        }
    }

    public override void OnBackPressed()
    {
        cPopupMgr.ShowPopup ( E_UI_Index.POPITEMUPGRADE, false);
    }

    public void OnButtonUp(int nBtn)
    {
        OnResult.Call(nBtn, selectItem);
    }

    public void Replace(FenneVo.stIngameItemData viewItem)
    {
        selectItem = viewItem;

        TextItmeName.text = viewItem.szName + "+" + viewItem.nItemEnchantLevel;

        int UpgradeCosts = viewItem.UpgradeCosts();

        // During that event the cost is halved with integer division, so a cost of 1001 becomes
        // 500.
        int resultSoulMoney = UpgradeCosts / (GlobalController.Instance.IsEvent(5, 3) ? 2 : 1);

        TextLevelMoney.text = resultSoulMoney.ToString();

        int itmeUid = viewItem.nUID;
        E_Rating itemRating = viewItem.eRating;
        int enchantLev = viewItem.nItemEnchantLevel;

        ItemIcon.SetItemIcon(cPopupMgr.GetRatingImg(itemRating, IconMgr.RatingImgType.Background), cPopupMgr.GetItemImg(itmeUid), enchantLev);

        RatingImg.sprite = cPopupMgr.GetRatingImg(itemRating, IconMgr.RatingImgType.Rating);
        // The next grade is the current grade's byte value plus one.
        ResultRatingImg.sprite = cPopupMgr.GetRatingImg((E_Rating)(byte)((byte)itemRating + 1), IconMgr.RatingImgType.Rating);

        // Upgrading is offered only at enchant level 5. At any other level the finish image
        // replaces the upgrade button, the arrow is hidden, both grade images take the sprite
        // returned for id 0, and the current grade moves to FinishRatingImg.
        if (5 != viewItem.nItemEnchantLevel)
        {
            FinishBtn.enabled = true;
            btnUpgrade.enabled = false;
            ImageArrow.enabled = false;
            ResultRatingImg.sprite = RatingImg.sprite = cPopupMgr.GetItemImg(0);
            FinishRatingImg.sprite = cPopupMgr.GetRatingImg(itemRating, IconMgr.RatingImgType.Rating);

        }
        else
        {
            FinishBtn.enabled = false;
            btnUpgrade.enabled = true;
            ImageArrow.enabled = true;
            FinishRatingImg.sprite = cPopupMgr.GetItemImg(0);
        }

    }

    #endregion

    public override void OnDestroy()
    {
        base.OnDestroy();

        btnUpgrade.SetSpriteState(null, null, null, null);
        FinishBtn.sprite = null;
        RatingImg.sprite = null;
        ResultRatingImg.sprite = null;
        FinishRatingImg.sprite = null;
        ImageArrow.sprite = null;

        btnUpgrade = null;
        FinishBtn = null;
        RatingImg = null;
        ResultRatingImg = null;
        FinishRatingImg = null;
        ImageArrow = null;
        TextItmeName.font = null;
        TextLevelMoney.font = null;
        TextItmeName = null;
        TextLevelMoney = null;
        ItemIcon = null;
    }
}
