/*
 * Shows the cost of opening a character slot alongside the player's current cash, and forwards the
 * pressed button index to the OnResult callback. The price comes from
 * UI_CharacterSelect.SelectIndex and is kept in nOpenMoney.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using FenneVo;

public class Pop_CharacterSlotBuy : UI_Root 
{
    #region 초기화 및 기본함수
    public Text NeedCashText;
    public Text NowCashText;
    [HideInInspector]
    public int nOpenMoney;
    /// <summary>
    /// Receives the pressed button index. The popup does not close itself here.
    /// </summary>
    public Action<int> OnResult;

    protected override void Awake()
    {
        base.Awake();
    }

    #endregion

    #region 팝업 기본 함수들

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
        cPopupMgr.ShowPopup(E_UI_Index.CHARACTERSLOTBUY, false);
        
    }
    #endregion

    #region 버튼 함수들
    public void OnButtonUp(int nBtn)
    {
        OnResult.Call(nBtn);
    }
    #endregion

    /// <summary>
    /// Runs on every open, so both the price and the cash label reflect the current selection and
    /// balance.
    /// </summary>
    public void Replace()
    {
        SetCharacterSlotMoney();
        NowCashText.text = CharacterStorage.CharacCache.ToString();

    }


    /// <summary>
    /// Index 0 is free, and each index from 1 to 5 adds 500 (index 3 costs 1500). Every other
    /// index, including negative ones, costs 3000.
    /// </summary>
    private void SetCharacterSlotMoney()
    {
        switch (UI_CharacterSelect.SelectIndex)
        {
            case 0:
                nOpenMoney = 0;
                break;

            case 1:
                nOpenMoney = 500;
                break;

            case 2:
                nOpenMoney = 1000;
                break;
            case 3:
                nOpenMoney = 1500;
                break;
            case 4:
                nOpenMoney = 2000;
                break;
            case 5:
                nOpenMoney = 2500;
                break;
            default:
                nOpenMoney = 3000;
                break;
        }
        NeedCashText.text = nOpenMoney.ToString();
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        NeedCashText.font = null;
        NowCashText.font = null;
        NeedCashText = null;
        NowCashText = null;
    }
}
