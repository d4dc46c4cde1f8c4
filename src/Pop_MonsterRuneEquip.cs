/*
 * Offers two ways to equip the selected rune onto a monster card: a normal equip, and a cash equip
 * that first checks the player holds at least one unit of cash. Picking either one records the
 * mode in nCashEquip and turns on the rune page highlight. stSelectRune must be set before the
 * popup opens, since opening reads it for the icon and the texts. Unlike the other popups, this
 * one is hidden and reused rather than destroyed.
 */
using UnityEngine;
using UnityEngine.UI;
using FenneVo;
public class Pop_MonsterRuneEquip : UI_Root
{
    #region Public Fields

    public Image RuneIcon;

    public Button equipBtn;
    public Button cashEquipBtn;

    public Text[] RuneInfoText = new Text[4];

    #endregion

    #region Private Fields

    [HideInInspector]
    public FenneVo.stIngameItemData stSelectRune;
    [HideInInspector]
    public int nCashEquip = 0;

    #endregion

    #region Unity Methods

    protected override void Awake()
    {
        base.Awake();
    }

    #endregion

    #region Public Methods

    public override void SetActive(bool Active)
    {
        SetActiveObj(Active);

        if (Active)
        {
            MyTransform.position = new Vector2(-3.5f, -9f);

            OpenSoundPlay();

            cPopupMgr.SetSiblingIndex(MyTransform);
            OpenEffect();
            SetRuneIcon();
            Replace();
        }
        else
        {
            RuneIcon.sprite = null;
            nCashEquip = 0;
            equipBtn.interactable = true;
            cashEquipBtn.interactable = true;
            MyTransform.position = basePosition;
        }
    }

    public override void OnBackPressed()
    {
        // Clears the highlight and selection on the rune page before hiding, so no mode is left
        // pending there.
        cPopupMgr.ui_MonsterCard.ui_RunePage.HighLightOff();

        cPopupMgr.ui_MonsterCard.ui_RunePage.InitSelect();

        cPopupMgr.ShowPopup(E_UI_Index.MONSTERRUNEEQUIP, false);
    }

    /// <summary>
    /// Button 0 picks normal equip, button 1 picks cash equip and button 2 closes. The picked
    /// mode's button is made non-interactable while the other stays usable, so the player can
    /// switch modes.
    /// </summary>
    public void OnButtonUpMain(int nBtn)
    {
        switch (nBtn)
        {
            case 0:
                {
                    nCashEquip = 1;
                    cPopupMgr.ui_MonsterCard.ui_RunePage.HighLightOn();
                    
                    equipBtn.interactable = false;
                    cashEquipBtn.interactable = true;
                }
                break;
            case 1:
                {
                    // With less than one unit of cash, the warning popup is shown and the mode and
                    // both buttons go back to their unpicked state.
                    if (CharacterStorage.CharacCache < 1)
                    {
                        cPopupMgr.ShowPopup ( E_UI_Index.COMMONWARNING, true).GetComponent<Pop_CommonWarning> ().Replace ( E_Warning_Type.CASH_LACK);

                        nCashEquip = 0;
                        equipBtn.interactable = true;
                        cashEquipBtn.interactable = true;

                        return;
                    }

                    nCashEquip = 2;
                    cPopupMgr.ui_MonsterCard.ui_RunePage.HighLightOn();
                    equipBtn.interactable = true;
                    cashEquipBtn.interactable = false;
                }
                break;
            case 2: OnBackPressed(); break;
        }
    }
    #endregion

    #region Private Methods
    
    private void SetRuneIcon()
    {
        RuneIcon.sprite = cPopupMgr.GetItemImg(stSelectRune.nUID);
    }

    /// <summary>
    /// Fills text slots 0, 1 and 3; slot 2 is left as it is, and slot 3 always shows 30.
    /// </summary>
    private void Replace()
    {
        RuneInfoText[0].text = stSelectRune.szName;
        RuneInfoText[1].text = FenneVo.COptionFunction.RuneOptionFunction(stSelectRune.nUID);
        RuneInfoText[3].text = 30.ToString();
    }

    #endregion

    public override void OnDestroy()
    {
        base.OnDestroy();

        RuneIcon.sprite = null;

        RuneIcon = null;
        for (int i = 0; i < RuneInfoText.Length; i++)
        {
            RuneInfoText[i].font = null;
        }
        RuneInfoText = null;
    }
}
