/*
 * Three coroutines of the partial TutorialMgr script lobby tutorial steps 27, 29 and 30. Each one
 * plays a run of talk lines through PopupMgr. The guided steps also spawn a guide prefab, move it
 * over a UI object found by hierarchy path, and open a virtual button at that spot. After the talk
 * line yields, each step hides the guide and calls the matching UI handler from code. A step
 * finishes by sending its number through NetworkScript and calling
 * CharacterStorage.EndProgressTutorial(true).
 */
using FenneVo;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public partial class TutorialMgr : MonoBehaviour
{
	/// <summary>
	/// Rune-equip lesson: grants one rune, opens the first monster card whose rating byte is at
	/// least 1, and walks through selecting and equipping the rune.
	/// </summary>
	IEnumerator Lobby_27()
	{
		yield return PopupMgr.Instance.SetTalk("2성 이상의 몬스터 카드를 구하셨군요.", TalkBox.BoxType.Big, true);
		yield return PopupMgr.Instance.SetTalk("축하드려요. 사실 몬스터 카드는 2성부터 제대로 기능을 할 수 있다고 보시면 돼요. ", TalkBox.BoxType.Big, true);
		yield return PopupMgr.Instance.SetTalk("룬을 장착 할 수 있겠어요.", TalkBox.BoxType.Big, true);
		yield return PopupMgr.Instance.SetTalk("제가 룬을 하나 선물할께요.", TalkBox.BoxType.Big, true);

		// One guide instance is reused for every highlight in this step. It is moved and toggled
		// rather than recreated, and destroyed just before the step ends.
		Transform guidLight = GameObject.Instantiate(AssetManager.Load<GameObject>("PrefabSkill/Tutorial/Guide")).transform;
		guidLight.gameObject.SetActive(true);

		// The first rune inventory entry is copied to a local, its bundle count incremented, then
		// written back to the same index. This keeps the change even if the element type is a
		// value type. The list must hold at least one entry or the indexing throws.
		stIngameItemData _ItemData = CharacterStorage.Current.InvanRunData[0];
		_ItemData.nBundleCnt++;

		CharacterStorage.Current.InvanRunData[0] = _ItemData;
		// Presses lobby button 6 in code instead of waiting for the player.
		PopupMgr.Instance.ui_Lobby.OnButtonUp(6);

		yield return StartCoroutine(PopupMgr.Instance.EventBanForSeconds(fDelay));

		// nIndex stays 0 when no card qualifies, so the first card is used. Example: ratings [0,
		// 0, 2] stop the loop at nCount 2, so nIndex is 2.
		int nIndex = 0;
		int nCount = 0;
		while (nCount < CharacterStorage.Current.MonsterCardData.Count) {
			IngameCardData _stCard = CharacterStorage.Current.MonsterCardData [nCount];
			if ((byte)_stCard.eRating >= 1) {
				nIndex = nCount;
				break;
			}
			nCount++;
		}
		// The bottom icon number is the list index plus one; for nIndex 2 this passes 3.
		PopupMgr.Instance.ui_MonsterCard.OnButtonUpBottomIcon(nIndex + 1); // 몬스터 몬스터 카드
		GameObject _GoRuneBtn = GameObject.Find ("Window/UI_MonsterCard/ChoiceBtn/RuneBtn");
		guidLight.gameObject.SetActive(true);
		guidLight.transform.position = _GoRuneBtn.transform.position;

		yield return StartCoroutine(PopupMgr.Instance.EventBanForSeconds(fDelay));
		// The virtual button takes the guide's world position converted to a screen point. The
		// talk is yielded before the guide is hidden and the tab handler runs, so the UI only
		// changes after the talk completes.
		PopupMgr.Instance.talkBox.EnableBtnVirtual(GetWorldToScreenPoint(_GoRuneBtn.transform.position), null);
		yield return PopupMgr.Instance.SetTalk("룬 버튼을 터치해주세요.", TalkBox.BoxType.SmallBottom, false);
		PopupMgr.Instance.LackBackGroundFunction (false);
		guidLight.gameObject.SetActive(false);

		PopupMgr.Instance.ui_MonsterCard.OnTabButtonUp(4);

		yield return PopupMgr.Instance.SetTalk("룬은 몬스터와 같이 있을 때 <size=30><color=yellow>" + CharacterStorage.Current.name + "</color></size>님이 받을 수 있는 추가 성능이에요.", TalkBox.BoxType.Big, true);
		yield return PopupMgr.Instance.SetTalk("각종 속성 강화나 체력 회복, 공격 속도가 빨라지는 등의 다양한 룬이 있어요.", TalkBox.BoxType.Big, true);
		yield return PopupMgr.Instance.SetTalk("몬스터 카드는 등급에 따라서 룬을 꽂을 수 있는 슬롯이 늘어나요.", TalkBox.BoxType.Big, true);
		yield return PopupMgr.Instance.SetTalk("그리고 룬을 장착한 몬스터는 전장에 꼭 데리고 다니셔야 효과를 받을 수 있어요.", TalkBox.BoxType.Big, true);
		yield return PopupMgr.Instance.SetTalk("한번 장착해볼까요?", TalkBox.BoxType.Big, true);

		// Unity's GameObject.Find only returns active objects, so the rune page must already be
		// showing after the tab switch above.
		GameObject _GoArr_1 = GameObject.Find("Window/UI_MonsterCard/ChoicePage/RunePage/InvanBtn/Arr_1");
		guidLight.gameObject.SetActive(true);
		guidLight.transform.position = _GoArr_1.transform.position;

		PopupMgr.Instance.talkBox.EnableBtnVirtual(GetWorldToScreenPoint(_GoArr_1.transform.position), null);
		yield return PopupMgr.Instance.SetTalk("화염룬을 터치해주세요..", TalkBox.BoxType.SmallBottom, false);
		PopupMgr.Instance.LackBackGroundFunction (false);
		guidLight.gameObject.SetActive(false);

		PopupMgr.Instance.ui_MonsterCard.ui_RunePage.OnButtonUpRuneSlot (0);

		yield return StartCoroutine(PopupMgr.Instance.EventBanForSeconds(fDelay));

		yield return PopupMgr.Instance.SetTalk("룬은 장착 시에 능력이 결정돼요.", TalkBox.BoxType.Big, true);
		yield return PopupMgr.Instance.SetTalk("단 강화장착 시에는 능력이 최대치로 장착돼요.", TalkBox.BoxType.Big, true);

		// A fixed one-second wait, not fDelay, precedes the lookup of the equip popup, which Find
		// can only locate once it is active.
		yield return StartCoroutine(PopupMgr.Instance.EventBanForSeconds(1.0f));

		GameObject _GoEquipBtn = GameObject.Find("PopUp/Pop_MonsterRuneEquip/EquipBtn");
		// The popup's script is fetched before the tap so OnButtonUpMain can be called on it
		// afterwards.
		Pop_MonsterRuneEquip _Pop_MonsterRuneEquipScript = GameObject.Find("PopUp/Pop_MonsterRuneEquip").GetComponent<Pop_MonsterRuneEquip>();
		guidLight.gameObject.SetActive(true);
		guidLight.transform.position = _GoEquipBtn.transform.position;

		yield return StartCoroutine(PopupMgr.Instance.EventBanForSeconds(0.1f));
		// Unlike the other virtual buttons here, this one is given the raw world position with no
		// screen conversion.
		PopupMgr.Instance.talkBox.EnableBtnVirtual(_GoEquipBtn.transform.position, null);
		yield return PopupMgr.Instance.SetTalk("일반 장착 버튼을 터치해주세요..", TalkBox.BoxType.SmallBottom, false);
		PopupMgr.Instance.LackBackGroundFunction (false);
		guidLight.gameObject.SetActive(false);
		_Pop_MonsterRuneEquipScript.OnButtonUpMain (0);

		GameObject _GoEquip_1 = GameObject.Find("Window/UI_MonsterCard/ChoicePage/RunePage/EquipBtn/Equip_1");
		guidLight.gameObject.SetActive(true);
		guidLight.transform.position = _GoEquip_1.transform.position;

		PopupMgr.Instance.talkBox.EnableBtnVirtual(GetWorldToScreenPoint(_GoEquip_1.transform.position), null);
		yield return PopupMgr.Instance.SetTalk("비어 있는 룬 슬롯을 터치하세요.", TalkBox.BoxType.SmallBottom, false);
		PopupMgr.Instance.LackBackGroundFunction (false);
		guidLight.gameObject.SetActive(false);
		PopupMgr.Instance.ShowPopup(E_UI_Index.MONSTERRUNEEQUIP, false);

		// Re-reads the card chosen by the search above and reports step 27 with that card's two
		// LIndex values.
		IngameCardData MonsterCardData = CharacterStorage.Current.MonsterCardData [nIndex];
		NetworkScript.Instance.SendTutorialUpdate(27, MonsterCardData.LIndex1, MonsterCardData.LIndex2);

		yield return PopupMgr.Instance.SetTalk("룬이 장착되었어요.", TalkBox.BoxType.Big, true);
		yield return PopupMgr.Instance.SetTalk("한번 장착한 룬은 다시 빼낼 수는 없어요.", TalkBox.BoxType.Big, true);
		yield return PopupMgr.Instance.SetTalk("대신 다른 룬을 같은 위치에 장착하면 기존 장착되어 있던 룬은 사라집니다.", TalkBox.BoxType.Big, true);
		PopupMgr.Instance.LackBackGroundFunction (false);

		// The guide is destroyed before the tutorial is marked finished.
		GameObject.Destroy(guidLight.gameObject);

		CharacterStorage.EndProgressTutorial(true);
	}

	/// <summary>
	/// Dialogue-only step with no guide or UI action. It reports step 29 after the last line.
	/// </summary>
	IEnumerator Lobby_29()
	{

		yield return PopupMgr.Instance.SetTalk("기본적인 내용을 알려드렸어요.\r\n제 이야기에 잘 따라와 주셔서 감사드려요.", TalkBox.BoxType.Big, true);
		yield return PopupMgr.Instance.SetTalk("지금부터는 예전의<size=30><color=yellow>" + CharacterStorage.Current.name + "</color></size>님의 모습을 찾는게 우선이겠죠..", TalkBox.BoxType.Big, true);
		yield return PopupMgr.Instance.SetTalk("아! 그리고 본국에서 요청 사항이 있었어요.", TalkBox.BoxType.Big, true);
		yield return PopupMgr.Instance.SetTalk("많은 영웅들이 고전하고 있는 1챕터 보스 키메라를 퇴치해 달라는 전갈이에요.", TalkBox.BoxType.Big, true);
		yield return PopupMgr.Instance.SetTalk("아직 키메라를 상대하시기엔 힘드실 것 같아요.\r\n하지만 레벨업을 하시다 보면 키메라도 퇴치도 불가능한 일은 아니라 생각해요.", TalkBox.BoxType.Big, true);
		yield return PopupMgr.Instance.SetTalk("저는 필요로 하실 때마다 다시 도움을 드릴게요.", TalkBox.BoxType.Big, true);
		yield return PopupMgr.Instance.SetTalk("숲으로 가주세요.\r\n그리고 키메라를 퇴치해주세요.", TalkBox.BoxType.Big, true);
		PopupMgr.Instance.LackBackGroundFunction (false);
		PopupMgr.Instance.LackBackGroundFunction (false);

		NetworkScript.Instance.SendTutorialUpdate(29);
		CharacterStorage.EndProgressTutorial(true);
	}

	/// <summary>
	/// Step 30 has one guided tap on the lobby MineBtn, then presses lobby button 14 in code.
	/// </summary>
	IEnumerator Lobby_30()
	{
		yield return PopupMgr.Instance.SetTalk("예전의 컨디션을 찾으신 것 같네요", TalkBox.BoxType.Big, true);
		yield return PopupMgr.Instance.SetTalk("몬스터 카드도 좀 모으셨죠?", TalkBox.BoxType.Big, true);
		yield return PopupMgr.Instance.SetTalk("그럼 이제 던전 관리를 한번 해보시겠어요?", TalkBox.BoxType.Big, true);
		yield return PopupMgr.Instance.SetTalk("사실 그분의 요청사항이기도 합니다.", TalkBox.BoxType.Big, true);
		yield return PopupMgr.Instance.SetTalk("던전은 나중에 전투시 전략적으로 사용할 계획이라고 하시더군요", TalkBox.BoxType.Big, true);

		Transform guidLight = GameObject.Instantiate(AssetManager.Load<GameObject>("PrefabSkill/Tutorial/Guide")).transform;

		GameObject _GoMineBtn = GameObject.Find("Window/UI_Lobby/MineBtn");
		guidLight.gameObject.SetActive(true);
		guidLight.transform.position = _GoMineBtn.transform.position;

		PopupMgr.Instance.talkBox.EnableBtnVirtual(GetWorldToScreenPoint(_GoMineBtn.transform.position), null);
		yield return PopupMgr.Instance.SetTalk("마이던전 아이콘을 터치하세요.", TalkBox.BoxType.SmallBottom, false);
		PopupMgr.Instance.LackBackGroundFunction (false);
		PopupMgr.Instance.ui_Lobby.OnButtonUp (14);
		// The guide is hidden and then destroyed straight away, since this step highlights only
		// one button.
		guidLight.gameObject.SetActive(false);

		GameObject.Destroy(guidLight.gameObject);

		// As in steps 27 and 29, the server update is sent before the tutorial is ended locally.
		NetworkScript.Instance.SendTutorialUpdate(30);
		CharacterStorage.EndProgressTutorial(true);
	}
}
