/*
 * Option popup with a tab bar, toggles for sound, music, vibration, push and controller alpha, and
 * account and help actions. Each toggle handler writes its value to a static field on Define and
 * then calls GlobalController.Instance.SaveOption. InitToggle copies those fields back into the
 * toggles each time the popup opens. Account actions go through NetworkScript.Instance. The logout
 * and account-removal reply handlers clear account data only on success and remove themselves
 * after the first reply.
 */
using System;
using com.zalronix.p2;
using FenneVo;
using UnityEngine;
using UnityEngine.UI;

public class Pop_Option : UI_Root
{
	public Radio_Group RadioBtn;

	public GameObject[] tabObjects;

	public GameObject[] subTabObjects;

	public Text nowAccountSupply;

	public Toggle[] options;

	public Toggle[] controllerAlphas;

	private int nSelectTabNum;

	/// <summary>
	/// Step size of the controller alpha: steps 1 to 3 give 0.235, 0.47 and 0.705.
	/// </summary>
	private float alpha60 = 0.235f;

	protected override void Awake()
	{
		base.Awake();
		SetActiveObj(true);
		RadioBtn.SelectCall = TabButtonUp;
		SetActive(bActive: true);
	}

	public override void SetActive(bool bActive)
	{
		if (bActive)
		{
			MyTransform.SetParent(cPopupMgr.transform);
			MyTransform.localScale = new Vector2(1f, 1f);
			cPopupMgr.SetSiblingIndex(MyTransform);
			MyTransform.position = new Vector2(0f, -9f);
			OpenSoundPlay();
			ShowShadowBG(bShow: true);
			nSelectTabNum = 0;
			// The popup opens on the first tab every time it is shown.
			RadioBtn.RadioButtonUp(nSelectTabNum);
			InitToggle();
		}
		else
		{
			ShowShadowBG(bShow: false);
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}

	public override void OnBackPressed()
	{
		PopupMgr.Instance.ShowPopup(E_UI_Index.OPTION, bShow: false);
	}

	public void Refresh()
	{
		TabButtonUp(nSelectTabNum);
	}

	public void TabButtonUp(int nBtn)
	{
		nSelectTabNum = nBtn;
		for (int i = 0; i < tabObjects.Length; i++)
		{
			tabObjects[i].SetActive(nSelectTabNum == i);
		}
		// Tab 1 is the account tab. Sub tab 0 shows when the login type saved under the LoginType
		// key equals INTER_GOOGLE, and sub tab 1 shows otherwise; the current connect ID is shown
		// in both cases.
		if (nSelectTabNum == 1)
		{
			OneMessage.InterType interType = (OneMessage.InterType)PlayerPrefs.GetInt("LoginType");
			bool flag = OneMessage.InterType.INTER_GOOGLE == interType;
			subTabObjects[0].SetActive(flag);
			subTabObjects[1].SetActive(!flag);
			nowAccountSupply.text = NetworkScript.Instance.connectID;
		}
	}

	public void IDCopyButtonUp()
	{
		NetworkScript.Instance.CopyToClipBoard(NetworkScript.Instance.connectID);
	}

	public void OnButtonUp(int nBtnIndex)
	{
		switch (nBtnIndex)
		{
			case 1:
				OnBackPressed();
				break;
		}
	}

	public void InitToggle()
	{
		options[0].isOn = Define.sfxOn;
		options[1].isOn = Define.musicOn;
		options[2].isOn = Define.vibrationOn;
		options[3].isOn = Define.pushNotiOn;
		// Maps the stored alpha back to its toggle: 0.47 / 0.235 rounds to 2, which selects
		// controllerAlphas[1].
		controllerAlphas[(int)Mathf.Round(Define.controllerAlpha / alpha60) - 1].isOn = true;
	}

	public void OnToggleSfx(bool toggle)
	{
		Define.sfxOn = toggle;
		GlobalController.Instance.SaveOption();
	}

	public void OnToggleMusic(bool toggle)
	{
		// Stores the new value and passes the same value on to the sound manager in one
		// expression.
		SoundMgr.Instance.BgmOnOff(Define.musicOn = toggle);
		GlobalController.Instance.SaveOption();
	}

	public void OnToggleVibration(bool toggle)
	{
		Define.vibrationOn = toggle;
		GlobalController.Instance.SaveOption();
	}

	public void OnTogglePush(bool toggle)
	{
		NetworkScript.Instance.PushOnOff(Define.pushNotiOn = toggle);
		GlobalController.Instance.SaveOption();
	}

	/// <summary>
	/// The alpha handlers act only on the toggle being turned on, so a toggle that is switched off
	/// saves nothing.
	/// </summary>
	public void OnToggleAlphaStep1(bool toggle)
	{
		if (toggle)
		{
			Define.controllerAlpha = alpha60;
			GlobalController.Instance.SaveOption();
		}
	}

	public void OnToggleAlphaStep2(bool toggle)
	{
		if (toggle)
		{
			Define.controllerAlpha = alpha60 * 2f;
			GlobalController.Instance.SaveOption();
		}
	}

	public void OnToggleAlphaStep3(bool toggle)
	{
		if (toggle)
		{
			Define.controllerAlpha = alpha60 * 3f;
			GlobalController.Instance.SaveOption();
		}
	}

	public void OnButtonUp_Login(int Type)
	{
		PopupMgr.Instance.puCommonSelectWin.nType = E_Choice_Type.LOGIN_WARNING;
		// The login runs only after the player confirms the warning dialog, and only while
		// PopupMgr.Instance still exists.
		PopupMgr.Instance.puCommonSelectWin.ChoiceFunction = delegate
		{
			if ((bool)(Component)PopupMgr.Instance)
			{
				GlobalController.Instance.SetLoadingProgress(true, false);
				NetworkScript.Instance.ExcuteLogin((OneMessage.InterType)Type, true);
			}
		};
		PopupMgr.Instance.ShowPopup(E_UI_Index.COMMONSELECT);
	}

	public void OnButton_Logout()
	{
		NetworkScript.Instance.SendLogout();
		// Unregisters itself by registering null, so the handler runs for a single reply.
		NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.LOG_OUT_RESULT, delegate(OneMessage message)
		{
			if (message.result.Equals(OneMessage.ResultCode.RESULT_SUCCESS))
			{
				DeleteAccountInfo();
			}
			NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.LOG_OUT_RESULT, null);
		});
	}

	public void OnButtonUp_Etc(int nBtnIndex)
	{
		switch (nBtnIndex)
		{
			case 0:
				{
					Pop_Help pop_Help = (Pop_Help)cPopupMgr.ShowPopup(E_UI_Index.HELP);
					pop_Help.SetHelpType(Pop_Help.eHelpType.E_OPTION);
					break;
				}
			case 1:
				cPopupMgr.ShowPopup(E_UI_Index.TERMS_AND_CONDITIONS);
				break;
			case 2:
				// Opens an external community page in the browser.
				Application.OpenURL("http://community.example/gamecafe");
				break;
			case 3:
				PopupMgr.Instance.ShowPopup(E_UI_Index.COUPONINPUT);
				break;
			case 4:
				{
					Pop_Secession pop_Secession = (Pop_Secession)PopupMgr.Instance.ShowPopup(E_UI_Index.SECESSION);
					// The account-removal request is sent only from the secession popup's
					// callback, and its reply is handled the same way as logout.
					pop_Secession.AccoutOutCallback = delegate
					{
						NetworkScript.Instance.SendAccount_Out();
						NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.ACCOUNT_OUT_RESULT, delegate(OneMessage message)
						{
							if (message.result.Equals(OneMessage.ResultCode.RESULT_SUCCESS))
							{
								DeleteAccountInfo();
							}
							NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.ACCOUNT_OUT_RESULT, null);
						});
					};
					break;
				}
			case 5:
				GlobalController.Instance.OpenPopUp(SystemPopUp.E_Type.BugReport);
				break;
		}
	}

	/// <summary>
	/// Logs out locally and removes all stored user info.
	/// </summary>
	private void DeleteAccountInfo()
	{
		NetworkScript.Instance.Logout();
		NetworkScript.Instance.DeleteAllUserInfo();
	}

	public override void OnDestroy()
	{
		base.OnDestroy();
		RadioBtn = null;
	}
}
