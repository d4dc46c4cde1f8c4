/*
 * Shows a notice popup with a message and hides it through its close button; a private flag
 * mirrors visibility so a repeated SetActive call with the same state returns early, and only the
 * true branch touches the object and text.
 */
using UnityEngine;
using UnityEngine.UI;


public class PoP_Notice : MonoBehaviour
{
    private bool bActive = false;
    //관리하는 ui
    public Text txtNoti;

    public int nOpenSound = 0;

    public MainScript _MainScript;

    void Awake()
    {

    }

    // 활성화시에 해야 할 것 들
    public void SetActive(bool bActive, string noti)
    {
        if (this.bActive == bActive)
        {
            return;
        }

        this.bActive = bActive;
        if (bActive)                    // 활성화 시
        {
            gameObject.SetActive(bActive);

            txtNoti.text = noti;
        }
        else                            // 비활성화 시
        {
        }
    }
    //버튼 핸들러
    public void OnBaseButtonUp(int _nBtn)
    {
        switch (_nBtn)
        {
            case 0://X
                   //닫기
                gameObject.SetActive(false);
                bActive = false;
                break;
        }
    }

    void OnDestroy()
    {
        
    }
}
