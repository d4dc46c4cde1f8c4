/*
 * Runs the game's scripted tutorials from one persistent component. Every frame it reads the top
 * UI index from PopupMgr and looks up candidate entries for that UI in
 * CharacterStorage.Dic_Tutorial. It filters those entries by their own condition and by extra
 * checks against the current character, then starts the lowest passing uid after a one-second
 * event ban. The first-stage walkthrough works differently. StartTuto_1 attaches coroutine
 * starters to named BlockController callbacks, and each step pauses time, shows dialogue,
 * highlights one control with a guide prefab and waits for the player to use it.
 */
using System.Collections;
using System.Collections.Generic;
using com.zalronix.p2;
using FenneVo;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public partial class TutorialMgr : MonoBehaviour
{
	/// <summary>
	/// Written only by the uid 26 check in CheckTutorialCondition. Type 2 means the index points
	/// into InvanItemData, and type 1 means it points into WearItemData.
	/// </summary>
	public int nTutorial_26_Type;

	/// <summary>
	/// Index of the last matching item found by that check. Worn items are scanned after inventory
	/// items, so a worn match overwrites an inventory match.
	/// </summary>
	public int nTutorial_26_Index;

	private static TutorialMgr s_Instance;

	public float fDelay = 0.5f;

	/// <summary>
	/// Maps a tutorial uid to a second uid. Compete_TutorialBranch reports that second uid to the
	/// server when the first one completes.
	/// </summary>
	public Dictionary<int, int> Dic_Tutorial_Branch = new Dictionary<int, int>();

	// Mark: - Property

	public static TutorialMgr Instance
	{
		// After all tutorials have ended, this returns the current instance as it is, possibly
		// null, without creating one. Otherwise it builds a new GameObject on first use.
		// AddComponent runs Awake at once, and Awake assigns s_Instance, so the return in that
		// branch sees the new component.
		get
		{
			if (CharacterStorage.IsEndAllTutorial())
			{
				return s_Instance;
			}
			if (null == s_Instance)
			{
				GameObject gameObject = new GameObject("TutorialMgr");
				gameObject.AddComponent<TutorialMgr>();
				return s_Instance;
			}
			return s_Instance;
		}
	}

	// Mark: - Life Cycle

	private void Awake()
	{
		// The first instance claims the static, survives scene loads and registers the
		// TUTORIAL_UPDATE_RESULT network callback once. Any later copy destroys its whole
		// GameObject.
		if (s_Instance == null)
		{
			s_Instance = this;
			Object.DontDestroyOnLoad(base.gameObject);
			NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.TUTORIAL_UPDATE_RESULT, ReceiveTutorialUpdateResult);
		}
		else if (s_Instance != this)
		{
			Object.Destroy(base.gameObject);
		}
	}

	/// <summary>
	/// Destroying the GameObject triggers OnDestroy, which clears the static. The next Instance
	/// access then builds a fresh manager, unless all tutorials have ended.
	/// </summary>
	public void Destroy()
	{
		Object.Destroy(base.gameObject);
	}

	private void OnDestroy()
	{
		// Only the live instance clears the static; a duplicate destroyed by the Awake branch
		// above leaves it untouched.
		if (s_Instance == this)
		{
			s_Instance = null;
		}
	}

	private void Update()
	{
		// Polled every frame. Only one tutorial starts at a time because CheckTutorialCondition
		// returns early while IsProgressTutorial is true, and it calls SetProgressTutorial right
		// after starting one.
		CheckTutorialCondition();
	}

	public void CheckTutorialCondition()
	{
		// Nothing is checked in test mode, while a tutorial is in progress, or while the
		// attendance flag is set.
		if (Define.TestMode > 0 || CharacterStorage.IsProgressTutorial() || AchievemenInfoManager.GetInstance().isAttendance)
		{
			return;
		}
		// The open UI index is the lookup key. When PopupMgr is missing the key is None, and the
		// check stops unless Dic_Tutorial holds entries for that key.
		E_UI_Index eUI = Search_OpenWindowAndPopup();
		List<Ui_TutorialStartCheckInfo_Detail> value;
		if (!CharacterStorage.Dic_Tutorial.TryGetValue(eUI, out value))
		{
			return;
		}
		List<int> list = new List<int>();
		for (int i = 0; i < value.Count; i++)
		{
			if (!value[i].CheckCondition())
			{
				continue;
			}
			// An entry filed under this UI must also report the same currentKind to qualify.
			if (value[i].currentKind != eUI)
			{
				continue;
			}
			int uid = value[i].uid;
			// Per-uid gates: 16 needs 21 or fewer inventory items, 17 needs level 2 or higher, 19
			// needs at least one monster card, and 22 needs CharacSoul of 2 or more.
			if (uid == 16 && CharacterStorage.Current.InvanItemData.Count > 21)
			{
				continue;
			}
			if (uid == 17 && 1 >= CharacterStorage.Current.level)
			{
				continue;
			}
			if (uid == 19 && CharacterStorage.Current.MonsterCardData.Count == 0)
			{
				continue;
			}
			if (uid == 22 && 2 > CharacterStorage.CharacSoul)
			{
				continue;
			}
			// Counts chapters whose cleared stage number reaches that chapter's stage count. For
			// example, cleared {10, 3} against counts {10, 10} gives 1, so uid 23 passes. A result
			// of 0 skips it.
			if (uid == 23)
			{
				int[] clearStageData = CharacterStorage.Current.GetClearStageData();
				int num = 0;
				for (int j = 0; j < clearStageData.Length; j++)
				{
					if (clearStageData[j] >= ChapterData.GetStageCount(j))
					{
						num++;
					}
				}
				if (num == 0)
				{
					continue;
				}
			}
			// Same full-chapter count as uid 23, plus playPoint must be at least NeedPlayPoint.
			if (uid == 25)
			{
				int[] clearStageData2 = CharacterStorage.Current.GetClearStageData();
				int num2 = 0;
				for (int k = 0; k < clearStageData2.Length; k++)
				{
					if (clearStageData2[k] >= ChapterData.GetStageCount(k))
					{
						num2++;
					}
				}
				if (num2 == 0)
				{
					continue;
				}
				if (CharacterStorage.Current.playPoint < CharacterStorage.Current.NeedPlayPoint)
				{
					continue;
				}
			}
			// Needs any item at enchant level 5 whose rating is not S. Worn slots with nUID 0 are
			// ignored. The two fields are written during this check even if a lower uid is the one
			// finally started.
			if (uid == 26)
			{
				bool flag = false;
				for (int l = 0; l < CharacterStorage.Current.InvanItemData.Count; l++)
				{
					if (CharacterStorage.Current.InvanItemData[l].nItemEnchantLevel == 5 && CharacterStorage.Current.InvanItemData[l].eRating != E_Rating.S)
					{
						flag = true;
						nTutorial_26_Type = 2;
						nTutorial_26_Index = l;
					}
				}
				for (int m = 0; m < CharacterStorage.Current.WearItemData.Count; m++)
				{
					if (0 < CharacterStorage.Current.WearItemData[m].nUID && CharacterStorage.Current.WearItemData[m].nItemEnchantLevel == 5 && CharacterStorage.Current.WearItemData[m].eRating != E_Rating.S)
					{
						flag = true;
						nTutorial_26_Type = 1;
						nTutorial_26_Index = m;
					}
				}
				if (!flag)
				{
					continue;
				}
			}
			if (uid == 27)
			{
				bool flag2 = false;
				for (int n = 0; n < CharacterStorage.Current.MonsterCardData.Count; n++)
				{
					// Passes when any monster card's rating, read as a byte, is 1 or more.
					if (1 <= (byte)CharacterStorage.Current.MonsterCardData[n].eRating)
					{
						flag2 = true;
						break;
					}
				}
				if (!flag2)
				{
					continue;
				}
			}
			// Uid 31 and uid 34 both require IsEndWorkDungeon. For 34, if 31 is not yet complete,
			// the pair 34 to 31 is registered so that completing 34 also reports 31.
			// Add_TutorialBranch keeps an existing entry.
			if (uid == 31)
			{
				if (!CharacterStorage.Current.IsEndWorkDungeon())
				{
					continue;
				}
			}
			else if (uid == 34)
			{
				if (CharacterStorage.Current.IsEndWorkDungeon())
				{
					if (!CharacterStorage.IsTutorialComplete(31))
					{
						Add_TutorialBranch(34, 31);
					}
				}
				else
				{
					continue;
				}
			}
			list.Add(uid);
		}
		// If no entry passed, nothing starts this frame, and the same check repeats next frame.
		if (list.Count <= 0)
		{
			return;
		}
		// Ascending sort, so the smallest qualifying uid wins. For example, {27, 16, 22} starts
		// 16. Progress is marked in the same frame, so the guard blocks a second start during the
		// one-second ban.
		list.Sort();
		StartCoroutine(StartTutorialRoutine(list[0]));
		CharacterStorage.SetProgressTutorial(list[0]);
	}

	private E_UI_Index Search_OpenWindowAndPopup()
	{
		if (null == PopupMgr.Instance)
		{
			return E_UI_Index.None;
		}
		return PopupMgr.Instance.FirstUIIndex;
	}

	/// <summary>
	/// Waits for PopupMgr's one-second event ban to finish, then hands the uid to
	/// Start_UI_Tutorial.
	/// </summary>
	public IEnumerator StartTutorialRoutine(int uid)
	{
		yield return StartCoroutine(PopupMgr.Instance.EventBanForSeconds(1f));
		Start_UI_Tutorial(uid);
	}

	public bool IsTutorialBranch(int nIndex)
	{
		// True while the uid has a pending branch that Compete_TutorialBranch has not yet
		// consumed.
		if (Dic_Tutorial_Branch.ContainsKey(nIndex))
		{
			return true;
		}
		return false;
	}

	public void Add_TutorialBranch(int nIndex, int nDeleteIndex)
	{
		if (!Dic_Tutorial_Branch.ContainsKey(nIndex))
		{
			Dic_Tutorial_Branch[nIndex] = nDeleteIndex;
		}
	}

	public void Compete_TutorialBranch(int nIndex)
	{
		// Sends the paired uid and removes the entry, so each registration is reported at most
		// once.
		if (Dic_Tutorial_Branch.ContainsKey(nIndex))
		{
			NetworkScript.Instance.SendTutorialUpdate(Dic_Tutorial_Branch[nIndex]);
			Dic_Tutorial_Branch.Remove(nIndex);
		}
	}

	/// <summary>
	/// Marks tutorial 10 as in progress and wires later steps to blocks by GameObject name. Blocks
	/// with other names are left unchanged, and Block_3 gets both an open and a pass handler.
	/// </summary>
	public void StartTuto_1()
	{
		CharacterStorage.SetProgressTutorial(10);
		BlockController[] blockCtrl = GameController.Instance.BlockCtrl;
		foreach (BlockController val in blockCtrl)
		{
			switch (((Object)val).name)
			{
			case "Block_1":
				val.onOpen = StartTuto_2;
				break;
			case "Block_1-1":
				val.onPass = StartTuto_3;
				break;
			case "Block_2":
				val.onOpen = StartTuto_4;
				break;
			case "Block_2-1":
				val.onOpen = StartTuto_5;
				break;
			case "Block_3":
				val.onOpen = StartTuto_6;
				val.onPass = StartTuto_6_1;
				break;
			case "Block_3-1":
				val.onOpen = StartTuto_7;
				break;
			case "Block_3-2":
				val.onOpen = StartTuto_8;
				break;
			}
		}
		// The skip button is parented under InterfaceMgr. At that point it is the last child, so
		// childCount - 5 leaves four siblings after it. For example, 12 children puts it at index
		// 7. Clicking it calls Tuto_StagePopSelect.
		RectTransform btnSkip = (RectTransform)Object.Instantiate(AssetManager.Load<GameObject>("PrefabSkill/Tutorial/UI_btnSkip")).transform;
		((Transform)btnSkip).SetParent(((Component)InterfaceMgr.Instance).transform);
		btnSkip.anchoredPosition = new Vector2(403f, 315f);
		((Transform)btnSkip).localScale = new Vector3(1f, 1f, 1f);
		((Transform)btnSkip).SetSiblingIndex(((Component)InterfaceMgr.Instance).transform.childCount - 5);
		Button component = ((Component)btnSkip).GetComponent<Button>();
		((UnityEvent)component.onClick).AddListener((UnityAction)Tuto_StagePopSelect);
		((Behaviour)((Selectable)component).targetGraphic).enabled = true;
		StartCoroutine(Tuto_1());
	}

	/// <summary>
	/// Hides every action button, the joystick and the full-gauge button, then darkens the
	/// background for the opening dialogue.
	/// </summary>
	private IEnumerator Tuto_1()
	{
		InterfaceMgr.Instance.SkillBtnBase.SetActive(false);
		InterfaceMgr.Instance.JumpBtnBase.SetActive(false);
		InterfaceMgr.Instance.DownJumpBtnBase.SetActive(false);
		InterfaceMgr.Instance.AvoidBtnBase.SetActive(false);
		InterfaceMgr.Instance.AttackBtnBase.SetActive(false);
		InterfaceMgr.Instance.cJoystick.SetActive(false);
		InterfaceMgr.Instance.SetActiveFullGaugeBtn(false);
		StartCoroutine(InterfaceMgr.Instance.ShadowBackGroundInGameCall(-0.04f, 0.05f));
		InterfaceMgr.Instance.SetFace(1, 1);
		// The Big dialogue lines are yielded one after another. The SmallBottom prompts later in
		// this file are called without yielding and are cleared with SetTalkActive(false) once the
		// player acts.
		yield return InterfaceMgr.Instance.SetTalk("반가워요.", TalkBox.BoxType.Big, true);
		yield return InterfaceMgr.Instance.SetTalk("전 레나예요. <size=30><color=yellow>" + CharacterStorage.Current.name + "</color></size>님 이시죠?", TalkBox.BoxType.Big, true);
		yield return InterfaceMgr.Instance.SetTalk("길게 설명드릴 시간은 없을 것 같으니 간단하게 말씀 드릴게요.", TalkBox.BoxType.Big, true);
		yield return InterfaceMgr.Instance.SetTalk("마나 폭발 원인에 대해서 찾고 있던 중에 근원지로 추정되는 장소가 밝혀졌고\r\n세 개의 국가 모두에서 많은 영웅들이 소집되었는데 ", TalkBox.BoxType.Big, true);
		yield return InterfaceMgr.Instance.SetTalk("해당 장소에서 엄청난 수의 적과 몬스터가 발견 되었어요.\r\n전투 인원이 많이 부족해서 본국쪽으로 연락을 하게 된 상황이구요.", TalkBox.BoxType.Big, true);
		yield return InterfaceMgr.Instance.SetTalk("알고 계신 것 처럼 상황이 많이 급박하다보니\r\n<size=30><color=yellow>" + CharacterStorage.Current.name + "</color></size>님을 빨리 모셔가기 위해서 제가 오게 된겁니다.", TalkBox.BoxType.Big, true);
		yield return InterfaceMgr.Instance.SetTalk("일단 이동하면서 다른 설명도 드릴께요.", TalkBox.BoxType.Big, true);
		InterfaceMgr.Instance.ShadowBackGroundInGameEnabled(false);
		// Shows the guide arrow and popup at three positions, steps 0 to 2, holding each for 1.5
		// seconds, then destroys both.
		GameObject guidArrow = Object.Instantiate(AssetManager.Load<GameObject>("PrefabSkill/Tutorial/UI_guide"));
		TutorialGuidePopup GuidePopup = InstantaiteTutoMono("PrefabSkill/Tutorial/TutorialPopup").GetComponent<TutorialGuidePopup>();
		guidArrow.transform.position = new Vector3(-3.342f, -97.902f, 0f);
		((Component)GuidePopup).transform.localPosition = new Vector2(-396f, 275f);
		GuidePopup.SetActive(0);
		yield return new WaitForSeconds(1.5f);
		guidArrow.transform.position = new Vector3(-3.342f, -98.202f, 0f);
		((Component)GuidePopup).transform.localPosition = new Vector2(-396f, 230f);
		GuidePopup.SetActive(1);
		yield return new WaitForSeconds(1.5f);
		guidArrow.transform.position = new Vector3(4.229f, -98.208f, 0f);
		((Component)GuidePopup).transform.localPosition = new Vector2(400f, 230f);
		GuidePopup.SetActive(2);
		yield return new WaitForSeconds(1.5f);
		Object.Destroy(guidArrow);
		Object.Destroy(((Component)GuidePopup).gameObject);
		InterfaceMgr.Instance.cJoystick.SetActive(true);
		Transform guidLight = Object.Instantiate(AssetManager.Load<GameObject>("PrefabSkill/Tutorial/Guide")).transform;
		guidLight.position = ((Component)InterfaceMgr.Instance.cJoystick).transform.position;
		InterfaceMgr.Instance.SetTalk("조이스틱을 사용해서 이동하세요", TalkBox.BoxType.SmallBottom);
		// Ends only once the joystick reports a non-zero direction, meaning the player has
		// actually moved.
		while (true)
		{
			if (InterfaceMgr.Instance.cJoystick.Dir != Vector2.zero)
			{
				break;
			}
			yield return null;
		}
		Object.Destroy(((Component)guidLight).gameObject);
		InterfaceMgr.Instance.SetTalkActive(false);
	}

	private void StartTuto_2()
	{
		StartCoroutine(Tuto_2());
	}

	/// <summary>
	/// Started by Block_1's onOpen. After 1.5 seconds it polls the nearest monster in Block_1 each
	/// frame and stops time once that monster is within 3 units.
	/// </summary>
	private IEnumerator Tuto_2()
	{
		BlockController nowBlock = GameObject.Find("Block_1").GetComponent<BlockController>();
		yield return new WaitForSeconds(1.5f);
		while (true)
		{
			MonsterMovement FindMonster = nowBlock.FindMonsterNearBy(CharacterMovement.Gamer.MyTransform.position);
			if (3f > Vector2.Distance(FindMonster.MyTransform.position, CharacterMovement.Gamer.MyTransform.position))
			{
				break;
			}
			yield return null;
		}
		GlobalController.Instance.TimeStop();
		yield return InterfaceMgr.Instance.SetTalk("적들이 나타났어요.", TalkBox.BoxType.Big, true);
		yield return InterfaceMgr.Instance.SetTalk("마나스톤의 영향이 여기까지도 미치고 있나 보네요.", TalkBox.BoxType.Big, true);
		yield return InterfaceMgr.Instance.SetTalk("시간이 없으니 빠르게 처리하고 가 주세요.", TalkBox.BoxType.Big, true);
		yield return InterfaceMgr.Instance.SetTalk("공격 버튼을 누르고 있으면 기본 공격이 가능해요.", TalkBox.BoxType.Big, true);
		yield return InterfaceMgr.Instance.SetTalk("기본 공격은 연속 3타로 구성되어 있고, 구간별 딜레이 조작에 따라 다른 패턴의 공격 형태를 보여줘요.", TalkBox.BoxType.Big, true);
		InterfaceMgr.Instance.AttackBtnBase.SetActive(true);
		Transform guidLight = Object.Instantiate(AssetManager.Load<GameObject>("PrefabSkill/Tutorial/Guide")).transform;
		guidLight.position = ((Component)InterfaceMgr.Instance.AttackBtn).transform.position;
		InterfaceMgr.Instance.SetTalk("공격버튼을 눌러 적을 공격하세요.", TalkBox.BoxType.SmallBottom);
		// The joystick is disabled while waiting so the attack button is the only input being
		// taught.
		InterfaceMgr.Instance.cJoystick.SetEnable(enable: false);
		while (!InterfaceMgr.Instance.AttackBtn.IsClick())
		{
			yield return null;
		}
		InterfaceMgr.Instance.cJoystick.SetEnable(enable: true);
		((Component)guidLight).gameObject.SetActive(false);
		InterfaceMgr.Instance.SetTalkActive(false);
		// Time resumes for 3 seconds of free combat before the defence lesson stops it again.
		GlobalController.Instance.TimeStart();
		yield return new WaitForSeconds(3f);
		GlobalController.Instance.TimeStop();
		yield return InterfaceMgr.Instance.SetTalk("적의 공격이 거세질 때는 잠깐 물러나는 것도 방법이에요.", TalkBox.BoxType.Big, true);
		yield return InterfaceMgr.Instance.SetTalk("직업에 따라서 방어 또는 회피를 해서 적의 공격을 막거나 피할 수 있어요.", TalkBox.BoxType.Big, true);
		InterfaceMgr.Instance.AvoidBtnBase.SetActive(true);
		InterfaceMgr.Instance.AttackBtn.SetActive(false);
		InterfaceMgr.Instance.cJoystick.SetEnable(false);
		((Component)guidLight).gameObject.SetActive(true);
		guidLight.position = ((Component)InterfaceMgr.Instance.AvoidBtn).transform.position;
		// ARCHER and THIEF get one prompt. GUNSWORD and every other job get the other prompt.
		switch ((E_Job)CharacterMovement.Gamer.nJob)
		{
		case E_Job.GUNSWORD:
			InterfaceMgr.Instance.SetTalk("방어 버튼을 누르면 적의 공격을 방어 할 수 있어요.", TalkBox.BoxType.SmallBottom);
			break;
		case E_Job.ARCHER:
		case E_Job.THIEF:
			InterfaceMgr.Instance.SetTalk("회피 버튼을 누르면 적의 공격을 회피 할 수 있어요.", TalkBox.BoxType.SmallBottom);
			break;
		default:
			InterfaceMgr.Instance.SetTalk("방어 버튼을 누르면 적의 공격을 방어 할 수 있어요.", TalkBox.BoxType.SmallBottom);
			break;
		}
		// This wait ends on the avoid button's highlight state, not on a click.
		while (!InterfaceMgr.Instance.AvoidBtn.IsHighLight())
		{
			yield return null;
		}
		InterfaceMgr.Instance.cJoystick.SetEnable(enable: true);
		InterfaceMgr.Instance.AttackBtn.SetActive(true);
		Object.Destroy(((Component)guidLight).gameObject);
		InterfaceMgr.Instance.SetTalkActive(false);
		GlobalController.Instance.TimeStart();
	}

	private void StartTuto_3()
	{
		StartCoroutine(Tuto_3());
	}

	/// <summary>
	/// Started by Block_1-1's onPass. It waits until the player's x reaches -16 before the jump
	/// lesson.
	/// </summary>
	private IEnumerator Tuto_3()
	{
		while (CharacterMovement.Gamer.MyTransform.position.x < -16f)
		{
			yield return null;
		}
		GlobalController.Instance.TimeStop();
		InterfaceMgr.Instance.AttackBtn.SetActive(false);
		InterfaceMgr.Instance.AvoidBtn.SetActive(false);
		yield return InterfaceMgr.Instance.SetTalk("전투 센스가 보통이 아니네요.", TalkBox.BoxType.Big, true);
		yield return InterfaceMgr.Instance.SetTalk("점프버튼을 누르면 높은 곳으로 올라갈 수 있어요.", TalkBox.BoxType.Big, true);
		yield return InterfaceMgr.Instance.SetTalk("한번 점프로 올라갈 수 없는 곳은 연속 점프로 올라 갈 수 있구요.", TalkBox.BoxType.Big, true);
		yield return InterfaceMgr.Instance.SetTalk("연속 점프는 점프 버튼을 가볍게 두 번 누르시면 돼요.", TalkBox.BoxType.Big, true);
		yield return InterfaceMgr.Instance.SetTalk("언덕 때문에 시간에 늦진 않겠죠?", TalkBox.BoxType.Big, true);
		Transform guidLight = Object.Instantiate(AssetManager.Load<GameObject>("PrefabSkill/Tutorial/Guide")).transform;
		guidLight.position = ((Component)InterfaceMgr.Instance.JumpBtn).transform.position;
		InterfaceMgr.Instance.JumpBtnBase.SetActive(true);
		InterfaceMgr.Instance.cJoystick.SetEnable(enable: false);
		InterfaceMgr.Instance.SetTalk("점프버튼을 누르면 점프를 할 수 있어요.", TalkBox.BoxType.SmallBottom);
		while (!InterfaceMgr.Instance.JumpBtn.IsClick())
		{
			yield return null;
		}
		InterfaceMgr.Instance.AttackBtn.SetActive(true);
		InterfaceMgr.Instance.AvoidBtn.SetActive(true);
		InterfaceMgr.Instance.cJoystick.SetEnable(enable: true);
		((Component)guidLight).gameObject.SetActive(false);
		InterfaceMgr.Instance.SetTalkActive(false);
		GlobalController.Instance.TimeStart();
		// Waits until the player is past x -7.2 and bFristJump is false, then teaches the
		// down-jump button.
		while (true)
		{
			if (CharacterMovement.Gamer.MyTransform.position.x > -7.2f && !CharacterMovement.Gamer.bFristJump)
			{
				break;
			}
			yield return null;
		}
		GlobalController.Instance.TimeStop();
		InterfaceMgr.Instance.DownJumpBtnBase.SetActive(true);
		InterfaceMgr.Instance.AttackBtn.SetActive(false);
		InterfaceMgr.Instance.AvoidBtn.SetActive(false);
		InterfaceMgr.Instance.JumpBtn.SetActive(false);
		InterfaceMgr.Instance.cJoystick.SetEnable(enable: false);
		((Component)guidLight).gameObject.SetActive(true);
		guidLight.position = ((Component)InterfaceMgr.Instance.DownJumpBtn).transform.position;
		InterfaceMgr.Instance.SetTalk("하단이동버튼을 터치하면 아래로 내려갈 수 있어요.", TalkBox.BoxType.SmallBottom);
		while (!InterfaceMgr.Instance.DownJumpBtn.IsClick())
		{
			yield return null;
		}
		InterfaceMgr.Instance.AttackBtn.SetActive(true);
		InterfaceMgr.Instance.AvoidBtn.SetActive(true);
		InterfaceMgr.Instance.JumpBtn.SetActive(true);
		InterfaceMgr.Instance.cJoystick.SetEnable(enable: true);
		Object.Destroy(((Component)guidLight).gameObject);
		InterfaceMgr.Instance.SetTalkActive(false);
		GlobalController.Instance.TimeStart();
	}

	private void StartTuto_4()
	{
		StartCoroutine(Tuto_4());
	}

	/// <summary>
	/// Started by Block_2's onOpen. Like Tuto_2 it waits for a monster within 3 units, but it also
	/// requires bFristJump to be false.
	/// </summary>
	private IEnumerator Tuto_4()
	{
		BlockController nowBlock = GameObject.Find("Block_2").GetComponent<BlockController>();
		yield return new WaitForSeconds(1.5f);
		while (true)
		{
			MonsterMovement FindMonster = nowBlock.FindMonsterNearBy(CharacterMovement.Gamer.MyTransform.position);
			if (3f > Vector2.Distance(FindMonster.MyTransform.position, CharacterMovement.Gamer.MyTransform.position) && !CharacterMovement.Gamer.bFristJump)
			{
				break;
			}
			yield return null;
		}
		// Control is banned and approach cancelled, and the loop waits for the Idle animator
		// state. Only then is control restored and time stopped, so the character is not frozen
		// mid-action.
		CharacterMovement.Gamer.SetControlBan(1);
		CharacterMovement.Gamer.ApproachCancle();
		while (CharacterMovement.Gamer.GetAMTCurrentState() != HashIDs.Idle)
		{
			yield return null;
		}
		CharacterMovement.Gamer.SetControlBan(-1);
		GlobalController.Instance.TimeStop();
		InterfaceMgr.Instance.AttackBtn.SetActive(false);
		InterfaceMgr.Instance.AvoidBtn.SetActive(false);
		InterfaceMgr.Instance.JumpBtn.SetActive(false);
		InterfaceMgr.Instance.DownJumpBtn.SetActive(false);
		// Only skill button 0 stays available, so the lesson targets that single skill.
		InterfaceMgr.Instance.SkillBtn[1].SetActive(false);
		InterfaceMgr.Instance.SkillBtn[2].SetActive(false);
		InterfaceMgr.Instance.cJoystick.SetEnable(enable: false);
		yield return InterfaceMgr.Instance.SetTalk("갑자기 많은 적들이 나타났군요.", TalkBox.BoxType.Big, true);
		yield return InterfaceMgr.Instance.SetTalk("기본 공격으로는 빨리 퇴치 하긴 힘들 것 같아요.", TalkBox.BoxType.Big, true);
		yield return InterfaceMgr.Instance.SetTalk("시원하게 스킬로 적들을 퇴치해 주세요.", TalkBox.BoxType.Big, true);
		yield return InterfaceMgr.Instance.SetTalk("스킬을 사용하기 전에 모으는 시간이 필요하지만 사용 후에 효과는 확실해요.", TalkBox.BoxType.Big, true);
		yield return InterfaceMgr.Instance.SetTalk("그리고 스킬을 사용할 때는 어떤 공격도 받지 않아요.", TalkBox.BoxType.Big, true);
		yield return InterfaceMgr.Instance.SetTalk("쉽게 말해서 무적상태란 거죠", TalkBox.BoxType.Big, true);
		Transform guidLight = Object.Instantiate(AssetManager.Load<GameObject>("PrefabSkill/Tutorial/Guide")).transform;
		guidLight.position = ((Component)InterfaceMgr.Instance.SkillBtn[0]).transform.position;
		// EnableBtnVirtual points the talk box at skill button 0 before the prompt is shown.
		InterfaceMgr.Instance.talkBox.EnableBtnVirtual(((Component)InterfaceMgr.Instance.SkillBtn[0]).transform);
		InterfaceMgr.Instance.SkillBtnBase.SetActive(true);
		yield return InterfaceMgr.Instance.SetTalk("스킬버튼을 누르면 강력한 스킬을 사용할 수 있어요.", TalkBox.BoxType.SmallBottom, false);
		// Simulates a press on skill button 0: button down, time resumed, one frame, then button
		// up. The skill fires without the player holding the button.
		InterfaceMgr.Instance.SkillBtn[0].OnButtonDown(null);
		GlobalController.Instance.TimeStart();
		yield return null;
		InterfaceMgr.Instance.SkillBtn[0].OnButtonUp(null);
		InterfaceMgr.Instance.AttackBtn.SetActive(true);
		InterfaceMgr.Instance.AvoidBtn.SetActive(true);
		InterfaceMgr.Instance.JumpBtn.SetActive(true);
		InterfaceMgr.Instance.DownJumpBtn.SetActive(true);
		InterfaceMgr.Instance.SkillBtn[1].SetActive(true);
		InterfaceMgr.Instance.SkillBtn[2].SetActive(true);
		InterfaceMgr.Instance.cJoystick.SetEnable(enable: true);
		Object.Destroy(((Component)guidLight).gameObject);
		InterfaceMgr.Instance.SetTalkActive(false);
	}

	private void StartTuto_5()
	{
		// Started by Block_2-1's onOpen.
		StartCoroutine(Tuto_5());
	}
}
