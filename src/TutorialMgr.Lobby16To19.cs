/*
 * Runs three scripted lobby tutorial steps (16, 17 and 19) as coroutines on the tutorial manager.
 * Each one instantiates a Guide prefab and moves it over UI objects found by hierarchy path. It
 * shows talk boxes through the shared PopupMgr.Instance and calls the panel handlers itself once a
 * prompt returns. At the end it destroys the guide, reports its step number through
 * NetworkScript.SendTutorialUpdate and calls CharacterStorage.EndProgressTutorial. Waits between
 * steps use the fDelay field through EventBanForSeconds.
 */
using FenneVo;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class TutorialMgr : MonoBehaviour
{
	/// <summary>
	/// Teaches equipment enhancement. It opens the weapon's info popup and then the level-up popup,
	/// adds three job-specific ring records to the inventory as materials, and reports step 16 with
	/// the indexes of the first worn item. It plays the enchant animation and closes both windows.
	/// The single guide object is owned by this coroutine from the Instantiate at the start until
	/// the Destroy at the end.
	/// </summary>
	IEnumerator Lobby_16()//강화교육(강화)
	{
		// One guide instance is reused for every highlight in this step: it is moved to each
		// target and toggled with SetActive rather than recreated.
		Transform guidLight = Instantiate(AssetManager.Load<GameObject>("PrefabSkill/Tutorial/Guide")).transform;
		yield return PopupMgr.Instance.SetTalk("가지고 있는 장비는 강화를 통해서 업그레이드가 가능해요.", TalkBox.BoxType.Big, true);
		yield return PopupMgr.Instance.SetTalk("최대 +5까지 강화가 가능하고 강화는 다른 장비를 재료로 사용합니다.", TalkBox.BoxType.Big, true);
		yield return PopupMgr.Instance.SetTalk("장비 재료를 넣으면 일정량의 게이지가 충전되고 게이지가 가득차면 다음 단계로 성장해요.", TalkBox.BoxType.Big, true);
		yield return PopupMgr.Instance.SetTalk("재료로 사용되는 장비가 강화 되어 있다면 강화시 효과가 훨씬 좋습니다.", TalkBox.BoxType.Big, true);
		yield return PopupMgr.Instance.SetTalk("마지막으로 수수료로 골드가 필요합니다.", TalkBox.BoxType.Big, true);
		yield return PopupMgr.Instance.SetTalk("이번 강화는 제가 재료비와 골드를 제공해 드릴게요 .", TalkBox.BoxType.Big, true);
		// GameObject.Find only returns active objects, so the equipment window must already be
		// open with this exact hierarchy; a null result throws on the .transform access below.
		GameObject _GoWeaponBtn = GameObject.Find("Window/UI_Equipment/EquipItem/WeaponBtn");
		guidLight.gameObject.SetActive(true);
		guidLight.position = _GoWeaponBtn.transform.position;
		// For targets under Window, the tap area is converted with GetWorldToScreenPoint before it
		// is handed to the talk box.
		PopupMgr.Instance.talkBox.EnableBtnVirtual(GetWorldToScreenPoint(_GoWeaponBtn.transform.position), null);
		// Small prompts are passed false and are the points where the coroutine waits for the
		// player. Big explanatory talks in this file are passed true.
		yield return PopupMgr.Instance.SetTalk("무기 버튼을 터치해주세요.", TalkBox.BoxType.smallMiddle, false);
		// Every tap step follows the same order after the prompt returns: call
		// LackBackGroundFunction(false), hide the guide, then invoke the panel's handler from the
		// script.
		PopupMgr.Instance.LackBackGroundFunction(false);
		guidLight.gameObject.SetActive(false);
		// Calls the wear handler with index 0 directly. The Find that follows expects
		// Pop_EquipItemInfo to exist under PopUp afterwards.
		PopupMgr.Instance.ui_Equipment.OnWearButtonUp(0);
		// The fDelay wait sits between opening the popup and looking up its LevelUpBtn.
		yield return StartCoroutine(PopupMgr.Instance.EventBanForSeconds(fDelay));
		GameObject _GoLevelUpBtn = GameObject.Find("PopUp/Pop_EquipItemInfo/ButtonGround/LevelUpBtn");
		guidLight.gameObject.SetActive(true);
		guidLight.position = _GoLevelUpBtn.transform.position;
		PopupMgr.Instance.talkBox.EnableBtnVirtual(_GoLevelUpBtn.transform.position, null);
		yield return PopupMgr.Instance.SetTalk("강화 버튼을 터치해 주세요,.", TalkBox.BoxType.smallMiddle, false);
		PopupMgr.Instance.LackBackGroundFunction(false);
		guidLight.gameObject.SetActive(false);
		// Button index 2 on the item info popup comes before fetching Pop_ItemLevelUp, whose
		// instance receives the material selections below.
		PopupMgr.Instance.GetUI<Pop_EquipItemInfo>(E_UI_Index.EQUIPITEMINFO).OnButtonUp(2);
		Pop_ItemLevelUp popItemLevelUp = PopupMgr.Instance.GetUI<Pop_ItemLevelUp>(E_UI_Index.POPITEMLEVELUP);

		// The three cases differ only in nUID and byJob. Any other job value matches no case, so
		// no materials are added, yet the rest of the step, including the server update, still
		// runs.
		switch ((E_Job)CharacterMovement.Gamer.nJob)
		{
			case E_Job.GUNSWORD:
				// Each case loops three times, so three rings are appended to InvanItemData and
				// selected. For example, an ARCHER gets three records with nUID 162 and byJob 2,
				// each added to the inventory and then passed to SelectUseItem.
				for (int nCount = 0; nCount < 3; nCount++)
				{
					// A new record is built on every pass, so the inventory receives three
					// separate entries rather than one entry three times.
					stIngameItemData _ItemData = new stIngameItemData();
					_ItemData.szName = "빛바랜 반지";
					_ItemData.nUID = 12;
					_ItemData.byJob = 1;
					_ItemData.byChapter = 1;
					_ItemData.eKind = E_Item_Kind.RING;
					_ItemData.eRating = E_Rating.A;
					_ItemData.eQuality = E_Quality.Nomal;
					CharacterStorage.Current.InvanItemData.Add(_ItemData);
					popItemLevelUp.SelectUseItem(_ItemData);
				}
				break;
			case E_Job.ARCHER:
				for (int nCount = 0; nCount < 3; nCount++)
				{
					stIngameItemData _ItemData = new stIngameItemData();
					_ItemData.szName = "빛바랜 반지";
					_ItemData.nUID = 162;
					_ItemData.byJob = 2;
					_ItemData.byChapter = 1;
					_ItemData.eKind = E_Item_Kind.RING;
					_ItemData.eRating = E_Rating.A;
					_ItemData.eQuality = E_Quality.Nomal;
					CharacterStorage.Current.InvanItemData.Add(_ItemData);
					popItemLevelUp.SelectUseItem(_ItemData);
				}
				break;
			case E_Job.THIEF:
				for (int nCount = 0; nCount < 3; nCount++)
				{
					stIngameItemData _ItemData = new stIngameItemData();
					_ItemData.szName = "빛바랜 반지";
					_ItemData.nUID = 312;
					_ItemData.byJob = 3;
					_ItemData.byChapter = 1;
					_ItemData.eKind = E_Item_Kind.RING;
					_ItemData.eRating = E_Rating.A;
					_ItemData.eQuality = E_Quality.Nomal;
					CharacterStorage.Current.InvanItemData.Add(_ItemData);
					popItemLevelUp.SelectUseItem(_ItemData);
				}
				break;
		}

		// Replace is called on both panels only after all three materials have been added and
		// selected.
		PopupMgr.Instance.puItemLevelUp.Replace();
		PopupMgr.Instance.ui_Equipment.Replace(false);

		yield return StartCoroutine(PopupMgr.Instance.EventBanForSeconds(fDelay));
		GameObject _GoLevelUpExecutionBtn = GameObject.Find("PopUp/Pop_ItemLevelUp/LevelUpBtn");
		guidLight.gameObject.SetActive(true);
		guidLight.position = _GoLevelUpExecutionBtn.transform.position;
		PopupMgr.Instance.talkBox.EnableBtnVirtual(_GoLevelUpExecutionBtn.transform.position, null);
		yield return PopupMgr.Instance.SetTalk("강화 실행 버튼을 터치해 주세요,.", TalkBox.BoxType.smallMiddle, false);
		guidLight.gameObject.SetActive(false);
		// Reports step 16 with LIndex1 and LIndex2 of WearItemData[0], so the character must have
		// an entry at index 0 when this runs.
		NetworkScript.Instance.SendTutorialUpdate(16, CharacterStorage.Current.WearItemData[0].LIndex1, CharacterStorage.Current.WearItemData[0].LIndex2);

		yield return StartCoroutine(PopupMgr.Instance.EventBanForSeconds(fDelay));
		// The enchant animation is started locally with a null argument after another fDelay wait.
		// The 1.5 second wait that follows comes before the equipment window is replaced again.
		PopupMgr.Instance.puItemLevelUp.EnchantAnimation(null);

		yield return new WaitForSeconds(1.5f);
		PopupMgr.Instance.ui_Equipment.Replace(false);

		yield return PopupMgr.Instance.SetTalk("강화는 무기나 장비 어떤 것도 가능해요.", TalkBox.BoxType.Big, true);
		yield return PopupMgr.Instance.SetTalk("틈틈이 무기나 장비를 강화해두면 좋겠죠?", TalkBox.BoxType.Big, true);
		yield return PopupMgr.Instance.SetTalk("그럼 다시 로비로 돌아갈까요?", TalkBox.BoxType.Big, true);
		GameObject _GoCancelBtn = GameObject.Find("PopUp/Pop_ItemLevelUp/CancelBtn");
		guidLight.gameObject.SetActive(true);
		guidLight.position = _GoCancelBtn.transform.position;
		PopupMgr.Instance.talkBox.EnableBtnVirtual(_GoCancelBtn.transform.position, null);
		yield return PopupMgr.Instance.SetTalk("강화 종료 버튼을 터치해 주세요,.", TalkBox.BoxType.smallMiddle, false);
		PopupMgr.Instance.LackBackGroundFunction(false);
		guidLight.gameObject.SetActive(false);
		// Handler index 1 on the level-up popup is invoked before the equipment window's BackBtn
		// is looked up and highlighted.
		PopupMgr.Instance.puItemLevelUp.OnButtonUp(1);
		GameObject _GoBackBtn = GameObject.Find("Window/UI_Equipment/BackBtn");
		guidLight.gameObject.SetActive(true);
		guidLight.position = _GoBackBtn.transform.position;
		PopupMgr.Instance.talkBox.EnableBtnVirtual(GetWorldToScreenPoint(_GoBackBtn.transform.position), null);
		yield return PopupMgr.Instance.SetTalk("뒤로가기 버튼을 터치해 주세요,.", TalkBox.BoxType.smallMiddle, false);
		PopupMgr.Instance.LackBackGroundFunction(false);
		guidLight.gameObject.SetActive(false);
		// Handler index 0 on the equipment window is the last UI action before the guide is
		// destroyed and the tutorial is ended.
		PopupMgr.Instance.ui_Equipment.OnButtonUp(0);

		Destroy(guidLight.gameObject);
		CharacterStorage.EndProgressTutorial();
	}

	/// <summary>
	/// Teaches skill enhancement on the UI_Skill(Clone) window. It points out the skill buttons,
	/// skill icon and point display, then calls SkillUp_Trickery and SkillPointReset_Trickery on
	/// UI_Skill in place of the player's taps. It reports step 17 with zero indexes. Three guides
	/// are created, and two of them live only while the first three skill buttons are shown
	/// together.
	/// </summary>
	IEnumerator Lobby_17()//스킬강화
	{
		yield return PopupMgr.Instance.SetTalk("스킬 강화를 가르쳐 드릴께요.", TalkBox.BoxType.Big, true);
		yield return PopupMgr.Instance.SetTalk("간단하게 배우면 나중에 많은 도움이 될테니 조금만 절 따라해주세요.", TalkBox.BoxType.Big, true);
		// The second and third guides are hidden right after creation and shown only when the
		// three skill buttons are highlighted together.
		Transform guidLight = Instantiate(AssetManager.Load<GameObject>("PrefabSkill/Tutorial/Guide")).transform;
		Transform guidLight2 = Instantiate(AssetManager.Load<GameObject>("PrefabSkill/Tutorial/Guide")).transform;
		Transform guidLight3 = Instantiate(AssetManager.Load<GameObject>("PrefabSkill/Tutorial/Guide")).transform;
		guidLight2.gameObject.SetActive(false);
		guidLight3.gameObject.SetActive(false);
		yield return StartCoroutine(PopupMgr.Instance.EventBanForSeconds(fDelay));
		yield return PopupMgr.Instance.SetTalk("다양한 스킬들을 강화 할 수 있어요.", TalkBox.BoxType.Big, true);
		yield return PopupMgr.Instance.SetTalk("스킬을 강화하면 모션이나 능력들이 올라가고 각각 스킬마다 특성이 있으니 여러가지 스킬을 성장시켜보면 좋겠죠?", TalkBox.BoxType.Big, true);
		// All eleven targets are looked up once, before any interaction, so every one must be
		// active in the skill window at this point.
		GameObject _btn1 = GameObject.Find("Window/UI_Skill(Clone)/SkillChoiceBtn/Skill_2");
		GameObject _btn2 = GameObject.Find("Window/UI_Skill(Clone)/SkillChoiceBtn/Skill_4");
		GameObject _btn3 = GameObject.Find("Window/UI_Skill(Clone)/SkillChoiceBtn/Skill_5");
		GameObject _btn4 = GameObject.Find("Window/UI_Skill(Clone)/SkillInfo/SkillIcon/SkillIcon_1");
		GameObject _btn5 = GameObject.Find("Window/UI_Skill(Clone)/SkillBase/SkillBaseText/SkillPoint");
		GameObject _btn6 = GameObject.Find("Window/UI_Skill(Clone)/SkillInfo/SkillBtn/SkillSelectBtn_1");
		GameObject _btn7 = GameObject.Find("Window/UI_Skill(Clone)/SkillBase/SkillBaseBtn/SkillLevelUp");
		GameObject _btn8 = GameObject.Find("Window/UI_Skill(Clone)/SkillBase/SkillBaseText/SkillPointReset");
		GameObject _btn9 = GameObject.Find("Window/UI_Skill(Clone)/SkillBase/SkillBaseBtn/BackBtn");
		GameObject _btn10 = GameObject.Find("Window/UI_Skill(Clone)/SkillChoiceBtn/Skill_1");
		GameObject _btn11 = GameObject.Find("Window/UI_Skill(Clone)/SkillChoiceBtn/Skill_3");
		guidLight.gameObject.SetActive(true);
		guidLight2.gameObject.SetActive(true);
		guidLight3.gameObject.SetActive(true);
		// _btn1, _btn10 and _btn11 are highlighted at the same time by the three guides.
		guidLight.position = _btn1.transform.position;
		guidLight2.position = _btn10.transform.position;
		guidLight3.position = _btn11.transform.position;
		yield return StartCoroutine(PopupMgr.Instance.EventBanForSeconds(fDelay));
		yield return PopupMgr.Instance.SetTalk("스킬 1,2,3은 케릭터 고유 스킬이에요.", TalkBox.BoxType.Big, true);
		// The two extra guides are destroyed here. From this point only guidLight is moved,
		// through _btn2, _btn3, _btn4 and _btn5, each after an fDelay wait.
		Destroy(guidLight2.gameObject);
		Destroy(guidLight3.gameObject);
		guidLight.position = _btn2.transform.position;
		yield return StartCoroutine(PopupMgr.Instance.EventBanForSeconds(fDelay));
		yield return PopupMgr.Instance.SetTalk("방어 액션은 카운터 관련 능력을 올릴 수 있어요.", TalkBox.BoxType.Big, true);
		guidLight.position = _btn3.transform.position;
		yield return StartCoroutine(PopupMgr.Instance.EventBanForSeconds(fDelay));
		yield return PopupMgr.Instance.SetTalk("패시브는 캐릭터의 기본 능력을 올릴 수 있어요.", TalkBox.BoxType.Big, true);
		guidLight.position = _btn4.transform.position;
		yield return StartCoroutine(PopupMgr.Instance.EventBanForSeconds(fDelay));
		yield return PopupMgr.Instance.SetTalk("각각의 스킬에는 3가지 세부 스킬 능력이 있어요.", TalkBox.BoxType.Big, true);
		yield return PopupMgr.Instance.SetTalk("세부 스킬은 스킬 포인트를 소비하여 성장시킬수 있구요", TalkBox.BoxType.Big, true);
		guidLight.position = _btn5.transform.position;
		yield return StartCoroutine(PopupMgr.Instance.EventBanForSeconds(fDelay));
		yield return PopupMgr.Instance.SetTalk("보유 스킬 포인트를 보여줘요", TalkBox.BoxType.Big, true);
		yield return PopupMgr.Instance.SetTalk("스킬포인트는 Level Up을 하면 하나씩 충전돼요.", TalkBox.BoxType.Big, true);
		// The guide is hidden during this talk and shown again on _btn6 for the first tap step.
		guidLight.gameObject.SetActive(false);
		yield return PopupMgr.Instance.SetTalk("그럼 강화해 볼까요.", TalkBox.BoxType.Big, true);
		guidLight.gameObject.SetActive(true);
		guidLight.position = _btn6.transform.position;
		// This is the one registration in the file that passes a GameObject (_btn6) as the second
		// argument; the others pass null.
		PopupMgr.Instance.talkBox.EnableBtnVirtual(GetWorldToScreenPoint(_btn6.transform.position), _btn6);
		yield return PopupMgr.Instance.SetTalk("스킬버튼을 터치해주세요..", TalkBox.BoxType.SmallBottom, false);
		PopupMgr.Instance.LackBackGroundFunction(false);
		guidLight.position = _btn7.transform.position;
		PopupMgr.Instance.talkBox.EnableBtnVirtual(GetWorldToScreenPoint(_btn7.transform.position), null);
		yield return PopupMgr.Instance.SetTalk("성능 강화하기 버튼을 터치해주세요", TalkBox.BoxType.SmallBottom, false);
		PopupMgr.Instance.LackBackGroundFunction(false);
		guidLight.gameObject.SetActive(false);
		// After the level-up prompt returns, SkillUp_Trickery is called on the skill UI instead of
		// a real button press.
		PopupMgr.Instance.GetUI<UI_Skill>(E_UI_Index.SKILL).SkillUp_Trickery();
		yield return PopupMgr.Instance.SetTalk("이렇게 한번씩 눌러주면 스킬 강화가 완료되었어요.", TalkBox.BoxType.Big, true);
		yield return PopupMgr.Instance.SetTalk("간단하죠?", TalkBox.BoxType.Big, true);
		yield return PopupMgr.Instance.SetTalk("만약 스킬 강화가 잘못되었다 싶을때는 스킬포인트 초기화를 눌러주면 돼요.", TalkBox.BoxType.Big, true);
		yield return PopupMgr.Instance.SetTalk("스킬 포인트 초기화는 보석이 소비되지만 이번 한번은 제가 무료로 해드릴게요.", TalkBox.BoxType.Big, true);
		guidLight.gameObject.SetActive(true);
		guidLight.position = _btn8.transform.position;
		PopupMgr.Instance.talkBox.EnableBtnVirtual(GetWorldToScreenPoint(_btn8.transform.position), null);
		yield return PopupMgr.Instance.SetTalk("스킬포인트 초기화 버튼을 터치해주세요.", TalkBox.BoxType.smallMiddle, false);
		guidLight.gameObject.SetActive(false);
		// The reset is performed through SkillPointReset_Trickery right after the prompt on _btn8
		// returns.
		PopupMgr.Instance.GetUI<UI_Skill>(E_UI_Index.SKILL).SkillPointReset_Trickery();
		yield return PopupMgr.Instance.SetTalk("방법은 충분히 아셨죠?", TalkBox.BoxType.Big, true);
		yield return PopupMgr.Instance.SetTalk("스킬마다 SP 소모량이 다르니 참고하시구요.", TalkBox.BoxType.Big, true);
		yield return PopupMgr.Instance.SetTalk("레벨 업을 해서 SP를 추가 받는게 좋겠어요.", TalkBox.BoxType.Big, true);
		yield return PopupMgr.Instance.SetTalk("스길포인트를 찍어보시죠.", TalkBox.BoxType.Big, true);
		PopupMgr.Instance.LackBackGroundFunction(false);
		Destroy(guidLight.gameObject);
		// The guide is already destroyed when step 17 is reported, with both index arguments zero.
		NetworkScript.Instance.SendTutorialUpdate(17, 0, 0);

		CharacterStorage.EndProgressTutorial();
	}
	/// <summary>
	/// Introduces the monster card window in two phases. First it tours seven targets with
	/// explanatory talks, then it drives a card selection, opens the equip tab and equips into the
	/// first slot. It exits with the back button and reports step 19. It also adds an achievement
	/// count before ending the tutorial.
	/// </summary>
	IEnumerator Lobby_19()
	{
		yield return PopupMgr.Instance.SetTalk("몬스터 카드를 입수 했군요", TalkBox.BoxType.Big, true);
		yield return PopupMgr.Instance.SetTalk("카드는 장착하지 않으면 아무 쓸모가 없어요.", TalkBox.BoxType.Big, true);
		Transform guidLight = Instantiate(AssetManager.Load<GameObject>("PrefabSkill/Tutorial/Guide")).transform;

		// The seven window targets are found up front. The equip page's Monster_1 is looked up
		// later, only after the equip tab has been opened.
		GameObject _GoIcon_2 = GameObject.Find("Window/UI_MonsterCard/BottomImage/BottomMonsterIcon/Icon_2");
		GameObject _GoMonsterPosition = GameObject.Find("Window/UI_MonsterCard/MonsterPosition");
		GameObject _GoStatBtn = GameObject.Find("Window/UI_MonsterCard/ChoiceBtn/StatBtn");
		GameObject _GoEquipBtn = GameObject.Find("Window/UI_MonsterCard/ChoiceBtn/EquipBtn");
		GameObject _GoLevelUpBtn = GameObject.Find("Window/UI_MonsterCard/ChoiceBtn/LevelUpBtn");
		GameObject _GoCombinationBtn = GameObject.Find("Window/UI_MonsterCard/ChoiceBtn/CombinationBtn");
		GameObject _GoRuneBtn = GameObject.Find("Window/UI_MonsterCard/ChoiceBtn/RuneBtn");

		// Tour phase: for each target in turn (MonsterPosition, Icon_2, StatBtn, EquipBtn,
		// LevelUpBtn, CombinationBtn, RuneBtn) the guide is moved, an fDelay wait runs, the area
		// is registered and a Big talk is shown.
		guidLight.gameObject.SetActive(true);
		guidLight.position = _GoMonsterPosition.transform.position;
		yield return StartCoroutine(PopupMgr.Instance.EventBanForSeconds(fDelay));
		PopupMgr.Instance.talkBox.EnableBtnVirtual(GetWorldToScreenPoint(_GoMonsterPosition.transform.position), null);
		yield return PopupMgr.Instance.SetTalk("현재 선택된 몬스터 카드를 표시해요", TalkBox.BoxType.Big, true);


		guidLight.position = _GoIcon_2.transform.position;
		yield return StartCoroutine(PopupMgr.Instance.EventBanForSeconds(fDelay));
		PopupMgr.Instance.talkBox.EnableBtnVirtual(GetWorldToScreenPoint(_GoIcon_2.transform.position), null);
		yield return PopupMgr.Instance.SetTalk("보유 하고 있는 몬스터 카드를 표시해요. 몬스터 카드를 선택할 수 있어요.", TalkBox.BoxType.Big, true);


		guidLight.position = _GoStatBtn.transform.position;
		yield return StartCoroutine(PopupMgr.Instance.EventBanForSeconds(fDelay));
		PopupMgr.Instance.talkBox.EnableBtnVirtual(GetWorldToScreenPoint(_GoStatBtn.transform.position), null);
		yield return PopupMgr.Instance.SetTalk("정보에서는 몬스터 카드의 성능을 확인할 수 있어요.", TalkBox.BoxType.Big, true);

		guidLight.position = _GoEquipBtn.transform.position;
		yield return StartCoroutine(PopupMgr.Instance.EventBanForSeconds(fDelay));
		PopupMgr.Instance.talkBox.EnableBtnVirtual(GetWorldToScreenPoint(_GoEquipBtn.transform.position), null);
		yield return PopupMgr.Instance.SetTalk("장착에서는 몬스터 카드를 장착 할 수 있어요.", TalkBox.BoxType.Big, true);


		guidLight.position = _GoLevelUpBtn.transform.position;
		yield return StartCoroutine(PopupMgr.Instance.EventBanForSeconds(fDelay));
		PopupMgr.Instance.talkBox.EnableBtnVirtual(GetWorldToScreenPoint(_GoLevelUpBtn.transform.position), null);
		yield return PopupMgr.Instance.SetTalk("강화에서는 장비처럼 몬스터 카드를 더 강하게 강화 할 수 있어요. 다른 몬스터 카드를 재료로 사용해요.", TalkBox.BoxType.Big, true);


		guidLight.position = _GoCombinationBtn.transform.position;
		yield return StartCoroutine(PopupMgr.Instance.EventBanForSeconds(fDelay));
		PopupMgr.Instance.talkBox.EnableBtnVirtual(GetWorldToScreenPoint(_GoCombinationBtn.transform.position), null);
		yield return PopupMgr.Instance.SetTalk("합성에서는 최대로 강화된 같은 등급의 몬스터 카드 2장을 사용해서 등급이 높은 다른 카드로 합성할 수 있어요.", TalkBox.BoxType.Big, true);


		guidLight.position = _GoRuneBtn.transform.position;
		yield return StartCoroutine(PopupMgr.Instance.EventBanForSeconds(fDelay));
		PopupMgr.Instance.talkBox.EnableBtnVirtual(GetWorldToScreenPoint(_GoRuneBtn.transform.position), null);
		yield return PopupMgr.Instance.SetTalk("룬에서는 몬스터 카드에 룬을 장착 할 수 있어요.", TalkBox.BoxType.Big, true);

		guidLight.gameObject.SetActive(true);

		// Interaction phase: the guide returns to Icon_2, and after the prompt,
		// OnButtonUpBottomIcon is called with 1.
		guidLight.position = _GoIcon_2.transform.position;
		yield return StartCoroutine(PopupMgr.Instance.EventBanForSeconds(fDelay));
		PopupMgr.Instance.talkBox.EnableBtnVirtual(GetWorldToScreenPoint(_GoIcon_2.transform.position), null);
		yield return PopupMgr.Instance.SetTalk("장착할 몬스터 카드를 선택해주세요.", TalkBox.BoxType.smallMiddle, false);
		PopupMgr.Instance.LackBackGroundFunction(false);
		guidLight.gameObject.SetActive(false);
		PopupMgr.Instance.ui_MonsterCard.OnButtonUpBottomIcon(1);


		guidLight.gameObject.SetActive(true);
		guidLight.position = _GoEquipBtn.transform.position;
		yield return StartCoroutine(PopupMgr.Instance.EventBanForSeconds(fDelay));
		PopupMgr.Instance.talkBox.EnableBtnVirtual(GetWorldToScreenPoint(_GoEquipBtn.transform.position), null);
		yield return PopupMgr.Instance.SetTalk("장착 버튼을 터치해주세요.", TalkBox.BoxType.SmallBottom, false);
		PopupMgr.Instance.LackBackGroundFunction(false);
		guidLight.gameObject.SetActive(false);
		// OnTabButtonUp(1) follows the equip button prompt, and Monster_1 is searched for after
		// it.
		PopupMgr.Instance.ui_MonsterCard.OnTabButtonUp(1);

		yield return PopupMgr.Instance.SetTalk("몬스터 카드는 2장을 장착할 수 있어요.", TalkBox.BoxType.Big, true);
		yield return PopupMgr.Instance.SetTalk("몬스터 카드는 자동으로 발동되고, 발동되면 이로운 버프를 걸어주거나 상태 이상 공격을 1회 해줘요.", TalkBox.BoxType.Big, true);
		yield return PopupMgr.Instance.SetTalk("액티브 발동카드에 장착하면 공격시에 발동하고, 패시브 발동 카드에 장착하면 방어나 피해를 입었을때 발동해요.", TalkBox.BoxType.Big, true);
		yield return PopupMgr.Instance.SetTalk("그럼 장착해 볼까요?", TalkBox.BoxType.Big, true);

		// Find must locate Monster_1 under ChoicePage/EquipPage, which requires the equip page to
		// be active by now.
		GameObject _GoMonster_1 = GameObject.Find("Window/UI_MonsterCard/ChoicePage/EquipPage/EquipBtn/Monster_1");
		guidLight.gameObject.SetActive(true);
		guidLight.position = _GoMonster_1.transform.position;
		PopupMgr.Instance.talkBox.EnableBtnVirtual(GetWorldToScreenPoint(_GoMonster_1.transform.position), null);


		yield return PopupMgr.Instance.SetTalk("몬스터 카드 장착칸을 터치해주세요.", TalkBox.BoxType.SmallBottom, false);
		PopupMgr.Instance.LackBackGroundFunction(false);
		guidLight.gameObject.SetActive(false);
		// Equipping goes through ui_EquipPage.OnEquip_0 with true, called from the script after
		// the slot prompt.
		PopupMgr.Instance.ui_MonsterCard.ui_EquipPage.OnEquip_0(true);
		yield return PopupMgr.Instance.SetTalk("장착이 완료 되었어요.", TalkBox.BoxType.Big, true);

		//상대속성에 맞추어 카드 착용
		yield return PopupMgr.Instance.SetTalk("몬스터 카드는 전투하는 상대 몬스터의 속성에 맞춰 사용하시면 더욱 효과가 좋아요.", TalkBox.BoxType.Big, true);
		yield return PopupMgr.Instance.SetTalk("그럼 로비로 돌아갈까요?", TalkBox.BoxType.Big, true);

		GameObject _GoBackBtn = GameObject.Find("Window/UI_MonsterCard/BackBtn");
		guidLight.gameObject.SetActive(true);
		guidLight.position = _GoBackBtn.transform.position;
		PopupMgr.Instance.talkBox.EnableBtnVirtual(GetWorldToScreenPoint(_GoBackBtn.transform.position), null);
		yield return PopupMgr.Instance.SetTalk("뒤로 가기 버튼을 터치하세요.", TalkBox.BoxType.SmallBottom, false);
		PopupMgr.Instance.LackBackGroundFunction(false);
		guidLight.gameObject.SetActive(false);
		// OnButtonUpBaseBtn(0) is invoked after the back button prompt, before the guide is
		// destroyed.
		PopupMgr.Instance.ui_MonsterCard.OnButtonUpBaseBtn(0);

		Destroy(guidLight.gameObject);
		// Step 19 is reported with zero indexes, then AchievemenInfoManager.AddCount is called
		// with (0, 10, 1, true) before EndProgressTutorial.
		NetworkScript.Instance.SendTutorialUpdate(19, 0, 0);
		AchievemenInfoManager.GetInstance().AddCount(0, 10, 1, true);
		CharacterStorage.EndProgressTutorial();
	}
}
