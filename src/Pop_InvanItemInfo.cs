/*
 * Shows the details of one inventory item and turns its action buttons on or off for the current
 * context. Replace stores the item, picks which buttons are visible from the storage window state,
 * the enchant level, the rating and the item kind, then fills the name, main stat, sub-options,
 * experience gauge, icon and event badges. A button press passes its index and the shown item to
 * OnResult. A horizontal swipe longer than 100 units moves the equipment view one slide. Closing
 * the popup clears viewItem, and OnBackPressed also drops the OnResult listener.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using FenneVo;

public class Pop_InvanItemInfo : UI_Root {
    /// <summary>
    /// Pointer position saved by OnBeginDrag and compared in OnEndDrag.
    /// </summary>
    private Vector2 beginPos;

    public GaugeBar Gauge_Bar;
    public Text TextItmeName;
    public Text TextMainOption;
    public Text TextMainValue;
    public Image UpGradeBtnImg;
    public Image LevelUpBtnImg;
    public Image KeepBtnImg;
    public Image EquipBtnImg;
    Image SellBtnImg;
    public SUB_ItemIcon ItemIcon;
    public Image ItemRatingImg; // 아이템 등급(C, A, S)
    public Image SubRatingImg;  // 아이템 서브 등급 (일반, 희귀, 유니크, 에픽)
    public Image ImgEvnet_SoulHalfprice;
    public Image ImgEvnet_ReinforceExp_X2;
    public Text[] TextSubOptionName = new Text[3];
    public Text[] TextSubOptionValue = new Text[3];

    public stIngameItemData viewItem;

    /// <summary>
    /// Receives the pressed button index and the item being viewed.
    /// </summary>
    public Action<int, stIngameItemData> OnResult;

    protected override void Awake() {
        base.Awake();
        Transform buttonParent = EquipBtnImg.transform.parent;
        // The sell button has no inspector field; it is found as the third child of the equip
        // button's parent, so reordering those siblings changes which Image is used.
        SellBtnImg = buttonParent.GetChild( 2 ).GetComponent<Image>();
    }

    public override void SetActive( bool Active ) {
        SetActiveObj( Active );

        if( Active ) {
            ((RectTransform)MyTransform).anchoredPosition = new Vector2( 320.0f, 0.0f );            
        
            OpenSoundPlay();
            cPopupMgr.SetSiblingIndex( MyTransform );
            OpenEffect();
        }
        else {
            // Closing restores the stored base position and forgets the item, so OnResult gets
            // null if a button fires after close.
            MyTransform.position = basePosition;

            viewItem = null;
        }
    }

    public override void OnBackPressed() {
        cPopupMgr.ShowPopup(E_UI_Index.INVANITEMINFO, false);
        // Drops the listener so the next opener must set its own.
        OnResult = null;

    }

    public void OnButtonUp( int nBtn ) {
        // The button index comes from the UI event, and viewItem is whatever Replace stored last.
        OnResult.Call( nBtn, viewItem );
    }
    public void OnBeginDrag( BaseEventData Data ) {
        beginPos = ((PointerEventData)Data).position;
    }

    public void OnEndDrag( BaseEventData Data ) {
        // Positive when the pointer moved left: a begin x of 500 and an end x of 350 give 150,
        // which selects slide +1; anything between -100 and 100 does nothing.
        float dragDistance = beginPos.x - ((PointerEventData)Data).position.x;
        if( dragDistance > 100.0f ) {
            cPopupMgr.ui_Equipment.SelectSlide( 1 );
        }
        else if( dragDistance < -100.0f ) {
            cPopupMgr.ui_Equipment.SelectSlide( -1 );
        }
    }

    public void Replace( stIngameItemData viewItem ) {
        this.viewItem = viewItem;

        // Stays hidden unless the item has a positive UID, in which case it is turned on further
        // down.
        SubRatingImg.enabled = false;

        // With the storage window open the popup offers Keep instead of Equip; exactly one of the
        // two is shown.
        if( cPopupMgr.IsOpenWindow( E_UI_Index.STORAGE ) ) {
            KeepBtnImg.enabled = true;
            EquipBtnImg.enabled = false;
        }
        else {
            KeepBtnImg.enabled = false;
            EquipBtnImg.enabled = true;
        }

        // At enchant level 5 level-up is replaced by upgrade, unless the rating is already S;
        // below 5 only level-up is offered.
        if( viewItem.nItemEnchantLevel == 5 ) {
            LevelUpBtnImg.enabled = false;

            // 아이템 S등급인지 체크
            if( viewItem.eRating == E_Rating.S ) {
                UpGradeBtnImg.enabled = false;
            }
            else {
                UpGradeBtnImg.enabled = true;
            }
        }
        else {
            LevelUpBtnImg.enabled = true;
            UpGradeBtnImg.enabled = false;
        }

        // 업그레이드 안되는 아이템들.
        if( viewItem.eKind == E_Item_Kind.NECKLACE || viewItem.eKind == E_Item_Kind.RING
            || viewItem.eKind == E_Item_Kind.COSTUME_WEAPON || viewItem.eKind == E_Item_Kind.COSTUME_ARMOR
            || viewItem.eKind == E_Item_Kind.COSTUME_DECOR ) {
            // Overrides the level choices above, so these kinds never show either button.
            LevelUpBtnImg.enabled = false;
            UpGradeBtnImg.enabled = false;
        }

        // 의상 아이템들은 판매 하지 못함
        if( viewItem.eKind == E_Item_Kind.COSTUME_WEAPON || viewItem.eKind == E_Item_Kind.COSTUME_ARMOR
            || viewItem.eKind == E_Item_Kind.COSTUME_DECOR ) {
            SellBtnImg.enabled = false;
        }
        else {
            SellBtnImg.enabled = true;
        }

        TextItmeName.text = viewItem.szName;
        if( viewItem.IsWeapon() ) {
            TextMainOption.text = "공격력";
        }
        else
            TextMainOption.text = "방어력";

        TextMainValue.text = viewItem.BasicAbility.ToString();

        for( int i = 0; i < 3; i++ ) {
            COptionFunction.E_Notation eNotation = COptionFunction.E_Notation.None;
            // The name is filled even for an empty slot; OptionFunction also reports through
            // eNotation how the value should be written.
            TextSubOptionName[i].text = COptionFunction.OptionFunction( viewItem.stOption[i].eOptionType, ref eNotation );
            if( viewItem.stOption[i].eOptionType > 0 ) {
                switch( eNotation ) {
                    case COptionFunction.E_Notation.None:
                        TextSubOptionValue[i].text = viewItem.stOption[i].fOptionValue.ToString();
                        break;
                    case COptionFunction.E_Notation.Percent:
                        // The P2 format multiplies by 100, so this case first scales by 0.01: a
                        // stored 25 shows as 25.00%, while Percent_100 expects 0.25 for the same
                        // text.
                        TextSubOptionValue[i].text = ( viewItem.stOption[i].fOptionValue*0.01f ).ToString( "P2" );
                        break;
                    case COptionFunction.E_Notation.Percent_100:
                        TextSubOptionValue[i].text = viewItem.stOption[i].fOptionValue.ToString( "P2" );
                        break;
                    case COptionFunction.E_Notation.Float:
                        TextSubOptionValue[i].text = viewItem.stOption[i].fOptionValue.ToString( "F2" );
                        break;
                }
            }
            else {
                TextSubOptionValue[i].text = string.Empty;
            }
        }

        float fGauge = viewItem.GetExpPercent();
        Gauge_Bar.SetGauge( fGauge, false, 0 );

        int uid = viewItem.nUID;
        // Icon and rating sprites are set only for a positive UID; otherwise the previous sprites
        // remain and the sub-rating image stays hidden.
        if( uid > 0 ) {
            E_Rating eRating = viewItem.eRating;
            int nLevel = viewItem.nItemEnchantLevel;

            ItemIcon.SetItemIcon( cPopupMgr.GetRatingImg( eRating, IconMgr.RatingImgType.Background ),
                cPopupMgr.GetItemImg( uid ), nLevel );

            ItemRatingImg.sprite = cPopupMgr.GetRatingImg( eRating, IconMgr.RatingImgType.Rating );
            SubRatingImg.sprite = cPopupMgr.GetQuality( viewItem.eQuality );
            SubRatingImg.enabled = true;
        }

        // Both badges read LevelUpBtnImg after the kind checks above, so the half-price badge
        // appears only when level-up is unavailable and the x2 badge only when it is available,
        // each also requiring its IsEvent check.
        if( !LevelUpBtnImg.enabled && GlobalController.Instance.IsEvent(5, 3) )
            ImgEvnet_SoulHalfprice.enabled = true;
        else
            ImgEvnet_SoulHalfprice.enabled = false;

        if (LevelUpBtnImg.enabled && GlobalController.Instance.IsEvent(5, 0))
            ImgEvnet_ReinforceExp_X2.enabled = true;
        else
            ImgEvnet_ReinforceExp_X2.enabled = false;
    }

    public override void OnDestroy() {
        base.OnDestroy();

        Gauge_Bar = null;

        // Detaches fonts and sprites before dropping the references to the UI components.
        TextItmeName.font = null;
        TextMainOption.font = null;
        TextMainValue.font = null;
        for( int s = 0; s < TextSubOptionName.Length; s++ ) {
            TextSubOptionName[s].font = null;
        }
        for( int s = 0; s < TextSubOptionValue.Length; s++ ) {
            TextSubOptionValue[s].font = null;
        }
        TextItmeName = null;
        TextMainOption = null;
        TextMainValue = null;
        TextSubOptionName = null;
        TextSubOptionValue = null;

        UpGradeBtnImg.sprite = null;
        LevelUpBtnImg.sprite = null;
        KeepBtnImg.sprite = null;
        EquipBtnImg.sprite = null;
        UpGradeBtnImg = null;
        LevelUpBtnImg = null;
        KeepBtnImg = null;
        EquipBtnImg = null;

        ItemIcon = null;
        ItemRatingImg.sprite = null;
        ItemRatingImg = null;
        SubRatingImg.sprite = null;
        SubRatingImg = null;

    }
}
