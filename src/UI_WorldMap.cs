/*
 * Builds the world map screen, where the player picks a chapter, a difficulty or another game
 * mode. Awake collects the chapter buttons and connects the difficulty radio group to
 * OnLevelRadioUp. SetActive(true) places the window, sets the radio images and event badges, and
 * can reopen the mode the player came back from. Difficulty changes relock chapters through
 * LockChapter. Chapter choices store nSelectChapter and then run OpenStageMap, which loads that
 * chapter's stage map prefab behind a loading display.
 */
#region using

using FenneVo;
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

#endregion

public class UI_WorldMap : UI_Root {

	// 시작시 생성시키는 함수
	protected override void Awake()
	{
		base.Awake();

		//로비에서 로딩후 부드러운 전횐효과를 위해...
        SetActiveObj(true);

        // The area is reset on every Awake, so LockChapter always starts counting chapters from
        // area 0 unless something changes the index later.
        GlobalController.SelectAreaIndex = 0;

		WorldBtn = new Button[WorldBtnCollection.childCount];

		Transform WorldTrans = WorldBtnCollection.GetComponent<Transform>();

		// 챕터 리스트의 버튼 배열을 채워주는 함수
		for (int i = 0; i < WorldBtnCollection.childCount; ++i)
		{
			// WorldBtn[i] follows the child order of WorldBtnCollection, so chapter i in an area
			// is the i-th child.
			WorldBtn[i] = WorldTrans.GetChild(i).GetComponent <Button>() as Button;
		}

		RadioGroup.SelectCall = OnLevelRadioUp;
	}

	public override void SetActive(bool bActive)
	{
		// Setting the same state twice does nothing; because bActive starts false, the first
		// SetActive(true) always runs.
		if (this.bActive == bActive)
			return;

		this.bActive = bActive;

		if (bActive)
		{

			MyTransform.SetParent(cPopupMgr.Window);
			MyTransform.localScale = new Vector2(1f, 1f);
            cPopupMgr.SetSiblingIndex(MyTransform);

			Camera.main.transform.position = basePosition + new Vector3(0, 0, -10f);

			// 리소스 가지고 오는 부분
			Sprite[] image = AssetManager.LoadAll<Sprite>("UI_Image/ui_levelofdifficulty");

			Radio_Button[] rbutton = RadioGroup.GetRadioButton();

			// The sprite indices are fixed positions in the loaded sheet, so the sheet must hold
			// at least nine sprites.
			rbutton[0].Image_Off = image[5]; // 노말
			rbutton[1].Image_Off = image[3]; // 하드
			rbutton[2].Image_Off = image[4]; // 헬

			rbutton[0].Image_On = image[8]; // 노말
			rbutton[1].Image_On = image[6]; // 하드
			rbutton[2].Image_On = image[7]; // 헬

			rbutton[0].Image_Touch = image[8]; // 누른상태시...
			rbutton[1].Image_Touch = image[6]; // 누른상태시...
			rbutton[2].Image_Touch = image[7]; // 누른상태시...

			for (int i = 0; i < 3; ++i)
			{
				// Each time the map opens, this stores the resting positions of the badges
				// GoEvent[2..4]; OnLevelRadioUp raises badges from these positions and puts them
				// back.
				Vec3RadioBtnEventImgPos[i] = GoEvent[i+2].transform.localPosition ;
			}

			RadioGroup.RadioButtonUp((int)GlobalController.LevelOfDifficulty);

			SetInitEvent();

			if (TutorialMgr.Instance != null)
			{
				TutorialMgr.Instance.CheckTutorialCondition();
			}

			// During the tutorial the flag is cleared and events are turned off, so the mode
			// restore below is skipped.
			if (CharacterStorage.IsProgressTutorial ())
			{
				EndLobbyToPrevUI (false);
			}

			if (GlobalController.LobbyToPrevUI)
			{
				switch (GlobalController.LoadStageType)
				{
					case StageType.Rade:
						// Reopens the lobby of the mode the player last loaded. The General case
						// reopens the stored chapter and does not clear the flag here.
						OnUIBtnUp((int) E_WorldButton.RadeBtn);
						EndLobbyToPrevUI(true);
						break;
					case StageType.PVP:
						OnUIBtnUp((int) E_WorldButton.PvPBtn);
						EndLobbyToPrevUI(true);
						break;
					case StageType.General:
						OnWorldBtnUp(GlobalController.SelectChapterIndex);
						break;
					case StageType.Tutorial:
						break;
					case StageType.PVB:
						OnUIBtnUp((int) E_WorldButton.PvBBtn);
						EndLobbyToPrevUI(true);
						break;
				}
			}
		}
		else
		{

			// Deactivating does not hide the window; it destroys it.
			Destroy(this.gameObject);
		}
	}

    private void EndLobbyToPrevUI(bool eventEnable = true)
    {
		GlobalController.LobbyToPrevUI = false;

		// The loading object only gets a SelfDestroy message; if no tagged object or no receiver
		// exists, nothing fails.
		GameObject lobbyLoadingObj = GameObject.FindWithTag("LobbyLoading");

		if (lobbyLoadingObj != null)
			lobbyLoadingObj.SendMessage("SelfDestroy", SendMessageOptions.DontRequireReceiver);

		cPopupMgr.EventEnable(eventEnable);
	}

	void LockChapter()
	{
		//조건을 만족하지 않은 챕터 버튼 비활성화...
		int preAreaChapterCount = 0;

		// Adds up the chapter counts of earlier areas to find the global index of this area's
		// first chapter. For example, if areas 0 and 1 hold 5 and 4 chapters, area 2 starts at
		// index 9.
		for (int i = 0; i < GlobalController.SelectAreaIndex; ++i)
		{
			preAreaChapterCount += ChapterData.GetChapterCount(i);
		}

		for (int i = 0; i < WorldBtnCollection.childCount; ++i)
		{
			WorldBtn[i].interactable = false;
		}

		// This loop expects the area to have no more chapters than there are buttons.
		for (int i = 0; i < ChapterData.GetChapterCount(GlobalController.SelectAreaIndex); ++i)
		{
			//이전 챕터를 클리어하지 못했으면 이후 챕터는 모두 잠금 처리
			if (CharacterStorage.Current.GetChapterInStageLevel(preAreaChapterCount) == 0 && preAreaChapterCount != 0 &&
				 CharacterStorage.Current.GetChapterInStageLevel(preAreaChapterCount - 1) < ChapterData.GetStageCount(preAreaChapterCount - 1))
			{
				// Stops at the first chapter that has no progress when the chapter before it is
				// not fully cleared, so that chapter and all later ones stay locked.
				break;
			}
			
			// The required level is stage count times difficulty. At difficulty 0 this is 0, so
			// every chapter before the break unlocks. With 10 stages, difficulty 2 needs level 20.
			if (CharacterStorage.Current.GetChapterInStageLevel(preAreaChapterCount) >= ChapterData.GetStageCount(preAreaChapterCount) * (int)GlobalController.LevelOfDifficulty)
			{
				WorldBtn[i].interactable = true;
			}
			++preAreaChapterCount;
		}
	}

	/// <summary>
	/// 챕터 버튼 이벤트 설정 함수
	/// </summary>
	/// <param name="nBtn"></param>
	public void OnWorldBtnUp(int nBtn)
	{
		int OpenWorldNum = nBtn + 1;

		// At difficulty 0, button 2 and higher also need the chapter two places earlier at level
		// stageCount*2 or more. For example, nBtn 4 gives OpenWorldNum 5 and PreWorldNum 2. The
		// index is used as a global chapter index.
		if (OpenWorldNum >= 3 && ((int)GlobalController.LevelOfDifficulty == 0))
		{
			int PreWorldNum = OpenWorldNum - 3;

			if (!(CharacterStorage.Current.GetChapterInStageLevel(PreWorldNum) >= ChapterData.GetStageCount(PreWorldNum) * 2))
			{
				GlobalController.Instance.OpenPopUp(SystemPopUp.E_Type.WorldMapChapterLock, string.Format("{0} 챕터의 하드모드를 클리어\r\n하여야 오픈됩니다.", ChapterData.GetChapterName(PreWorldNum)), delegate (SystemPopUp popup, E_SP eSP)
				{
					popup.Close();
				});

				return;
			}
		}

		// Must be set before OpenStageMap runs, because the coroutine reads it after its first
		// yield.
		nSelectChapter = nBtn;

		SelectAni.gameObject.SetActive(true);

		SelectAni.SetParent(WorldBtn[nBtn].transform);
		SelectAni.localPosition = Vector2.zero;
		// The selection animation moves onto the chosen button at its centre.
		SelectAni.localScale = Vector3.one * 100f;

		StartCoroutine(OpenStageMap());
	}

	/// <summary>
	/// Skips the difficulty lock check and the selection animation.
	/// </summary>
	public void OnWorldBtnUp_Navigation(int nBtn)
	{
		nSelectChapter = nBtn;

		StartCoroutine(OpenStageMap());
	}

	/// <summary>
	/// 선택한 챕터의 스테이지맵을 여는 함수
	/// </summary>
	IEnumerator OpenStageMap()
	{
		GlobalController.Instance.SetLoadingProgress(true, true);

		// Lets the current frame, with the loading display on, finish before the bundle is
		// created.
		yield return new WaitForEndOfFrame();

		GlobalController.SelectChapterIndex = nSelectChapter;

        // The bundle path and the asset name both come from the chapter index.
        BundleMgrInfo bundleInfo = AssetManager.CreateBundle(string.Format("UI_Prefab/StageMap_{0}", nSelectChapter));
        AssetBundleRequest request = bundleInfo.assetBundle.LoadAssetAsync
			(string.Format("StageMap_{0}", nSelectChapter), typeof(GameObject));

        float prevTime = Time.time;
		yield return request;
		float loadTime = Time.time - prevTime;

		// Keeps the loading display up for at least half a second. A 0.2s load waits another 0.3s.
		if(loadTime < 0.5f)
            yield return new WaitForSeconds(0.5f - loadTime);

        cPopupMgr.SetActiveWindow(E_UI_Index.WORLDMAP, false);
		Instantiate(request.asset);

		GlobalController.Instance.SetLoadingProgress(false, true);
	}

	public override void OnBackPressed()
	{
		cPopupMgr.SetActiveWindow(E_UI_Index.WORLDMAP, false);
		cPopupMgr.SetActiveWindow(E_UI_Index.LOBBY, true);
	}

	/// <summary>
	/// 다른 UI 버튼누를시 이벤트 처리 함수
	/// </summary>
	/// <param name="nBtn"></param>
	public void OnUIBtnUp(int nBtn)
	{
		switch ((E_WorldButton)nBtn)
		{
			case E_WorldButton.backBtn:
				{
					OnBackPressed();
					break;
				}
			case E_WorldButton.helpBtn:
				{
					Pop_Help popup =  cPopupMgr.ShowPopup(E_UI_Index.HELP, true) as Pop_Help;
					popup.SetHelpType(Pop_Help.eHelpType.E_STAGE);
					break;
				}
			case E_WorldButton.RadeBtn:
				{
					int iRandernum = 0;

					// Raids need chapter 0 at stage level 10 or higher. PvB needs character level
					// 3 and PvP needs level 5.
					iRandernum = CharacterStorage.Current.GetChapterInStageLevel(iRandernum);

					if (iRandernum < 10)
					{
						// ShowPopup's result is cast with as, so it is null if the popup is some
						// other type.
						Pop_CommonWarning b =
						cPopupMgr.ShowPopup(E_UI_Index.COMMONWARNING, true) as Pop_CommonWarning;

						b.Replace(E_Warning_Type.RADELEVEL);

						return;
					}

					cPopupMgr.SetActiveWindow(E_UI_Index.WORLDMAP, false);
					cPopupMgr.SetActiveWindow(E_UI_Index.RADELOBBY, true);
					break;
				}
				case E_WorldButton.PvBBtn:
				{
					if (CharacterStorage.Current.level < 3)
					{
						Pop_CommonWarning b =
						cPopupMgr.ShowPopup(E_UI_Index.COMMONWARNING, true) as Pop_CommonWarning;

						b.Replace(E_Warning_Type.BOSSCOMBATLEVEL);

						return;
					}

					cPopupMgr.SetActiveWindow(E_UI_Index.WORLDMAP, false);
					cPopupMgr.SetActiveWindow(E_UI_Index.PVBLOBBY, true);
					break;
				}
			case E_WorldButton.PvPBtn:
				{

					if (CharacterStorage.Current.level < 5)
					{
						Pop_CommonWarning b =
						cPopupMgr.ShowPopup(E_UI_Index.COMMONWARNING, true) as Pop_CommonWarning;

						b.Replace(E_Warning_Type.PVPLEVEL);
						return;
					}

					cPopupMgr.SetActiveWindow(E_UI_Index.WORLDMAP, false);
					cPopupMgr.SetActiveWindow(E_UI_Index.PVPLOBBY, true);
					break;
				}
		}
	}

	public void OnLevelRadioUp (int nBtn)
	{
		GlobalController.LevelOfDifficulty = (E_LevelOfDifficulty) nBtn;		
		// The difficulty is stored before LockChapter runs, because LockChapter reads it for the
		// unlock threshold.
		LockChapter();

		for(int i=0; i<3; ++i)
		{
			// Radio button i matches badge GoEvent[i+2]. Only the selected badge is raised, by 20
			// units above its stored position.
			if(nBtn == i)
			{
				Vector3 vecPos = Vector3.zero;
				vecPos = Vec3RadioBtnEventImgPos[i];
				vecPos.y += 20;
				GoEvent[i+2].transform.localPosition = vecPos;
			}
			else
			{
				GoEvent[i + 2].transform.localPosition = Vec3RadioBtnEventImgPos[i];
			}
		}		
	}

	public void SetInitEvent()
	{
		// Each badge slot is shown when any of its event checks is true and hidden otherwise.
		// Slots 2 to 4 are also the ones OnLevelRadioUp moves.
		if(GlobalController.Instance.IsEvent(1, 0)) // 노말
			GoEvent[0].SetActive(true);
		else
			GoEvent[0].SetActive(false);
		
		if(GlobalController.Instance.IsEvent(2, 0) || GlobalController.Instance.IsEvent(2, 1))
			GoEvent[1].SetActive(true);
		else
			GoEvent[1].SetActive(false);

		if (GlobalController.Instance.IsEvent(4, 4))
			GoEvent[2].SetActive(true); // 일반모드 
		else
			GoEvent[2].SetActive(false);

		if (GlobalController.Instance.IsEvent(4, 0) || GlobalController.Instance.IsEvent(4, 2) || GlobalController.Instance.IsEvent(4, 5))
			GoEvent[3].SetActive(true); // 하드모드 
		else
			GoEvent[3].SetActive(false);

		if (GlobalController.Instance.IsEvent(4, 1) || GlobalController.Instance.IsEvent(4, 3) || GlobalController.Instance.IsEvent(4, 6))
			GoEvent[4].SetActive(true); // 헬모드 
		else
			GoEvent[4].SetActive(false);
	}

	public override void OnDestroy()
	{
		base.OnDestroy();

		WorldBtnCollection = null;
		RadioGroup = null;
		WorldBtn = null;
		SelectAni = null;
    }

	#region 인스펙터 배치 리소스
	// 인스펙터에서 배치하는 리소스들
	public Transform WorldBtnCollection;

	public Radio_Group RadioGroup;

	#endregion

	#region 인게임적으로 참조해서 사용할 리소스
	// 인스펙터에서 할당을 하거나 인게임적으로 할당을 하는 리소스들
	[HideInInspector]
	public Button[] WorldBtn;

	[HideInInspector]
	int nSelectChapter;

	public Transform SelectAni;

	public GameObject goWorldBtn;


	bool bActive = false;



	//생성 리소스
	public GameObject[] GoEvent = new GameObject[5];


	/// <summary>
	/// Filled in SetActive(true); before that every entry is zero.
	/// </summary>
	Vector3[] Vec3RadioBtnEventImgPos = new Vector3[3];
	#endregion
}
