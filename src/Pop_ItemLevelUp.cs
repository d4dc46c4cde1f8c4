/*
 * Builds a preview of an item level-up and applies it when the server confirms success.
 * SetEnchantItem clones the target and records its experience, level and ability as a baseline.
 * Each material change through SelectUseItem or OnItemListButtonUp calls Replace, which redraws
 * the five material slots, recomputes the clone from the baseline plus material experience, shows
 * the gold cost, and reports the selection through ReplaceCall. When ITEM_LEVELUP_RESULT arrives
 * with success, the materials leave the inventory, the preview is copied into the real item, gold
 * is deducted, and after 1.5 seconds the popup rebuilds itself from the new item. Animator states
 * 0, 1 and 2 are driven through the "ActionNumber" integer.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;
using System.Collections.Generic;
using FenneVo;
using com.zalronix.p2;



public class Pop_ItemLevelUp : UI_Root {
    Animator AniMator;

    public GaugeBar Gauge_Bar;
    public Transform ItemCollect;
    public Transform InchantItemCollect;
    public Text[] EnchantItemText = new Text[3];
    public Text[] EnchantItemOptionText = new Text[3];
    public Text[] ResultEnchantItemText = new Text[3];
    public Text[] ResultEnchantItemOptionText = new Text[3];
    public Text LevelMoneyText;
    public Image[] gaugeImage = new Image[3];
    public Image[] backgroundPiece = new Image[3];
    public Image Img_Evnet_ReinforceExp_X2;

    /// <summary>
    /// Two icons of the target item: index 0 keeps the starting level and index 1 shows the
    /// previewed level.
    /// </summary>
    private SUB_ItemIcon[] EnchantItemIcon = new SUB_ItemIcon[2];
    /// <summary>
    /// One icon per material slot; this count of five matches the material limit in SelectUseItem.
    /// </summary>
    private SUB_ItemIcon[] ItemBtn = new SUB_ItemIcon[5];
    /// <summary>
    /// selectItem is the real item and calculateItem a clone that receives the preview; the two
    /// meet only in EnchantAnimation.
    /// </summary>
    private stIngameItemData selectItem;
    private stIngameItemData calculateItem;
    private List<stIngameItemData> useItemList = new List<stIngameItemData>();

    /// <summary>
    /// Baseline values taken in SetEnchantItem; every recompute restarts from them, so adding or
    /// removing materials never stacks on an earlier preview.
    /// </summary>
    private int PrevExp;
    private int PrevLevel;
    /// <summary>
    /// Level shown by the previous recompute, used to pass the gauge only the change in level.
    /// </summary>
    private int TempPrevLevel;
    private int PrevAbility;

    /// <summary>
    /// Set when the confirmed level-up changed the level; StopAni then spawns the build-up effect
    /// once and clears it.
    /// </summary>
    private bool FireEffect;

    private Transform buildupEffect;
    private Transform EffectSuccess;

    /// <summary>
    /// Cost stored by LevelUpCheck and deducted in EnchantAnimation, so it reflects the materials
    /// at the time of the check.
    /// </summary>
    private int useGold;

    public Action<int, stIngameItemData, List<stIngameItemData>> OnResult;
    /// <summary>
    /// Called with the target item and the current material list whenever the selection changes,
    /// and with null and an empty list when the popup closes.
    /// </summary>
    public Action<stIngameItemData, List<stIngameItemData>> ReplaceCall;
    protected override void Awake() {
        base.Awake();
        // Setup runs between activation and deactivation, so the popup is hidden once Awake ends.
        SetActiveObj( true );
        AniMator = GetComponent<Animator>();
        for( int s = 0; s < 5; s++ ) {
            ItemBtn[s] = ItemCollect.GetChild( s ).GetComponent<SUB_ItemIcon>();
        }
        for( int s = 0; s < InchantItemCollect.childCount; s++ ) {
            EnchantItemIcon[s] = InchantItemCollect.GetChild( s ).GetComponent<SUB_ItemIcon>();
        }
        cPopupMgr.ui_Equipment.AutoEquipBtn.enabled = false;
        SetActiveObj( false );

        // The server result arrives through ReceiveItemLevelUp; OnDestroy unregisters it.
        NetworkScript.Instance.RegisterCallMethod( OneMessage.Type.ITEM_LEVELUP_RESULT, ReceiveItemLevelUp );
    }

    public override void SetActive( bool active ) {
        SetActiveObj( active );

        if( active ) {
            MyTransform.position = new Vector2( -3.19899988174438f, -9f );
          
            OpenSoundPlay();
            cPopupMgr.SetSiblingIndex( MyTransform );
            OpenEffect();
            AniMator.SetInteger( "ActionNumber", 0 );

            Sprite[] tmpSprite;
            // Sprites 0 to 2 of the sheet go to the background pieces and 3 to 5 to the gauge
            // images; closing clears all six.
            tmpSprite = AssetManager.LoadAll<Sprite>("UI_Image/ui_character_6");
            backgroundPiece[0].sprite = tmpSprite[0];
            backgroundPiece[1].sprite = tmpSprite[1];
            backgroundPiece[2].sprite = tmpSprite[2];
            gaugeImage[0].sprite = tmpSprite[3];
            gaugeImage[1].sprite = tmpSprite[4];
            gaugeImage[2].sprite = tmpSprite[5];


            if (GlobalController.Instance.IsEvent(5, 0))
                Img_Evnet_ReinforceExp_X2.enabled = true;
            else
                Img_Evnet_ReinforceExp_X2.enabled = false;

            useItemList.Clear();
        }
        else {
            // Closing reports an empty selection to the ReplaceCall listener, then drops
            // listeners, items and any leftover effect objects.
            useItemList.Clear();
            ReplaceCall( null, useItemList );
            ReplaceCall = null;
            selectItem = null;
            calculateItem = null;
            OnResult = null;
            MyTransform.position = basePosition;
            backgroundPiece[0].sprite = null;
            backgroundPiece[1].sprite = null;
            backgroundPiece[2].sprite = null;
            gaugeImage[0].sprite = null;
            gaugeImage[1].sprite = null;
            gaugeImage[2].sprite = null;
            Img_Evnet_ReinforceExp_X2.enabled = false;
            if( buildupEffect != null ) {
                Destroy( buildupEffect.gameObject );
            }

            if( EffectSuccess != null ) {
                Destroy( EffectSuccess.gameObject );
            }
        }

        if( active ) {
            cPopupMgr.ui_Equipment.AutoEquipBtn.enabled = false;
        }
        else {
            // While the storage window and the upgrade popup are both open, the auto-equip button
            // stays disabled after this popup closes.
            if( cPopupMgr.IsOpenWindow( E_UI_Index.STORAGE ) && cPopupMgr.IsOpenPopup( E_UI_Index.POPITEMUPGRADE ) ) {
                return;
            }
            cPopupMgr.ui_Equipment.AutoEquipBtn.enabled = true;
        }
    }

    public override void OnBackPressed() {
        cPopupMgr.ShowPopup( E_UI_Index.POPITEMLEVELUP, false );
    }

    public void OnButtonUp( int nBtn ) {
        OnResult( nBtn, selectItem, useItemList );
    }

    public bool LevelUpCheck() {
        useGold = LevelUpGoldCheck( selectItem.eRating );
        // The check is strictly greater than: with 1200 gold and a cost of 1200, it returns false.
        if( CharacterStorage.CharacGold > useGold )
            return true;

        return false;
    }

    /// <summary>
    /// The cost is charged per material at the rate of the given rating. Three materials on a B
    /// item cost 3 × 400 = 1200, and a rating outside D to S adds nothing.
    /// </summary>
    public int LevelUpGoldCheck( E_Rating eRating ) {
        int recipeGold = 0;
        for( int i = 0; i < useItemList.Count; i++ ) {
            switch( eRating ) {
                case E_Rating.D:
                    recipeGold += 100;
                    break;
                case E_Rating.C:
                    recipeGold += 200;
                    break;
                case E_Rating.B:
                    recipeGold += 400;
                    break;
                case E_Rating.A:
                    recipeGold += 800;
                    break;
                case E_Rating.S:
                    recipeGold += 1600;
                    break;
            }
        }
        return recipeGold;
    }
    public void OnItemListButtonUp( int nBtn ) {
        // Out-of-range slot indices remove nothing, but the view and listener are still refreshed.
        if( useItemList.Count > nBtn ) {
            useItemList.RemoveAt( nBtn );
        }
        Replace();
        ReplaceCall.Call( selectItem, useItemList );
    }

    public void SelectUseItem( stIngameItemData useItem ) {
        // The list takes at most five materials and no item twice.
        if( useItemList.Count < 5 && useItemList.Contains( useItem ) == false ) {
            useItemList.Add( useItem );
            Replace();
            ReplaceCall.Call( selectItem, useItemList );
        }
    }

    public void SetEnchantItem( stIngameItemData selectItem ) {
        this.selectItem = selectItem;
        // Works on a clone so the preview never alters the real item until the server confirms.
        calculateItem = selectItem.Clone();

        PrevExp = calculateItem.nItemEnchantEXP;
        PrevLevel = calculateItem.nItemEnchantLevel;
        TempPrevLevel = PrevLevel;
        PrevAbility = calculateItem.BasicAbility;
        Setting();
    }

    public void Setting() {
        if( calculateItem.IsWeapon() ) {
            EnchantItemText[1].text = "공격력";
            ResultEnchantItemText[1].text = "공격력";
            // Both the before and result columns start at the current ability; CaculateEnchantExp
            // raises only the result column.
            EnchantItemOptionText[1].text = (calculateItem.BasicAbility).ToString();
            ResultEnchantItemOptionText[1].text = (calculateItem.BasicAbility).ToString();
        }
        else {
            EnchantItemText[1].text = "방어력";
            ResultEnchantItemText[1].text = "방어력";
            EnchantItemOptionText[1].text = (calculateItem.BasicAbility).ToString();
            ResultEnchantItemOptionText[1].text = (calculateItem.BasicAbility).ToString();
        }


        int uid = calculateItem.nUID;
        E_Rating eRating = calculateItem.eRating;
        int nLevel = calculateItem.nItemEnchantLevel;

        for( int s = 0; s < EnchantItemIcon.Length; s++ ) {
            EnchantItemIcon[s].SetItemIcon( cPopupMgr.GetRatingImg( eRating, IconMgr.RatingImgType.Background ), cPopupMgr.GetItemImg( uid ), nLevel );
        }

        SetGauge();

        Replace();
    }

    public void Replace() {
        for( int s = 0; s < ItemBtn.Length; s++ ) {
            if( useItemList.Count > s ) {
                int uid = useItemList[s].nUID;
                E_Rating eRating = useItemList[s].eRating;
                int nLevel = useItemList[s].nItemEnchantLevel;
                ItemBtn[s].SetItemIcon( cPopupMgr.GetRatingImg( eRating, IconMgr.RatingImgType.Background ),
                                       cPopupMgr.GetItemImg( uid ), nLevel );
            }
            else {
                // Empty slots get the item image for id 0 in both sprite positions and level -1.
                Sprite KongImg = cPopupMgr.GetItemImg( 0 );

                ItemBtn[s].SetItemIcon( ref KongImg, ref KongImg, -1 );
            }
        }

        CaculateEnchantExp();
    
        LevelMoneyText.text = LevelUpGoldCheck( calculateItem.eRating ).ToString();
    }

    public void CaculateEnchantExp() {
        int exp = 0;
        for( int s = 0; s < useItemList.Count; s++ ) {
           
                // Each material gives experience based on the target's chapter, doubled while
                // IsEvent(5, 0) holds.
                exp += ((GlobalController.Instance.IsEvent(5, 0) == true) ? 2 : 1) * useItemList[s].GetGiveExp(calculateItem.byChapter);
        }

        // Experience, level and ability are reset to the baseline before adding the experience, so
        // the loop below always levels up from the starting state.
        calculateItem.nItemEnchantEXP = PrevExp;

        calculateItem.AddExp( exp );

        calculateItem.nItemEnchantLevel = (byte)PrevLevel;
        calculateItem.BasicAbility = PrevAbility;

        float fGauge = 0;

        // Each pass with a full gauge raises the level by one and the ability by 2 percent rounded
        // down: 100 becomes 102, then 104 (2.04 truncated). The loop ends only when GetExpPercent
        // falls below 1 or the level reaches 5, which is clamped with the gauge left full.
        while( true) {
            fGauge = calculateItem.GetExpPercent();
            if ( (fGauge >= 1.0f) ) {
                // >= 5 면 게이지 채우고 멈춥니다
                if (calculateItem.nItemEnchantLevel >= 5)
                {
                    calculateItem.nItemEnchantLevel = 5;
                    break;
                }
                else
                {
                    float per = calculateItem.BasicAbility * 0.02f;
                    int result = (int)per;
                    calculateItem.BasicAbility += result;
                    calculateItem.nItemEnchantLevel++;
                    ResultEnchantItemOptionText[1].text = calculateItem.BasicAbility.ToString();
                }
            }
            else {
                break;
            }
        }
        
        // The gauge gets the level change since the last recompute. Going from level 3 to 4 passes
        // 1, and removing materials can pass a negative value.
        SetGauge( true, calculateItem.nItemEnchantLevel - TempPrevLevel );

        EnchantItemIcon[1].SetLevel( calculateItem.nItemEnchantLevel );
        // Makes the next recompute measure its change from this result.
        TempPrevLevel = calculateItem.nItemEnchantLevel;
    }

    private void SetGauge( bool Smooth = false, int RunOver = 0 ) {
        float fGauge = calculateItem.GetExpPercent();
        // At level 5 the gauge is forced full, and one positive level step is dropped because
        // reaching 5 is a normal stop. When moving down from 5, one negative step is dropped. For
        // example, a jump from 3 to 5 passes 1, not 2.
        if( calculateItem.nItemEnchantLevel == 5 ) {
            fGauge = 1.0f;
            // 5이면 5는 정상접근이니 RunOver--!
            if( RunOver > 0 ) {
                RunOver--;
            }
        }
        else if( TempPrevLevel == 5 && RunOver < 0 ) {
            RunOver++;
        }

        Gauge_Bar.SetGauge( fGauge, Smooth, RunOver );
    }

    private void ReceiveItemLevelUp( OneMessage message ) {
        // Only a success result does anything; other result codes leave the popup unchanged.
        if( message.result.Equals( OneMessage.ResultCode.RESULT_SUCCESS ) ) {
            AchievemenInfoManager.GetInstance().AddCount(2, 5, 1, true);
            AchievemenInfoManager.GetInstance().AddCount(7, 0, 1, true);
            AchievemenInfoManager.GetInstance().AddCount(8, 1, 1, true);
            // Disables popup input until EnchantDelay or StopAni turns it back on.
            cPopupMgr.EventEnable( false );
            EnchantAnimation( message );
        }
    }

    public void EnchantAnimation( OneMessage message ) {
        for( int s = 0; s < useItemList.Count; s++ ) {
            // Removes the consumed materials from the inventory before the list that names them is
            // cleared.
            CharacterStorage.Current.InvanItemData.Remove( useItemList[s] );
        }

        // 리스트 삭제
        useItemList.Clear();

        // The real item takes the previewed experience, level and ability.
        selectItem.Copy(calculateItem);

        CharacterStorage.AddGold(-(useGold), false);
        AniMator.SetInteger("ActionNumber", 1);

        if (PrevLevel != calculateItem.nItemEnchantLevel)
        {
            FireEffect = true;
        }
        else
        {
            FireEffect = false;
        }

        

        // Restarting by name keeps only one pending delay if results arrive close together.
        StopCoroutine("EnchantDelay");
        StartCoroutine("EnchantDelay");

        cPopupMgr.EventEnable(false);
    }

    IEnumerator EnchantDelay() {
        yield return new WaitForSeconds( 1.5f );
        // After the delay, rebuilding from the updated item sets a new baseline for further
        // level-ups.
        SetEnchantItem( selectItem );
        Replace();
        ReplaceCall.Call( selectItem, useItemList );
        cPopupMgr.EventEnable( true );
    }

    void MaterialDelete() {
        // Moves the animator to state 2.
        AniMator.SetInteger("ActionNumber", 2);
    }

    void StopAni() {
        // Removes effects left from an earlier run before spawning new ones.
        if (buildupEffect != null)
            Destroy(buildupEffect.gameObject);

        if (EffectSuccess != null)
            Destroy(EffectSuccess.gameObject);

        if (FireEffect)
        { 
            // The build-up effect is parented to the starting-level icon and scaled up by 100 in x
            // and y.
            buildupEffect = ((GameObject)Instantiate(AssetManager.Load<GameObject>("PrefabSkill/UI/UI_effect_buildup"))).transform;
            buildupEffect.SetParent(EnchantItemIcon[0].transform);
            buildupEffect.localPosition = Vector2.zero;
            buildupEffect.localScale = new Vector3(100, 100, 1);
            FireEffect = false;
        }

        // The success effect always plays, offset 322 units to the right inside the popup, and the
        // animator returns to its idle state 0.
        EffectSuccess = ((GameObject)Instantiate(AssetManager.Load<GameObject>("PrefabSkill/UI/UI_effect_upgradesuccess"))).transform;
        EffectSuccess.SetParent(transform);
        EffectSuccess.localPosition = new Vector2(322, 0);
        EffectSuccess.localScale = new Vector3(1, 1, 1);

        AniMator.SetInteger("ActionNumber", 0);

        cPopupMgr.EventEnable(true);
    }

    public override void OnDestroy() {
        if( NetworkScript.IsInstance ) {
            // Unregisters only while the network singleton exists, so teardown does not create or
            // reach a missing instance.
            NetworkScript.Instance.RegisterCallMethod( OneMessage.Type.ITEM_LEVELUP_RESULT, null );
        }

        Dispose();

        AniMator = null;

        Gauge_Bar = null;

        ItemCollect = null;
        InchantItemCollect = null;

        for( int s = 0; s < EnchantItemText.Length; s++ ) {
            if( EnchantItemText[s] != null ) {
                EnchantItemText[s].font = null;
            }
        }
        for( int s = 0; s < EnchantItemOptionText.Length; s++ ) {
            if( EnchantItemOptionText[s] != null ) {
                EnchantItemOptionText[s].font = null;
            }
        }
        for( int s = 0; s < ResultEnchantItemText.Length; s++ ) {
            if( ResultEnchantItemText[s] != null ) {
                ResultEnchantItemText[s].font = null;
            }
        }
        for( int s = 0; s < ResultEnchantItemOptionText.Length; s++ ) {
            if( ResultEnchantItemOptionText[s] != null ) {
                ResultEnchantItemOptionText[s].font = null;
            }
        }

        EnchantItemText = null;
        EnchantItemOptionText = null;
        ResultEnchantItemText = null;
        ResultEnchantItemOptionText = null;

        if( LevelMoneyText != null ) {
            LevelMoneyText.font = null;
            LevelMoneyText = null;
        }

        if( gaugeImage != null ) {
            for( int s = 0; s < gaugeImage.Length; s++ ) {
                if( gaugeImage[s] != null ) {
                    gaugeImage[s].sprite = null;
                }
            }
            gaugeImage = null;
        }

        if( backgroundPiece != null ) {
            for( int s = 0; s < backgroundPiece.Length; s++ ) {
                if( backgroundPiece[s] != null ) {
                    backgroundPiece[s].sprite = null;
                }
            }
            backgroundPiece = null;
        }



        EnchantItemIcon = null;

        ItemBtn = null;

        useItemList = null;
    }

    public override void Dispose() {
        // Only empties the material list; OnDestroy clears the other references itself.
        useItemList.Clear();
    }
}
