/*
 * Shows one dungeon build entry with its time, soul and gold costs, and checks up to three
 * required monster cards against the player's free cards and monster pieces. SetCardInfo must run
 * before MonsterCardSetting, which fills useAbleCard, SendCardInfo and createAble.
 * OnButtonUpMonsterPlus then cycles between matching cards in a slot or opens navigation for a
 * slot short of pieces, and DungeonSuccessFunc reads the same state. Awake must run first, since
 * SetItem and SetActive index into the arrays it collects.
 */
using UnityEngine;
using System;
using FenneVo;
using UnityEngine.UI;
using System.Collections.Generic;

public class DGBuildItem : MonoBehaviour
{
    public SoaItemIcon[] monsterIcon = new SoaItemIcon[3];
    public GameObject[] iconBlind = new GameObject[3];
    public Text[] NeedPieceCount = new Text[3];

    /// <summary>
    /// images and texts hold every Image and Text under this object in hierarchy order, and SetItem
    /// and SetActive address them by fixed index, so reordering children changes which sprite or
    /// label each call sets.
    /// </summary>
    private Image[] images;
    private Text[] texts;
    private Button button;
    /// <summary>
    /// True when the entry has no time, soul or gold cost; SetActive reads it to decide whether the
    /// blind overlays show.
    /// </summary>
    private bool bMainFlag;
    public Image[] ArrowImage = new Image[3];

    private E_DUNGEON_KIND eDungeonKind;
    private E_DUNGEON_DETAIL_KIND eDungeonDetailKind;

    private List<IngameCardData> freeCard;
    /// <summary>
    /// Per slot, the free cards matching the required UID and rating; entry 0 is the one displayed
    /// and sent. Awake creates the lists so Count checks work before MonsterCardSetting has run.
    /// </summary>
    private List<IngameCardData>[] useAbleCard = new List<IngameCardData>[3];
    [HideInInspector]
    public List<DungeonUpgradeCardInfo> SendCardInfo = new List<DungeonUpgradeCardInfo>();

    /// <summary>
    /// Filled by reference in MonsterCardSetting; a UID of 0 means that slot has no requirement.
    /// </summary>
    private int[] nArrNeedCardUID = new int[3];
    private int[] nArrNeedCardRating = new int[3];
    /// <summary>
    /// Starts true each MonsterCardSetting and turns false once any required slot has neither a
    /// matching card nor enough pieces.
    /// </summary>
    private bool createAble;

    public void Awake()
    {
        images = GetComponentsInChildren<Image>();
        texts = GetComponentsInChildren<Text>();
        button = GetComponent<Button>();
        for (int i = 0; i < 3; i++)
            useAbleCard[i] = new List<IngameCardData>();
    }

    public void SetCardInfo(DungeonType eType, E_Attribute eAttribute)
    {
        // Casts by underlying numeric value, so the two enum pairs must share numbering.
        eDungeonKind = (E_DUNGEON_KIND)eType;
        eDungeonDetailKind = (E_DUNGEON_DETAIL_KIND)eAttribute;
    }

    // 도감 다이얼로그에서 쓰이는 함수
    public void SetItem(Sprite top, Sprite bottom, Sprite name, int time, int soul, int gold)
    {
        // Computed before SetActive(true) because SetActive uses it to choose the blind state.
        bMainFlag = false;
        if (time <= 0 && soul <= 0 && gold <= 0)
            bMainFlag = true;

        SetActive(true);
        images[0].sprite = top;
        images[1].sprite = bottom;
        images[2].sprite = name;
        images[2].SetNativeSize();
        // time is in seconds and shown as minutes; 90 gives TotalMinutes 1.5, so the label reads
        // "1.5분".
        if (time > 0)
        {
            //time분
            texts[0].text = string.Format("{0}분", TimeSpan.FromSeconds(time).TotalMinutes);
        }
        else
        {
            texts[0].text = string.Empty;
        }

        if (soul > 0)
        {
            // images[3] is enabled only when a soul cost is shown.
            images[3].enabled = true;
            texts[1].text = soul.ToString();
        }
        else
        {
            images[3].enabled = false;
            texts[1].text = string.Empty;
        }

        if (gold > 0)
        {
            texts[2].text = gold.ToString();
        }
        else
        {
            texts[2].text = string.Empty;
        }
    }

    public void SetActive(bool active)
    {
        button.interactable = active;
        if (active)
        {
            images[0].color = Color.white;
            images[1].color = Color.white;
            images[2].color = Color.white;
            for (int i = 0; i < 3; i++)
            {
                // When active, every slot is reset to an empty general icon with no piece count;
                // the real icons come later from MonsterCardSetting.
                monsterIcon[i].SetIconType(SoaItemIcon.E_Icon_Type.GENERAL);
                monsterIcon[i].SetItemIcon(null, null, 0, E_Rating.D, null);
                NeedPieceCount[i].text = string.Empty;

                // 도감 다이얼로그에 있는 몬스터 조각 창은 항상 비활성화 상태
                if (bMainFlag)
                {
                    iconBlind[i].SetActive(false);
                }
                else
                {
                    iconBlind[i].SetActive(true);
                }
            }
        }
        else
        {
            images[0].color = Color.gray;
            images[1].color = Color.gray;
            images[2].color = Color.gray;
            // When inactive, all three slots show the zero icon, with arrows and blinds hidden.
            Sprite noneIcon = PopupMgr.Instance.GetZeroIcon();
            for (int i = 0; i < 3; i++)
            {
                monsterIcon[i].SetIconType(SoaItemIcon.E_Icon_Type.GENERAL);
                monsterIcon[i].SetItemIcon(noneIcon, noneIcon, 0, E_Rating.D, null);
                ArrowImage[i].enabled = false;

                iconBlind[i].SetActive(false);
                NeedPieceCount[i].text = string.Empty;
            }
        }
    }

    public void OnButtonUpMonsterPlus(int nBtn)
    {
        // 해당 멤버는 필요한 몬스터 UID값 배열이 저장되어있음 (1,2,3)
        if (iconBlind[nBtn].activeSelf == true)
        {
            // A visible blind marks a slot lacking enough pieces; tapping it opens stage
            // navigation for that card UID, with the piece UID taken as the card UID plus 30000.
            Pop_Navigation.nSelectMonsterImage = nArrNeedCardUID[nBtn];
            Pop_Navigation.nSelectMonsterPieceUID = Pop_Navigation.nSelectMonsterImage + 30000;

            PopupMgr.Instance.ShowPopup(E_UI_Index.STAGE_NAVIGATION, true);
        }
        else
        {
            // With zero or one candidate card there is nothing to cycle to.
            if (useAbleCard[nBtn].Count <= 1)
            {
                return;
            }

            // Rotates the list by moving the first card to the end, so [A,B,C] becomes [B,C,A] and
            // B is shown.
            IngameCardData now = useAbleCard[nBtn][0];
            useAbleCard[nBtn].Remove(now);
            useAbleCard[nBtn].Add(now);

            IngameCardData replace = useAbleCard[nBtn][0];
            Sprite image = PopupMgr.Instance.GetCardImg(replace.nUID);
            monsterIcon[nBtn].SetIconType(SoaItemIcon.E_Icon_Type.MONSTERCARD);
            monsterIcon[nBtn].SetItemIcon(PopupMgr.Instance.GetZeroIcon(), image, replace.byLevel, replace.eRating, null);
            monsterIcon[nBtn].ChangeAnimation();

            // Every candidate shares the required UID, so this swaps the sent card for this slot
            // to the newly shown one.
            for (int i = 0; i < SendCardInfo.Count; i++)
            {
                if (SendCardInfo[i].CardInfo != null && replace.nUID == SendCardInfo[i].CardInfo.nUID)
                    SendCardInfo[i].CardInfo = replace;
            }
        }
    }

    // 던전으로 들어갈 때 필요한 정보들 셋팅
    public void MonsterCardSetting()
    {
        // Cleared first so repeated calls don't pile up entries.
        SendCardInfo.Clear();
        freeCard = CharacterStorage.Current.GetFreeCard();
        // Requirements are read for level 1 of this dungeon kind and detail.
        DungeonsConstructionConsumptionManager.GetInstance().GetConsumptionMonsterCardInfo(eDungeonKind, eDungeonDetailKind, 1, ref nArrNeedCardRating, ref nArrNeedCardUID);

        createAble = true;
        for (int i = 0; i < 3; i++)
        {
            int nNeedUID = nArrNeedCardUID[i];
            if (nNeedUID == 0)
            {
                // 필요한 몬스터들의 UID 값이 0일때 (해당 던전의 단계가 3단계 보다 낮아서 필요한 몬스터가 없는 경우)
                Sprite[] iconImages = AssetManager.LoadAll<Sprite>("Mydungeon/ui_mydungeon_4");
                // No requirement: shows sprite 6 of that sheet and adds nothing to SendCardInfo,
                // so SendCardInfo entries need not line up with slot indices.
                monsterIcon[i].SetIconType(SoaItemIcon.E_Icon_Type.GENERAL);
                monsterIcon[i].SetItemIcon(null, iconImages[6], 0, E_Rating.D, null);

                iconBlind[i].SetActive(false);
                ArrowImage[i].enabled = false;
            }
            else
            {
                E_Rating eNeedRating = (E_Rating)nArrNeedCardRating[i];
                // 해당 UID, Rating으로 보유중인 카드 체크
                useAbleCard[i] = freeCard.FindAll(delegate(IngameCardData card)
                {
                    return (card.eRating == eNeedRating) && (card.nUID == nNeedUID);
                });
                // At least one matching card: the first one is shown and queued to send.
                if (useAbleCard[i].Count > 0)
                {
                    Sprite image = PopupMgr.Instance.GetCardImg(nNeedUID);
                    monsterIcon[i].SetIconType(SoaItemIcon.E_Icon_Type.MONSTERCARD);
                    monsterIcon[i].SetItemIcon(null, image, useAbleCard[i][0].byLevel, eNeedRating, null);
                    NeedPieceCount[i].text = string.Empty;

                    DungeonUpgradeCardInfo upgradeCardInfo = new DungeonUpgradeCardInfo();
                    upgradeCardInfo.CardInfo = useAbleCard[i][0];
                    SendCardInfo.Add(upgradeCardInfo);
                    iconBlind[i].SetActive(false);
                }
                else
                {
                // No matching card, so look for monster pieces that make the required card.
                IngameMPData mpData = CharacterStorage.Current.MonsterPieceData.Find(delegate(IngameMPData piece)
                {
                    return piece.GetMakeCardID() == nNeedUID;
                });
                if (mpData != null)
                {
                    int nBundle = mpData.bundle;
                    // nMax is the piece count this rating needs, shown as "bundle/max".
                    int nMax = CMonsterCardPiece.DungeonMonsterCardPieceMaxCount(eNeedRating);

                    Sprite image = PopupMgr.Instance.GetCardImg(nNeedUID);
                    monsterIcon[i].SetIconType(SoaItemIcon.E_Icon_Type.MONSTER_PIECE);
                    monsterIcon[i].SetItemIcon(null, image, 0, eNeedRating, PopupMgr.Instance.GetMonsterPiece());

                    NeedPieceCount[i].text = nBundle + "/" + nMax.ToString();
                    // 몬스터 조각이 부족하지 않으면
                    if (nBundle >= nMax)
                    {
                        // Enough pieces: the entry records the pieces and exactly nMax to spend,
                        // so 12 held with 10 needed sends 10.
                        DungeonUpgradeCardInfo upgradeCardInfo = new DungeonUpgradeCardInfo();
                        upgradeCardInfo.MPInfo = mpData;
                        upgradeCardInfo.nBundle = nMax;
                        SendCardInfo.Add(upgradeCardInfo);
                        iconBlind[i].SetActive(false);
                    }
                    else    // 필요한 몬스터 조각이 있으나 개수가 필요량보다 적을 경우
                    {
                        // Too few pieces: an empty entry is added and the blind shown, so a tap on
                        // this slot opens navigation.
                        DungeonUpgradeCardInfo upgradeCardInfo = new DungeonUpgradeCardInfo();
                        SendCardInfo.Add(upgradeCardInfo);
                        iconBlind[i].SetActive(true);
                        createAble = false;
                    }
                }
                else // 아예 보유하지 않았으면
                {
                    // With no card and no piece this slot blocks the build.
                    monsterIcon[i].SetIconType(SoaItemIcon.E_Icon_Type.MONSTERCARD);
                    // Neither cards nor pieces: the icon is blanked and no entry is sent.
                    monsterIcon[i].SetItemIcon(null, null, 0, E_Rating.D, null);
                    createAble = false;
                }
                }
            }
            
            // The arrow shows only when a second card exists, which is the same condition
            // OnButtonUpMonsterPlus needs to cycle.
            if (useAbleCard[i].Count > 1)
                ArrowImage[i].enabled = true;
            else
                ArrowImage[i].enabled = false;
        }
    }

    //던전 입장 시 룬 착용여부로 성공 패배 여부 반환
    //1이면 성공, 0이면 성공 안함.
    public int DungeonSuccessFunc()
    {
        //던전성공여부 체크
        int iResult = 0;
        // Returns 0 when the build is blocked, 1 when the displayed card of any slot carries a
        // rune with a positive UID, and 2 otherwise.
        if (!createAble)
        {
            return iResult;
        }

        for (int i = 0; i < 3; i++)
        {
            // Only the displayed card, entry 0, of each slot is checked for runes.
            if (useAbleCard[i].Count != 0 && useAbleCard[i][0].stRuneData.Length > 0)
            {
                for (int j = 0; j < useAbleCard[i][0].stRuneData.Length; j++)
                {
                    if (useAbleCard[i][0].stRuneData[j].nUID > 0)
                    {
                        iResult = 1;
                        return iResult;
                    }
                }
            }
        }

        iResult = 2;
        return iResult;
    }

    /// <summary>
    /// Drops sprite and font references and nulls the arrays and lists, so any method using them
    /// after this throws.
    /// </summary>
    public void OnDestroy()
    {
        //리소스 해제
        if (images != null)
        {
            for (int i = 0; i < images.Length; i++)
            {
                if (images[i]!= null) images[i].sprite = null;
            }
            images = null;
        }
        if (texts != null)
        {
            for (int i = 0; i < texts.Length; i++)
            {
                if (texts[i]!=null) texts[i].font = null;
            }
            texts = null;
        }
        monsterIcon = null;
        iconBlind = null;
        NeedPieceCount = null;
        freeCard = null;
        useAbleCard = null;
        if (ArrowImage != null)
        {
            for (int i = 0; i < ArrowImage.Length; i++)
            {
                if (ArrowImage[i] != null) ArrowImage[i].sprite = null;
            }
            ArrowImage = null;
        }
        SendCardInfo = null;
    }
}

/// <summary>
/// One sent requirement: CardInfo is set when a card is used, MPInfo with nBundle pieces when
/// pieces are spent, and neither when pieces fall short.
/// </summary>
public class DungeonUpgradeCardInfo
{
    public FenneVo.IngameCardData CardInfo;
    public FenneVo.IngameMPData MPInfo;
    public int nBundle;
}
