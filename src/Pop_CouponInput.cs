/*
 * A coupon entry popup that opens itself as soon as it is created and destroys its own GameObject
 * when it is closed. The confirm button sends the typed code over the network and registers a
 * handler for the COUPON_REGISTER reply. That handler reports success or failure through a global
 * info popup.
 */
using UnityEngine;
using UnityEngine.UI;
using FenneVo;
using com.zalronix.p2;

public class Pop_CouponInput : UI_Root
{
    public InputField Coupon;

    protected override void Awake()
    {
        base.Awake();
        // The object is activated before SetActive(true) because Unity cannot start the OpenEffect
        // coroutine on an inactive GameObject.
        SetActiveObj(true);
        SetActive(true);
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        this.Coupon = null;
    }

    public override void SetActive(bool Active)
    {
        if (Active)
        {
            // The popup is reparented under the popup manager and its local scale is reset to 1,
            // so it renders at its normal size whatever parent it was created under.
            MyTransform.SetParent(cPopupMgr.transform);
            MyTransform.localScale = new Vector2(1, 1);
            MyTransform.position = new Vector2(0, -9);

            cPopupMgr.SetSiblingIndex(MyTransform);
            OpenSoundPlay();
            ShowShadowBG(true);

            // Each opening starts with an empty input field.
            Coupon.text = string.Empty;

            StartCoroutine(OpenEffect());
        }
        else
        {
            MyTransform.position = basePosition;
            ShowShadowBG(false);
            // Closing destroys the instance, so every later opening needs a new one.
            Destroy(gameObject);
        }
    }

    public override void OnBackPressed()
    {
        PopupMgr.Instance.ShowPopup(E_UI_Index.COUPONINPUT, false);
    }

    public void OnButtonUp(int nBtnIndex)
    {
        switch (nBtnIndex)
        {
            case 0: // 확인
                // The text is sent exactly as typed; this method does not check for an empty
                // field.
                NetworkScript.Instance.SendCouponRegister(Coupon.text);
                NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.COUPON_REGISTER, (message) =>
                    {
                        if (message.result == OneMessage.ResultCode.RESULT_SUCCESS)
                        {
                            GlobalController.Instance.OpenPopUp(SystemPopUp.E_Type.Info, "정상 처리되었습니다.\r\n우편함을 확인해주세요", null);
                            // Only success clears the field, so after a failure the user can
                            // correct the code they typed.
                            Coupon.text = string.Empty;
                        }
                        else
                        {
                            GlobalController.Instance.OpenPopUp(SystemPopUp.E_Type.Info, "유효하지 않는 번호입니다.", null);
                        }
                    });
                break;

            case 1: // 닫기
                OnBackPressed();
                break;
        }
    }
}
