/*
 * Lists each stage and difficulty where the selected monster piece can be obtained, and sends the
 * player to the one they pick. The caller sets the static nSelectMonsterPieceUID and
 * nSelectMonsterImage before the popup is created. Awake calls SetActive(true), which reads those
 * fields, rebuilds list_Navigation through ReadStageInfo and fills the header. The scroll view
 * calls ReplaceTrigger when its stand index moves, and that redraws five row slots from the list.
 * OnBaseButtonUp maps a row button back to a list entry, and MoveStagePopup unwinds the popup
 * stack to the lobby and opens that stage.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using FenneVo;
using UnityEngine;
using UnityEngine.UI;

public class Pop_Navigation : UI_Root
{
	private const int ItemValue = 5;

	public SoaScrollView ScrollView;

	public Image Img_MonsterICon;

	public Text text_MonsterName;

	public Text text_MonsterPossesionCount;

	public GameObject[] Go_BackGround = new GameObject[5];

	public Sprite[] Spr_Difficulty = new Sprite[5];

	public Image[] Image_ScrollView = new Image[5];

	public Text[] text_ScrollView = new Text[5];

	public Button[] BtnMov;

	/// <summary>
	/// Index into list_Navigation of the last tapped row; -1 means none, and it is reset to -1 each
	/// time the popup opens.
	/// </summary>
	private int nSelectIndex = -1;

	public static int nSelectMonsterPieceUID = 0;

	public static int nSelectMonsterImage = 0;

	public static List<int> list_StageIndex = new List<int>();

	/// <summary>
	/// One entry per stage and difficulty pair; ReadStageInfo fills it, and ReplaceTrigger and
	/// OnBaseButtonUp read it.
	/// </summary>
	public static List<stNavigationStateInfo> list_Navigation = new List<stNavigationStateInfo>();

	protected override void Awake()
	{
		base.Awake();
		SetActiveObj(true);
		text_MonsterName.font = GlobalController.mainFont;
		text_MonsterPossesionCount.font = GlobalController.mainFont;
		for (int i = 0; i < text_ScrollView.Length; i++)
		{
			text_ScrollView[i].font = GlobalController.mainFont;
		}
		ScrollView.Replace = ReplaceTrigger;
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
			// Resets the scroll view to the top with a placeholder count before the list is
			// rebuilt; the real count is set once ReadStageInfo has run.
			ScrollView.SetMaxItemCount(5);
			ScrollView.ResetIndex(0);
			nSelectIndex = -1;
			ReadStageInfo();
			ScrollView.SetMaxItemCount(list_Navigation.Count);
			Img_MonsterICon.sprite = cPopupMgr.GetCardImg(nSelectMonsterImage);
			CardData.GetData(nSelectMonsterImage, out var _stData);
			text_MonsterName.text = _stData.szName;
			int mPCount = CharacterStorage.Current.GetMPCount(nSelectMonsterPieceUID);
			text_MonsterPossesionCount.text = "보유 수량 : " + mPCount;
			ReplaceTrigger(0);
		}
		else
		{
			ShowShadowBG(bShow: false);
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}

	public static void ReadStageInfo()
	{
		list_Navigation.Clear();
		List<stNavigationStageInfo> list_StageInfo = new List<stNavigationStageInfo>();
		ChapterData.Get_MonsterPieceConnectStage(nSelectMonsterPieceUID, ref list_StageInfo);
		for (int i = 0; i < list_StageInfo.Count; i++)
		{
			for (int j = 0; j < list_StageInfo[i].bDifficulty.Length; j++)
			{
				if (list_StageInfo[i].bDifficulty[j])
				{
					stNavigationStateInfo stNavigationStateInfo = new stNavigationStateInfo();
					stNavigationStateInfo.nAreaIndex = list_StageInfo[i].nAreaIndex;
					stNavigationStateInfo.nChaptersIndex = list_StageInfo[i].nChapterIndex;
					stNavigationStateInfo.nStageNumber = list_StageInfo[i].stageNumber;
					stNavigationStateInfo.chapterInNumber = list_StageInfo[i].chapterInNumber;
					stNavigationStateInfo.nDifficulty = j;
					int num = 0;
					// num is 0, 1 or 2 for those difficulty indices and 0 for any other.
					switch (j)
					{
						case 0:
							num = 0;
							break;
						case 1:
							num = 1;
							break;
						case 2:
							num = 2;
							break;
					}
					int chapterInStageLevel = CharacterStorage.Current.GetChapterInStageLevel(stNavigationStateInfo.nChaptersIndex);
					// The stage is open when difficulty times the chapter's stage count, plus its
					// number in the chapter, does not exceed the character's level for that
					// chapter; for example difficulty 1, 10 stages and number 3 give 13, which is
					// open only from level 13.
					int num2 = num * ChapterData.GetStageCount(stNavigationStateInfo.nChaptersIndex) + stNavigationStateInfo.chapterInNumber;
					if (num2 > chapterInStageLevel)
					{
						stNavigationStateInfo.bOpen = false;
					}
					else
					{
						stNavigationStateInfo.bOpen = true;
					}
					// Area and chapter are shown one-based and the in-chapter number as stored, so
					// area 0, chapter 1, number 3 reads "1 - 2 - 3 - " and then the stage name.
					stNavigationStateInfo.StrStageName = stNavigationStateInfo.nAreaIndex + 1 + " - " + (stNavigationStateInfo.nChaptersIndex + 1) + " - " + stNavigationStateInfo.chapterInNumber + " - " + ChapterData.GetStageName(stNavigationStateInfo.nStageNumber);
					list_Navigation.Add(stNavigationStateInfo);
				}
			}
		}
	}

	/// <summary>
	/// Five row slots show the list from StandIndex-1 on, so slot 0 sits one entry above the stand
	/// index; slots before the start of the list are skipped with their button disabled.
	/// </summary>
	private void ReplaceTrigger(int StandIndex)
	{
		for (int i = 0; i < 5; i++)
		{
			// For StandIndex 0, slot 0 maps to -1 and is skipped, and slots 1 to 4 show entries 0
			// to 3.
			int num = StandIndex + i - 1;
			if (num < 0)
			{
				BtnMov[i].interactable = false;
				continue;
			}
			if (num < list_Navigation.Count)
			{
				Go_BackGround[i].SetActive(value: true);
				Image_ScrollView[i].enabled = true;
				text_ScrollView[i].enabled = true;
				Image_ScrollView[i].sprite = Spr_Difficulty[list_Navigation[num].nDifficulty];
				if (list_Navigation[num].bOpen)
				{
					BtnMov[i].interactable = true;
				}
				else
				{
					BtnMov[i].interactable = false;
				}
				text_ScrollView[i].enabled = true;
				text_ScrollView[i].text = list_Navigation[num].StrStageName;
				Image_ScrollView[i].enabled = true;
				Image_ScrollView[i].sprite = Spr_Difficulty[list_Navigation[num].nDifficulty];
			}
			else
			{
				Go_BackGround[i].SetActive(value: false);
				Image_ScrollView[i].sprite = null;
				text_ScrollView[i].text = string.Empty;
				Image_ScrollView[i].enabled = false;
				text_ScrollView[i].enabled = false;
				BtnMov[i].interactable = false;
			}
		}
	}

	public override void OnBackPressed()
	{
		cPopupMgr.ShowPopup(E_UI_Index.STAGE_NAVIGATION, bShow: false);
	}

	public void OnBaseButtonUp(int nBtn)
	{
		switch (nBtn)
		{
			case 0:
				OnBackPressed();
				break;
			case 1:
			case 2:
			case 3:
			case 4:
				{
					// Buttons 1 to 4 belong to slots 0 to 3, so button nBtn maps to entry
					// StandIndex + nBtn - 2, the same formula ReplaceTrigger uses for slot nBtn -
					// 1; with StandIndex 3, button 2 picks entry 3.
					nSelectIndex = nBtn + ScrollView.StandIndex - 2;
					Img_MonsterICon.sprite = null;
					text_MonsterName.text = string.Empty;
					text_MonsterPossesionCount.text = string.Empty;
					// Runs on GlobalController.Instance rather than on this component, so the
					// coroutine is not tied to this popup's lifetime while the popup stack is
					// being closed.
					GlobalController.Instance.StartCoroutine(MoveStagePopup(list_Navigation[nSelectIndex].nAreaIndex, list_Navigation[nSelectIndex].nChaptersIndex, list_Navigation[nSelectIndex].nStageNumber, list_Navigation[nSelectIndex].chapterInNumber, list_Navigation[nSelectIndex].nDifficulty));
					break;
				}
		}
	}

	private IEnumerator MoveStagePopup(int nAreaIndex, int nChapterIndex, int StageNumber, int chapterInNumber, int nDifficulty)
	{
		// Closes the top UI until the lobby is first; each OnBackPressed must take that UI out of
		// FirstUI, or this loop never ends.
		while (PopupMgr.Instance.FirstUI != cPopupMgr.ui_Lobby)
		{
			PopupMgr.Instance.FirstUI.OnBackPressed();
		}
		PopupMgr.Instance.ui_Lobby.OnButtonUp(0);
		UI_WorldMap wMap = PopupMgr.Instance.GetUI<UI_WorldMap>(E_UI_Index.WORLDMAP);
		wMap.OnLevelRadioUp(nDifficulty);
		wMap.OnWorldBtnUp_Navigation(nChapterIndex);
		yield return null;
		yield return null;
		Pop_StageMap pop_StageMap = (Pop_StageMap)PopupMgr.Instance.ShowPopup(E_UI_Index.POPSTAGEMAP, bShow: true);
		pop_StageMap.Replace(StageNumber);
	}
}
