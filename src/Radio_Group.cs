using UnityEngine;
using System;
using FenneVo;

public class Radio_Group : MonoBehaviour
{
    private Radio_Button[] ArryBtn;
    public Action<int> SelectCall;

    #region MonoBehaviour
    void Awake()
    {
        // Indices follow the order GetComponentsInChildren returns, so a button's index is its
        // position in the hierarchy under this group.
        ArryBtn = GetComponentsInChildren<Radio_Button>();
        for( int i = 0; i < ArryBtn.Length; i++ ) {
            ArryBtn[i].SetGroup( this, i );
        }
        if( ArryBtn != null ) {
            // The first button is shown as selected at start without calling SelectCall.
            SelectButton(0);
        }
    }
    #endregion

    public void RadioButtonUp(int nIndex)
    {
        // The visuals are updated before SelectCall is told the index.
        SelectButton(nIndex);
        SelectCall.Call(nIndex);
    }

    public void SelectButton(int nIndex)
    {
        // nIndex must be within the array. Every button is set off before the chosen one is set
        // on, so only one shows on.
        if (ArryBtn[nIndex]) {
            for (int i = 0; i < ArryBtn.Length; i++) {
                ArryBtn[i].SetButton( false );
            }
            ArryBtn[nIndex].SetButton( true );
        }
    }

    public Radio_Button[] GetRadioButton()
    {
        return ArryBtn;
    }

    public void OnDestroy()
    {
        ArryBtn = null;

        SelectCall = null;
    }
}
