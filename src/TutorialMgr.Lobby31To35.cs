/*
 * Drives five scripted tutorial steps, 31 to 35, of the dungeon feature as coroutines that
 * alternate dialogue from PopupMgr.Instance.SetTalk with guided taps. Each guided tap follows the
 * same pattern: a guide prefab is instantiated, placed over a UI object found by its full
 * hierarchy path, and a virtual button is enabled there before a small talk box waits. After that
 * talk, the coroutine calls the matching UI handler itself, such as OnButtonNewCreate or
 * OnButtonGiveReward, so the game state advances from the script. Every step ends by reporting its
 * number through NetworkScript.Instance.SendTutorialUpdate and calling
 * CharacterStorage.EndProgressTutorial(true).
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using FenneVo;
using System;

public partial class TutorialMgr : MonoBehaviour
{
    /// <summary>
    /// Longest step. It builds a core, then a gold mine, finishing each one at once. It then places
    /// a monster card in the mine and explains the finished dungeon. The dungeon viewer must
    /// already be open, because every Find below looks under Window/UI_DungeonViewer(Clone).
    /// </summary>
    IEnumerator Lobby_33()
    {
        yield return PopupMgr.Instance.SetTalk("던전은 영웅님이 모으신 몬스터 카드를 활용해서 여러가지 아이템들을 생산하는 공간이에요.", TalkBox.BoxType.Big, true);
        yield return PopupMgr.Instance.SetTalk("먼저 새 던전 건설을 터치해 볼까요?", TalkBox.BoxType.Big, true);

        // Yields to the nested EventBanForSeconds coroutine, so the step resumes only after the
        // 0.5 second ban has run.
        yield return StartCoroutine(PopupMgr.Instance.EventBanForSeconds(0.5f));

        // One guide instance serves every highlight in this step. It is hidden and shown between
        // steps rather than recreated, and it is destroyed only near the end.
        Transform guidLight = (Instantiate(AssetManager.Load<GameObject>("PrefabSkill/Tutorial/Guide")) as GameObject).transform;
        // GameObject.Find matches only active objects and returns null otherwise. If this path,
        // including the "(Clone)" suffix, does not match the live hierarchy, the .transform access
        // below throws.
        GameObject _GoNewbildBtn = GameObject.Find("Window/UI_DungeonViewer(Clone)/ScrollRect/ScrollView/BorderCollect/Block_1/NewCreateBtn");

        guidLight.gameObject.SetActive(true);
        // Objects inside the viewer window go through GetWorldToScreenPoint before the guide and
        // virtual button use them. Popup objects further down use their transform position
        // unchanged.
        guidLight.position = GetWorldToScreenPoint(_GoNewbildBtn.transform.position);
        PopupMgr.Instance.talkBox.EnableBtnVirtual(GetWorldToScreenPoint(_GoNewbildBtn.transform.position), _GoNewbildBtn);
        yield return PopupMgr.Instance.SetTalk("새 던전 건설 아이콘을 터치하세요.", TalkBox.BoxType.SmallBottom ,false);
        // Runs after the tap prompt returns. The virtual button only marks the spot; the real
        // action is the handler call that follows.
        PopupMgr.Instance.LackBackGroundFunction(false);
        guidLight.gameObject.SetActive(false);

        UI_DungeonViewer dungeonViewer = PopupMgr.Instance.GetUI<UI_DungeonViewer>(E_UI_Index.DUNGEONVIEWER);

        // Opens the new-dungeon popup by calling block 1's handler directly, so the popup paths
        // searched below exist only after this call.
        dungeonViewer.block[1].OnButtonNewCreate();
        PopupMgr.Instance.LackBackGroundFunction(false);
        yield return PopupMgr.Instance.SetTalk("새 던전 건설에서는 다양한 종류의 던전을 건설 할 수 있어요.", TalkBox.BoxType.Big);

        guidLight.gameObject.SetActive(true);
        GameObject _GoTabMainBtn = GameObject.Find("PopUp/Pop_DungeonNewCreate(Clone)/RadioBtn/Main");

        // Moves the guide across the four radio tabs one talk at a time. This is explanation only,
        // and no tab handler is called.
        guidLight.position = _GoTabMainBtn.transform.position;

        yield return PopupMgr.Instance.SetTalk("메인에서는 전체 던전을 관리하는 코어를 업그레이드 할 수 있어요.", TalkBox.BoxType.Big);


        GameObject _GoTabGoldBtn = GameObject.Find("PopUp/Pop_DungeonNewCreate(Clone)/RadioBtn/Gold");

        guidLight.position = _GoTabGoldBtn.transform.position;

        yield return PopupMgr.Instance.SetTalk("골드에서는 골드를 생산하는 던전을 관리할 수 있어요.", TalkBox.BoxType.Big);

        GameObject _GoTabSoulBtn = GameObject.Find("PopUp/Pop_DungeonNewCreate(Clone)/RadioBtn/Soul");

        guidLight.position = _GoTabSoulBtn.transform.position;

        yield return PopupMgr.Instance.SetTalk("소울에서는 소울을 생산하는 던전을 관리 할 수 있어요.", TalkBox.BoxType.Big);

        GameObject _GoTabCardBtn = GameObject.Find("PopUp/Pop_DungeonNewCreate(Clone)/RadioBtn/Card");

        guidLight.position = _GoTabCardBtn.transform.position;

        yield return PopupMgr.Instance.SetTalk("카드에서는 카드를 생산하는 던전을 관리 할 수 있어요.", TalkBox.BoxType.Big);

        guidLight.gameObject.SetActive(false);

        yield return PopupMgr.Instance.SetTalk("그럼 던전에 기본이 되는 코어를 건설해 볼까요?", TalkBox.BoxType.Big);

        PopupMgr.Instance.LackBackGroundFunction(false);

        guidLight.gameObject.SetActive(true);
        GameObject _GoBildDungeonCoreBtn = GameObject.Find("PopUp/Pop_DungeonNewCreate(Clone)/DungeonScroll/Dungeon/DungeonInfoBtn_1");

        guidLight.position = _GoBildDungeonCoreBtn.transform.position;

        PopupMgr.Instance.talkBox.EnableBtnVirtual(_GoBildDungeonCoreBtn.transform.position);
        yield return PopupMgr.Instance.SetTalk("던전 코어 아이콘을 터치 하세요..", TalkBox.BoxType.SmallBottom , false);
        PopupMgr.Instance.LackBackGroundFunction(false);
        guidLight.gameObject.SetActive(false);

        // 던전 생성 시작 5시간
        long lTime_5_hour = GlobalController.CurrentTimeMillis() + 18000000;
        // 18,000,000 ms is 5 × 3,600,000 ms, so the end time is five hours after the current time.
        // Upgrading receives 10 along with that end time.
        DungeonInfo.current.Upgrading(10, lTime_5_hour);

        // Passing false with DUNGEONCREATE dismisses the creation popup after the upgrade has been
        // started in code.
        PopupMgr.Instance.ShowPopup(E_UI_Index.DUNGEONCREATE, false);

        yield return PopupMgr.Instance.SetTalk("던전을 건설하려면 시간이 좀 필요해요.", TalkBox.BoxType.Big);

        yield return PopupMgr.Instance.SetTalk("이번에는 제가 즉시 건설이 완료 할 수 있도록 보석을 드릴께요.", TalkBox.BoxType.Big);

        guidLight.gameObject.SetActive(true);


        // This path exists only while block 1 shows its in-progress state, which the Upgrading
        // call above puts in place.
        GameObject _GoNowCreateBtn = GameObject.Find("Window/UI_DungeonViewer(Clone)/ScrollRect/ScrollView/BorderCollect/Block_1/CreatingDungeon/NowCreate");

        guidLight.position = GetWorldToScreenPoint(_GoNowCreateBtn.transform.position);
        PopupMgr.Instance.talkBox.EnableBtnVirtual(GetWorldToScreenPoint(_GoNowCreateBtn.transform.position), _GoNowCreateBtn);
        yield return PopupMgr.Instance.SetTalk("즉시 완료 버튼을 터치 하세요..", TalkBox.BoxType.SmallBottom , false);
        PopupMgr.Instance.LackBackGroundFunction(false);
        guidLight.gameObject.SetActive(false);

        // Uses the tutorial variant of instant completion. The 1.5 second ban that follows lets it
        // play out before the next talk.
        dungeonViewer.block[1].OnButtonCompleteSoon_Tutorial();

        yield return StartCoroutine(PopupMgr.Instance.EventBanForSeconds(1.5f));

        yield return PopupMgr.Instance.SetTalk(" 던전 코어가 완성 되었어요.", TalkBox.BoxType.Big);

        yield return PopupMgr.Instance.SetTalk(" 추가 던전을 건설하려면 코어가 업그레이드 되어야 한답니다.", TalkBox.BoxType.Big);

        yield return PopupMgr.Instance.SetTalk(" 코어만 있다고 생산이 되는 것은 없어요.", TalkBox.BoxType.Big);

        yield return PopupMgr.Instance.SetTalk(" 제가 골드를 생산할 수 있는 던전 건설을 도와줄께요.", TalkBox.BoxType.Big);

        
        // Setting StandIndex to 1 and then calling Replace re-lays out the viewer. The new-create
        // button is therefore searched again instead of reusing the earlier reference.
        dungeonViewer.view.StandIndex = 1;
        dungeonViewer.Replace();


        GameObject _GoNewbildGoldMineBtn = GameObject.Find("Window/UI_DungeonViewer(Clone)/ScrollRect/ScrollView/BorderCollect/Block_1/NewCreateBtn");

        guidLight.gameObject.SetActive(true);
        guidLight.position = GetWorldToScreenPoint(_GoNewbildGoldMineBtn.transform.position);
        PopupMgr.Instance.talkBox.EnableBtnVirtual(GetWorldToScreenPoint(_GoNewbildGoldMineBtn.transform.position));
        yield return PopupMgr.Instance.SetTalk("새 던전 건설 아이콘을 터치하세요.", TalkBox.BoxType.SmallBottom , false);
        PopupMgr.Instance.LackBackGroundFunction(false);
        guidLight.gameObject.SetActive(false);

        dungeonViewer.block[1].OnButtonNewCreate();

        yield return StartCoroutine(PopupMgr.Instance.EventBanForSeconds(0.5f));

        guidLight.gameObject.SetActive(true);

        // Found again after OnButtonNewCreate reopens the popup, rather than reusing the reference
        // taken during the tab tour.
        _GoTabGoldBtn = GameObject.Find("PopUp/Pop_DungeonNewCreate(Clone)/RadioBtn/Gold");

        guidLight.position = _GoTabGoldBtn.transform.position;
        PopupMgr.Instance.talkBox.EnableBtnVirtual(_GoTabGoldBtn.transform.position);
        yield return PopupMgr.Instance.SetTalk("골드 버튼을 터치하세요.", TalkBox.BoxType.SmallBottom , false);
        PopupMgr.Instance.LackBackGroundFunction(false);
        guidLight.gameObject.SetActive(false);

        Pop_DungeonNewCreate dungeonNewCreate = PopupMgr.Instance.GetUI<Pop_DungeonNewCreate>(E_UI_Index.DUNGEONCREATE);
        // Switches the popup to its gold tab in code, after the user has tapped the highlighted
        // spot.
        dungeonNewCreate.OnTabButtonUp_Tutorial();

        yield return PopupMgr.Instance.SetTalk(" 던전은 여러가지 속성을 가지고 있어요.", TalkBox.BoxType.Big);

        yield return PopupMgr.Instance.SetTalk(" 속성에 따라서 성능이 다르구요.", TalkBox.BoxType.Big);

        yield return PopupMgr.Instance.SetTalk(" 처음이니 무속성 금광을 건설해봐요.", TalkBox.BoxType.Big);

        yield return PopupMgr.Instance.SetTalk(" 아 그리고 한번 건설된 던전은 철거 및 위치 이동이 불가능하니 알아두세요.", TalkBox.BoxType.Big);




        guidLight.gameObject.SetActive(true);
        GameObject _GoDungeonInfoBtn_1Btn = GameObject.Find("PopUp/Pop_DungeonNewCreate(Clone)/DungeonScroll/Dungeon/DungeonInfoBtn_1");

        guidLight.position = _GoDungeonInfoBtn_1Btn.transform.position;
        PopupMgr.Instance.talkBox.EnableBtnVirtual(_GoDungeonInfoBtn_1Btn.transform.position);
        yield return PopupMgr.Instance.SetTalk("무속성 금광을 터치하세요.", TalkBox.BoxType.SmallBottom , false);
        PopupMgr.Instance.LackBackGroundFunction(false);
        guidLight.gameObject.SetActive(false);

        // 던전 생성 시작 1 시간 120
        long lTime_1_min = GlobalController.CurrentTimeMillis() + 3600000;
        // 3,600,000 ms is one hour, so this build ends one hour after the current time, and
        // Upgrading receives 120.
        DungeonInfo.current.Upgrading(120, lTime_1_min);

        // Closes the creation popup so the viewer's NowCreate button can be highlighted next.
        dungeonNewCreate.OnBackPressed();

        yield return PopupMgr.Instance.SetTalk(" 이번에도 즉시완료 할 수 있게 도와 드릴께요.", TalkBox.BoxType.Big);

        GameObject _GoNowCreateBtn2 = GameObject.Find("Window/UI_DungeonViewer(Clone)/ScrollRect/ScrollView/BorderCollect/Block_1/CreatingDungeon/NowCreate");

        guidLight.gameObject.SetActive(true);
        guidLight.position = GetWorldToScreenPoint(_GoNowCreateBtn2.transform.position);
        PopupMgr.Instance.talkBox.EnableBtnVirtual(GetWorldToScreenPoint(_GoNowCreateBtn2.transform.position), _GoNowCreateBtn2);
        yield return PopupMgr.Instance.SetTalk("즉시 완료 버튼을 터치하세요.", TalkBox.BoxType.SmallBottom , false);
        PopupMgr.Instance.LackBackGroundFunction(false);
        guidLight.gameObject.SetActive(false);

        dungeonViewer.block[1].OnButtonCompleteSoon_Tutorial();

        yield return StartCoroutine(PopupMgr.Instance.EventBanForSeconds(1.5f));

        yield return PopupMgr.Instance.SetTalk(" 금광이 건설이 완료 되었어요.", TalkBox.BoxType.Big);

        yield return PopupMgr.Instance.SetTalk(" 그럼 광산 일을 할 수 있도록 몬스터를 배치해요.", TalkBox.BoxType.Big);

        yield return PopupMgr.Instance.SetTalk(" 배치할 수 있도록 제가 부지런한 몬스터를 하나 드릴께요.", TalkBox.BoxType.Big);

        guidLight.gameObject.SetActive(true);

        // The monster-setting button on block 1 is highlighted only after the mine has been
        // completed.
        GameObject _GoMonsterSettingBtn = GameObject.Find("Window/UI_DungeonViewer(Clone)/ScrollRect/ScrollView/BorderCollect/Block_1/MonsterSetting");

        guidLight.position = GetWorldToScreenPoint(_GoMonsterSettingBtn.transform.position);
        PopupMgr.Instance.talkBox.EnableBtnVirtual(GetWorldToScreenPoint(_GoMonsterSettingBtn.transform.position));
        yield return PopupMgr.Instance.SetTalk("몬스터 배치 버튼을 터치하세요.", TalkBox.BoxType.SmallBottom , false);
        PopupMgr.Instance.LackBackGroundFunction(false);
        guidLight.gameObject.SetActive(false);

        // Opens the card-place popup. Both Finds under Pop_DungeonCardPlace(Clone) below depend on
        // this call.
        dungeonViewer.block[1].OnButtonMonsterSetting();

        yield return PopupMgr.Instance.SetTalk(" 몬스터 배치에 관해 간략하게 설명 드릴께요.", TalkBox.BoxType.Big);


        GameObject _GoMineUpgrateBtn = GameObject.Find("PopUp/Pop_DungeonCardPlace(Clone)/DungeonInfomation/LevelUpBtn");

        guidLight.gameObject.SetActive(true);
        guidLight.position = _GoMineUpgrateBtn.transform.position;
        yield return PopupMgr.Instance.SetTalk(" 던전의 레벨을 올릴수 있어요.", TalkBox.BoxType.Big);
        guidLight.gameObject.SetActive(false);

        // Card slot 1 is explained first and highlighted again later as the spot to tap, so this
        // reference is reused.
        GameObject _GoMonsterEquipBtn = GameObject.Find("PopUp/Pop_DungeonCardPlace(Clone)/CardScroll/CardBtn/CardInfoBtn_1");

        guidLight.gameObject.SetActive(true);
        guidLight.position = _GoMonsterEquipBtn.transform.position;
        yield return PopupMgr.Instance.SetTalk(" 빈자리는 몬스터를 배치할 수 있는 곳이에요.", TalkBox.BoxType.Big);
        guidLight.gameObject.SetActive(false);


        yield return PopupMgr.Instance.SetTalk(" 그럼 제가 드린 토끼를 배치해 볼까요?", TalkBox.BoxType.Big);

        guidLight.gameObject.SetActive(true);

        guidLight.position = _GoMonsterEquipBtn.transform.position;
        PopupMgr.Instance.talkBox.EnableBtnVirtual(_GoMonsterEquipBtn.transform.position);
        yield return PopupMgr.Instance.SetTalk("빈자리를 터치하세요.", TalkBox.BoxType.SmallBottom , false);
        PopupMgr.Instance.LackBackGroundFunction(false);
        guidLight.gameObject.SetActive(false);

        // The result of ShowPopup is cast with "as", which gives null if the popup is another
        // type. SetType is applied before SettingTutorial fills the view.
        Pop_DungeonCardView cardView = PopupMgr.Instance.ShowPopup(E_UI_Index.DUNGEONCARDVIEW , true) as Pop_DungeonCardView;
        cardView.SetType(Pop_DungeonCardView.ViewType.CardPlace);
        cardView.SettingTutorial();

        yield return PopupMgr.Instance.SetTalk(" 몬스터 배치에 관한 창이에요.", TalkBox.BoxType.Big);

        yield return PopupMgr.Instance.SetTalk(" 전투용으로 장착된 몬스터는 던전에 배치할 수 없고", TalkBox.BoxType.Big);

        yield return PopupMgr.Instance.SetTalk(" 나머지 몬스터들을 배치할 수 있어요.", TalkBox.BoxType.Big);

        yield return PopupMgr.Instance.SetTalk(" 몬스터 카드의 속성과 던전의 속성이 동일하거나 배치한 몬스터가 많으면 생산에 유리하니까 잊지마세요.", TalkBox.BoxType.Big);

        yield return PopupMgr.Instance.SetTalk(" 그럼 제가 드린 토끼를 배치해 볼까요?", TalkBox.BoxType.Big);


        guidLight.gameObject.SetActive(true);
        // The second card slot of the view is the one highlighted for placement.
        GameObject _GoMonsterCardBtn_2 = GameObject.Find("PopUp/Pop_DungeonCardView(Clone)/CardScroll/Card/CardInfoBtn_2");

        guidLight.position = _GoMonsterCardBtn_2.transform.position;
        PopupMgr.Instance.talkBox.EnableBtnVirtual(_GoMonsterCardBtn_2.transform.position);
        yield return PopupMgr.Instance.SetTalk("토끼카드를 터치하세요.", TalkBox.BoxType.SmallBottom , false);
        PopupMgr.Instance.LackBackGroundFunction(false);

        guidLight.gameObject.SetActive(false);

        // The tutorial card action runs before the view closes. Then the place popup is closed and
        // the viewer rebuilt.
        cardView.Tutorial_33();
        cardView.OnBackPressed();

        PopupMgr.Instance.ShowPopup(E_UI_Index.DUNGEONCARDPLACE, false);

        dungeonViewer.Replace();

        // Clear runs after Replace, so the viewer is rebuilt before the card list on
        // DungeonInfo.current is emptied.
        DungeonInfo.current.CardList.Clear();


        //던전완성
        yield return PopupMgr.Instance.SetTalk(" 던전이 완성 되었어요. 던전을 잠시 설명할께요.", TalkBox.BoxType.Big);

        // These Finds look under block 1's title and inside the Dungeon_2(Clone) scroll content.
        // They rely on the placement and Replace above having produced those objects.
        GameObject _GoMonsterAttributeIcon = GameObject.Find("Window/UI_DungeonViewer(Clone)/ScrollRect/ScrollView/BorderCollect/Block_1/Title/MonsterAttributeIcon/Frist");

        guidLight.gameObject.SetActive(true);
        guidLight.position = GetWorldToScreenPoint(_GoMonsterAttributeIcon.transform.position);
        yield return PopupMgr.Instance.SetTalk(" 현재 장착된 몬스터의 숫자와 속성을 표시해요.", TalkBox.BoxType.Big);

        GameObject _GoTime = GameObject.Find("Window/UI_DungeonViewer(Clone)/ScrollRect/ScrollView/BorderCollect/Block_1/Title/Txt/TimelText");

        guidLight.position = GetWorldToScreenPoint(_GoTime.transform.position);
        yield return PopupMgr.Instance.SetTalk(" 남은 시간이 모두 소요되면 보상을 받을 수 있어요.", TalkBox.BoxType.Big);

        GameObject _GoMonster = GameObject.Find("Window/UI_DungeonViewer(Clone)/ScrollRect/ScrollView/Dungeon_2(Clone)/Mon1(Clone)");

        guidLight.position = GetWorldToScreenPoint(_GoMonster.transform.position);
        yield return PopupMgr.Instance.SetTalk(" 일하고 있는 몬스터는 다시 전투로 데리고 가려면 다른 몬스터를 대신 배치해야되요.", TalkBox.BoxType.Big);

        guidLight.gameObject.SetActive(false);
        // A Big talk gives the instruction first, and then the small talk box waits on the
        // highlighted back button.
        yield return PopupMgr.Instance.SetTalk(" 뒤로가기 버튼을 터치하세요", TalkBox.BoxType.Big);

        guidLight.gameObject.SetActive(true);
        GameObject _GoBackBtn = GameObject.Find("Window/UI_DungeonViewer(Clone)/FrontGround/BtnCollect/BackBtn");

        guidLight.position = GetWorldToScreenPoint(_GoBackBtn.transform.position);
        PopupMgr.Instance.talkBox.EnableBtnVirtual(GetWorldToScreenPoint(_GoBackBtn.transform.position));
        yield return PopupMgr.Instance.SetTalk("뒤로가기 버튼을 터치하세요.", TalkBox.BoxType.SmallBottom , false);
        PopupMgr.Instance.LackBackGroundFunction(false);
        guidLight.gameObject.SetActive(false);


        // Index 0 on the viewer's OnButtonUp is the back action taken after the tap.
        dungeonViewer.OnButtonUp(0);

        Destroy(guidLight.gameObject);

        // Reports step 33 and then adds a count of 1 to achievement entry (0, 11) before the
        // tutorial is marked as ended.
        NetworkScript.Instance.SendTutorialUpdate(33, 0, 0);

		AchievemenInfoManager.GetInstance().AddCount(0, 11, 1, true);
        
        CharacterStorage.EndProgressTutorial(true);
    }


	/// <summary>
	/// Short step that sends the user from the lobby to the dungeon screen by calling the lobby's
	/// MineBtn handler.
	/// </summary>
	IEnumerator Lobby_31()
	{
		yield return PopupMgr.Instance.SetTalk("던전에서 생산이 완료되었다고 해요.", TalkBox.BoxType.Big);

		yield return PopupMgr.Instance.SetTalk("던전으로 이동해요~", TalkBox.BoxType.Big);


		Transform guidLight = (Instantiate(AssetManager.Load<GameObject>("PrefabSkill/Tutorial/Guide")) as GameObject).transform;
		GameObject _GoMineBtn = GameObject.Find("Window/UI_Lobby/MineBtn");
		
		guidLight.gameObject.SetActive(true);
		// The guide uses the lobby button's raw position, while the virtual button receives the
		// converted screen point.
		guidLight.position = _GoMineBtn.transform.position;
		PopupMgr.Instance.talkBox.EnableBtnVirtual(GetWorldToScreenPoint(_GoMineBtn.transform.position));
		yield return PopupMgr.Instance.SetTalk("마이던전 아이콘을 터치하세요.", TalkBox.BoxType.SmallBottom , false);
		PopupMgr.Instance.LackBackGroundFunction(false);
		PopupMgr.Instance.ui_Lobby.OnButtonUp((int)Ui_Lobby_Btn.MineBtn);
		guidLight.gameObject.SetActive(false);
		// The guide is destroyed right after the tap because this step has no further highlights.
		Destroy( guidLight.gameObject );

		NetworkScript.Instance.SendTutorialUpdate(31, 0, 0);



        CharacterStorage.EndProgressTutorial(true);
	}

	/// <summary>
	/// Collects the finished production of block 1. It is shown with an extra opening line when
	/// step 34 is a tutorial branch.
	/// </summary>
	IEnumerator Lobby_34()
	{
        UI_DungeonViewer dungeonViewer = PopupMgr.Instance.GetUI<UI_DungeonViewer>(E_UI_Index.DUNGEONVIEWER);
        // Re-lays out the viewer at StandIndex 1 before any talk, so that the ItemReward object
        // under Block_1 can be found.
        dungeonViewer.view.StandIndex = 1;
        dungeonViewer.Replace();


        // Only the branched entry gets the first line; both entries share the talks that follow.
        if ( IsTutorialBranch(34) )
            yield return PopupMgr.Instance.SetTalk("던전에서 생산이 완료 되었어요.", TalkBox.BoxType.Big);
        
        yield return PopupMgr.Instance.SetTalk("시간이 완료 되면 해당 던전에서 터치하면 보상을 받을 수 있어요.", TalkBox.BoxType.Big);
        yield return PopupMgr.Instance.SetTalk("보상을 받지 않으면 더 이상 던전에서 생산이 이루어지지 않으니 참고 하세요.", TalkBox.BoxType.Big);
      





		Transform guidLight;
		guidLight = (Instantiate(AssetManager.Load<GameObject>("PrefabSkill/Tutorial/Guide")) as GameObject).transform;
		GameObject _GoItemRewardBtn = GameObject.Find("Window/UI_DungeonViewer(Clone)/ScrollRect/ScrollView/BorderCollect/Block_1/ItemReward");
		
		guidLight.gameObject.SetActive(true);
		guidLight.position = GetWorldToScreenPoint(_GoItemRewardBtn.transform.position);
		PopupMgr.Instance.talkBox.EnableBtnVirtual(GetWorldToScreenPoint(_GoItemRewardBtn.transform.position));
		yield return PopupMgr.Instance.SetTalk("보상받기를 터치하세요.", TalkBox.BoxType.SmallBottom , false);
		PopupMgr.Instance.LackBackGroundFunction(false);
		guidLight.gameObject.SetActive(false);
		
		// Collects the reward through block 1's handler after the tap prompt.
		dungeonViewer.block[1].OnButtonGiveReward();

        // The branch is marked complete before step 34 is reported to the server, as step 35 also
        // does.
        Compete_TutorialBranch(34);
		
		NetworkScript.Instance.SendTutorialUpdate(34, 0, 0);

		// Waits two seconds, then calls OnButtonUp on puOpenCard before the closing talk.
		yield return StartCoroutine(PopupMgr.Instance.EventBanForSeconds(2f));
        
        PopupMgr.Instance.puOpenCard.OnButtonUp();

        yield return PopupMgr.Instance.SetTalk("다양한 아이템을 생산하는 던전들도 많으니 다음엔 추가 던전도 한번 만들어보세요.", TalkBox.BoxType.Big);

        // The hidden guide stays alive through the final talk and is destroyed only here.
        Destroy(guidLight.gameObject);

        PopupMgr.Instance.LackBackGroundFunction(false);

        CharacterStorage.EndProgressTutorial(true);
	}

	/// <summary>
	/// Same lobby-to-dungeon flow as step 31, but with its own lines, and it reports step 32.
	/// </summary>
	IEnumerator Lobby_32()
	{
        yield return PopupMgr.Instance.SetTalk("던전을 두개 만드셨네요.", TalkBox.BoxType.Big);

        yield return PopupMgr.Instance.SetTalk("이후에는 코어 업그레이드가 필요해요.", TalkBox.BoxType.Big);

        yield return PopupMgr.Instance.SetTalk("제가 도와드릴께요,", TalkBox.BoxType.Big);

        Transform guidLight;
		guidLight = (Instantiate(AssetManager.Load<GameObject>("PrefabSkill/Tutorial/Guide")) as GameObject).transform;
		GameObject _GoMineBtn = GameObject.Find("Window/UI_Lobby/MineBtn");
		
		guidLight.gameObject.SetActive(true);
		guidLight.position = _GoMineBtn.transform.position;
		PopupMgr.Instance.talkBox.EnableBtnVirtual(GetWorldToScreenPoint(_GoMineBtn.transform.position));
		yield return PopupMgr.Instance.SetTalk("마이던전 아이콘을 터치하세요.", TalkBox.BoxType.SmallBottom , false);
		PopupMgr.Instance.LackBackGroundFunction(false);
		PopupMgr.Instance.ui_Lobby.OnButtonUp((int)Ui_Lobby_Btn.MineBtn);
		guidLight.gameObject.SetActive(false);
		Destroy( guidLight.gameObject );
		
		NetworkScript.Instance.SendTutorialUpdate(32, 0, 0);

        CharacterStorage.EndProgressTutorial(true);
	}

	/// <summary>
	/// Upgrades the dungeon core through the core level-up popup. Its three opening lines appear
	/// only when step 35 is a tutorial branch.
	/// </summary>
	IEnumerator Lobby_35()
	{
        UI_DungeonViewer dungeonViewer = PopupMgr.Instance.GetUI<UI_DungeonViewer>(E_UI_Index.DUNGEONVIEWER);
        // Unlike step 34, this step lays out the viewer at StandIndex 0.
        dungeonViewer.view.StandIndex = 0;
        dungeonViewer.Replace();


        if ( IsTutorialBranch( 35 ) )
        {    
            yield return PopupMgr.Instance.SetTalk("던전을 두개 만드셨네요.", TalkBox.BoxType.Big);

            yield return PopupMgr.Instance.SetTalk("이후에는 코어 업그레이드가 필요해요.", TalkBox.BoxType.Big);

            yield return PopupMgr.Instance.SetTalk("제가 도와드릴께요,", TalkBox.BoxType.Big);
        }

        yield return PopupMgr.Instance.SetTalk("던전에는 코어가 에너지 공급을 담당해요.", TalkBox.BoxType.Big);

        yield return PopupMgr.Instance.SetTalk("코어가 업그레이드 되지 않으면 추가로 던전을 만들 수가 없어요.", TalkBox.BoxType.Big);

        yield return PopupMgr.Instance.SetTalk("각각의 던전의 레벨을 올리는 것도 코어 레벨에 따라서 불가능할 수 있어요.", TalkBox.BoxType.Big);

        yield return PopupMgr.Instance.SetTalk("제가 비용을 제공 할께요.", TalkBox.BoxType.Big);

        yield return PopupMgr.Instance.SetTalk("그럼 코어를 업그레이드 해봐요.", TalkBox.BoxType.Big);

        Transform guidLight = (Instantiate(AssetManager.Load<GameObject>("PrefabSkill/Tutorial/Guide")) as GameObject).transform;

        // Passing true with DUNGEONCORELVUP shows the core popup. The "as" cast gives null if the
        // popup is another type.
        Pop_DungeonCoreLevelUp dungeonCoreLevelUp = PopupMgr.Instance.ShowPopup(E_UI_Index.DUNGEONCORELVUP, true) as Pop_DungeonCoreLevelUp;
        // The half-second ban runs between showing the popup and the Find. The Find needs the
        // popup's LevelUpBtn to be active.
        yield return StartCoroutine( PopupMgr.Instance.EventBanForSeconds(0.5f) );
        
        GameObject _GoCoreLevelUpBtn = GameObject.Find("PopUp/Pop_DungeonCoreLevelUp(Clone)/CoreInfomation/LevelUpBtn");

        guidLight.gameObject.SetActive(true);
        guidLight.position = _GoCoreLevelUpBtn.transform.position;
        PopupMgr.Instance.talkBox.EnableBtnVirtual(_GoCoreLevelUpBtn.transform.position);
        yield return PopupMgr.Instance.SetTalk("던전 코어 업그레이드 아이콘을 터치하세요.", TalkBox.BoxType.SmallBottom , false);
        PopupMgr.Instance.LackBackGroundFunction(false);
        guidLight.gameObject.SetActive(false);
        // Performs the core upgrade through the popup's tutorial handler once the highlighted
        // button is tapped.
        dungeonCoreLevelUp.OnButtonUp_Tutorial();

		// Adds a count of 1 to achievement entry (0, 12). The guide is then destroyed and the
		// branch completed before step 35 is reported.
		AchievemenInfoManager.GetInstance().AddCount(0, 12, 1, true);


        Destroy(guidLight.gameObject);
        Compete_TutorialBranch(35);

        NetworkScript.Instance.SendTutorialUpdate(35, 0, 0);

        CharacterStorage.EndProgressTutorial(true);
	}


    /// <summary>
    /// 던전 건설 이미지 생성
    /// </summary>
    GameObject InstantaiteTutoImage( string name )
    {
        // Loads the prefab by its asset path and parents it under the InterfaceMgr transform.
        // SetParent with one argument keeps the world position, and the local scale is then set to
        // 100 × 100 × 1.
        GameObject newBuild = Instantiate(AssetManager.Load<GameObject>(name)) as GameObject;
        newBuild.transform.SetParent((InterfaceMgr.Instance as InterfaceMgr).transform);
        newBuild.transform.localScale = new Vector3(100, 100, 1);

        return newBuild;
    }

    /// <summary>
    /// AssetManager -> 경로로 몬스터 생성
    /// </summary>
    /// <param name="name"> 몬스터 경로 </param>
    /// <returns> 만들어진 오브젝트  </returns>
    GameObject InstantaiteTutoMono(string name)
    {
        // Same loading and parenting as InstantaiteTutoImage, except that the local scale is set
        // to 1 × 1 × 1.
        GameObject mon = Instantiate(AssetManager.Load<GameObject>(name)) as GameObject;
        mon.transform.SetParent((InterfaceMgr.Instance as InterfaceMgr).transform);
        mon.transform.localScale = new Vector3(1, 1, 1);

        return mon;        
    }
}
