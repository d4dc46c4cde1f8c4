/*
 * Builds and runs a modal system message popup: OpenPopup takes an E_Type, picks the preset text
 * and size for it, and then calls SetUIAlignment, which decides which buttons, spinner, cost row
 * or bug report input are shown. Opening plays a scale-up animation, or a fade-in for Toast, and
 * Close plays the reverse and then destroys the object. A button press goes through OnButtonUp,
 * which checks with GlobalController that this is the popup in front, then passes the button index
 * as E_SP to the registered callback and closes the popup when the callback returns false.
 * OnBackPressed maps the device back key onto the same path, and OnDestroy tells GlobalController
 * that the popup is gone.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SystemPopUp : CWindowSound
{
    /// <summary>
    /// Popup presets chosen in OpenPopup. RequestGold, RequestGem and RequestRevivalTicket must
    /// stay adjacent and in this order, because OpenPopup maps them onto UIAlignment by offset.
    /// </summary>
    public enum E_Type
    {
        None,
        Info,
        Ok_Cancle,
        DisConnect,
        CheckTheNetwork,
        ServerError,
        ReConnectGiveup,
        WifiAdvice,
        AccountIsUsed,
        PVPCancel,
        PVECancel,
        DeleteCharacter,
        ApplicationQuit,
        WaiteProgress,
        Waite,
        AgreeDGCreate,	    //던전 생성 확인
        PlayPointLack,	    //플레이 포인트 부족
        PlayCountLack,      //PlayPoint 횟수 없음
        RadePointLack,	    //레이드 포인트 부족
        RadeCountLack,		//레이드 횟수 없음
        PvBPointLack,		//보스대전 횟수 없음
        GemLack,		    //보석 없음
        DungeonCardRuneWarning,
        Toast,
        RequestGold,
        RequestGem,
        RequestRevivalTicket,
        ClearTicketLack,    //섬멸권 부족
        PlayPointBuyCoutLack,//플레이포인트 충전횟수 없음
        PlayCountResetLack,	 //플레이 리셋횟수 없음
        WorldMapChapterLock, //맵 난이도 없음
        VIPLevelLack,		 //VIP레벨 부족
        BugReport,			 //버그 리포팅
        PvpWinCountOver,	 //PVP 승리 카운트 지났을 때
        StageTutorialSkip,	 //튜토리얼 스킵
    }

    /// <summary>
    /// Button and widget layouts applied by SetUIAlignment. Gold, Gem and Revival must stay
    /// adjacent, in the same order as the matching E_Type values, and must match the indices of
    /// gold_gem_revival.
    /// </summary>
    public enum UIAlignment
    {
        None,
        Progress,
        Progress_Cancle,
        Maching_Cancle,
        Ok,
        Cancel,
        Ok_Cancle,
        Gold,
        Gem,
        Revival,
        BugReport
    }

    public E_Type type;
    public UIAlignment uiAlignment;
    public Text txtSystem;
    public Button Btn_Ok;
    public Button Btn_Cancel;
    public Image Img_Progress;
    public Transform trfProgress;
    public GameObject request;
    public Image requestItem;
    public Text requestValue;
    /// <summary>
    /// Icons for the cost row, indexed by the alignment's offset from UIAlignment.Gold: 0 for Gold,
    /// 1 for Gem, 2 for Revival.
    /// </summary>
    public Sprite[] gold_gem_revival = new Sprite[3];
    public int Count = 0;

    private RectTransform Rtrf_Ok;
    private RectTransform Rtrf_Cancel;
    private RectTransform MyRectTransform;
    /// <summary>
    /// Images under the first child, collected once in Awake. PopupShowing tints them together with
    /// the text to fade a Toast.
    /// </summary>
    private Image[] grounds = null;

    /// <summary>
    /// Handlers receive the popup and the pressed button. Its return value decides whether the
    /// popup stays open.
    /// </summary>
    private System.Action<SystemPopUp, E_SP> onButtonUp;

    /// <summary>
    /// Caches the RectTransforms that the layout code moves, and hides both button graphics until
    /// SetUIAlignment shows the ones the chosen layout needs. The serialized references must be
    /// assigned before this runs, or it fails on the first missing one.
    /// </summary>
    public void Awake()
    {
        MyRectTransform = GetComponent<RectTransform>();
        Rtrf_Ok = Btn_Ok.GetComponent<RectTransform>();
        Rtrf_Cancel = Btn_Cancel.GetComponent<RectTransform>();
        grounds = transform.GetChild(0).GetComponentsInChildren<Image>(); ;

        Btn_Ok.targetGraphic.enabled = false;
        Btn_Cancel.targetGraphic.enabled = false;
        txtSystem.alignment = TextAnchor.MiddleCenter;
        txtSystem.font = GlobalController.mainFont;
        requestValue.font = GlobalController.mainFont;

        Img_Progress.enabled = false;
    }

    //-----------------------------------------------------------------------
    //	PopUpOpen
    //-----------------------------------------------------------------------
    public void OpenPopup(E_Type eType, string addString = null, System.Action<SystemPopUp, E_SP> onButtonUp = null)
    {
        type = eType;
        // The open animation starts before the layout is set. It runs by name so that Close can
        // stop it by the same name.
        if (type == E_Type.Toast)
        {
            StartCoroutine("PopupShowing", true);
        }
        else
        {
            StartCoroutine("PopupEffect", true);
        }

        switch (type)
        {
            // Info has no preset text, so the size is fitted to the text afterwards by AutoRect.
            case E_Type.Info:
                SetUIAlignment(UIAlignment.Ok);
                StartCoroutine(AutoRect());
                break;
            case E_Type.Ok_Cancle:
                SetUIAlignment(UIAlignment.Ok_Cancle);
                break;
            case E_Type.DisConnect:
                SetText("서버와 연결이 끊어졌습니다.\r\n\r\n재접속 시도", TextAnchor.UpperCenter);
                SetUIAlignment(UIAlignment.Ok_Cancle);
                break;
            case E_Type.CheckTheNetwork:
                SetRect(450f, 200f);
                SetText("네트워크 상태를 체크해주세요.\r\n게임을 종료 합니다.", TextAnchor.UpperCenter);
                SetUIAlignment(UIAlignment.Ok);
                break;
            case E_Type.ServerError:
                SetUIAlignment(UIAlignment.Ok);
                break;
            case E_Type.ReConnectGiveup:
                SetFontSize(25);
                SetText("게임을 종료 합니다.", TextAnchor.MiddleCenter);
                SetUIAlignment(UIAlignment.Ok);
                break;
            case E_Type.WifiAdvice:
                SetUIAlignment(UIAlignment.Ok_Cancle);
                break;
            case E_Type.AccountIsUsed:
                SetRect(485f, 275f);
                SetText("이미 연동된 계정입니다.\r\n해당 계정으로 로그인하는 경우\r\n<color=red>현재 플레이 정보는 삭제</color>됩니다.\r\n\r\n<color=yellow>로그인 하시겠습니까?</color>", TextAnchor.MiddleCenter);
                txtSystem.gameObject.AddComponent<Outline>();
                txtSystem.gameObject.AddComponent<Outline>();
                txtSystem.alignment = TextAnchor.UpperCenter;
                SetUIAlignment(UIAlignment.Ok_Cancle);
                break;
            case E_Type.PVPCancel:
                SetFontSize(25);
                SetText("PVP 매칭중입니다.", TextAnchor.MiddleCenter);
                SetUIAlignment(UIAlignment.Maching_Cancle);
                break;
            case E_Type.PVECancel:
                SetFontSize(25);
                SetText("레이드 매칭중입니다.", TextAnchor.MiddleCenter);
                SetUIAlignment(UIAlignment.Maching_Cancle);
                break;
            case E_Type.DeleteCharacter:
                SetRect(400f, 200f);
                SetText("캐릭터를 삭제 하시겠습니까?", TextAnchor.MiddleCenter);
                SetUIAlignment(UIAlignment.Ok_Cancle);
                break;

            case E_Type.ApplicationQuit:
                SetFontSize(25);
                SetText("게임을 종료하시겠습니까?", TextAnchor.MiddleCenter);
                SetUIAlignment(UIAlignment.Ok_Cancle);
                break;

            case E_Type.WaiteProgress:
                txtSystem.alignment = TextAnchor.UpperCenter;
                SetUIAlignment(UIAlignment.Progress);
                break;
            case E_Type.Waite:
                SetRect(500f, 150f);
                SetUIAlignment(UIAlignment.None);
                break;
            case E_Type.AgreeDGCreate:
                SetText("한 번 만들어진 던전은\r\n<color=red>위치 변경</color> 및 <color=red>삭제</color>가 불가능합니다.\r\n선택한 던전을 만드시겠습니까 ? ", TextAnchor.MiddleCenter);
                SetUIAlignment(UIAlignment.Ok_Cancle);
                break;

            case E_Type.PlayPointLack:
                SetText("플레이 포인트가 부족합니다.\r\n상점으로 이동하시겠습니까?", TextAnchor.MiddleCenter);
                SetUIAlignment(UIAlignment.Ok_Cancle);
                break;
            case E_Type.PlayCountLack:
                SetText("금일 플레이 횟수를 초과했습니다.\r\n상점으로 이동하시겠습니까?", TextAnchor.MiddleCenter);
                SetUIAlignment(UIAlignment.Ok_Cancle);
                break;
            case E_Type.RadePointLack:
                SetText("레이드 포인트가 부족합니다.\r\n구매를 하시겠습니까?", TextAnchor.MiddleCenter);
                SetUIAlignment(UIAlignment.Ok_Cancle);
                break;
            case E_Type.RadeCountLack:
                SetText("금일 포인트 충전 횟수를 초과했습니다.\r\n상점으로 이동하시겠습니까?", TextAnchor.MiddleCenter);
                SetUIAlignment(UIAlignment.Ok_Cancle);
                break;
            case E_Type.GemLack:
                SetText("보석이 부족합니다.\r\n상점으로 이동하시겠습니까?", TextAnchor.MiddleCenter);
                SetUIAlignment(UIAlignment.Ok_Cancle);
                break;
            case E_Type.PvBPointLack:
                SetText("보스대전은 하루 5회만 \r\n플레이 가능 합니다.", TextAnchor.MiddleCenter);
                SetUIAlignment(UIAlignment.Ok);
                break;
            case E_Type.DungeonCardRuneWarning:
                SetText("선택된 몬스터 카드에 룬이 박혀 있습니다.\r\n계속 진행하시겠습니까?", TextAnchor.MiddleCenter);
                SetUIAlignment(UIAlignment.Ok_Cancle);
                break;
            case E_Type.Toast:
                SetPosition(new Vector2(0f, 100f));
                SetRect(500f, 100f);
                SetUIAlignment(UIAlignment.None);
                break;
            case E_Type.RequestGold:
            case E_Type.RequestGem:
            case E_Type.RequestRevivalTicket:
                // Maps the request type onto a layout by offset: RequestGem is one step after
                // RequestGold, so it gives UIAlignment.Gold + 1, which is Gem.
                SetUIAlignment(UIAlignment.Gold + (type - E_Type.RequestGold));
                break;
            case E_Type.ClearTicketLack:
                SetText("섬멸권이 부족합니다.", TextAnchor.MiddleCenter);
                SetUIAlignment(UIAlignment.Ok);
                break;
            case E_Type.PlayPointBuyCoutLack:
                SetText("오늘 충전 횟수를 다 소비하였습니다. \r\nVIP 등급이 높아지면 충전횟수를 증가시킬 수 있습니다.\r\n상점으로 이동하시겠습니까?", TextAnchor.MiddleCenter);
                SetUIAlignment(UIAlignment.Ok_Cancle);
                break;

            case E_Type.PlayCountResetLack:
                SetText("플레이 리셋 횟수를 초과했습니다.\r\nVIP 등급이 높아지면 리셋횟수를 증가시킬 수 있습니다.\r\n상점으로 이동하시겠습니까?", TextAnchor.MiddleCenter);
                SetUIAlignment(UIAlignment.Ok_Cancle);
                break;
            case E_Type.WorldMapChapterLock:
                SetUIAlignment(UIAlignment.Ok);
                break;
            case E_Type.VIPLevelLack:
                SetText("VIP등급이 부족합니다.\r\n상점으로 이동하시겠습니까?", TextAnchor.MiddleCenter);
                SetUIAlignment(UIAlignment.Ok_Cancle);
                break;
            case E_Type.BugReport:
                SetUIAlignment(UIAlignment.BugReport);
                break;
            case E_Type.PvpWinCountOver:
                SetText("PVP 승리 횟수가 20회를 초과하였습니다.\r\n오늘은 더 이상[ PVP 보상 소울]을 획득 할 수 없습니다.(PVP 포인트는 획득가능)\r\n그래도 진행 하시겠습니까?", TextAnchor.MiddleCenter);
                SetUIAlignment(UIAlignment.Ok_Cancle);
                break;
            case E_Type.StageTutorialSkip:
                SetText("튜토리얼을 완료하면 보석 50개를 드립니다.\r\n스킵을 하시면 보상을 받을 수 없습니다.\r\n그래도 스킵 하시겠습니까?", TextAnchor.MiddleCenter);
                SetUIAlignment(UIAlignment.Ok_Cancle);
                break;
            default:

                break;
        }

        // Appending after the switch means AutoRect, which waits one frame, measures the preset
        // text and the added text together.
        if (!string.IsNullOrEmpty(addString))
        {
            AddText(addString);
        }
        // Handlers are added with +=, so a second OpenPopup on the same popup keeps the earlier
        // handler as well.
        if (onButtonUp != null)
        {
            this.onButtonUp += onButtonUp;
        }
    }

    /// <summary>
    /// Waits one frame so that preferredWidth and preferredHeight reflect text set later in
    /// OpenPopup. It then adds 160 of padding and clamps the size. For example, a preferred size of
    /// 500 by 30 gives a width of 660 and a height of 190, which is clamped up to 220.
    /// </summary>
    private IEnumerator AutoRect()
    {
        yield return null;

        float widht = Mathf.Clamp(txtSystem.preferredWidth + 160, 300, 800);
        float height = Mathf.Clamp(txtSystem.preferredHeight + 160, 220, 600);
        MyRectTransform.sizeDelta = new Vector2(widht, height);
    }
    //-----------------------------------------------------------------------
    //	PopUp 크기를 변경한다.
    //-----------------------------------------------------------------------
    IEnumerator PopupEffect(bool Open)
    {
        float fScaleValue = Open ? 0 : 1;       //Open에 따른 Scale을 결정해 줌
        float speed = Open ? 5 : -5;

        while (true)
        {
            MyRectTransform.localScale = new Vector2(fScaleValue, fScaleValue);
            yield return new WaitForEndOfFrame();
            fScaleValue += Time.unscaledDeltaTime * speed;

            // The overshoot past 0 or 1 is snapped back to the exact end value, so the final scale
            // is never left at a value such as 1.03.
            if (fScaleValue > 1 || fScaleValue < 0)
            {
                fScaleValue = Open ? 1 : 0;
                MyRectTransform.localScale = new Vector2(fScaleValue, fScaleValue);
                break;
            }
        }
        // Only the closing run destroys the object. Close relies on this to finish the popup.
        if (!Open)
            Destroy(gameObject);
    }
    //-----------------------------------------------------------------------
    //	PopUp 투명도를 변경한다.
    //-----------------------------------------------------------------------
    IEnumerator PopupShowing(bool Open)
    {
        float fScaleValue = Open ? 0 : 1;       //Open에 따른 알파값을 결정해 줌
        float speed = Open ? 2f : -2f;

        while (true)
        {
            Color newColor = new Color(1, 1, 1, fScaleValue);
            for (int i = 0; i < grounds.Length; i++)
            {
                grounds[i].color = newColor;
            }
            txtSystem.color = newColor;
            yield return new WaitForEndOfFrame();
            fScaleValue += Time.unscaledDeltaTime * speed;

            if (fScaleValue > 1 || fScaleValue < 0)
            {
                // The end value is applied as opaque white whether the popup is opening or
                // closing. The object is destroyed right after a close, so the closed alpha is
                // never seen.
                fScaleValue = Open ? 1 : 0;
                for (int i = 0; i < grounds.Length; i++)
                {
                    grounds[i].color = Color.white;
                }
                txtSystem.color = Color.white;
                break;
            }
        }
        if (Open)
        {
            yield return new WaitForSeconds(1f);
            Close();
        }
        else
            Destroy(gameObject);
    }
    //-----------------------------------------------------------------------
    /// <summary>		시스템 메시지 팝업창의 UI 배치형태를 결정	</summary>
    //-----------------------------------------------------------------------
    public void SetUIAlignment(UIAlignment alignment)
    {
        uiAlignment = alignment;

        ProgressAnimate(false);

        Btn_Ok.targetGraphic.enabled = false;
        Btn_Cancel.targetGraphic.enabled = false;
        request.SetActive(false);
        switch (alignment)
        {
            // Spinner only, with no buttons. OnBackPressed ignores the back key for this layout.
            case UIAlignment.Progress:
                ProgressAnimate(true);
                break;
            // Moves the spinner to the lower right at half size and centres the single cancel
            // button.
            case UIAlignment.Progress_Cancle:
                ProgressAnimate(true);
                ((RectTransform)trfProgress).anchoredPosition = new Vector2(195f, -65f);
                trfProgress.localScale = new Vector3(0.5f, 0.5f, 1f);
                Btn_Cancel.interactable = true;
                Btn_Cancel.targetGraphic.enabled = true;
                Rtrf_Cancel.anchoredPosition = new Vector2(0f, Rtrf_Cancel.anchoredPosition.y);
                break;
            // Places the spinner as in Progress_Cancle but does not start its rotation. Instead it
            // adds an instance of the Progress_matching asset as a child, centred on the popup.
            case UIAlignment.Maching_Cancle:
                ((RectTransform)trfProgress).anchoredPosition = new Vector2(195f, -65f);
                trfProgress.localScale = new Vector3(0.5f, 0.5f, 1f);
                Btn_Cancel.interactable = true;
                Btn_Cancel.targetGraphic.enabled = true;
                Rtrf_Cancel.anchoredPosition = new Vector2(0f, Rtrf_Cancel.anchoredPosition.y);
                Transform tr = Instantiate(AssetManager.Load<GameObject>("Progress_matching")).transform;
                tr.SetParent(MyRectTransform);
                tr.localPosition = Vector2.zero;
                tr.localScale = Vector3.one;
                break;
            // A single button is centred by setting x to 0 and keeping the y from the prefab.
            case UIAlignment.Ok:
                Btn_Ok.interactable = true;
                Btn_Ok.targetGraphic.enabled = true;
                Rtrf_Ok.anchoredPosition = new Vector2(0f, Rtrf_Ok.anchoredPosition.y);
                break;
            case UIAlignment.Cancel:
                Btn_Cancel.interactable = true;
                Btn_Cancel.targetGraphic.enabled = true;
                Rtrf_Cancel.anchoredPosition = new Vector2(0f, Rtrf_Cancel.anchoredPosition.y);
                break;
            // Two buttons are placed symmetrically at x = -90 and +90.
            case UIAlignment.Ok_Cancle:
                Btn_Ok.interactable = true;
                Btn_Ok.targetGraphic.enabled = true;
                Btn_Cancel.interactable = true;
                Btn_Cancel.targetGraphic.enabled = true;
                Rtrf_Ok.anchoredPosition = new Vector2(-90f, Rtrf_Ok.anchoredPosition.y);
                Rtrf_Cancel.anchoredPosition = new Vector2(90f, Rtrf_Cancel.anchoredPosition.y);
                break;
            // With no buttons, the text box is centred and given a fixed 400 by 80 area.
            case UIAlignment.None:
                txtSystem.rectTransform.anchoredPosition = Vector2.zero;
                txtSystem.rectTransform.sizeDelta = new Vector2(400f, 80f);
                break;

            // Confirm and cancel buttons plus the cost row. The icon index is the offset from
            // Gold, so Revival picks gold_gem_revival[2]. The amount is filled in separately
            // through SetRequestValue.
            case UIAlignment.Gold:
            case UIAlignment.Gem:
            case UIAlignment.Revival:
                Btn_Ok.interactable = true;
                Btn_Ok.targetGraphic.enabled = true;
                Btn_Cancel.interactable = true;
                Btn_Cancel.targetGraphic.enabled = true;
                Rtrf_Ok.anchoredPosition = new Vector2(-90f, Rtrf_Ok.anchoredPosition.y);
                Rtrf_Cancel.anchoredPosition = new Vector2(90f, Rtrf_Cancel.anchoredPosition.y);
                txtSystem.alignment = TextAnchor.UpperCenter;
                request.SetActive(true);
                requestItem.sprite = gold_gem_revival[alignment - UIAlignment.Gold];
                break;
            // Enlarges the popup to 440 by 500, pushes the text to the bottom and adds an input
            // field from the speechbubble resource. The prompt put into the field here is the same
            // string that InputChecknSendReport compares against.
            case UIAlignment.BugReport:
                Btn_Ok.interactable = true;
                Btn_Ok.targetGraphic.enabled = true;
                Btn_Cancel.interactable = true;
                Btn_Cancel.targetGraphic.enabled = true;
                Rtrf_Ok.anchoredPosition = new Vector2(-90f, Rtrf_Ok.anchoredPosition.y);
                Rtrf_Cancel.anchoredPosition = new Vector2(90f, Rtrf_Cancel.anchoredPosition.y);
                MyRectTransform.sizeDelta = new Vector2(440f, 500f);
                txtSystem.rectTransform.anchoredPosition = Vector2.zero;
                txtSystem.alignment = TextAnchor.LowerCenter;
                RectTransform speechbubblePrefab = Instantiate(Resources.Load<RectTransform>("speechbubble"));
                speechbubblePrefab.SetParent(MyRectTransform);
                speechbubblePrefab.anchoredPosition = new Vector2(0, 60f);
                speechbubblePrefab.localScale = Vector2.one;
                InputField speechbubbleTXT = speechbubblePrefab.GetComponentInChildren<InputField>();
                speechbubbleTXT.text = "증상을 200자 내외로 작성해 주세요.";
                break;
        }
    }
    //-----------------------------------------------------------------------
    /// <summary>		프로그레스바 처리	</summary>
    //-----------------------------------------------------------------------
    public void ProgressAnimate(bool start)
    {
        Img_Progress.enabled = start;
        if (start)
            StartCoroutine("ProgressAnimateRoutine");
        else
            StopCoroutine("ProgressAnimateRoutine");
    }

    /// <summary>
    /// Rotates the spinner clockwise at 350 degrees per second of unscaled time until it is
    /// stopped.
    /// </summary>
    IEnumerator ProgressAnimateRoutine()
    {
        while (true)
        {
            trfProgress.Rotate(Vector3.forward, -Time.unscaledDeltaTime * 350);
            yield return new WaitForEndOfFrame();
        }
    }

    public void SetPosition(Vector2 anchoredPosition)
    {
        MyRectTransform.anchoredPosition = anchoredPosition;
    }

    /// <summary>
    /// Sets the size of the whole popup. AutoRect and the BugReport layout can later overwrite it.
    /// </summary>
    public void SetRect(float Width, float Height)
    {
        MyRectTransform.sizeDelta = new Vector2(Width, Height);
    }

    public void SetText(string strText, TextAnchor alignment = TextAnchor.MiddleCenter)
    {
        txtSystem.text = strText;
        txtSystem.alignment = alignment;
    }

    public void AddText(string strText)
    {
        txtSystem.text += strText;
    }

    public void SetFontSize(int size)
    {
        txtSystem.fontSize = size;
    }

    public void SetRequestValue(int value)
    {
        requestValue.text = value.ToString();
    }

    /// <summary>
    /// The quit confirmation ignores the back key. Ok sends button 0 and the cancel layouts send
    /// button 1, each only while that button is still interactable, so a second back press after a
    /// click does nothing. Layouts without a case here, such as the matching, cost and bug report
    /// layouts, ignore the back key.
    /// </summary>
    public void OnBackPressed()
    {
        if (type == E_Type.ApplicationQuit)
            return;
        switch (uiAlignment)
        {
            case UIAlignment.Progress:
                break;
            case UIAlignment.Ok:
                if (Btn_Ok.interactable == false)
                    return;
                OnButtonUp(0);
                break;
            case UIAlignment.Cancel:
                if (Btn_Cancel.interactable == false)
                    return;
                OnButtonUp(1);
                break;
            case UIAlignment.Ok_Cancle:
                if (Btn_Cancel.interactable == false)
                    return;
                OnButtonUp(1);
                break;
        }

    }

    /// <summary>
    /// The button index is 0 for confirm and 1 for cancel, and it is cast directly to E_SP. A press
    /// is ignored unless GlobalController reports this popup as the first one. The pressed button
    /// is then disabled so that a repeated press of the same button is refused by OnBackPressed.
    /// </summary>
    public void OnButtonUp(int nBtn)
    {
        if (GlobalController.IsFirstPopup(this) == false)
            return;

        if (nBtn == 0)
            Btn_Ok.interactable = false;
        else if (nBtn == 1)
            Btn_Cancel.interactable = false;

        //type마다 다른 기능 동작
        if (type == E_Type.BugReport && nBtn == 0)
        {
            InputChecknSendReport();
        }

        // The popup closes itself only when Call returns false. A handler that returns true leaves
        // the popup open, and closing it is then up to the handler.
        if (onButtonUp.Call(this, (E_SP)nBtn) == false)
            Close();
    }

    /// <summary>
    /// If the user never replaced the prompt text, an empty string is sent in its place.
    /// </summary>
    private void InputChecknSendReport()
    {
        var go = gameObject.GetComponentInChildren<InputField>();
        if (go.text == "증상을 200자 내외로 작성해 주세요.")
            go.text = string.Empty;
        GlobalController.Instance.SendBugReport(go.text);
    }

    /// <summary>
    /// Picks the exit that matches how the popup opened. A Toast fades out, Waite has no open
    /// animation to reverse and is destroyed at once, and every other type scales down. Stopping
    /// the opening coroutine first keeps a close during the open animation from running against it.
    /// </summary>
    public void Close()
    {
        if (type == E_Type.Toast)
        {
            StopCoroutine("PopupShowing");
            StartCoroutine("PopupShowing", false);
        }
        else if (type == E_Type.Waite)
        {
            Destroy(gameObject);
        }
        else
        {
            StopCoroutine("PopupEffect");
            StartCoroutine("PopupEffect", false);
        }
    }

    /// <summary>
    /// Reports the destruction to GlobalController only while its instance exists.
    /// </summary>
    public void OnDestroy()
    {
        if (GlobalController.IsInstance)
            GlobalController.Instance.onDestroyPopUp(this);

        //Android, iOS 메모리 누수 방지
        txtSystem.font = null;
        // After these references are cleared, no other method of this popup may be called.
        txtSystem = null;
        Btn_Ok = null;
        Btn_Cancel = null;
        Img_Progress = null;
        trfProgress = null;
        Rtrf_Ok = null;
        Rtrf_Cancel = null;
        MyRectTransform = null;

        onButtonUp = null;
    }
}
