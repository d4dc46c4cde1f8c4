/*
 * A confirmation popup for selling equipment or cards, or buying an item. nSellType chooses
 * between the sell and buy buttons and picks the message. The caller sets nSellMoney and
 * nSellType, then calls Replace. A button press reports the choice through OnResult and then
 * closes the popup, clearing the equipment screen's selection as it does.
 */
using UnityEngine;
using UnityEngine.UI;
using FenneVo;

public class Pop_EquipItemSell : UI_Root
{
    public Button BuyBtn;
    public Button SellBtn;
    public Button CancelBtn;
    public Text TextMoney;
    public Text TextMessage;
     
    [HideInInspector]
    public int nSellMoney;
    [HideInInspector]
    public int nSellType;
    /// <summary>
    /// >팝업 오픈 시 외부에서 설정하는 결과 처리 함수
    /// </summary>
    public System.Action<Respond> OnResult;

    protected override void Awake()
    {
        base.Awake();
    }

    public override void SetActive(bool Active)
    {
        SetActiveObj(Active);
        if (Active)
        {            
            MyTransform.position = new Vector2(0, -9);

            OpenSoundPlay();
            cPopupMgr.SetSiblingIndex(MyTransform);
            ShowShadowBG(true);
            OpenEffect();
        }
        else
        {
            MyTransform.position = basePosition;
            ShowShadowBG(false);
        }
    }

    public override void OnBackPressed()
    {
        // Passing -1 clears the selection on the equipment screen before this popup is hidden.
        cPopupMgr.ui_Equipment.SelectItemCheck(-1);
        cPopupMgr.ShowPopup(E_UI_Index.EQUIPITEMINFO_SELL, false);
    }

    /// <summary>
    /// >버튼 처리
    /// </summary>
    /// <param name="nBtn">판매, 취소</param>
    public void OnButtonUp(int nBtn)
    {
        // The handler runs first, and the popup then closes on every press, so the handler sees
        // the popup still open and need not close it.
        OnResult.Call((Respond)nBtn);
        OnBackPressed();
    }

    public void Replace()
    {
        // 10 is the boundary: 10 still shows the sell button and 11 shows the buy button.
        if (nSellType <= 10)
        {
            SellBtn.gameObject.SetActive(true);
            BuyBtn.gameObject.SetActive(false);
        }
        else
        {
            SellBtn.gameObject.SetActive(false);
            BuyBtn.gameObject.SetActive(true);
        }
        TextMoney.text = this.nSellMoney.ToString();
        // Types 4 to 10 match no branch, so the message from the previous call stays in place.
        if (nSellType == 0 || nSellType == 1 || nSellType == 2)
        {
            this.TextMessage.text = "선택한 장비를 판매 하시겠습니까?";
        }
        else if (nSellType == 3)
        {
            this.TextMessage.text = "선택한 카드를 판매 하시겠습니까?";
        }
        else if (nSellType > 10)
        {
            this.TextMessage.text = "선택한 아이템을 구매 하시겠습니까?";
        }
    }

    public override void OnDestroy()
    {
        base.OnDestroy();

        this.BuyBtn = null;
        this.SellBtn = null;
        this.CancelBtn = null;

        // The text fields are null-checked here, unlike the buttons, so teardown still completes
        // when either one is unassigned.
        if (TextMoney != null)
        {
            this.TextMoney.font = null;
            this.TextMoney = null;
        }
        if (TextMessage != null)
        {
            this.TextMessage.font = null;
            this.TextMessage = null;
        }
        OnResult = null;
    }
}
