/*
 * Previews and performs a level-up of one monster card using material cards. The materials are
 * held in the static list Pop_MonsterSelect.selection, which the selection popup shares. Selecting
 * a card clones it into Target and records its original level and exp. ReplaceMaterial resets the
 * clone to those values, adds the materials' exp and raises the previewed level up to 5. Replace
 * then draws the before and after level, attack, gauge and gold cost. The enchant button sends the
 * request. The result handler registered in Awake writes the preview onto the real card, removes
 * the materials, charges gold and starts the animation. EndAnimation shows an effect if the level
 * rose and refreshes the page.
 */
using UnityEngine;
using UnityEngine.UI;
using FenneVo;
using com.zalronix.p2;
using System;

public class UI_MonsterLevelPage : CWindowSound
{
    public SUB_MonsterBottom[] material = new SUB_MonsterBottom[5];
    public SUB_MonsterBottom[] levelUpTarget = new SUB_MonsterBottom[2];
    public GaugeBar Gauge_Bar;
    public Image[] CancleBtn = new Image[5];
    public Text EnchantLevel;
    public Text EnchantAttack;
    public Text ResultLevel;
    public Text ResultAttack;
    public Text EnchantMoney;
    public Image ImgEventReinforceExp_X2;

    public System.Action OnSort;

    private IngameCardData selectCard;
    /// <summary>
    /// A clone of selectCard used only for previewing, so exp and level changes never touch the
    /// real card before the server succeeds.
    /// </summary>
    private IngameCardData Target;

    private Animator myAnimator;
    private PopupMgr cPopupMgr;

    /// <summary>
    /// nPrevLevel and nPrevExp hold the selected card's real values, and each preview starts again
    /// from them.
    /// </summary>
    private int nPrevLevel = 0;
    /// <summary>
    /// Holds the previewed level from the last ReplaceMaterial, which Replace compares against to
    /// compute the gauge's level change.
    /// </summary>
    private int nTempPrevLevel = 0;
    /// <summary>
    /// Holds the real card's level captured just before the result is committed, so EndAnimation
    /// can tell whether a level was gained.
    /// </summary>
    private int nNowLevel = 0;
    private int nPrevExp = 0;
    private int nEnchantMoney = 0;

    /// <summary>
    /// Tells the gauge to animate; it is set only on material changes, so picking a new card snaps
    /// the gauge.
    /// </summary>
    private bool smoothGauge = false;
    private bool bActive = false;

    private void Awake()
    {
        cPopupMgr = PopupMgr.Instance;
        myAnimator = GetComponent<Animator>();
        // This handler stays registered for the component's lifetime and is cleared in OnDestroy,
        // unlike the equip page's one-shot callbacks.
        NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.MONSTERCARD_LEVELUP_RESULT, ReceiveUI_MonsterLevelUpPage);
        nEnchantMoney = 0;
    }

    public void SetActive(bool bActive, ref Action<IngameCardData> OnSelect)
    {
        if (this.bActive == bActive)
            return;

        this.bActive = bActive;
        gameObject.SetActive(bActive);

        if (bActive)
        {
            smoothGauge = false;
            nEnchantMoney = 0;
            OnSelect += SelectCard;


	        for(int i = 0; i < CancleBtn.Length; i++)
		        CancleBtn[i].enabled = false;

            ActivationEventImg();
        }
        else
        {
            OnSelect -= SelectCard;
            selectCard = null;
            // With selectCard cleared, SetTarget nulls Target and redraws the empty state.
            SetTarget();

            ImgEventReinforceExp_X2.enabled = false;
        }
    }

    public void ActivationEventImg()
    {
        if (bActive)
        {
            // This is the same event check that doubles material exp in ReplaceMaterial.
            if (GlobalController.Instance.IsEvent(5, 1))
                ImgEventReinforceExp_X2.enabled = true;
            else
                ImgEventReinforceExp_X2.enabled = false;
        }
    }

    void SelectCard(IngameCardData selectCard)
    {
        this.selectCard = selectCard;
        SetTarget();
    }

    void SetTarget()
    {
        smoothGauge = false;
        if (selectCard != null)
        {
            Target = selectCard.Clone();
            nPrevExp = Target.nCardExp;
            nPrevLevel = Target.byLevel;
        }
        else
            Target = null;
        ReplaceMaterial();
    }

    #region 버튼 이벤트 함수

    public void OnButtonUpEnchant(int nBtn)
    {
        switch (nBtn)
        {
            case 0: // 강화하기
                // The checks run in order: a target exists, gold covers the cost, and at least one
                // material is chosen. Only then is the request sent.
                if (selectCard == null || Target == null)
                    return;

                if (CharacterStorage.CharacGold < EnchantMoneyCalculate())
                {
                    Pop_CommonWarning pop_CommonWarning = (Pop_CommonWarning)cPopupMgr.ShowPopup(E_UI_Index.COMMONWARNING, true);
                    pop_CommonWarning.Replace(E_Warning_Type.GOLD_LACK);
                    return;
                }

                if (Pop_MonsterSelect.selection.Count <= 0)
                    return;

                long uid1 = selectCard.LIndex1;
                long uid2 = selectCard.LIndex2;
                // Each material is sent as its two-part id.
                OneMessage.UUID[] setFood = new OneMessage.UUID[Pop_MonsterSelect.selection.Count];

                for (int i = 0; i < Pop_MonsterSelect.selection.Count; ++i)
                {
                    setFood[i] = new OneMessage.UUID();
                    setFood[i].uid1 = Pop_MonsterSelect.selection[i].LIndex1;
                    setFood[i].uid2 = Pop_MonsterSelect.selection[i].LIndex2;
                }
                NetworkScript.Instance.SendMonsterCardLevelUp(uid1, uid2, setFood);
                break;
            case 1: // 재료선택
                if (selectCard == null)
                    return;

				// Level 5 is the cap that ReplaceMaterial's level loop also stops at.
				if (selectCard.byLevel == 5)
				{
					Pop_CommonWarning pop_CommonWarning = (Pop_CommonWarning)cPopupMgr.ShowPopup(E_UI_Index.COMMONWARNING, true);
					pop_CommonWarning.Replace(E_Warning_Type.MaxLevel);
					return;
				}

                smoothGauge = true;
                cPopupMgr.ShowPopup(E_UI_Index.MONSTERSELECT, true);
                break;
        }
    }

    /// <summary>
    /// Slots are filled in selection order, so button nBtn matches selection[nBtn]. Removing it
    /// shifts later materials down one slot on redraw.
    /// </summary>
    public void OnButtonUpCancle(int nBtn)
    {
        smoothGauge = true;

		CancleBtn[nBtn].enabled = false;

		Pop_MonsterSelect.selection.RemoveAt(nBtn);
        ReplaceMaterial();
    }

    #endregion 버튼 이벤트 함수

    public void ReplaceMaterial()
    {
        for (int i = 0; i < material.Length; ++i)
        {
            // Slots beyond the number of chosen materials show the zero item icon and hide their
            // cancel button.
            if (i >= Pop_MonsterSelect.selection.Count)
            {
                Sprite img = cPopupMgr.GetItemImg(0);
                material[i].SetIcon(img, -1, E_Rating.D);
                CancleBtn[i].enabled = false;
            }
            else
            {
                Sprite imgMonster = cPopupMgr.GetCardImg(Pop_MonsterSelect.selection[i].nUID);
                material[i].SetIcon(imgMonster, Pop_MonsterSelect.selection[i].byLevel, Pop_MonsterSelect.selection[i].eRating);
                CancleBtn[i].enabled = true;
            }
        }
        // Sums the exp given by all materials, doubled while the event is on. For example, two
        // materials worth 30 each give 120 during the event.
        int nExp = 0; for (int i = 0; i < Pop_MonsterSelect.selection.Count; ++i) 
            nExp += Pop_MonsterSelect.selection[i].GetGiveExp() * (GlobalController.Instance.IsEvent(5, 1) ? 2 : 1);

        float nPercent = 0.0f;
        if (Target != null)
        {
            // Resetting to the recorded values first means repeated calls never stack exp on top
            // of an earlier preview.
            Target.byLevel = (byte)nPrevLevel;
            Target.nCardExp = nPrevExp;
            Target.AddExp(nExp);

            // Raises byLevel one step at a time while GetExpPercent reports a full bar. It stops
            // at level 5 even if the bar is still full.
            while(true)
            {
                nPercent = Target.GetExpPercent();
                if (nPercent >= 1.0f)
                {
                    if (Target.byLevel != 5)
                    {
                        Target.byLevel += 1;
                    }
                    else
                        break;
                }
                else
                    break;
            }
        }

        Replace();

        // Stored after Replace, so the next Replace measures the change from this preview.
        if (Target != null)
            nTempPrevLevel = Target.byLevel;
    }

    public void Replace()
    {
        if (Target != null)
        {
            Sprite imgTarget = cPopupMgr.GetCardImg(Target.nUID);
            for (int i = 0; i < levelUpTarget.Length; ++i)
            {
                // Both icons show the real card's current level and rating, not the previewed
                // ones.
                levelUpTarget[i].SetIcon(imgTarget, selectCard.byLevel, selectCard.eRating);
            }

            EnchantLevel.text = nPrevLevel.ToString();
            EnchantAttack.text = Target.nAttack.ToString();
            ResultLevel.text = Target.byLevel.ToString();
            ResultAttack.text = EnchantAttackValue().ToString();

            // nUpDown is the number of levels gained since the last preview, adjusted by one
            // whenever level 5 is entered or left. For example, 3 to 5 gives 2-1=1, and 5 to 3
            // gives -2+1=-1.
            int nUpDown = Target.byLevel - nTempPrevLevel;

            if(Target.byLevel == 5 && Target.byLevel != nTempPrevLevel)
            {
                nUpDown -= 1;
            }

            if(nTempPrevLevel == 5 && Target.byLevel != nTempPrevLevel)
            {
                nUpDown += 1;
            }

            Gauge_Bar.SetGauge(Target.GetExpPercent(), smoothGauge, nUpDown);

            nEnchantMoney = EnchantMoneyCalculate();
            EnchantMoney.text = nEnchantMoney.ToString();
        }
        else
        {
            Sprite imgTarget = cPopupMgr.GetItemImg(0);
            for (int i = 0; i < levelUpTarget.Length; ++i)
            {
                levelUpTarget[i].SetIcon(imgTarget, -1, E_Rating.D);
            }
            EnchantLevel.text = string.Empty;
            EnchantAttack.text = string.Empty;
            ResultLevel.text = string.Empty;
            ResultAttack.text = string.Empty;
            Gauge_Bar.SetGauge(0, false, 0);
            EnchantMoney.text = string.Empty;
        }
    }

    /// <summary>
    /// Rebuilds attack from the card's base data by compounding 10% per level step, truncating to
    /// int at each step. For rating D at level 3 with base 100, the steps go 100, 110, 121. For
    /// higher ratings, each lower rating value i adds four 10% steps and then a 20%, 60%, 80% or
    /// 100% bonus for i 0 to 3. The card's own rating then adds byLevel-1 steps.
    /// </summary>
    int EnchantAttackValue()
    {
        stClientCardData clientCardData;
        CardData.GetData(Target.nUID, out clientCardData);

        int nEnchantAttack = clientCardData.nAttack;

        if(Target.eRating == E_Rating.D)
        {
            for(int i=0; i<Target.byLevel-1; i++)
            {
                nEnchantAttack += (int)(nEnchantAttack * 0.1f);
            }
        }
        else
        {
            for(int i=0; i<(int)Target.eRating+1; i++)
            {
                if(Target.eRating == (E_Rating)i)
                {
                    for(int j=0; j<Target.byLevel-1; j++)
                    {
                        nEnchantAttack += (int)(nEnchantAttack * 0.1f);
                    }
                }
                else
                {
                    for (int j=0; j< 4; ++j)
                        nEnchantAttack += (int)(nEnchantAttack * 0.1f);

                    if (i == 0)
                        nEnchantAttack += (int)(nEnchantAttack * 0.2f);
                    else if (i == 1)
                        nEnchantAttack += (int)(nEnchantAttack * 0.6f);
                    else if (i == 2)
                        nEnchantAttack += (int)(nEnchantAttack * 0.8f);
                    else if (i == 3)
                        nEnchantAttack += (int)(nEnchantAttack * 1.0f);
                }
            }
        }

        return nEnchantAttack;
    }

    /// <summary>
    /// The cost depends on Target's rating, not on the materials: 100, 200, 400, 800 or 1600 for D,
    /// C, B, A or S, multiplied by the material count. Three materials on a B card cost 1200.
    /// Callers must have a Target.
    /// </summary>
    int EnchantMoneyCalculate()
    {
        int nEnchantMoney = 0;

        for(int i=0; i<Pop_MonsterSelect.selection.Count; i++)
        {
            switch(Target.eRating)
            {
                case E_Rating.D:
                    nEnchantMoney += 100;
                    break;
                case E_Rating.C:
                    nEnchantMoney += 200;
                    break;
                case E_Rating.B:
                    nEnchantMoney += 400;
                    break;
                case E_Rating.A:
                    nEnchantMoney += 800;
                    break;
                case E_Rating.S:
                    nEnchantMoney += 1600;
                    break;
            }
        }

        return nEnchantMoney;
    }

    private void ReceiveUI_MonsterLevelUpPage(OneMessage message)
    {
        switch (message.type)
        {
            case OneMessage.Type.MONSTERCARD_LEVELUP_RESULT:
                {
                    // Failures change nothing, so the chosen materials remain for a retry.
                    if (message.result.Equals(OneMessage.ResultCode.RESULT_SUCCESS))
                    {
                        // 통계
                        AchievemenInfoManager.GetInstance().AddCount(2, 7, 1);
                        AchievemenInfoManager.GetInstance().AddCount(7, 2, 1);
                        AchievemenInfoManager.GetInstance().AddCount(8, 3, 1);

                        // Popup events stay disabled until EndAnimation turns them back on.
                        cPopupMgr.EventEnable(false);

                        StartAnimation();

						for (int i = 0; i < CancleBtn.Length; i++)
							CancleBtn[i].enabled = false;

                        // Captured before Copy overwrites the real card with the previewed level.
                        nNowLevel = (int)selectCard.byLevel;
                        // Attack is computed at the previewed level and then copied onto the real
                        // card together with the rest of Target.
                        Target.nAttack = EnchantAttackValue();
                        selectCard.Copy(Target);

                        for (int i = 0; i < Pop_MonsterSelect.selection.Count; ++i)
                        {
                            CharacterStorage.Current.MonsterCardData.Remove(Pop_MonsterSelect.selection[i]);
                        }

                        CharacterStorage.Current.SortCardData();
                        // The shared list is cleared only after its cards have been removed from
                        // storage.
                        Pop_MonsterSelect.selection.Clear();

                        // Charges the cost cached by the last Replace. Recomputing it here would
                        // give 0, because the selection has just been cleared.
                        CharacterStorage.AddGold(-nEnchantMoney, false);

                        ExtensionMethods.Call(OnSort);
                    }
                }
                break;
            default:
                break;
        }
    }

    void StartAnimation()
    {
        myAnimator.SetTrigger("Action");
    }
    void DeleteMaterial(int index)
    {
        material[index].SetIcon(cPopupMgr.GetZeroIcon(), -1, E_Rating.D);
    }

    /// <summary>
    /// Shows the build-up effect only if the level changed. SetTarget then clones the updated card,
    /// so the preview starts from the new level and exp.
    /// </summary>
    void EndAnimation()
    {
        if(selectCard.byLevel != nNowLevel)
        {
            Transform effTr = GameObject.Instantiate(AssetManager.Load<GameObject>("PrefabSkill/UI/UI_effect_buildup")).transform;
            effTr.SetParent(levelUpTarget[0].transform);
            effTr.localPosition = Vector2.zero;
            effTr.localScale = new Vector3(100, 100, 1);
        }

        SetTarget();
        ReplaceMaterial();

        cPopupMgr.EventEnable(true);
    }

    /// <summary>
    /// Checks IsInstance before unregistering the level-up handler.
    /// </summary>
    public void OnDestroy()
    {
        if(NetworkScript.IsInstance)
            NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.MONSTERCARD_LEVELUP_RESULT, null);
    }
    /// <summary>
    /// Clears sprites and fonts before dropping each reference.
    /// </summary>
    public override void Dispose()
    {
        cPopupMgr = null;
        Gauge_Bar = null;
        selectCard = null;
        Target = null;
        OnSort = null;
        myAnimator = null;
        material = null;
        levelUpTarget = null;
        for (int i = 0; i < CancleBtn.Length; ++i)
            CancleBtn[i].sprite = null;
        CancleBtn = null;
        EnchantLevel.font = null;
        EnchantAttack.font = null;
        ResultLevel.font = null;
        ResultAttack.font = null;
        EnchantMoney.font = null;
        EnchantLevel = null;
        EnchantAttack = null;
        ResultLevel = null;
        ResultAttack = null;
        EnchantMoney = null;
    }
}
