/*
 * Displays the selected monster card's details: icon, level, attribute, attack, experience gauge,
 * main skill, buff description and equipped runes. SetActive attaches Replace to the caller's
 * selection delegate so each new card redraws the page, and on close detaches it and calls
 * Replace(null) to blank everything. Awake caches the rune icon and count components that
 * SetRuneIcon writes.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using FenneVo;

/// <summary>
/// The monster stat page.
/// </summary>
public class UI_MonsterStatPage : CWindowSound
{
    public Text LevelText;
    public Text AttributeText;
    public Text AttackText;
    public Text SkillNameText;
    public Text CoolTimeText;
    public Text DiscriptText;
    public Text SubSkillDescript;
    public GaugeBar Gauge_Bar;
    public SUB_MonsterBottom sub_MonsterBottom;
    public Image SkillIcon;
    public Transform TransRuneIcon;
    private Image[] RuneIcon = new Image[4];
    private Text[] BundleCnt = new Text[4];

    private PopupMgr cPopupMgr;
    /// <summary>
    /// Guards SetActive so the handler is added or removed only on a real state change.
    /// </summary>
    private bool bActive = false;


    /// <summary>
    /// 오브젝트가 깨어나면 컴포넌트들을 초기화해준다.
    /// </summary>
    private void Awake()
    {
        cPopupMgr = PopupMgr.Instance; // 팝업메니저 클래스의 참조를 멤버에 저장.
        Gauge_Bar.SetGauge(0, true, 0);
        // Each of the first four children of TransRuneIcon needs an Image at child 0 and a Text
        // somewhere below it.
        for (int i = 0; i < 4; ++i)
        {
            Transform trans = TransRuneIcon.GetChild(i);
            RuneIcon[i] = trans.GetChild(0).GetComponent<Image>();
            BundleCnt[i] = trans.GetComponentInChildren<Text>();
        }
    }

    public void SetActive(bool bActive, ref Action<FenneVo.IngameCardData> OnSelect)
    {
        if (this.bActive == bActive) return;
        this.bActive = bActive;

        gameObject.SetActive(bActive);

        if (bActive)
        {
            OnSelect += Replace;
        }
        else
        {
            OnSelect -= Replace;
            // Clearing with a null card leaves no stale card data when the page is shown again.
            Replace(null);
        }
    }

    public void Replace(FenneVo.IngameCardData selectCard)
    {
        if (selectCard == null)
        {
            Sprite sprite = cPopupMgr.GetItemImg(0);

            // The empty state shows item image 0 with level -1 and rating D on the bottom icon.
            sub_MonsterBottom.SetIcon(sprite, -1, E_Rating.D, false);
            SetSkillIcon(0);

            for (int i = 0; i < 4; ++i)
            {
                SetRuneIcon(i, 0);
            }

            Gauge_Bar.SetGauge(0, false, 0);
            LevelText.text = string.Empty;
            AttributeText.text = string.Empty;
            AttackText.text = string.Empty;
            SkillNameText.text = string.Empty;
            CoolTimeText.text = string.Empty;
            DiscriptText.text = string.Empty;
            SubSkillDescript.text = string.Empty;
        }
        else
        {
            sub_MonsterBottom.SetIcon(cPopupMgr.GetCardImg(selectCard.nUID), selectCard.byLevel, selectCard.eRating, false);
            SetSkillIcon(selectCard.nCardSkillUID);

            // Rune slots follow the card's rune array, which can't be longer than the four cached
            // icons.
            for (int i = 0; i < selectCard.stRuneData.Length; ++i)
            {
                SetRuneIcon(i, selectCard.stRuneData[i].nUID, selectCard.stRuneData[i].nBundleCnt);
            }

            Gauge_Bar.SetGauge(selectCard.GetExpPercent(), false, 0);
            LevelText.text = selectCard.byLevel.ToString();
            AttributeText.text = COptionFunction.AttributeFunction(selectCard.eCardAttribute);
            AttackText.text = selectCard.nAttack.ToString();

            //eCardSkill 로 skill 정보를 불러와서 표시해준다
            stClientSkillData stData;
            // stData is filled from the main skill UID first and reused for the buff lookup below,
            // so name and cool time are read before it is overwritten.
            SkillData.GetData(selectCard.nCardSkillUID, out stData);

            SkillNameText.text = stData.szName;
            CoolTimeText.text = stData.fCoolTime.ToString();
            DiscriptText.text = SkillDescriptData.GetDescript(selectCard.nCardSkillUID);
            // SubSkillDescript is filled when a buff exists; otherwise it is cleared.
            if (selectCard.BuffUID > 0)
            {
                SkillData.GetData(selectCard.BuffUID, out stData);
                SubSkillDescript.text = COptionFunction.CardSubSkillDescript(stData.eBuffType1, stData.BuffValue1);
            }
            else
            {
                SubSkillDescript.text = string.Empty;
            }
        }
    }

    /// <summary>
    /// 인자로 들어온 스킬 아이콘 적용.
    /// </summary>
    private void SetSkillIcon(int uid)
    {
        SkillIcon.sprite = cPopupMgr.GetSkillImg(uid);
    }

    /// <summary>
    /// 인자로 들어온 룬 아이콘 적용.
    /// </summary>
    /// <param name="nIndex">몇번째.</param>
    /// <param name="nRuneID">Unique의 ID.</param>
    private void SetRuneIcon(int nIndex, int nRuneID, int count = 0)
    {
        // A positive rune UID shows the icon with its count; otherwise the icon is hidden and
        // reset to the zero icon while the count text keeps its previous value.
        if (nRuneID > 0)
        {
            RuneIcon[nIndex].gameObject.SetActive(true);
            RuneIcon[nIndex].sprite = cPopupMgr.GetItemImg(nRuneID);
            BundleCnt[nIndex].text = count.ToString();
        }
        else
        {
            RuneIcon[nIndex].gameObject.SetActive(false);
            RuneIcon[nIndex].sprite = cPopupMgr.GetZeroIcon();
        }
    }

    /// <summary>
    /// Raises the destroy event.
    /// </summary>
    public void OnDestroy()
    {
        // Strips font and sprite references from the cached labels and images before dropping all
        // references.
        Dispose();

        LevelText.font = null;
        AttributeText.font = null;
        AttackText.font = null;
        SkillNameText.font = null;
        CoolTimeText.font = null;
        DiscriptText.font = null;
        SubSkillDescript.font = null;

        LevelText = null;
        AttributeText = null;
        AttackText = null;
        SkillNameText = null;
        CoolTimeText = null;
        DiscriptText = null;
        SubSkillDescript = null;

        Gauge_Bar = null;
        sub_MonsterBottom = null;
        SkillIcon.sprite = null;
        SkillIcon = null;

        TransRuneIcon = null;
        for (int i = 0; i < RuneIcon.Length; ++i)
        {
            RuneIcon[i].sprite = null;
        }
        RuneIcon = null;
        for (int i = 0; i < BundleCnt.Length; ++i)
        {
            BundleCnt[i].font = null;
        }
        BundleCnt = null;

        cPopupMgr = null;
    }

    #region Dispose
    /// <summary>
    /// Empty override; OnDestroy calls it first.
    /// </summary>
    public override void Dispose()
    {
    }
    #endregion
}
