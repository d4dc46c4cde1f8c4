/*
 * Drives the monster card screen: a bottom strip of eight slots scrolled over
 * CharacterStorage.Current.ViewCardData, a set of tab pages, and a preview of the selected card's
 * monster. The static selectCard is the shared state. Tab changes, slot taps, selling and locking
 * all update it, then call Replace to redraw the strip and labels, and OnSelect to tell the active
 * page. Replace ends in MonsterSummons, which rebuilds the preview only when the shown card's UID
 * changes, while MonsterCreate delays the model spawn behind an effect. Deactivation resets the
 * tab, selection and pages, so the next SetActive(true) starts again on the first tab.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using FenneVo;


public class Ui_MonsterCard :UI_Root
{
    /// <summary>
    /// Values match the button indices given to OnTabButtonUp, which casts the int straight to Tab;
    /// None (-1) means no page is open.
    /// </summary>
    public enum Tab
    {
        None = -1,
        State,
        Euqip,
        LevelUp,
        Combine,
        Run,
        RatingUP,
        Making,

    }

    //----------------------Ui요소들------------------------

    public UI_MonsterStatPage       ui_StatPage;
    public UI_MonsterEquipPage      ui_EquipPage;
    public UI_MonsterLevelPage      ui_LevelUpPage;
    public UI_MonsterCombinationPage ui_CombinationPage;
    public UI_MonsterRunePage       ui_RunePage;
    public UI_RatingUpPage          ui_RatingPage; 
    public UI_MakingPage            ui_MackingPage;    

    /// <summary>
    /// Slot i shows the card at ViewCardData[i + ScrollView.StandIndex - 1], so slot 0 sits one
    /// card left of StandIndex. EquipIconImage and LockImage use the same slot index.
    /// </summary>
    public SUB_MonsterBottom[]      sub_MonsterBottom = new SUB_MonsterBottom[8];
    public SoaScrollView            ScrollView;
    public SoaToggle                lockToggle;

    public Image[]                  EquipIconImage      = new Image[8];
    public Image[]                  LockImage           = new Image[8];
    public Image					SelectMonsterCardImage;
    public Image[]                  RatingStarImage     = new Image[5];
    public Text						MonsterCardName;
    public Transform                MonsterPos;

    public Image                    Img_Event_ReinforceExp_X2;
    public Image                    Img_Event_SoulHalfPrice;

    private Transform               trfMonster;

    /// <summary>
    /// Static, so it is shared by every instance; SetActive(false) resets it to null.
    /// </summary>
    [HideInInspector]
    public  static IngameCardData   selectCard;
    //-------------------------------------------------------
	public Image[]		backgroundPiece		= new Image[2];

    /// <summary>
    /// Extra effect for S-rated cards, created by MonsterSummons when an S card is shown and
    /// destroyed when a non-S card is shown or the screen closes.
    /// </summary>
    private Transform FullAni = null;

    /// <summary>
    /// Passed by reference to each page's SetActive, so a page call can replace the handler. It is
    /// invoked with selectCard after tab changes, slot taps and sales.
    /// </summary>
    private static Action<IngameCardData> OnSelect = null;

    private Tab eTab = Tab.None;
    private bool bActive = false;
    /// <summary>
    /// UID of the monster in the preview, used to skip rebuilding. -1 marks the soul prefab shown
    /// on the Making tab, and 0 marks an empty preview.
    /// </summary>
    private int nSummonsUID;


    /// <summary>
    /// Scrolling calls ReplaceTrigger, which redraws the strip, and every page's OnSort re-scrolls
    /// the strip to the selected card.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
       
        ScrollView.Replace = ReplaceTrigger;
        ui_EquipPage.OnSort += OnSort;
        ui_LevelUpPage.OnSort += OnSort;
        ui_CombinationPage.OnSort += OnSort;
        ui_RatingPage.OnSort += OnSort;
        ui_MackingPage.OnSort += OnSort;
    }

	// 활성화
    public override void SetActive( bool bActive )
    {

        // Repeated calls with the same state return early, so sprites are not reloaded and pages
        // are not reset.
        if( this.bActive == bActive ) return;

        this.bActive = bActive;
        SetActiveObj( bActive );

        if ( bActive )
        {
            // Sorting comes first, so ViewCardData is ready before the scroll view and the first
            // tab read it.
            CharacterStorage.Current.SortCardData();

            Camera.main.transform.position = basePosition + new Vector3(0, 0, -10);
            ScrollView.ResetIndex(0);
            // eTab is None here, so OnTabButtonUp's same-tab check never skips opening tab 0
            // (State).
            OnTabButtonUp( 0 );

            Sprite[] sprites = AssetManager.LoadAll<Sprite>("UI_Image/ui_monstercard_2_1");
            backgroundPiece[0].sprite = sprites[0];
            backgroundPiece[1].sprite = sprites[1];

			// Each badge is shown or hidden by its own GlobalController.IsEvent check; both are
			// hidden again on deactivation.
			if( GlobalController.Instance.IsEvent(5,1) )
			{
				Img_Event_ReinforceExp_X2.enabled = true;
			}
			else
			{
				Img_Event_ReinforceExp_X2.enabled = false;
			}

			if( GlobalController.Instance.IsEvent(5,2) )
			{
				Img_Event_SoulHalfPrice.enabled = true;
			}
			else
			{
				Img_Event_SoulHalfPrice.enabled = false;
			}
        }
        else
        {
            // Resetting eTab lets the next activation reopen the first tab. selectCard is cleared
            // before Replace(true), so Replace's MonsterSummons takes its last branch: it zeroes
            // nSummonsUID and removes the preview model.
            eTab = Tab.None;
            if (FullAni != null) Destroy(FullAni.gameObject);
            FullAni = null;

            selectCard = null;
            Replace(true);
            // Every page is closed, not only the open one, because eTab has already been reset.
            ui_StatPage.SetActive(false, ref OnSelect);
            ui_EquipPage.SetActive(false, ref OnSelect);
            ui_LevelUpPage.SetActive(false, ref OnSelect);
            ui_CombinationPage.SetActive(false, ref OnSelect);
            ui_RunePage.SetActive(false, ref OnSelect);
            ui_RatingPage.SetActive(false, ref OnSelect);
            ui_MackingPage.SetActive(false, ref OnSelect);

			backgroundPiece[0].sprite = null;
			backgroundPiece[1].sprite = null;

			Img_Event_ReinforceExp_X2.enabled = false;
			Img_Event_SoulHalfPrice.enabled = false;
        }
    }

    public override void OnBackPressed()
    {
        cPopupMgr.SetActiveWindow(E_UI_Index.CARD, false);
        cPopupMgr.SetActiveWindow(E_UI_Index.LOBBY, true);
    }

    /// <summary>
    /// 0 returns to the lobby and 1 switches to the monster book; other values do nothing.
    /// </summary>
    public void OnButtonUpBaseBtn(int nBtn)
    {
        switch (nBtn)
        {
            case 0://되돌아가기
                OnBackPressed();
                break;

            case 1://카드보기
                cPopupMgr.SetActiveWindow(E_UI_Index.CARD, false);
                cPopupMgr.SetActiveWindow(E_UI_Index.MONSTERBOOK, true);
                break;
        }
    }

    public void OnTabButtonUp(int nBtn)
    {
        // Tapping the tab that is already open does nothing.
        if (eTab == (Tab)nBtn) return;
        
        // Picks made in Pop_MonsterSelect are dropped whenever the tab changes. The old page is
        // closed before eTab is overwritten.
        Pop_MonsterSelect.selection.Clear();
        switch (eTab)
        {
            case Tab.State:     ui_StatPage.SetActive(false, ref OnSelect);         break;
            case Tab.Euqip:     ui_EquipPage.SetActive(false, ref OnSelect);        break;
            case Tab.LevelUp:   ui_LevelUpPage.SetActive(false, ref OnSelect);      break;
            case Tab.Combine:   ui_CombinationPage.SetActive(false, ref OnSelect);  break;
            case Tab.Run:       ui_RunePage.SetActive(false, ref OnSelect); ;       break;
            case Tab.RatingUP:  ui_RatingPage.SetActive(false, ref OnSelect);       break;
            case Tab.Making:    ui_MackingPage.SetActive(false, ref OnSelect);      break;
            
        }
        eTab = (Tab)nBtn;
        switch (eTab)
        {
            case Tab.State:     ui_StatPage.SetActive(true, ref OnSelect);      break;
            case Tab.Euqip:     ui_EquipPage.SetActive(true, ref OnSelect);     break;
            case Tab.LevelUp:   
            {
                // LevelUp and Combine set Pop_MonsterSelect's mode before their page is opened.
                Pop_MonsterSelect.eMode = Pop_MonsterSelect.Mode.LevelUp;
                ui_LevelUpPage.SetActive(true, ref OnSelect);
               break;
            }
            case Tab.Combine: {
                Pop_MonsterSelect.eMode = Pop_MonsterSelect.Mode.Combine;
                 ui_CombinationPage.SetActive(true, ref OnSelect);  
                break;
            }
            case Tab.Run:       ui_RunePage.SetActive(true, ref OnSelect);      break;
            case Tab.RatingUP:  ui_RatingPage.SetActive(true, ref OnSelect);    break;
            case Tab.Making:    ui_MackingPage.SetActive(true, ref OnSelect);   break;
        }
        
        // The newly opened page gets the current selection. With nothing selected, MonsterSummons
        // still runs, so the Making tab gets its soul preview and other tabs clear the model.
        ExtensionMethods.Call(OnSelect, selectCard);
        if (selectCard == null) MonsterSummons();
    }

    public void OnButtonUpBottomIcon(int nBtn)
    {
        // On the Making tab, taps on the strip do not change the selection.
        if (eTab == Tab.Making) return;
        // Maps the tapped slot to a list index, e.g. StandIndex 4 and slot 2 give index 5. Slots
        // outside the list and the card that is already selected are ignored.
        int CalcBtn = nBtn + ScrollView.StandIndex - 1;
        if (CalcBtn < 0 || CharacterStorage.Current.ViewCardData.Count <= CalcBtn) return;
        if (selectCard == CharacterStorage.Current.ViewCardData[CalcBtn]) return;

        selectCard = CharacterStorage.Current.ViewCardData[CalcBtn];
        // The lock toggle is set from the new card and earlier popup picks are dropped before the
        // strip is redrawn and the page is notified.
        lockToggle.SetToggle(selectCard.locked);
        Pop_MonsterSelect.selection.Clear();
        Replace();
        ExtensionMethods.Call(OnSelect, selectCard);
    }

    public void OnButtonUpSell()
    {
        if (selectCard == null) return;
        // Equipped cards (byPosition not 0) and locked cards are turned away with a toast before
        // the sell popup opens.
        if (selectCard.byPosition != 0)
        {
            GlobalController.Instance.OpenPopUp(SystemPopUp.E_Type.Toast, "장착한 카드는 판매할수 없습니다.", null);
            return;
        }
        if (selectCard.locked)
        {
            GlobalController.Instance.OpenPopUp(SystemPopUp.E_Type.Toast, "잠금 카드는 판매할수 없습니다.", null);
            return;
        }

        // The price comes from COptionFunction.ItemSellMoney with the card's rating and level. The
        // popup calls ExcuteSell with the user's answer.
        Pop_EquipItemSell popEIS = (Pop_EquipItemSell)cPopupMgr.ShowPopup(E_UI_Index.EQUIPITEMINFO_SELL, true);
        popEIS.nSellMoney = COptionFunction.ItemSellMoney(1, selectCard.eRating, selectCard.byLevel);
        popEIS.nSellType = 3;
        popEIS.Replace();
        popEIS.OnResult = ExcuteSell;
    }

    private void ExcuteSell(Respond result)
    {
        if (result == Respond.Ok)
        {
            // The result handler is registered right after the request is sent, and it acts only
            // on success.
            NetworkScript.Instance.SendCardSell(selectCard.LIndex1, selectCard.LIndex2);
            NetworkScript.Instance.RegisterCallMethod(com.zalronix.p2.OneMessage.Type.MONSTERCARD_SELL_RESULT, (com.zalronix.p2.OneMessage message) =>
            {
                if (message.result == com.zalronix.p2.OneMessage.ResultCode.RESULT_SUCCESS)
                {
                    // The server returns the new gold total, so the gain is the difference, e.g. a
                    // total of 1500 with 1000 held adds 500.
                    long earnedGold = message.monsterCardSellResult.totalGold - CharacterStorage.CharacGold;
                    CharacterStorage.AddGold(earnedGold, false);

                    // The index is taken before removal, so the selection can move to the card
                    // that slides into the same place. If the sold card was last, SelectIndex - 1
                    // picks the new last card.
                    int SelectIndex = CharacterStorage.Current.ViewCardData.FindIndex(item => item == selectCard);

                    CharacterStorage.Current.MonsterCardData.Remove(selectCard);

                    CharacterStorage.Current.SortCardData();

                    if (CharacterStorage.Current.ViewCardData.Count > 0)
                    {
                        if (SelectIndex >= CharacterStorage.Current.ViewCardData.Count) selectCard = CharacterStorage.Current.ViewCardData[SelectIndex - 1];
                        else selectCard = CharacterStorage.Current.ViewCardData[SelectIndex];
                    }
                    else
                        selectCard = null;
                    OnSelect(selectCard);

                    // Scrolls to the new selection, or only redraws when no card is left.
                    AutoScroll();
                }
            });
        }
    }

    public void OnLockToggle(bool toggle)
    {
        // With no card selected, the toggle is forced back off.
        if (selectCard != null)
        {
            selectCard.locked = toggle;
            // The lock state is set on the card first, then the card is passed to
            // CharacterStorage.SetLockCards.
            CharacterStorage.Current.SetLockCards(selectCard);
        }
        else
            lockToggle.SetToggle(false);

        Replace();
    }

    /// <summary>
    /// Hides all five stars, then lights them by the byte value of the rating. 4 lights only the
    /// fifth star; any other value v lights the first v + 1, e.g. 2 lights three stars.
    /// </summary>
    private void SetRatingStar(IngameCardData showCard)
    {
        if (showCard == null)
        {
            for (int i = 0; i < 5; i++)
                RatingStarImage[i].enabled = false;
        }
        else
        {
            int ImageRating = (byte)showCard.eRating;
            for (int i = 0; i < 5; i++)
                RatingStarImage[i].enabled = false;
            if (ImageRating == 4)
                RatingStarImage[4].enabled = true;
            else
            {
                for (int i = 0; i < ImageRating + 1; i++)
                    RatingStarImage[i].enabled = true;
            }

        }
    }

    /// <summary>
    /// Sorting a page can reorder ViewCardData, so the strip is scrolled back to the selected card.
    /// </summary>
    private void OnSort() { AutoScroll(); }
    /// <summary>
    /// With a selection, ScrollView.AutoScroll gets the card's current index in ViewCardData;
    /// otherwise the strip is only redrawn.
    /// </summary>
    public void AutoScroll()
    {
        if (selectCard != null)
        {
            int SelectIndex = CharacterStorage.Current.ViewCardData.FindIndex(item => item == selectCard);
            ScrollView.AutoScroll(SelectIndex);
        }
        else
            Replace();
    }

    /// <summary>
    /// With Clean true, every slot is blanked with item image 0, level -1 and rating D. Otherwise
    /// each slot is filled from ViewCardData offset by StandIndex - 1, with equip and lock marks,
    /// and the selection frame moves onto the selected card's slot. MonsterSummons runs last in
    /// both cases.
    /// </summary>
    public void Replace(bool Clean = false)
    {
        // The scroll view's item count is reset only when the list size has changed, e.g. after a
        // sale.
        if (ScrollView.MaxCount != CharacterStorage.Current.ViewCardData.Count) ScrollView.SetMaxItemCount(CharacterStorage.Current.ViewCardData.Count);
        if (selectCard != null)
        {
            MonsterCardName.text = "Lv." + selectCard.byLevel + " " + selectCard.szName;
            SetRatingStar(selectCard);
        }

        else
        {
            MonsterCardName.text = string.Empty;
            SetRatingStar(null);
        }
        // The frame is hidden first and turned back on only if the selected card is in a visible
        // slot.
        SelectMonsterCardImage.enabled = false;
        if (Clean == true)
        {
            Sprite blankSprite = cPopupMgr.GetItemImg(0);
            for (int i = 0; i < sub_MonsterBottom.Length; i++)
            {
                sub_MonsterBottom[i].SetIcon(blankSprite, -1, E_Rating.D, false);
            }
        }
        else
        {
            for (int i = 0; i < sub_MonsterBottom.Length; i++)
            {
                int CalcIndex = i + ScrollView.StandIndex - 1;

                // 왼쪽 빈칸 표시
                if( CalcIndex < 0 || CalcIndex >= CharacterStorage.Current.ViewCardData.Count )
                {
                    Sprite blankSprite = cPopupMgr.GetItemImg(0);
                    sub_MonsterBottom[i].SetIcon(blankSprite, -1, E_Rating.D, false);
                    LockImage[i].enabled = false;
                    EquipIconImage[i].enabled = false;
                }
                else 
                {
                    Sprite cardSprite = cPopupMgr.GetCardImg( CharacterStorage.Current.ViewCardData[CalcIndex].nUID );
                    sub_MonsterBottom[i].SetIcon(cardSprite, CharacterStorage.Current.ViewCardData[CalcIndex].byLevel, CharacterStorage.Current.ViewCardData[CalcIndex].eRating, false);
                    if (CharacterStorage.Current.ViewCardData[CalcIndex].byPosition != 0)
                        EquipIconImage[i].enabled = true;
                    else
                        EquipIconImage[i].enabled = false;
                    LockImage[i].enabled = CharacterStorage.Current.ViewCardData[CalcIndex].locked;
                    if (CharacterStorage.Current.ViewCardData[CalcIndex] == selectCard)
                    {
                        SelectMonsterCardImage.enabled = true;
                        SelectMonsterCardImage.transform.localPosition =  sub_MonsterBottom[i].MyTransform.localPosition;
                    }
                }
            }
        }
        MonsterSummons();
    }

    private void ReplaceTrigger(int StandIndex)
    {
        Replace();
    }

    public void MonsterSummons()
    {
        if (selectCard != null)
        {
            // The same card is already shown, so there is nothing to rebuild.
            if (nSummonsUID == selectCard.nUID) return;
            MonsterCreate(selectCard.MonsterID);
            nSummonsUID = selectCard.nUID;
            // S-rated cards get the extra effect. It is created only when FullAni is null, so it
            // stays up while one S card follows another.
            if (selectCard.eRating == E_Rating.S)
            {
                if (FullAni == null)
                {
                    FullAni = Instantiate(AssetManager.Load<GameObject>("PrefabSkill/UI/UI_effect_monstercard")).transform;
                    FullAni.SetParent(transform);
                    Vector2 AniPos = new Vector2(-365f, -65f);
                    FullAni.localPosition = AniPos;
                    FullAni.localScale = new Vector3(1.65f, 1.65f, 1);
                }
            }
            else
            {
                if (FullAni != null) Destroy(FullAni.gameObject);
            }


        }
        else if (eTab == Tab.Making)
        {

            // On the Making tab with nothing selected, the soul prefab is placed once; nSummonsUID
            // -1 stops it being rebuilt on every Replace.
            if (nSummonsUID == -1) return;
            if (trfMonster != null) Destroy(trfMonster.gameObject);
            trfMonster = Instantiate(AssetManager.Load<GameObject>("PrefabSkill/UI/MonsterSoul")).transform;
            trfMonster.SetParent(transform);
            trfMonster.localScale = new Vector3(1, 1, 1);
            trfMonster.position = MonsterPos.position;
            nSummonsUID = -1;
        }
        else
        {
            // On any other tab with nothing selected, the preview is cleared and the UID is reset,
            // so the next selected card is always rebuilt.
            nSummonsUID = 0;
            if (trfMonster != null) Destroy(trfMonster.gameObject);
        }
    }

    /// <summary>
    /// Plays the spawn effect at MonsterPos at once; the model is swapped in after the coroutine's
    /// delay.
    /// </summary>
    public void MonsterCreate(int id)
    {
        Effect_Movement effect = Instantiate(AssetManager.Load<GameObject>(EffectManager.GetEffectPath(50201))).GetComponent<Effect_Movement>();
        effect.Init(MonsterPos);

        StartCoroutine(MonsterCreateDelay(id));
    }

    /// <summary>
    /// After 0.5 seconds, replaces any existing preview with PrefabMonster/Mon{id}, scaled by 1.3
    /// and placed at MonsterPos, and removes the model's Gravity component.
    /// </summary>
    IEnumerator MonsterCreateDelay(int id)
    {
        yield return new WaitForSeconds(0.5f);

        if (trfMonster != null) Destroy(trfMonster.gameObject);
        trfMonster = Instantiate(AssetManager.Load<GameObject>(string.Format("PrefabMonster/Mon{0}", id))).transform;
        trfMonster.localScale = new Vector3(1.3f, 1.3f, 1);
        trfMonster.position = MonsterPos.position;

        Gravity cGravity = trfMonster.GetComponent<Gravity>();
        Destroy(cGravity);
    }

    public void SkillButtonUp()
    {
        // Does nothing when no card is selected.
        if (selectCard != null)
            cPopupMgr.ExcuteCardSkill(selectCard.nUID, selectCard.nCardSkillUID, selectCard.eRating);
    }


    /// <summary>
    /// After the base teardown, clears sprite and font references on the images and text and sets
    /// the field references to null.
    /// </summary>
    public override void OnDestroy()
    {
        base.OnDestroy();
        ui_StatPage = null;
        ui_EquipPage = null;
        ui_LevelUpPage = null;
        ui_CombinationPage = null;
        ui_RunePage = null;

        sub_MonsterBottom = null;

		for (int i = 0; i < EquipIconImage.Length; i++)
		{
			if (EquipIconImage[i] != null )
				EquipIconImage[i].sprite = null;
		}
		EquipIconImage = null;

		if (SelectMonsterCardImage != null)
		{
			SelectMonsterCardImage.sprite = null;
			SelectMonsterCardImage = null;
		}

        if (MonsterCardName != null)
        {
            MonsterCardName.font = null;
            MonsterCardName = null;
        }
    
        for (int i = 0; i < RatingStarImage.Length; i++)
		{
			if( RatingStarImage[i] != null )
				RatingStarImage[i].sprite = null;
		}
		RatingStarImage = null;

        ScrollView = null;
        trfMonster = null;
        MonsterPos = null;
        FullAni = null;
        
    }

    public override void Dispose()
    {

    }



}
