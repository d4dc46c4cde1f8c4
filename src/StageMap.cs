/*
 * Shows the stage selection screen for the chapter chosen on the world map. When activated, it
 * moves the camera, loads the chapter's background and difficulty sprites, locks stages the
 * character has not reached, and places a highlight and the scroll view on the current stage.
 * Pressing a stage shows the loading indicator and opens the stage popup after two frame waits.
 * Deactivating the screen is final: it unregisters, disposes the popup manager and destroys
 * itself.
 */
#region using

using FenneVo;

using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using System;

#endregion

public class StageMap : UI_Root
{
	protected override void Awake()
    {
		base.Awake();

        //로비에서 로딩후 부드러운 전환효과를 위해...
        SetActiveObj(true);

        // Registers this instance under STAGEMAP before asking the popup manager to show that
        // window.
        cPopupMgr.RegisterUI(E_UI_Index.STAGEMAP, this);
        cPopupMgr.SetActiveWindow(E_UI_Index.STAGEMAP, true);
    }

	public override void SetActive(bool bActive)
	{
		if (bActive)
		{
			Camera.main.transform.position = basePosition + new Vector3(0, 0, -10f);

			MyTransform.SetParent(cPopupMgr.Window);
			MyTransform.localScale = Vector3.one;

			nLevelOfDifficulty = (int) GlobalController.LevelOfDifficulty;
			nSelectChapterIndex = GlobalController.SelectChapterIndex;

			//배경 이미지 설정
			Sprite[] pics = AssetManager.LoadAll<Sprite>("UI_Image/ui_stagemap_" + GlobalController.SelectChapterIndex);

			// The chapter's sprite sheet must hold at least as many sprites as backGroundPiece
			// (four by default).
			for (int i = 0; i < backGroundPiece.Length; ++i)
			{
				backGroundPiece[i].sprite = pics[i];
			}

			//난이도 설정
			Sprite[] LevelOfDifficultyList = AssetManager.LoadAll<Sprite>("UI_Image/ui_levelofdifficulty");

			LevelOfDifficulty.sprite = LevelOfDifficultyList[9 + nLevelOfDifficulty];

			//스테이지 잠금 설정
			int stageinKinglevel = CharacterStorage.Current.GetChapterInStageLevel(nSelectChapterIndex) 
				- nLevelOfDifficulty * ChapterData.GetStageCount(nSelectChapterIndex);

			// stageinKinglevel is the chapter's stored progress minus the stages of all lower
			// difficulties, which gives the highest unlocked button index. For example, progress
			// 23 in a 10-stage chapter at difficulty value 2 gives 3, so buttons 0-3 open and 4
			// onward lock, with their labels hidden.
			StageBtn = StageBtnCollection.GetComponentsInChildren<Button>();
			for (int i = 0; i < StageBtn.Length; ++i)
			{
				if (i > stageinKinglevel)
				{
					StageBtn[i].interactable = false;
					StageBtn[i].GetComponentInChildren<Text>().enabled = false;
				}
				else
				{
					StageBtn[i].interactable = true;
					StageBtn[i].GetComponentInChildren<Text>().enabled = true;
				}
			}

			//선택효과기 위치 설정
			int todoIndexOfStageBtn;
			// The highlight goes to the highest unlocked button, clamped to the last button when
			// every stage is open.
			if (stageinKinglevel < StageBtn.Length - 1)
				todoIndexOfStageBtn = stageinKinglevel;
			else
				todoIndexOfStageBtn = StageBtn.Length - 1;

			// When returning from the lobby, the highlight follows the stage last chosen (stored
			// 1-based). The lobby loading object is told to remove itself, and input is turned
			// back on.
			if (GlobalController.LobbyToPrevUI)
			{
				todoIndexOfStageBtn = GlobalController.SelectChapterInStageNumber - 1;

				GlobalController.LobbyToPrevUI = false;

				GameObject lobbyLoadingObj = GameObject.FindWithTag("LobbyLoading");

				lobbyLoadingObj.SendMessage("SelfDestroy", SendMessageOptions.DontRequireReceiver);

				cPopupMgr.EventEnable(true);
			}

			SelectEffect.enabled = true;
			SelectEffect.transform.SetParent(StageBtn[todoIndexOfStageBtn].transform);     
			SelectEffect.transform.SetAsFirstSibling();
            SelectEffect.transform.localPosition = Vector2.zero;

			RectTransform scrollTrs = StageBtn[todoIndexOfStageBtn].transform.parent.transform
				as RectTransform;
			RectTransform BtnTransform = StageBtn[todoIndexOfStageBtn].transform
				as RectTransform;

			// Adds the scrolled parent's offset and the pivot share of its width to the button's
			// x, then passes the result to DragSnapper so the chosen button is scrolled into view.
			SetDragePos(scrollTrs.anchoredPosition.x
				+ BtnTransform.anchoredPosition.x
				+ scrollTrs.sizeDelta.x * BtnTransform.pivot.x
				+ 5);
        }
		else
		{

			// Unregisters before disposing the popup manager, so this destroyed screen is not
			// looked up again.
			cPopupMgr.RegisterUI(E_UI_Index.STAGEMAP, null);
			
			cPopupMgr.Dispose();
			
			Destroy(gameObject);
		}
	}

	public void SetDragePos(float pos)
	{
		DragSnapper snapper = this.GetComponentInChildren<DragSnapper>();
		snapper.SetVeiwPos(pos);
	}

	/// <summary>
	/// Fills ImgEvent slots in order with icons for events active at the current difficulty, so
	/// shown icons pack from slot 0 with no gaps.
	/// </summary>
	void InitEvent()
	{
		int EvenetNumber = 0;

		if ((GlobalController.LevelOfDifficulty == FenneVo.E_LevelOfDifficulty.HARD && GlobalController.Instance.IsEvent(4, 0)) ||
			(GlobalController.LevelOfDifficulty == FenneVo.E_LevelOfDifficulty.HELL && GlobalController.Instance.IsEvent(4, 1))
			)
		{
			Sprite[] EventIconList = AssetManager.LoadAll<Sprite>("UI_Image/ui_event_icon");

			ImgEvent[EvenetNumber++].sprite = EventIconList[0];
		}

		if (((int)GlobalController.LevelOfDifficulty == 0 && GlobalController.Instance.IsEvent(4, 4)) ||
			(GlobalController.LevelOfDifficulty == FenneVo.E_LevelOfDifficulty.HARD && GlobalController.Instance.IsEvent(4, 5)) ||
			(GlobalController.LevelOfDifficulty == FenneVo.E_LevelOfDifficulty.HELL && GlobalController.Instance.IsEvent(4, 6))
			)
		{
			Sprite[] EventIconList = AssetManager.LoadAll<Sprite>("UI_Image/ui_event_icon");

			ImgEvent[EvenetNumber++].sprite = EventIconList[1];
		}

		if ((GlobalController.LevelOfDifficulty == FenneVo.E_LevelOfDifficulty.HARD && GlobalController.Instance.IsEvent(4, 2)) ||
			(GlobalController.LevelOfDifficulty == FenneVo.E_LevelOfDifficulty.HELL && GlobalController.Instance.IsEvent(4, 3))
			)
		{
			Sprite[] EventIconList = AssetManager.LoadAll<Sprite>("UI_Image/ui_event_icon");

			ImgEvent[EvenetNumber].sprite = EventIconList[2];
		}
	}

	/// <summary>
	/// Every frame, keeps the background scroll view at the button scroll view's normalized
	/// horizontal position.
	/// </summary>
	public new void Update()
	{
		if(scrollBtn != null && scrollGround != null)
		{
			scrollGround.horizontalNormalizedPosition = scrollBtn.horizontalNormalizedPosition;
		}
	}

	/// <summary>
	/// 스테이지 버튼의 위치를 반환하는 함수
	/// </summary>
	/// <param name="index"></param>
	public Vector2 GetBtnPos(int index)
	{
		return StageBtn[index].transform.position;
	}

	/// <summary>
	/// 스테이지 버튼 누른시 발생하는 이벤트 처리 함수
	/// </summary>
	/// <param name="StageNo"></param>
	public void OnStageBtnUp(int StageNo)
	{
		// Input stays disabled until ShowPopupStageMap has shown the popup.
		cPopupMgr.EventEnable(false);

		GlobalController.Instance.SetLoadingProgress(true, true);

		//선택효과
		SelectEffect.enabled = true;
		// StageNo is a global stage number; ChapterData turns it into the 1-based number within
		// the chapter to find its button.
		SelectEffect.transform.SetParent(StageBtn[ChapterData.GetChapterInStageNumber(StageNo) - 1].transform);
		SelectEffect.transform.SetAsFirstSibling();
		SelectEffect.transform.localPosition = Vector2.zero;

		StartCoroutine(ShowPopupStageMap(StageNo));
	}

	/// <summary>
	/// The popup is built only after two end-of-frame waits, so the highlight and loading indicator
	/// set in OnStageBtnUp draw first.
	/// </summary>
	IEnumerator ShowPopupStageMap(int StageNo)
	{
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();

		Pop_StageMap stageMapPopup = (Pop_StageMap)PopupMgr.Instance.ShowPopup(E_UI_Index.POPSTAGEMAP, true);
        stageMapPopup.Replace(StageNo);

		cPopupMgr.EventEnable(true);

		GlobalController.Instance.SetLoadingProgress(false, true);
	}

	/// <summary>
	/// 뒤로가기
	/// </summary>
	public override void OnBackPressed()
	{
		cPopupMgr.SetActiveWindow(E_UI_Index.STAGEMAP, false);
		cPopupMgr.SetActiveWindow(E_UI_Index.WORLDMAP, true);
	}

	/// <summary>
	/// UI버튼 클릭시 이벤트 처리 함수
	/// </summary>
	public void OnUIBtnUp(int nBtn)
	{
		switch (nBtn)
		{
			case 0:
				OnBackPressed();
				break;
			case 1:
				break;
		}
	}

	/// <summary>
	/// Runs the base cleanup first, then drops sprite and component references.
	/// </summary>
	public override void OnDestroy()
	{
		base.OnDestroy();

		StageBtnCollection = null;

		LevelOfDifficulty.sprite = null;
		SelectEffect.sprite = null;
		LevelOfDifficulty = null;
		SelectEffect = null;
    }

	#region 인스펙터 배치 리소스
	// 인스펙터에서 배치하는 리소스들
	public Image backBtn;
	/// <summary>
	/// Its child Buttons, in hierarchy order, are the stage buttons, indexed by in-chapter stage
	/// number minus one.
	/// </summary>
	public Transform StageBtnCollection;

	public Image LevelOfDifficulty;

	public Image SelectEffect;

	public Image[] backGroundPiece = new Image[4];

	public Image[] ImgEvent = new Image[3];
	#endregion

	#region 인게임적으로 참조해서 사용할 리소스
	// 인스펙터에서 할당을 하거나 인게임적으로 할당을 하는 리소스들
	public ScrollRect scrollBtn;
	public ScrollRect scrollGround;
	int nLevelOfDifficulty;
	int nSelectChapterIndex;
	/// <summary>
	/// Filled by SetActive(true); GetBtnPos and OnStageBtnUp index into it.
	/// </summary>
	Button[] StageBtn;
    #endregion
}
