/*
 * Confirmation popup for leaving the account: button 0 invokes AccoutOutCallback and button 1
 * closes the popup. Awake shows the popup at once, and closing destroys it.
 */
using UnityEngine;
using System;

public class Pop_Secession : UI_Root
{    
    public Action AccoutOutCallback;

    protected override void Awake()
    {
        base.Awake();

        SetActiveObj(true);
        SetActive(true);
    }

    public override void SetActive(bool bActive)
    {
        if(bActive)
        {
            MyTransform.SetParent(cPopupMgr.transform);
            MyTransform.localScale = new Vector2(1f, 1f);
            // Screen position used when open; SetActive(false) restores basePosition.
            MyTransform.position = new Vector2(0f, -9f);

            cPopupMgr.SetSiblingIndex(MyTransform);
            OpenSoundPlay();
            ShowShadowBG(true);

            // The open effect runs as a coroutine.
            StartCoroutine(OpenEffect());
        }
        else
        {
            MyTransform.position = basePosition;
            ShowShadowBG(false);

            Destroy(gameObject);
        }
    }
    public override void OnDestroy()
    {
        base.OnDestroy();
    }
    public override void OnBackPressed()
    {
        PopupMgr.Instance.ShowPopup(FenneVo.E_UI_Index.SECESSION, false);
    }
    public void OnButtonUp(int nBtnIndex)
    {
        switch(nBtnIndex)
        {
            // Button 0 only invokes the callback; the popup stays open unless that callback closes
            // it.
            case 0:
                (AccoutOutCallback).Call();
                break; 
            case 1:
                OnBackPressed();
                break;
        }
    }
}
