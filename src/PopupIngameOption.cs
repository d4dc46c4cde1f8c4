/*
 * A settings popup that copies the FenneVo.Define options onto toggles and writes each toggle
 * change back, saving through GlobalController after every change. SetActive(true) syncs the
 * toggles and stops game time. SetActive(false), which the close button also reaches, destroys the
 * popup and restarts time. Controller transparency has three steps, each a multiple of alpha60,
 * and InterfaceMgr reapplies it after each change.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupIngameOption : CWindowSound {
    /*------------------------------------------------------------------
    Member Variable Implementation
    ------------------------------------------------------------------*/
    // option toggles
    public Toggle[] options;
    public Toggle[] controllerAlphas;
    /// <summary>
    /// The base step for controller alpha: steps 1 to 3 store 0.235, 0.47 and 0.705.
    /// </summary>
    float alpha60 = 0.235f;

    /*------------------------------------------------------------------
    Custom Function Implementation
    ------------------------------------------------------------------*/
    public void SetParent(Transform parent)
    {
        transform.SetParent(parent);
        transform.localScale = Vector3.one;
        transform.localPosition = Vector2.zero;
    }

    public void SetActive(bool active)
    {


        if (active)
        {
			InitToggle();
            GlobalController.Instance.TimeStop();
        }
        else
        {
            Destroy(gameObject);
            GlobalController.Instance.TimeStart();
        }
    }

    /// <summary>
    /// 환경설정 값에 맞게 초기화 시킨다
    /// </summary>
    public void InitToggle()
    {
        // The options array order is fixed by these indices: sfx, music, vibration, push.
        options[0].isOn = FenneVo.Define.sfxOn;
        options[1].isOn = FenneVo.Define.musicOn;
        options[2].isOn = FenneVo.Define.vibrationOn;
        options[3].isOn = FenneVo.Define.pushNotiOn;
        // Maps the stored alpha back to its step toggle. For example, 0.47 / 0.235 rounds to 2, so
        // index 1 is switched on; Round absorbs float error from the multiplication.
        controllerAlphas[(int)Mathf.Round(FenneVo.Define.controllerAlpha / alpha60) - 1].isOn = true;
    }

    public void OnToggleSfx(bool toggle)
    {
        FenneVo.Define.sfxOn = toggle;
        GlobalController.Instance.SaveOption();
    }

    public void OnToggleMusic(bool toggle)
    {
        SoundMgr.Instance.BgmOnOff(FenneVo.Define.musicOn = toggle);
        GlobalController.Instance.SaveOption();
    }

    public void OnToggleVibration(bool toggle)
    {
        FenneVo.Define.vibrationOn = toggle;
        GlobalController.Instance.SaveOption();
    }

    public void OnTogglePush(bool toggle)
    {
        NetworkScript.Instance.PushOnOff(FenneVo.Define.pushNotiOn = toggle);
        GlobalController.Instance.SaveOption();
    }

    public void OnToggleAlphaStep1(bool toggle)
    {
        // Turning a step off is ignored, so only the newly selected step writes and saves.
        if (!toggle)
            return;

        FenneVo.Define.controllerAlpha = alpha60;
        GlobalController.Instance.SaveOption();
        InterfaceMgr.Instance.ReSetControllerAlpha();
    }

    public void OnToggleAlphaStep2(bool toggle)
    {
        if (!toggle)
            return;

        FenneVo.Define.controllerAlpha = alpha60 * 2;
        GlobalController.Instance.SaveOption();
        InterfaceMgr.Instance.ReSetControllerAlpha();
    }

    public void OnToggleAlphaStep3(bool toggle)
    {
        if (!toggle)
            return;

        FenneVo.Define.controllerAlpha = alpha60 * 3;
        GlobalController.Instance.SaveOption();
        InterfaceMgr.Instance.ReSetControllerAlpha();
    }


    // buttons
    public void OnButtonUp_Close()
    {
        SetActive(false);
    }

	public void OnDestroy() {

	}
    
}
