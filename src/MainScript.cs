/*
 * Drives the title scene's startup. Awake wires the network callbacks, and Starter resumes at
 * whatever login step NetworkScript reports. From the first step, VersionCheck reads Patch.txt and
 * State.txt under the bundle URL, connects to the login server and, once the version reply
 * arrives, hands the patch text to LoadAssets. LoadAssets waits out the asset download, reads game
 * data, shows any notice and ends in CheckLoginRecord. The network layer then reports back through
 * SetServerSelection or LoginFailed, and OnButtonUp either sends the chosen server or fetches the
 * server list, each reply handler removing itself after one message.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using FenneVo;
using com.zalronix.p2;

public class MainScript : CObjectSound
{
    /// <summary>
    /// Copied into Define.bundleUrl in Awake; VersionCheck builds both the Patch.txt and State.txt
    /// addresses from it.
    /// </summary>
    public string                                        bundleUrl;
    public GaugeBar                                      gaugeBar;     // 로딩 게이지 바
    public Text                                          Progress;     // 진척도
    public MainLoading                                   mainLoading;
    public Button                                        BtnLogo;      // 구글, 페북 로그인 로고
    public GameObject                                    CollectLoginBtn;// 구글, 페북 로그인 버튼
	public GameObject                                    DebugList;
	public PoP_Notice                                    pu_Notice;

	public GameObject                                    serverSelect;
	public Button                                        buttonStart;
	public Text                                          txtServer;
	
	/// <summary>
	/// Cached NetworkScript.Instance, set in Awake before Starter runs; every request and reply
	/// handler below goes through it.
	/// </summary>
	private NetworkScript                                Network;
    /// <summary>
    /// Server number last chosen; SetServerSelection keeps the old value when given a negative
    /// number, and OnButtonUp sends it with the server-select request.
    /// </summary>
    private int                                          selectServerNumber;

    void Awake ()
    {
		// Set first because VersionCheck, started from Starter at the end of Awake, reads
		// Define.bundleUrl.
		Define.bundleUrl = 		bundleUrl;
		
        GlobalController.Instance.SetResolution ();

        gaugeBar.gameObject.SetActive (false);
        serverSelect.SetActive(false);

        // A character left from an earlier scene is destroyed and the stored character list
        // emptied, so nothing from before carries into this scene.
        if (CharacterMovement.Gamer != null)
        {
            Destroy(CharacterMovement.Gamer.gameObject);
        }

		CharacterStorage.MyCharacter.Clear();

        Network = NetworkScript.Instance;
        // An account check from the network layer leads to SetServerSelection, and a failure leads
        // to LoginFailed.
        Network.AccountCheckCallBack = this.SetServerSelection;
		Network.failed = this.LoginFailed;

        StartCoroutine(Starter());
    }

    IEnumerator Starter()
    {
		// Resumes at the step NetworkScript last recorded, so returning to this scene can skip the
		// version check and asset loading. VersionCheck runs as its own coroutine and isn't
		// awaited, so the music below starts while it runs.
		switch (Network.eLoginProcess)
        {
            case NetworkScript.LoginProcess.VersionCheck:
                StartCoroutine(VersionCheck());
                break;
            case NetworkScript.LoginProcess.UserCheck:
                Network.SendUserCheck();
                break;
            case NetworkScript.LoginProcess.AccountNewCheck:
                Network.SendAccountNewCheck();
                break;
            case NetworkScript.LoginProcess.LoginTypeSelect:
                CheckLoginRecord();
                break;
        }

		// Music starts 0.4 seconds after the step above begins, and only when Define.musicOn is
		// set.
		yield return new WaitForSeconds(0.4f);
        if (Define.musicOn)
        {
            SoundPlayBgm(1);
        }
    }

    IEnumerator VersionCheck()
    {
        WWW www = new WWW(Define.bundleUrl+"Patch.txt");
        string patch;

        yield return www;
        if (string.IsNullOrEmpty(www.error) && www.size != 0)
        {
            // Everything before the first CRLF is the settings line; the remainder, starting with
            // that CRLF, is kept as patch and passed to LoadAssets.
            int indexVesionString = www.text.IndexOf("\r\n");
            string version = www.text.Substring(0, indexVesionString);
            patch = www.text.Remove(0, indexVesionString);

            char[] spliter = { ' ', ',' };
            // Split on spaces and commas with empty entries kept: index 1 is the update URL, 2 the
            // login server IP, 3 its port, and an optional 4 the newest version.
            string[] split = version.Split(spliter);

            Define.updateUrl = split[1];
            Define.strIP = split[2];
            Define.PortVerCheck = int.Parse(split[3]);

            if (split.Length > 4)
            {
                bool update = false;
                char[] dot = { '.' };
                // Both versions are split on dots with empty parts dropped; parts 0 to 2 are
                // compared as integers below, and part 3 is handled after that.
                string[] appVersion = Application.version.Split(dot, System.StringSplitOptions.RemoveEmptyEntries);
                string[] upVersion  = split[4].Split(dot, System.StringSplitOptions.RemoveEmptyEntries);

                // The first of the first three parts that differs decides the update flag, compared
                // part by part. So 1.2.0 against an app at 1.1.9 sets it at the second part.
                bool decided = false;
                for (int i = 0; i < 3 && !decided; i++)
                {
                    int upPart = int.Parse(upVersion[i]);
                    int appPart = int.Parse(appVersion[i]);
                    if (upPart != appPart)
                    {
                        update = upPart > appPart;
                        decided = true;
                    }
                }

                // The fourth part is compared without its first character, and only when the first
                // three parts all match; for example x12 against x9 compares 12 with 9 and sets
                // the update flag.
                string upBuildNumber = upVersion[3].Substring(1, upVersion[3].Length - 1);
                string appBuildNumber = appVersion[3].Substring(1, appVersion[3].Length - 1);
                if (!decided && int.Parse(upBuildNumber) > int.Parse(appBuildNumber))
                {
                    update = true;
                }

                // With an update pending, Ok opens the store page and loading stops here either
                // way; with no update the code falls through to State.txt.
                if (update)
                {
                    GlobalController.Instance.OpenPopUp(SystemPopUp.E_Type.Info, "업데이트 사항이있습니다.\r\n스토어로 이동 하시겠습니까?", (popup, eSp) =>
                    {
                        popup.Close();

                        if (eSp == E_SP.Ok)
                        {
							NetworkScript.Instance.UpdateApp("market://details?id=com.velnedex.taldalio.google");
                        }
                    });

                    yield break;
                }
            }
        }
        else
        {
            // A failed or empty Patch.txt download ends the coroutine, and closing the popup quits
            // the application.
            GlobalController.Instance.OpenPopUp(SystemPopUp.E_Type.Info, "패치 정보를 받는데 실패했습니다.\r\n게임을 종료 합니다.", (popup, eSP) =>
            {
                popup.Close();

                Application.Quit();
            });

            yield break;
        }
        www.Dispose();

        WWW stateWWW = new WWW(Define.bundleUrl + "State.txt");
        yield return stateWWW;

        // Any State.txt text longer than one character is shown as a blocking message; only Ok
        // closes it and quits, and the coroutine stops before connecting.
        if (string.IsNullOrEmpty(stateWWW.error) && !string.IsNullOrEmpty(stateWWW.text) && stateWWW.text.Length > 1)
        {
            GlobalController.Instance.OpenPopUp(SystemPopUp.E_Type.Info, stateWWW.text, (popup, eSp) =>
            {
                if (eSp == E_SP.Ok)
                {
                    popup.Close();

                    Application.Quit();
                }
            });

            yield break;
        }
        stateWWW.Dispose();

        Connector connector = Network.Connect(NetworkScript.E_ConnectPath.LoginServer);
        // Polls once per frame with no timeout until the login server connection reports
        // IsConnect.
        while (true)
        {
            if (connector.IsConnect())
            {
				GlobalController.Instance.SetLoadingProgress(true, false);
	
                Network.SendVersionCheck();
                Network.RegisterCallMethod(OneMessage.Type.VERSION_CHECK_RESULT, (message) =>
                {
                    // On success, the reply's decodeKey becomes the network encryption key and
                    // asset loading starts with the patch text from Patch.txt.
                    if (message.result.Equals(OneMessage.ResultCode.RESULT_SUCCESS))
                    {
                        Network.SetEncryptionkey(message.versionCheckResult.decodeKey);

                        StartCoroutine(LoadAssets(patch));
                    }
                    else
                    {
                        GlobalController.Instance.OpenPopUp(SystemPopUp.E_Type.Info, "버전 체크에 실패했습니다.\r\n게임을 종료 합니다.", (popup, eSP) =>
                        {
                            popup.Close();

                            Application.Quit();
                        });
                    }

                    // Clearing the handler after the first reply keeps a later
                    // VERSION_CHECK_RESULT from starting LoadAssets again.
                    Network.RegisterCallMethod(OneMessage.Type.VERSION_CHECK_RESULT, null);
                });
                break;
            }
            else
            {
                yield return null;
            }
        }
    }
	
	// 배경 다운로드 체크
	public IEnumerator LoadAssets(string patch)
	{
		// 패치 경로, Load 이미지 
		AssetManager.Init(patch);
		
		// Waits frame by frame until AssetManager leaves STAND; the gauge is shown only if the new
		// state is DOWNLOAD.
		while (AssetManager.eManagerState == AssetManager.E_ASSET_DOWNLOAD_STATE.STAND)
		{
			yield return null;
		}
		
		// 다운로드 필요하다면 표시
		if(AssetManager.eManagerState == AssetManager.E_ASSET_DOWNLOAD_STATE.DOWNLOAD)
		{
			gaugeBar.gameObject.SetActive(true);
		}
		
		// 다운로드 체크
		System.Text.StringBuilder builder = new System.Text.StringBuilder();
		
		while(AssetManager.eManagerState == AssetManager.E_ASSET_DOWNLOAD_STATE.DOWNLOAD)
		{
			// The label shows completed and full sizes from GetFileSize, then completed and total
			// file counts; the gauge gets completed over full size, so 5 of 20 gives 0.25. Both
			// refresh every 0.1 seconds.
			builder.AppendFormat("{0}/{1}    ({2}/{3})", LanvatiaConverter.GetFileSize(AssetManager.DownloadCompleteSize), LanvatiaConverter.GetFileSize(AssetManager.DownloadFullSize), AssetManager.CompleteCount, AssetManager.DownCount);
			Progress.text = builder.ToString();
			gaugeBar.SetGauge((float)AssetManager.DownloadCompleteSize / (float)AssetManager.DownloadFullSize, false, 0);
			
			yield return new WaitForSeconds(0.1f);
			// Emptied after the wait so the next pass rebuilds the text rather than appending to
			// it.
			builder.Remove(0, builder.Length);
		}
		
		gaugeBar.gameObject.SetActive(false);
		yield return null;
		
		// 정상적으로 됐으면 데이터를 읽자
		yield return null;
		Progress.text = string.Empty;
		
		// 다운로드 UI 잠시 표시
		float tempTime = Time.time;
		// tempTime marks when this wait popup opened; the popup is held open for at least one
		// second below.
		SystemPopUp waitePopup = GlobalController.Instance.OpenPopUp(SystemPopUp.E_Type.Waite, "데이터를 읽는 중입니다.", null);
		
		if (AssetManager.changeIllustration)
		{
			// Reset to false so the background is swapped once each time AssetManager raises the
			// flag.
			AssetManager.changeIllustration = !AssetManager.changeIllustration;
			
			if(mainLoading != null)
			{
				mainLoading.ChangeBackGround();
			}

		}
		
		// Game tables are read only after the download loop ends, and the two manager coroutines
		// are awaited in turn before the notice is read.
		GlobalController.Instance.ReadData();
        CharacterStorage.Icon = AssetManager.LoadAll<Sprite>("Icon_Common/ui_character_1");
        yield return StartCoroutine(AchievemenInfoManager.GetInstance().InitAchievementList());
		yield return StartCoroutine(DungeonsConstructionConsumptionManager.GetInstance().InitDungeonsConstructionConsumptionData());//던전 건설량 및 소모되는 행동력 데이터 로드를 기다림

		string notice = string.Empty;
		GetNotice(ref notice);
		// Keeps the wait popup up for at least one second from tempTime; if loading took 0.3
		// seconds, this waits about 0.7 more.
		while ((Time.time - tempTime) < 1.0f)
		{
			yield return null;
		}
		
		waitePopup.Close();

		if (!string.IsNullOrEmpty(notice))
		{
			pu_Notice.SetActive(true, notice);
		}

		// 공지사항 닫힐 때 까지 대기
		while(pu_Notice.isActiveAndEnabled)
		{
			// Waits until the notice popup is closed; if it isn't active, this ends at once and
			// login proceeds.
			yield return null;
		}

		CheckLoginRecord();
    }
	
	public void SetTermsAndConditions()//약관팝업 소환
	{
		// The prefab's PoP_TermsandConditions component is held through its UI_Root type. After
		// SetParent, the local position and scale are reset so the popup sits centred at unit
		// size.
		UI_Root TermsandConditions_Pop = (Instantiate(AssetManager.Load<GameObject>("UI_Prefab/Pop_TermsAndConditions")) as GameObject).GetComponent<PoP_TermsandConditions>();
		TermsandConditions_Pop.SetActiveObj(true);
		TermsandConditions_Pop.SetActive(true);
		TermsandConditions_Pop.transform.SetParent(transform);
		TermsandConditions_Pop.transform.localPosition = Vector3.zero;
		TermsandConditions_Pop.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);			
	}

    // 로그인 종류에 대한 값 체크(FB or GoogleID or NEW)
    void CheckLoginRecord()
    {
		// PlayerPrefs.GetInt returns 0 for a missing key, so with no stored value the terms popup
		// and login buttons are shown; a stored 1 logs in at once with INTER_NONE.
		if (PlayerPrefs.GetInt("Had Login") == 1)
        {
            Network.ExcuteLogin(OneMessage.InterType.INTER_NONE, false);
        }
        else
        {
			SetTermsAndConditions();
			// 버튼 띄워주기
            CollectLoginBtn.SetActive(true);
        }
    }

    // 로그인 버튼
    public void SelectLoginType(int Type)
    {
        // Hiding the buttons first keeps a second press from sending another login; LoginFailed
        // shows them again. Type is cast directly to OneMessage.InterType, so each button's
        // integer has to match that enum.
        CollectLoginBtn.SetActive(false);
				
        Network.ExcuteLogin((OneMessage.InterType)Type, false);
    }

	private void LoginFailed(bool closeServerSelect)
	{
		// Called through NetworkScript's failed callback; it hides the loading indicator and
		// brings back the login buttons.
		GlobalController.Instance.SetLoadingProgress(false, false);
		
		CollectLoginBtn.SetActive(true);
		
		// Only when asked does it also hide the server panel and re-enable the start button,
		// undoing what OnButtonUp case 0 set.
		if (closeServerSelect)
		{
			serverSelect.SetActive(false);
			buttonStart.interactable = true;
		}
	}
	
	public void SetServerSelection(int selectServerNumber, Pop_ServerSelect.State serverState)
	{
		// A negative number keeps the stored choice; for example, after server 3, a call with -1
		// still labels server 3.
		if (selectServerNumber >= 0)
		{
			this.selectServerNumber = selectServerNumber;
		}
		
		serverSelect.SetActive(true);
		txtServer.text = string.Format("{0}서버", this.selectServerNumber);
	}
	
	public void OnButtonUp(int nBtn)
	{
		switch (nBtn)
		{
			// Start: the button stays disabled until a reply comes. Success connects to the game
			// server at the returned address, while the closing and excess results show a popup
			// and re-enable the button.
			case 0:
				buttonStart.interactable = false;
				NetworkScript.Instance.SendServerSelect(selectServerNumber);
				Network.RegisterCallMethod(OneMessage.Type.SERVER_SELECT_RESULT, (message) =>
               	{
                   	if (message.result == OneMessage.ResultCode.RESULT_SUCCESS)
                   	{
                       	Network.gameServerIp = message.serverSelectResult.ip;                      
                        // A non-empty Define.changeInGameIP replaces the IP from the reply; the
                        // port still comes from the reply.
                        if (!string.IsNullOrEmpty(Define.changeInGameIP))
                        {
                            Network.gameServerIp = Define.changeInGameIP;
                        }
                        Network.gameServerPort = message.serverSelectResult.port;
                       
                      	Network.ConnectGameServer();                     
                   	}
                   	else if (message.result == OneMessage.ResultCode.RESULT_CLOSING)
                   	{
                       	// 현재 서버가 점검 중입니다.
                       	GlobalController.Instance.OpenPopUp(SystemPopUp.E_Type.Info, "서버 점검 중입니다.", null);

                       	buttonStart.interactable = true;
                   	}
               	
               		// 해당 서버는 허용인원을 초과하여 더이상 캐릭터를 생성할 수 없습니다. 다른 서버를 이용해 주세요.
                   	else if (message.result == OneMessage.ResultCode.RESULT_EXCESS)
                   	{
                       	GlobalController.Instance.OpenPopUp(SystemPopUp.E_Type.Info, "해당 서버는 허용인원을 초과하여 더이상 캐릭터를 생성할 수 없습니다.\r\n다른 서버를 이용해 주세요.", null);

                       	buttonStart.interactable = true;
                   	}

                   	// The handler removes itself after one reply, whatever the result.
                   	Network.RegisterCallMethod(OneMessage.Type.SERVER_SELECT_RESULT, null);
               	});
			
			break;
			
			case 1:
			// Opening the server list is ignored while the start button is disabled, that is,
			// while a server-select request is waiting for its reply.
			if (buttonStart.interactable == false)
				return;
			
			serverSelect.SetActive(false);
			Network.SendServerList();
			Network.RegisterCallMethod(OneMessage.Type.SERVER_LIST_RESULT, (message) =>
           	{
               	if (message.result == OneMessage.ResultCode.RESULT_SUCCESS)
               	{
                   	// On success a new Pop_ServerSelect is filled from the list; choosing a server
                   	// in it calls SetServerSelection, which reopens the panel hidden above.
                   	Pop_ServerSelect serverPop = (Instantiate(AssetManager.Load<GameObject>("UI_Prefab/Pop_ServerSelect")) as GameObject).GetComponent<Pop_ServerSelect>();
                   	serverPop.SetParent(transform);
                   	serverPop.SetServerState(message.serverListResult);
                   	serverPop.onSelect = this.SetServerSelection;
               	}

               	Network.RegisterCallMethod(OneMessage.Type.SERVER_LIST_RESULT, null);
           	});
			break;
		}
	}

    public override void OnDestroy()
    {
        base.OnDestroy();

        gaugeBar = null;
        Progress = null;
        mainLoading = null;
        BtnLogo = null;
        CollectLoginBtn = null;
        DebugList = null;
    }

    private void GetNotice(ref string contents)
    {
        // Reads the Data/Notice text asset into contents; LoadAssets shows the text only when it
        // is non-empty.
        TextAsset txtAsset = AssetManager.Load<Object>("Data/Notice") as TextAsset;
        contents = txtAsset.text;
    }
}
