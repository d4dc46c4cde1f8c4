/*
 * Confirmation popup for spending currency. Replace(type) sets the message, cost, currency icon
 * and panel size, and decides whether OK is enabled. A button press forwards its index as a
 * Respond to CashQuestionFunc and then closes the popup. For the STAR type, nSelectIndex must be
 * set before Replace is called, because it picks the sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class Pop_QuestionCash : UI_Root
{
    public Text szText;
    public Text szMoneyText;
    public Transform trfOKBtn;
    private Button BtnOK;
    public Image ADSImage;
    [HideInInspector]
    public int nSelectIndex;
    public GameObject[] CashImage = new GameObject[4];

    public System.Action<Respond> CashQuestionFunc;

    protected override void Awake()
    {
        base.Awake();
        // Caches the Button so Replace can toggle its interactable flag.
        BtnOK = trfOKBtn.GetComponent<Button>();
    }
    public override void SetActive(bool bActive)
    {
        SetActiveObj(bActive);
        if (bActive)
        {
            MyTransform.position = new Vector2(0f, -9f);
            OpenSoundPlay();
            cPopupMgr.SetSiblingIndex(MyTransform);
            ShowShadowBG(true);
            OpenEffect();
        }
        else
        {
            ADSImage.sprite = null;
            MyTransform.position = basePosition;
            ShowShadowBG(false);
        }
    }
    public override void OnBackPressed()
    {
        cPopupMgr.ShowPopup(FenneVo.E_UI_Index.QUESTIONCASH, false);
    }
    /// <summary>
    /// The button index is cast directly to Respond, so the Inspector indices must match Respond's
    /// values.
    /// </summary>
    public void OnButtonUp(int nBtn)
    {
        (CashQuestionFunc).Call((Respond)nBtn);
        OnBackPressed();
    }
    public void Replace(FenneVo.E_CashQuestion_Type nType)
    {
        // All four currency icons are hidden first, and then at most one is shown for the chosen
        // type.
        for (int i = 0; i < 4; i++)
        {
            CashImage[i].SetActive(false);
        }

        // Re-enabled on every call because a previous cost check may have disabled it.
        BtnOK.interactable = true;

        if (nType == FenneVo.E_CashQuestion_Type.STAR)
        {
            ADSImage.gameObject.SetActive(true);
            RectTransform rtTransform = (RectTransform)MyTransform;
            // STAR uses a taller 550x600 panel that shows an image; every other type uses 485x248.
            rtTransform.sizeDelta = new Vector2(550f, 600f);
            Sprite[] sprArray = AssetManager.LoadAll<Sprite>(string.Format("UI_Image/ui_popup_starshop"));
            // The sheet's sprites are indexed by nSelectIndex.
            ADSImage.sprite = sprArray[nSelectIndex];
        }
        else
        {
            ADSImage.gameObject.SetActive(false);
            RectTransform rtTransform = (RectTransform)MyTransform;
            rtTransform.sizeDelta = new Vector2(485f, 248f);
        }
        switch (nType)
        {
            case FenneVo.E_CashQuestion_Type.NONE:
                szText.text = string.Empty;
                break;
            case FenneVo.E_CashQuestion_Type.SKILL_RESET:
                CashImage[0].SetActive(true);
                szText.text = "스킬을 초기화 하시겠습니까?";
                szMoneyText.text = CharacterStorage.Current.GetSkillResetCost().ToString();
                // OK is disabled when CharacCache is below the cost, so the player cannot confirm
                // a purchase they cannot afford.
                if (CharacterStorage.CharacCache < CharacterStorage.Current.GetSkillResetCost())
                {
                    BtnOK.interactable = false;
                }
                break;
            case FenneVo.E_CashQuestion_Type.STORAGE_PLUS:
                CashImage[0].SetActive(true);
                szText.text = "창고를 확장 하시겠습니까?";
                szMoneyText.text = CharacterStorage.Current.GetStoragePlusCost().ToString();
                if (CharacterStorage.CharacCache < CharacterStorage.Current.GetStoragePlusCost())
                {
                    BtnOK.interactable = false;
                }
                break;
            case FenneVo.E_CashQuestion_Type.SHOP_BUY:
                CashImage[0].SetActive(true);
                szText.text = "아이템을 구매 하시겠습니까?";
                break;
            case FenneVo.E_CashQuestion_Type.SHOP_BUY_CASH:
                CashImage[1].SetActive(true);
                szText.text = "아이템을 구매 하시겠습니까?";
                break;
            case FenneVo.E_CashQuestion_Type.SHOP_BUY_FRIENDSHIP:
                CashImage[2].SetActive(true);
                szText.text = "아이템을 구매 하시겠습니까?";
                break;
            // Only the icon changes here, so szText keeps whatever the previous call set.
            case FenneVo.E_CashQuestion_Type.CASH:
                CashImage[0].SetActive(true);
                break;
            case FenneVo.E_CashQuestion_Type.STAR:
                szText.text = string.Empty;
                szMoneyText.text = string.Empty;
                break;
        }
    }
    public override void OnDestroy()
    {
        base.OnDestroy();

        szText.font = null;
        szMoneyText.font = null;
        szText = null;
        szMoneyText = null;
        trfOKBtn = null;
        BtnOK = null;
        ADSImage.sprite = null;
        ADSImage = null;
        CashQuestionFunc = null;
    }
}
