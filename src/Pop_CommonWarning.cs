/*
 * A modal warning popup that shows one fixed message chosen by a warning type and passes the
 * pressed button to a handler the caller supplies. The caller picks the text through Replace and
 * assigns OnReult while the popup is shown. SetActive(true) moves the popup into place, brings it
 * to the front through the popup manager and shows the shadow backdrop. SetActive(false) restores
 * the resting position, hides both button images and drops the handler, so nothing from one
 * opening carries over to the next.
 */
using UnityEngine;
using UnityEngine.UI;

/////////////////////////////////////////////////////////////////////////////
///
/// 확인 팝업
/// 
/////////////////////////////////////////////////////////////////////////////

public class Pop_CommonWarning : UI_Root
{
    /// <summary>
    /// >경고창 표시 텍스트
    /// </summary>
    public Text szText;

    // 확인 버튼
    public Button Btn_Ok;

    // 취소 버튼
    public Button Btn_Cancle;

    /// <summary>
    /// >팝업 오픈 시 외부에서 설정하는 결과 처리 함수
    /// </summary>
    public System.Action<Respond> OnReult;

    protected override void Awake()
    {
        base.Awake();
    }

    /// <summary>
    /// Showing and hiding are both routed through here, and each branch undoes what the other one
    /// sets up.
    /// </summary>
    public override void SetActive(bool Active)
    {
        SetActiveObj(Active);
        if (Active)
        {
            // A shown popup sits at world position (0, -9); a hidden one goes back to
            // basePosition, which UI_Root keeps.
            MyTransform.position = new Vector2(0, -9);

            OpenSoundPlay();
            // Raising the sibling index makes this popup draw above the popups already open under
            // the manager.
            cPopupMgr.SetSiblingIndex(MyTransform);
            ShowShadowBG(true);

            OpenEffect();
        }
        else
        {
            MyTransform.position = basePosition;

            // Both button images are switched off on every close. Replace turns the OK image back
            // on, but nothing in this class turns the cancel image on again.
            Btn_Cancle.image.enabled = false;
            Btn_Ok.image.enabled = false;
            // Because the handler is cleared here, a press after reopening without a new handler
            // takes the path that closes the popup.
            OnReult = null;

            ShowShadowBG(false);
        }
    }

    public override void OnBackPressed()
    {
        // Closing goes through the popup manager with this popup's index, not straight to
        // SetActive(false), so the manager's own bookkeeping runs as well.
        cPopupMgr.ShowPopup(
            FenneVo.E_UI_Index.COMMONWARNING,
            false);
    }

    /// <summary>
    /// >버튼 처리
    /// </summary>
    /// <param name="nBtn">확인, 취소, 종료 구분</param>
    public void OnButtonUp(int nBtn)
    {
        // 결과처리 함수 미등록시 팝업 닫는다.
        if (OnReult.Call((Respond)nBtn) == false)
        {
            // This branch runs when Call returns false. When it returns true the popup stays open,
            // and the handler is responsible for closing it.
            OnBackPressed();
        }
    }
    
    /// <summary>
    /// >메시지 변경
    /// </summary>
    public void Replace(FenneVo.E_Warning_Type nType)
    {
        //Close버튼 활성화
        Btn_Ok.image.enabled = true;

        // Any warning type without a case leaves szText holding the message from the previous
        // call, so every type that can be shown needs its own case.
        switch (nType)
        {
            case FenneVo.E_Warning_Type.NONE:
                // NONE shows an empty text box, but the OK image is still switched on above.
                szText.text = string.Empty;
                break;

            // 네트워크 관련
            case FenneVo.E_Warning_Type.SERVER_DISCONNECT:
                // The "\n" in messages forces a line break inside the text box.
                szText.text = "서버와 연결 할 수 없습니다.\n게임이 종료 됩니다.";
                break;

            case FenneVo.E_Warning_Type.AREA_LACK:
                szText.text = "빈 공간이 부족 합니다.";
                break;

            case FenneVo.E_Warning_Type.GOLD_LACK:
                szText.text = "골드가 부족 합니다.";
                break;

            case FenneVo.E_Warning_Type.CASH_LACK:
                szText.text = "보석이 부족 합니다.";
                break;

            case FenneVo.E_Warning_Type.SOUL_LACK:
                szText.text = "소울이 부족 합니다.";
                break;

            case FenneVo.E_Warning_Type.SKILL_LACK:
                szText.text = "스킬 포인트가 부족 합니다.";
                break;

            case FenneVo.E_Warning_Type.COMBI_FOUL:
                szText.text = "합성 조건이 맞지 않습니다.";
                break;

            case FenneVo.E_Warning_Type.MaxLevel:
                szText.text = "최대 레벨입니다.";
                break;
            case FenneVo.E_Warning_Type.SKILL_LEVEL_0:
                // The three SKILL_LEVEL cases give the same message and differ only in the
                // character level shown in brackets: 2, 5 and 10 for levels 0, 1 and 2.
                szText.text = "스킬을 보유하고 있지 않습니다.\n(Lv.2 달성 시, 자동습득)";                                                
                break;

            case FenneVo.E_Warning_Type.SKILL_LEVEL_1:
                szText.text = "스킬을 보유하고 있지 않습니다.\n(Lv.5 달성 시, 자동습득)";                    
                break;

            case FenneVo.E_Warning_Type.SKILL_LEVEL_2:
                szText.text = "스킬을 보유하고 있지 않습니다.\n(Lv.10 달성 시, 자동습득)";                    
                break;           
                
            case FenneVo.E_Warning_Type.SHOP_ITEM_FULL:
                szText.text = "인벤토리가 가득 찼습니다.";
                break;

            case FenneVo.E_Warning_Type.SHOP_PLAYPOINT_FULL:
                szText.text = "스테미너가 가득 찼습니다.";
                break;

            case FenneVo.E_Warning_Type.SKILL_ERROR:
                szText.text = "궁수 스킬은 현재 준비중 입니다.";
                break;


            case FenneVo.E_Warning_Type.PVE_STAGE_ZERO:
                szText.text = "선택한 레이드 보스가 없습니다.";
                break;

            case FenneVo.E_Warning_Type.SHOP_CASH_TEST:
                szText.text = "결제창은 준비 중입니다.";
                break;

            case FenneVo.E_Warning_Type.RADE_POINT_LACK:
                szText.text = "레이드 플레이 포인트가 부족합니다.";
                break;
            case FenneVo.E_Warning_Type.SHOP_RADE_POINT_FULL:
                szText.text = "레이드 플레이 포인트가 가득 찼습니다.";
                break;
            case FenneVo.E_Warning_Type.POST_ALL_READ:
                szText.text = "우편물을 수령 하였습니다.";
                break;
            case FenneVo.E_Warning_Type.BOSSCOMBATPOINT_LACK:
                szText.text = "보스대전 플레이 포인트가 부족합니다.";
                break;
            case FenneVo.E_Warning_Type.BOSSCOMBATPOINT_FULL:
                szText.text = "보스대전 플레이 포인트가 가득 찼습니다.";
                break;

            case FenneVo.E_Warning_Type.TOBECONTINUE:
                szText.text = "개발 진행중 입니다...";
                break;

            case FenneVo.E_Warning_Type.PVPLEVEL:
                // The level limits in these entry messages are text only. This method checks no
                // level; the caller decides when to raise these types.
                szText.text = "PVP는 레벨 5이상 부터 입장가능 합니다.";
                break;
            case FenneVo.E_Warning_Type.BOSSCOMBATLEVEL:
                szText.text = "보스대전은 레벨 3이상 부터 입장가능 합니다.";
                break;
            case FenneVo.E_Warning_Type.RADELEVEL:
                szText.text = "1챕터를 모두 클리어하면 오픈됩니다.";
                break;
            case FenneVo.E_Warning_Type.FRIENDSHIPPOINT_LACK:
                szText.text = "우정 포인트가 부족합니다.";
                break;
            case FenneVo.E_Warning_Type.APPLECABLE_BAY_ITEM:
                szText.text = "해당 아이템을 구매 하였습니다.";
                break;
            case FenneVo.E_Warning_Type.INVAN_SIZE_OVER:
                szText.text = "인벤토리의 공간이 부족합니다.";
                break;
            case FenneVo.E_Warning_Type.PLEASE_PLACE_CARD:
                szText.text = "카드를 배치해주세요.";
                break;
            case FenneVo.E_Warning_Type.POST_TIME_DELETE:
                szText.text = "시간이 지난 우편물 입니다.";
                break;
            case FenneVo.E_Warning_Type.MINE_LEVEL_WARNING:
                szText.text = "마이던전은 15레벨 부터 이용가능 합니다.";
                break;
            case FenneVo.E_Warning_Type.PLAYPOINT_LACK:
                szText.text = "플레이 포인트가 부족 합니다.";
                break;
            case FenneVo.E_Warning_Type.THERE_IS_NO_SEARCH_RESULT:
                szText.text = "해당 플레이어가 없습니다.";
                break;
            case FenneVo.E_Warning_Type.DUNGEON_CARD_ERROR:
                szText.text = "카드 조건이 맞지 않습니다.";
                break;
            case FenneVo.E_Warning_Type.CHARACTER_NOT_SELECT:
                szText.text = "선택된 캐릭터가 없습니다.";
                break;
            case FenneVo.E_Warning_Type.CHARACTERCLONE_NOT_SELECT:
                // This type and the two CHARACTERCREATE failures below cover character creation,
                // and the name-length message states its limits in both scripts.
                szText.text = "동일한 캐릭터가 존재합니다.\n 동일한 캐릭터는 생성 할 수 없습니다.";
                break;
            case FenneVo.E_Warning_Type.CHARACTERCREATE_OVER:
                szText.text = "캐릭터 슬롯 오픈 갯수가 최대 입니다.";
                break;
            case FenneVo.E_Warning_Type.CHARACTERCREATE_FAIL_UNTRUE_NAME:
                szText.text = "사용할 수 없는 언어가 포함되어 있습니다.";
                break;
            case FenneVo.E_Warning_Type.CHARACTERCREATE_FAIL_LONG_NAME:
                szText.text = "캐릭터 이름은 한글8자\n 영문16자 까지 입니다.";
                break;

        }
    }

    public override void OnDestroy()
    {
        // Base teardown runs first, and then the font and the text reference are released. szText
        // must still be assigned here, or this line throws.
        base.OnDestroy();

        this.szText.font = null;
        this.szText = null;
    }
}
