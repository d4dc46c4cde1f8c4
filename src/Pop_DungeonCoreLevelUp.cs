/*
 * Shows the dungeon core's level-up popup: current and maximum level, buildable count, next-level
 * cost and time, and the three monster cards the next level consumes. Opening loads the player's
 * free cards and calls Replace, which, below the level cap, runs MonsterCardSetting to match each
 * required card against free cards or else monster pieces. That pass fills useAbleCard, the
 * per-slot candidates, and SendCardInfo, which the upgrade request receives, and clears coreUpAble
 * if any slot is short. Level-up checks coreUpAble, warns about runes on chosen cards, then sends
 * the request with closing as its callback.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using FenneVo;

public class Pop_DungeonCoreLevelUp : UI_Root 
{
    //관리하는 UI
    public Text nowLevel;
    public Text buildAbleCout;
    public Text upAbleLevel;

    public Text upLevel;
    public Text costGold;
    public Text costSoul;
    public Text needTime;
    public Text maxLevel;

    public Button LvUpBtn;

    /// <summary>
    /// Per-slot widgets for the three required cards; each array needs three assigned entries since
    /// every loop over them runs to 3.
    /// </summary>
    public SoaItemIcon[] monsterIcon = new SoaItemIcon[3];
    public GameObject[] iconBlind = new GameObject[3];

    public Text[] NeedPieceCount = new Text[3];
    public Image[] ArrowImage = new Image[3];

    protected override void Awake()
    {
        base.Awake();
        SetActiveObj(true);

        // The candidate lists must exist before SetActive(true), because Replace reaches
        // MonsterCardSetting, which clears each one.
        for (int i = 0; i < 3; ++i)
        {
            useAbleCard[i] = new List<IngameCardData>();
        }

        SetActive(true);
    }

	bool bActive = false;
    List<IngameCardData> freeCard;
    /// <summary>
    /// Candidates per slot: free cards matching the required id and rating; element 0 is the card
    /// shown and sent.
    /// </summary>
    List<IngameCardData>[] useAbleCard = new List<IngameCardData>[3];
    int[] nArrNeedCardUID = new int[3];
    int[] nArrNeedCardRating = new int[3];

    /// <summary>
    /// False when any slot needing a card has neither a matching free card nor enough pieces; it
    /// blocks the level-up request.
    /// </summary>
    bool coreUpAble = true;

    public override void SetActive(bool bActive)
    {
        if (this.bActive == bActive)
        {
            return;
        }

        this.bActive = bActive;
        if (bActive)					// 활성화 시
        {
            MyTransform.SetParent(cPopupMgr.transform);
            MyTransform.localScale = new Vector2(1.0f, 1.0f);
            MyTransform.position = new Vector2(0.0f, -9.0f);
            cPopupMgr.SetSiblingIndex(MyTransform);

            OpenSoundPlay();
            ShowShadowBG(true);
			StartCoroutine(OpenEffect());

            // Free cards are loaded before Replace because MonsterCardSetting filters them.
            freeCard = CharacterStorage.Current.GetFreeCard();
            Replace();
        }
        else							// 비활성화 시
        {
            freeCard = null;
            MyTransform.position = basePosition;
            ShowShadowBG(false);
            Destroy(gameObject);
        }
    }

    public override void OnBackPressed()
    {
		cPopupMgr.ShowPopup (E_UI_Index.DUNGEONCORELVUP, false);
    }

    //GUI 데이터 변경
    public void Replace()
    {
        nowLevel.text = DungeonInfo.core.Level.ToString();
        buildAbleCout.text = DungeonInfo.BuildAbleCount.ToString();
        upAbleLevel.text = DungeonInfo.core.MaxUpAbleLevel.ToString();

        // Leveling is possible only below MaxUpAbleLevel; at the cap the cost fields are blanked,
        // the max level is shown and all three slots reset to the empty item image with arrows and
        // blinds hidden.
        bool isUpAble = DungeonInfo.core.Level < DungeonInfo.core.MaxUpAbleLevel;
        LvUpBtn.interactable = isUpAble;

        if (isUpAble)
        {
            System.TimeSpan upTime = DungeonInfo.core.needTimeLvUp;

            upLevel.text = (DungeonInfo.core.Level + 1).ToString();
            costGold.text = DungeonInfo.core.costLvUp(0).ToString();
            costSoul.text = DungeonInfo.core.costLvUp(1).ToString();
            // Hours come from TotalHours so durations over a day stay in hours: 1 day 2 h 5 min 3
            // s shows 26, 5 and 3.
            needTime.text = string.Format("{0}시 {1}분 {2}초", (int)upTime.TotalHours, upTime.Minutes, upTime.Seconds);
            maxLevel.text = string.Empty;

            MonsterCardSetting();
        }
        else
        {
            upLevel.text = string.Empty;
            costGold.text = string.Empty;
            costSoul.text = string.Empty;
            needTime.text = string.Empty;
            maxLevel.text = DungeonInfo.core.MaxUpAbleLevel.ToString();

            Sprite sp = cPopupMgr.GetItemImg(0);

            for (int i = 0; i < 3; ++i)
            {
                monsterIcon[i].SetItemIcon(sp, sp, 0, E_Rating.D);
                ArrowImage[i].enabled = false;
                iconBlind[i].SetActive(false);
            }
        }
        
    }
//////////////////////////////////////////////////////////////////////////////
    public void OnButtonUp_Tutorial()
    {
        DungeonInfo.core.UpgradeRequest_Tutorial(OnBackPressed);
    }

    List<DungeonUpgradeCardInfo> SendCardInfo = new List<DungeonUpgradeCardInfo>();
    //버튼 핸들러
    public void OnButtonUp(int nBtn)
    {
        switch(nBtn)
        {
            case 0://TITLE
                   //닫기
                OnBackPressed();
                break;
            case 1://LVUP
                   //레벨업

                bool bRuneExist = false;

                // If any slot was short of a card or pieces, a card warning opens and the handler
                // returns before anything is sent.
                for (int i = 0; i < 3; ++i)
                {
                    if (!coreUpAble)
                    {
                        Pop_CommonWarning popup = cPopupMgr.ShowPopup(E_UI_Index.COMMONWARNING, true) as Pop_CommonWarning;
                        popup.Replace(E_Warning_Type.DUNGEON_CARD_ERROR);
                        return;
                    }
                }


                // Only the first candidate of each slot is inspected, since that is the card
                // recorded in SendCardInfo; a rune entry with nUID above 0 counts as present.
                for (int i = 0; i < 3; ++i)
                {
                    if (useAbleCard[i].Count != 0 && useAbleCard[i][0].stRuneData.Length > 0)
                    {
                        for (int j = 0; j < useAbleCard[i][0].stRuneData.Length; ++j)
                        {
                            if (useAbleCard[i][0].stRuneData[j].nUID <= 0)
                                continue;

                            bRuneExist = true;
                            break;
                        }

                        if (bRuneExist) break;
                    }
                }

                if (bRuneExist)
                {
                    // With runes attached the player must confirm; the request goes out only on
                    // Ok, and the confirmation closes either way.
                    GlobalController.Instance.OpenPopUp(SystemPopUp.E_Type.DungeonCardRuneWarning, null,
                    (popup, eSP) =>
                    {
                        popup.Close();

                        if (eSP == E_SP.Ok)
                        {
                            DungeonInfo.core.UpgradeRequest(OnBackPressed, SendCardInfo);
                        }
                    });
                }

                else
                {
                    DungeonInfo.core.UpgradeRequest(OnBackPressed, SendCardInfo);
                }

                break;
            case 2:
                break;
        }

    }
 //////////////////////////////////////////////////////////////////////////////
 //버튼 핸들러
    public void OnButtonUpMonsterPlus(int nBtn)
    {
        // An unblinded slot cycles its candidates: the first card moves to the end, so A, B, C
        // becomes B, C, A and B is shown.
        if (iconBlind[nBtn].activeSelf == false)
        {
            if (useAbleCard[nBtn].Count > 1)
            {
                IngameCardData chg = useAbleCard[nBtn][0];
                useAbleCard[nBtn].Remove(chg);
                useAbleCard[nBtn].Add(chg);

                chg = useAbleCard[nBtn][0];
                Sprite card = cPopupMgr.GetCardImg(chg.nUID);

				monsterIcon[nBtn].SetIconType(SoaItemIcon.E_Icon_Type.MONSTERCARD);

				monsterIcon[nBtn].SetItemIcon(
                    cPopupMgr.GetZeroIcon(), card,
                    chg.byLevel, chg.eRating);

				monsterIcon[nBtn].ChangeAnimation();

                // Entries whose card shares the new front card's nUID are pointed at it; all
                // candidates in a slot share the required nUID, so the slot's stored card becomes
                // the one now shown.
                for (int i = 0; i < SendCardInfo.Count; ++i)
                {
                    if(SendCardInfo[i].CardInfo != null && chg.nUID == SendCardInfo[i].CardInfo.nUID)
                    {
                        SendCardInfo[i].CardInfo = chg;
                    }
                }
            }
        }
        else
        {
            // A blinded slot, short of pieces, opens stage navigation for the required monster;
            // the piece id is taken as the card id plus 30000.
            Pop_Navigation.nSelectMonsterImage = nArrNeedCardUID[nBtn];

            //네비게이션 이동
            Pop_Navigation.nSelectMonsterPieceUID = Pop_Navigation.nSelectMonsterImage + 30000;
            //네비게이션 이동
            PopupMgr.Instance.ShowPopup(E_UI_Index.STAGE_NAVIGATION, true);
        }

    }
////////////////////////////////////////////////////////////////////////////

    public void MonsterCardSetting()
    {
        SendCardInfo.Clear();
        Sprite zero = cPopupMgr.GetItemImg(0);

        // Requirements are read for the next level, Level + 1, into the rating and id arrays, one
        // entry per slot.
        DungeonsConstructionConsumptionManager.GetInstance().GetConsumptionMonsterCardInfo(E_DUNGEON_KIND.MAIN, E_DUNGEON_DETAIL_KIND.CORE, DungeonInfo.core.Level + 1, ref nArrNeedCardRating, ref nArrNeedCardUID);


        coreUpAble = true;
        for (int i = 0; i < 3; ++i)
        {
            int needUID = nArrNeedCardUID[i];

            // An id of 0 means the slot needs no card: it shows a fixed general icon and adds
            // nothing to SendCardInfo, so the list can hold fewer than three entries.
            if (needUID == 0)
            {
                Sprite[] spr = AssetManager.LoadAll<Sprite>("Mydungeon/ui_mydungeon_4");
                monsterIcon[i].SetIconType(SoaItemIcon.E_Icon_Type.GENERAL);
                monsterIcon[i].SetItemIcon(zero, spr[6]);
                iconBlind[i].SetActive(false);
                ArrowImage[i].enabled = false;

                continue;
            }

			E_Rating needRating = (E_Rating)nArrNeedCardRating[i];

            // The old list is cleared, then replaced by every free card with the required rating
            // and id.
            useAbleCard[i].Clear();
            useAbleCard[i] = freeCard.FindAll(card => card.eRating == needRating && card.nUID == needUID);

            // With a matching card, the first candidate is displayed and recorded as the slot's
            // card.
            if (useAbleCard[i].Count > 0)
            {
                Sprite card = cPopupMgr.GetCardImg(needUID);

				monsterIcon[i].SetIconType(SoaItemIcon.E_Icon_Type.MONSTERCARD);

				monsterIcon[i].SetItemIcon(
					zero, card,
					useAbleCard[i][0].byLevel, needRating);

				NeedPieceCount[i].text = string.Empty;


                DungeonUpgradeCardInfo saveCardInfo = new DungeonUpgradeCardInfo();
                saveCardInfo.CardInfo = useAbleCard[i][0];
                SendCardInfo.Add(saveCardInfo);
            }
            else
            {
                IngameMPData getMPdata = CharacterStorage.Current.MonsterPieceData.Find(piece => piece.GetMakeCardID() == needUID);

                //몬스터 조각 있음
                if(getMPdata!=null)
                {
                    // Pieces count only once they reach the rating's maximum: 7 of 10 shows 7/10,
                    // blinds the slot and records an empty entry, while 10 of 10 records the piece
                    // data with nBundle set to 10.
                    int nPieceCount = getMPdata.bundle;
                    int MaxPieceCount = CMonsterCardPiece.DungeonMonsterCardPieceMaxCount(needRating);

                    Sprite card = cPopupMgr.GetCardImg(needUID);

					monsterIcon[i].SetIconType(SoaItemIcon.E_Icon_Type.MONSTER_PIECE);
					monsterIcon[i].SetItemIcon(zero, card, 0, needRating, cPopupMgr.GetMonsterPiece());

					NeedPieceCount[i].text = nPieceCount + "/" + MaxPieceCount.ToString();

                    //카드 조각 카운트 확인
                    if(nPieceCount>=MaxPieceCount)
                    {
                        DungeonUpgradeCardInfo saveCardInfo = new DungeonUpgradeCardInfo();
                        saveCardInfo.MPInfo = getMPdata;
                        saveCardInfo.nBundle = MaxPieceCount;
                        SendCardInfo.Add(saveCardInfo);

                        //돌구 풀림
                        iconBlind[i].SetActive(false);
                    }
                    else
                    {
                        DungeonUpgradeCardInfo saveCardInfo = new DungeonUpgradeCardInfo();
                        
                        SendCardInfo.Add(saveCardInfo);

                        iconBlind[i].SetActive(true);
                        coreUpAble = false;
                    }
                }

                else
                {
					// No card and no pieces: the slot shows a blank icon and adds no entry.
					monsterIcon[i].SetIconType(SoaItemIcon.E_Icon_Type.MONSTERCARD);
					monsterIcon[i].SetItemIcon(zero, zero, 0, E_Rating.D);
                    coreUpAble = false;
                }
            }


            // The arrow appears only when the slot has more than one candidate to cycle through.
            if (useAbleCard[i].Count > 1)
            {
                ArrowImage[i].enabled = true;
            }

            else
            {
                ArrowImage[i].enabled = false;
            }

            
        }
    }

    /// <summary>
    /// Font and sprite references are cleared before texts, widgets and lists are dropped.
    /// </summary>
    public override void OnDestroy()
    {
        base.OnDestroy();
        nowLevel.font = null;
        buildAbleCout.font = null;
        upAbleLevel.font = null;
        upLevel.font = null;
        costGold.font = null;
        needTime.font = null;
        maxLevel.font = null;

        nowLevel = null;
        buildAbleCout = null;
        upAbleLevel = null;
        upLevel = null;
        costGold = null;
        needTime = null;
        maxLevel = null;
        LvUpBtn = null;

        monsterIcon = null;
        freeCard = null;
        useAbleCard = null;
        for (int i = 0; i < 3; ++i)
        {
            ArrowImage[i].sprite = null;
        }
        SendCardInfo = null;
        ArrowImage = null;
    }
}
