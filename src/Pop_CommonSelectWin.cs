/*
 * Shows a yes/no confirmation whose text depends on nType. OK runs ChoiceFunction and then closes
 * the popup, while cancel only closes it. nType and ChoiceFunction must be set before
 * SetActive(true), because opening calls Replace to choose the message.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using FenneVo;

public class Pop_CommonSelectWin : UI_Root
{
    public Text szText;
    [HideInInspector]
    public E_Choice_Type nType;
    public Action ChoiceFunction;
    public int nTotorialIndex;
    protected override void Awake()
    {
        base.Awake();
    }

    #region 팝업 기본 함수들
    public void SetActive()
    {
        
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
            Replace();
        }
        else
        {
            MyTransform.position = basePosition;
            ShowShadowBG(false);
        }
    }

    public override void OnBackPressed()
    {
        cPopupMgr.ShowPopup(E_UI_Index.COMMONSELECT, false);
    }
    #endregion

    #region 버튼 함수들
    /// <summary>
    /// Both buttons end by closing the popup, and the callback runs before it closes.
    /// </summary>
    public void OnButtonUp(int nBtn)
    {
        switch (nBtn)
        {
            case 0://OK
                ChoiceFunction.Call();
                break;
            case 1://cancle
                break;
        }
        OnBackPressed();
    }
    #endregion

    /// <summary>
    /// A type with no case here leaves the text from the previous use unchanged. NONE clears it.
    /// </summary>
    private void Replace()
    {
        switch (nType)
        {
            case E_Choice_Type.NONE:
                szText.text = string.Empty;
                break;
            case E_Choice_Type.RUNE_EQUIP:
                szText.text = "새로운 룬을 장착하면 기존에 장착되어\n있던 룬은 파괴 됩니다.\n계속 하시겠습니까?";
                break;
            case E_Choice_Type.LOGIN_WARNING:
                szText.text = "다른 계정으로 로그인 할 경우 현재 진행 중이던 정보가 삭제될 수 있습니다.";
                break;
            case E_Choice_Type.LOGIN_SURVEY:
                szText.text = "설문 조사 주면 아이템 준다? Y/N.";
                break;
            case E_Choice_Type.TOTORIAL_SKIP:
                szText.text = "튜토리얼 스킵하면 불이익. ㅋㅋㅋㅋ";
                break;
        }

       
        
    }

    /// <summary>
    /// Clears the font and then the label reference.
    /// </summary>
    public override void OnDestroy()
    {
        base.OnDestroy();
        szText.font = null;
        szText = null;
    }
}
