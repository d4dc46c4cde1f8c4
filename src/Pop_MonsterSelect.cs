/*
 * Picks monster cards from the player's free cards as material for either the level-up page or the
 * combination page, chosen by the static eMode. The grid shows 35 cells fed from freeCard, offset
 * by five cards per scroll step, and tapping a cell adds that card to the static selection list or
 * removes it. The card added most recently drives the skill icon, rune icons, info texts and
 * experience gauge. Confirming or backing out refreshes the owning page and closes the popup, and
 * backing out also clears the selection.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using FenneVo;

public class Pop_MonsterSelect : UI_Root
{
    #region Public Fields

    public SoaScrollView ScrollView;

    public GaugeBar Gauge_Bar;

    public Text[] InfoText = new Text[3];

    public Transform TransRuneIcon;
    public Image SkillIcon;

    public Transform TransSelectImage;

    #endregion

    private Image[] RuneIcon = new Image[4];
    private Text[] RuneText = new Text[4];
    private Image[] RuneTextBaseImage = new Image[4];

    /// <summary>
    /// One cell per grid slot; Awake fills these from the first 35 children of the scroll view, and
    /// each child must carry SUB_MonsterBottom.
    /// </summary>
    private SUB_MonsterBottom[] sub_MonsterBottom = new SUB_MonsterBottom[35];

    #region Private Fields

    /// <summary>
    /// Selection markers: marker j follows selection entry j, and marker 5 also marks the most
    /// recent entry.
    /// </summary>
    private Image[] SelectImage;
    private Transform[] trfSelectImage;

    #endregion
    /// <summary>
    /// Static so the level-up and combination pages can read the picked cards after this popup
    /// closes; it holds at most five cards, and only one in Combine mode.
    /// </summary>
    public static List<IngameCardData> selection = new List<IngameCardData>();

    private List<IngameCardData> freeCard;
    public enum Mode
    {
        LevelUp,
        Combine,
    }
    public static Mode eMode;

    #region Unity Methods

    protected override void Awake()
    {
        Gauge_Bar.SetGauge ( 0f, false, 0);

        SelectImage = TransSelectImage.GetComponentsInChildren<Image> ();
        trfSelectImage = new Transform[SelectImage.Length];

        for ( int i = 0; i < SelectImage.Length; ++i)
        {
            trfSelectImage[i] = SelectImage[i].transform;
        }

        Transform transform = ScrollView.transform;
        for (int i = 0; i < 35; ++i)
        {
            sub_MonsterBottom[i] = transform.GetChild(i).GetComponent<SUB_MonsterBottom>();
        }
        for (int i = 0; i < 4; ++i)
        {
            RuneIcon[i] = TransRuneIcon.GetChild ( i).GetComponent<Image> ();
            RuneText[i] = TransRuneIcon.GetChild(i).GetComponentInChildren<Text>();
            RuneTextBaseImage[i] = TransRuneIcon.GetChild(i).GetComponentInChildren<Image>();
        }

        // The scroll view calls ReplaceTrigger on scroll so the grid is redrawn for the new
        // position; base.Awake runs only after all lookups are in place.
        ScrollView.Replace = ReplaceTrigger;

        base.Awake();
    }

    #endregion

    #region Public Methods

    public override void SetActive(bool Active)
    {

        SetActiveObj(Active);
        if (Active)
        {
            MyTransform.position = new Vector2(0f, -9f);

            OpenSoundPlay();

            cPopupMgr.SetSiblingIndex(MyTransform);

            ShowShadowBG(true);

            OpenEffect();
            Gauge_Bar.SetGauge( 0f,false,0);

            SetSkillIcon();
            SetRunIcon();

            for (int i = 0; i < 4; i++)
            {
                RuneIcon[i].gameObject.SetActive(false);
            }

            freeCard = CharacterStorage.Current.GetFreeCard();
            // The card being upgraded is removed from its own material list; in Combine mode, only
            // cards of level 5 or more with the same grade as that card remain.
            freeCard.Remove(Ui_MonsterCard.selectCard);
            if (eMode == Mode.Combine)
                freeCard.RemoveAll((item) => item.byLevel < 5 || item.eRating != Ui_MonsterCard.selectCard.eRating);

            // Row count for the scroll view, rounded up: 12 cards give 3 rows.
            int e = Mathf.CeilToInt(freeCard.Count / 5f);

            ScrollView.SetMaxItemCount(e);

            SetMonsterIcon();
        }
        else
        {
            MyTransform.position = basePosition;

            ShowShadowBG(false);
            // Closing paints every cell with the empty icon; freeCard is then dropped, so the grid
            // must not be redrawn until the next opening.
            SetMonsterIcon(true);

            for (int i = 0; i < RuneIcon.Length; i++)
            {
                RuneIcon[i].sprite = null;
                RuneIcon[i].gameObject.SetActive(false);
            }

            freeCard = null;
        }
    }

    public override void OnBackPressed()
    {
        selection.Clear();
        if (eMode == Mode.LevelUp)
            cPopupMgr.ui_MonsterCard.ui_LevelUpPage.ReplaceMaterial();
        if (eMode == Mode.Combine)
            cPopupMgr.ui_MonsterCard.ui_CombinationPage.ReturnCalculate();

        cPopupMgr.ShowPopup(eMode == Mode.Combine ? E_UI_Index.MONSTERSELECT_COM : E_UI_Index.MONSTERSELECT, false);
    }

    public void OnButtonUpMonsterCard(int nBtn)
    {
        // Maps a cell number to a card: cell 2 with StandIndex 3 gives 2 + 2 * 5 = 12. Cells past
        // the end of freeCard are ignored.
        int n2 = nBtn + ((ScrollView.StandIndex - 1) * 5);

        if ( n2 < 0 || n2 >= freeCard.Count)
        {
            return;
        }

        if ( selection.Contains ( freeCard [n2]))
        {
            selection.Remove(freeCard[n2]);
        }
        else
        {
            // Once five cards are picked, further additions are refused, though removals still
            // work.
            if ( selection.Count >= 5)
            {
                return;
            }

            // Combine mode keeps one card, so a new pick replaces the old one.
            if (eMode == Mode.Combine)
                selection.Clear();
            selection.Add(freeCard[n2]);
        }

        SetMonsterIcon();
        SetSkillIcon();
        SetRunIcon();
    }

    /// <summary>
    /// Shows the runes of the most recent pick and hides slots whose nUID is 0 or less; with
    /// nothing picked, the icons are left unchanged.
    /// </summary>
    private void SetRunIcon()
    {
        if (selection.Count > 0)
        {
            for (int i = 0; i < selection[selection.Count - 1].stRuneData.Length; i++)
            {
                if (selection[selection.Count - 1].stRuneData[i].nUID > 0)
                {
                    RuneIcon[i].gameObject.SetActive(true);
                    RuneIcon[i].sprite = cPopupMgr.GetItemImg(selection[selection.Count - 1].stRuneData[i].nUID);
                    RuneText[i].text = selection[selection.Count - 1].stRuneData[i].nBundleCnt.ToString();
                }
                else
                {
                    RuneIcon[i].sprite = null;
                    RuneIcon[i].gameObject.SetActive(false);
                }
            }
        }
    }
    private void SetSkillIcon()
    {
        if (selection.Count > 0)
        {
            SkillIcon.sprite = cPopupMgr.GetSkillImg(selection[selection.Count - 1].nCardSkillUID);
        }
        else
        {
            SkillIcon.sprite = cPopupMgr.GetSkillImg(0);
        }
    }

    public void OnButtonUpBtn(int nBtn)
    {
        switch (nBtn)
        {
            case 0:
                {
                    // Confirm keeps the selection for the owning page, unlike OnBackPressed, which
                    // clears it before the page refreshes.
                    if (eMode == Mode.LevelUp)
                        cPopupMgr.ui_MonsterCard.ui_LevelUpPage.ReplaceMaterial();
                    
                    if (eMode == Mode.Combine)
                        cPopupMgr.ui_MonsterCard.ui_CombinationPage.ReturnCalculate();

                    cPopupMgr.ShowPopup(eMode == Mode.Combine ? E_UI_Index.MONSTERSELECT_COM : E_UI_Index.MONSTERSELECT, false);
                }
                break;
            case 1: OnBackPressed(); break;
        }
    }
    public void OnButtonUpSelectCancle(int nBtn)
    {
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Draws the 35 cells for the current scroll position and places the selection markers; with
    /// Clean set, it only blanks every cell and returns.
    /// </summary>
    private void SetMonsterIcon(bool Clean = false)
    {
        int nOverCount = 35;

        if (Clean)
        {
            Sprite spt = cPopupMgr.GetZeroIcon();
            for (int i = 0; i < nOverCount; i++)
            {
                sub_MonsterBottom[i].SetIcon(spt, 0, E_Rating.D, false);
            }

            return;
        }
        // 셋팅 초기화
        for (int i = 0; i < SelectImage.Length; i++)
            SelectImage[i].enabled = false;
        for (int i = 0; i < nOverCount; i++)
        {
            // 인덱스 재구성
            int n = i + ((ScrollView.StandIndex - 1) * 5);
            
            // 범위 튀었다면 빈 셀로 나머지를 채운다
            if (n < 0 || n >= freeCard.Count)
            {
                Sprite spt = cPopupMgr.GetItemImg(0);
                // Cells past the end are drawn with level -1, while the Clean pass draws with
                // level 0.
                sub_MonsterBottom[i].SetIcon(spt, -1, E_Rating.D, false);
                continue;
            }

            Sprite sptSelect = cPopupMgr.GetCardImg(freeCard[n].nUID);
            sub_MonsterBottom[i].SetIcon(sptSelect, freeCard[n].byLevel, freeCard[n].eRating, false);

            // A picked card that is scrolled out of view gets no marker, because markers are
            // placed only on visible cells and all of them were switched off above.
            for (int j = 0; j < selection.Count; ++j)
            {
                if (selection[j] == freeCard[n])
                {
                    trfSelectImage[j].SetParent(sub_MonsterBottom[i].MyTransform);
                    trfSelectImage[j].localPosition = Vector2.zero;
                    SelectImage[j].enabled = true;
                    if (j == selection.Count - 1)
                    {
                        trfSelectImage[5].SetParent(sub_MonsterBottom[i].MyTransform);
                        trfSelectImage[5].localPosition = Vector2.zero;
                        SelectImage[5].enabled = true;
                    }
                }
            }


        }

        // With nothing picked, the gauge keeps its previous fill; SetActive resets it to zero on
        // opening.
        if (selection.Count > 0)
        {
            Gauge_Bar.SetGauge(selection[selection.Count - 1].GetExpPercent(), false, 0);
        }

        Replace();
    }

    /// <summary>
    /// Fills the three info texts from the most recent pick (attribute name, attack, and the skill
    /// name looked up through SkillData) and empties them when nothing is picked.
    /// </summary>
    private void Replace()
    {
        if (selection.Count > 0)
        {
            var skillData = new FenneVo.stClientSkillData();
            SkillData.GetData(selection[selection.Count - 1].nCardSkillUID, out skillData);
            InfoText[0].text = COptionFunction.AttributeFunction(selection[selection.Count - 1].eCardAttribute);
            InfoText[1].text = selection[selection.Count - 1].nAttack.ToString();
            InfoText[2].text = skillData.szName;
        }
        else
        {
            InfoText[0].text = string.Empty;
            InfoText[1].text = string.Empty;
            InfoText[2].text = string.Empty;
        }
        

    }

    private void ReplaceTrigger(int StandIndex)
    {
        SetMonsterIcon();
    }
    #endregion

    public override void OnDestroy()
    {
        base.OnDestroy();
        // selection is static, so clearing it here also empties what the level-up and combination
        // pages see.
        if (selection != null)
        {
            selection.Clear();
        }

        Gauge_Bar = null;
        sub_MonsterBottom = null;
        ScrollView = null;

        TransSelectImage = null;
        if (SelectImage != null)
        {
            for (int i = 0; i < SelectImage.Length; i++)
            {
                if (SelectImage[i] != null)
                {
                    SelectImage[i].sprite = null;
                }

            }
            SelectImage = null;
        }
        trfSelectImage = null;

        if (SkillIcon != null)
        {
            SkillIcon.sprite = null;
            SkillIcon = null;
        }

        if (RuneIcon != null)
        {
            for (int i = 0; i < RuneIcon.Length; i++)
            {
                if (RuneIcon[i] != null)
                {
                    RuneIcon[i].sprite = null;
                }

            }
            RuneIcon = null;
        }

        if (RuneText != null)
        {
            for (int i = 0; i < RuneText.Length; i++)
            {
                if (RuneText[i] != null)
                {
                    RuneText[i].font = null;
                }

            }
            RuneText = null;
        }


        if (RuneTextBaseImage != null)
        {
            for (int i = 0; i < RuneTextBaseImage.Length; i++)
            {
                if (RuneTextBaseImage[i] != null)
                {
                    RuneTextBaseImage[i].sprite = null;
                }

            }
            RuneTextBaseImage = null;
        }

        TransRuneIcon = null;

        if (InfoText != null)
        {
            for (int i = 0; i < InfoText.Length; i++)
            {
                InfoText[i].font = null;
            }
            InfoText = null;
        }
    }
}
