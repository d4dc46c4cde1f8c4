/*
 * Runs lobby tutorial steps 24, 25 and 26 as coroutines that mix talk-box dialogue with a guide
 * marker placed over real UI objects. Each step finds its targets by hierarchy path or through
 * PopupMgr. It then moves an instantiated Guide prefab onto each target, enables a virtual button
 * at that point and yields on SetTalk. After a talk that passes false, the coroutine clears the
 * background and calls the matching UI handler itself to move the screen forward. The steps share
 * the fields fDelay, nTutorial_26_Type and nTutorial_26_Index, and each ends by destroying its
 * guide clones and calling CharacterStorage.EndProgressTutorial(true).
 */
using UnityEngine;
using System.Collections;
using FenneVo;
#pragma warning disable 414

public partial class TutorialMgr : MonoBehaviour
{
    /// <summary>
    /// Leads the player from the world map into the boss battle lobby and then the boss stage
    /// popup, explaining each part before pressing start for them. The order of steps matters
    /// because each GameObject.Find path only resolves after the previous handler call has opened
    /// the window that owns it.
    /// </summary>
    IEnumerator Lobby_24()
    {
        // The size and color rich-text tags show the current character's name enlarged and in
        // yellow inside the talk box; the same pattern comes back in later lines.
        yield return PopupMgr.Instance.SetTalk("<size=30><color=yellow>" + CharacterStorage.Current.name + "</color></size>님 몬스터 퇴치는 잘되어가고 있으신가요?", TalkBox.BoxType.Big);
        yield return PopupMgr.Instance.SetTalk("영웅들이 많이 모이고 있어요. 국가별로 많은 영웅을 찾고 있는 상태란 것은 알고 계시죠?", TalkBox.BoxType.Big);
        yield return PopupMgr.Instance.SetTalk("국가별로 많은 영웅들이 모이다 보니 영웅들의 능력을 여러 가지 방면으로 시험하고있어요", TalkBox.BoxType.Big);
        yield return PopupMgr.Instance.SetTalk("시험에 참가하면 많은 보상과 2주에 한번씩 따로 포상도 있어요.", TalkBox.BoxType.Big);
        yield return PopupMgr.Instance.SetTalk("<size=30><color=yellow>" + CharacterStorage.Current.name + "</color></size>님도 시험에 한번 참가해 보시는것이 어떨까 해요", TalkBox.BoxType.Big);

        // One Guide clone marks every target in the first half of the method; it is moved and
        // shown or hidden rather than recreated, and it is destroyed only at the end of the
        // method.
        Transform guidLight = Instantiate(AssetManager.Load<GameObject>("PrefabSkill/Tutorial/Guide")).transform;

        UI_WorldMap _WorldMapScript = PopupMgr.Instance.GetUI<UI_WorldMap>(E_UI_Index.WORLDMAP);
        guidLight.gameObject.SetActive(true);
        // GameObject.Find only returns active objects, so the world map window must be open here;
        // a null result would throw on the transform access below.
        GameObject _GoInfiniteBtn = GameObject.Find("Window/UI_WorldMap(Clone)/UIBtn/InfiniteBtn");
        guidLight.position = _GoInfiniteBtn.transform.position;
        // The virtual button takes a screen point, so the button's world position is converted
        // with GetWorldToScreenPoint before it is passed.
        PopupMgr.Instance.talkBox.EnableBtnVirtual(GetWorldToScreenPoint(_GoInfiniteBtn.transform.position));

        // The false argument goes with the lines that follow it: once this talk returns, the
        // background is cleared, the marker is hidden and OnUIBtnUp(21) is called directly, so the
        // tutorial performs the press itself.
        yield return PopupMgr.Instance.SetTalk("보스 대전 버튼을 터치 해주세요.", TalkBox.BoxType.smallMiddle, false);
        PopupMgr.Instance.LackBackGroundFunction(false, null);
        guidLight.gameObject.SetActive(false);
        _WorldMapScript.OnUIBtnUp(21);


        // Waits fDelay before the lobby objects are looked up, so the boss lobby window opened by
        // the handler call has time to appear under Window.
        yield return StartCoroutine(PopupMgr.Instance.EventBanForSeconds(fDelay));

        // All five lobby objects are looked up once here and reused for every highlight below, so
        // each must already exist when this runs.
        GameObject _GoStageBtn_2 = GameObject.Find("Window/UI_BvpLobby(Clone)/StageScroll/StageList/StageBtn_2");
        GameObject _GoMyRanking = GameObject.Find("Window/UI_BvpLobby(Clone)/MyRanking");
        GameObject _GoTopRanking = GameObject.Find("Window/UI_BvpLobby(Clone)/TabBtn/TopRanking");
        GameObject _GoFriendRanking = GameObject.Find("Window/UI_BvpLobby(Clone)/TabBtn/FriendRanking");
        GameObject _GoBvpStart = GameObject.Find("Window/UI_BvpLobby(Clone)/BvpStart");

        guidLight.gameObject.SetActive(true);
        guidLight.position = _GoStageBtn_2.transform.position;

        // Every explanation below follows the same order: move the marker, wait fDelay, place the
        // virtual button on the target, then yield on a Big talk.
        yield return StartCoroutine(PopupMgr.Instance.EventBanForSeconds(fDelay));

        PopupMgr.Instance.talkBox.EnableBtnVirtual(GetWorldToScreenPoint(_GoStageBtn_2.transform.position));
        yield return PopupMgr.Instance.SetTalk("대전할 보스를 선택할 수 있고 클리어 여부를 보여줘요.", TalkBox.BoxType.Big);

        guidLight.position = _GoMyRanking.transform.position;

        yield return StartCoroutine(PopupMgr.Instance.EventBanForSeconds(fDelay));

        PopupMgr.Instance.talkBox.EnableBtnVirtual(GetWorldToScreenPoint(_GoMyRanking.transform.position));
        yield return PopupMgr.Instance.SetTalk("<size=30><color=yellow>" + CharacterStorage.Current.name + "</color></size>님의 정보가 표시돼요.", TalkBox.BoxType.Big);

        guidLight.position = _GoTopRanking.transform.position;

        yield return StartCoroutine(PopupMgr.Instance.EventBanForSeconds(fDelay));

        PopupMgr.Instance.talkBox.EnableBtnVirtual(GetWorldToScreenPoint(_GoTopRanking.transform.position));
        yield return PopupMgr.Instance.SetTalk("보스 대전에서 뛰어난 영웅들의 순위가 표시돼요.", TalkBox.BoxType.Big);

        guidLight.position = _GoFriendRanking.transform.position;

        yield return StartCoroutine(PopupMgr.Instance.EventBanForSeconds(fDelay));

        PopupMgr.Instance.talkBox.EnableBtnVirtual(GetWorldToScreenPoint(_GoFriendRanking.transform.position));
        yield return PopupMgr.Instance.SetTalk("<size=30><color=yellow>" + CharacterStorage.Current.name + "</color></size>님 친구들의 순위가 표시돼요.", TalkBox.BoxType.Big);

        guidLight.position = _GoBvpStart.transform.position;

        yield return StartCoroutine(PopupMgr.Instance.EventBanForSeconds(fDelay));

        PopupMgr.Instance.talkBox.EnableBtnVirtual(GetWorldToScreenPoint(_GoBvpStart.transform.position));
        yield return PopupMgr.Instance.SetTalk("보스 대전을 시작해요. 대전 플레이 횟수는 정해져 있어요.", TalkBox.BoxType.Big);

        guidLight.position = _GoBvpStart.transform.position;

        yield return StartCoroutine(PopupMgr.Instance.EventBanForSeconds(fDelay));

        PopupMgr.Instance.talkBox.EnableBtnVirtual(GetWorldToScreenPoint(_GoBvpStart.transform.position));
        yield return PopupMgr.Instance.SetTalk("<size=30><color=yellow>" + CharacterStorage.Current.name + "</color></size>님의 순위는 실시간으로 체크가 가능하고 전체 영웅들의 순위는 매일 오전 5시에 갱신되니 참고하세요.", TalkBox.BoxType.Big);

        guidLight.position = _GoStageBtn_2.transform.position;
        // This call also passes the stage button object itself, while the explanatory highlights
        // above pass only a screen point.
        PopupMgr.Instance.talkBox.EnableBtnVirtual(GetWorldToScreenPoint(_GoStageBtn_2.transform.position), _GoStageBtn_2);

        yield return PopupMgr.Instance.SetTalk("보스 스테이지를 선택하세요.", TalkBox.BoxType.SmallBottom, false);
        PopupMgr.Instance.LackBackGroundFunction(false, null);
        guidLight.gameObject.SetActive(false);

        UI_BvpLobby BvpLobby = PopupMgr.Instance.GetUI<UI_BvpLobby>(E_UI_Index.PVBLOBBY);
        // The handler receives 1 while the highlighted object is StageBtn_2, so this argument and
        // the path looked up above must be changed together.
        BvpLobby.StageButtonUp(1);



        guidLight.gameObject.SetActive(true);
        guidLight.position = _GoBvpStart.transform.position;

        PopupMgr.Instance.talkBox.EnableBtnVirtual(GetWorldToScreenPoint(_GoBvpStart.transform.position), _GoBvpStart);
        yield return PopupMgr.Instance.SetTalk("대전 준비 아이콘을 터치하세요.", TalkBox.BoxType.SmallBottom, false);
        PopupMgr.Instance.LackBackGroundFunction(false, null);

        guidLight.gameObject.SetActive(false);
        // Pressing the lobby start handler opens the boss stage popup whose children are looked up
        // after the delay below.
        BvpLobby.OnBaseButtonUp(1);

        yield return StartCoroutine(PopupMgr.Instance.EventBanForSeconds(fDelay));

        // Three more Guide clones are made so that up to four targets can be marked at once; all
        // four start hidden and are then shown in groups of two, three and four.
        Transform guidLight2 = Instantiate(AssetManager.Load<GameObject>("PrefabSkill/Tutorial/Guide")).transform;
        Transform guidLight3 = Instantiate(AssetManager.Load<GameObject>("PrefabSkill/Tutorial/Guide")).transform;
        Transform guidLight4 = Instantiate(AssetManager.Load<GameObject>("PrefabSkill/Tutorial/Guide")).transform;

        guidLight.gameObject.SetActive(false);
        guidLight2.gameObject.SetActive(false);
        guidLight3.gameObject.SetActive(false);
        guidLight4.gameObject.SetActive(false);

        // These paths sit under PopUp rather than Window, so they depend on Pop_BossStageMap
        // having been opened by OnBaseButtonUp(1).
        GameObject _GoMonster_1 = GameObject.Find("PopUp/Pop_BossStageMap(Clone)/Icon/Monster/Monster_1");
        GameObject _GoMonster_2 = GameObject.Find("PopUp/Pop_BossStageMap(Clone)/Icon/Monster/Monster_2");
        GameObject _GoNormal = GameObject.Find("PopUp/Pop_BossStageMap(Clone)/LevelTabBtn/Normal");
        GameObject _GoHard = GameObject.Find("PopUp/Pop_BossStageMap(Clone)/LevelTabBtn/Hard");
        GameObject _GoHell = GameObject.Find("PopUp/Pop_BossStageMap(Clone)/LevelTabBtn/Hell");
        GameObject _GoTxt_ClearReward_1 = GameObject.Find("PopUp/Pop_BossStageMap(Clone)/Txt/ClearReward/Txt_ClearReward_1");
        GameObject _GoTxt_ClearReward_2 = GameObject.Find("PopUp/Pop_BossStageMap(Clone)/Txt/ClearReward/Txt_ClearReward_2");
        GameObject _GoTxt_ClearReward_3 = GameObject.Find("PopUp/Pop_BossStageMap(Clone)/Icon/Item/ClearItem_1");
        GameObject _GoTxt_ClearReward_4 = GameObject.Find("PopUp/Pop_BossStageMap(Clone)/Icon/Item/ClearItem_2");
        GameObject _GoImg_Buff_1 = GameObject.Find("PopUp/Pop_BossStageMap(Clone)/Toggle_Buff_1");
        GameObject _GoImg_Buff_2 = GameObject.Find("PopUp/Pop_BossStageMap(Clone)/Toggle_Buff_2");
        GameObject _GoImg_Buff_3 = GameObject.Find("PopUp/Pop_BossStageMap(Clone)/Toggle_Buff_3");
        GameObject _GoBtn_Start = GameObject.Find("PopUp/Pop_BossStageMap(Clone)/Btn_Start");

        guidLight.gameObject.SetActive(true);
        guidLight2.gameObject.SetActive(true);

        guidLight.position = _GoMonster_1.transform.position;
        guidLight2.position = _GoMonster_2.transform.position;

        yield return StartCoroutine(PopupMgr.Instance.EventBanForSeconds(fDelay));

        // Both monster icons are marked, but only the first one gets the virtual button.
        PopupMgr.Instance.talkBox.EnableBtnVirtual(GetWorldToScreenPoint(_GoMonster_1.transform.position));

        yield return PopupMgr.Instance.SetTalk("등장하는 보스의 능력과 속성을 표시해요.", TalkBox.BoxType.Big);

        guidLight.gameObject.SetActive(false);
        guidLight2.gameObject.SetActive(false);

        guidLight.gameObject.SetActive(true);
        guidLight2.gameObject.SetActive(true);
        guidLight3.gameObject.SetActive(true);

        guidLight.position = _GoNormal.transform.position;
        guidLight2.position = _GoHard.transform.position;
        guidLight3.position = _GoHell.transform.position;

        yield return StartCoroutine(PopupMgr.Instance.EventBanForSeconds(fDelay));

        yield return PopupMgr.Instance.SetTalk("대전할 보스의 난이도를 설정 할 수 있어요. 난이도가 높으면 보상도 좋아져요.", TalkBox.BoxType.Big);

        guidLight.gameObject.SetActive(false);
        guidLight2.gameObject.SetActive(false);
        guidLight3.gameObject.SetActive(false);
        guidLight4.gameObject.SetActive(false);

        guidLight.gameObject.SetActive(true);
        guidLight2.gameObject.SetActive(true);
        guidLight3.gameObject.SetActive(true);
        guidLight4.gameObject.SetActive(true);

        // Marks two reward text labels and two reward item icons; this is the only point where all
        // four clones are visible.
        guidLight.position = _GoTxt_ClearReward_1.transform.position;
        guidLight2.position = _GoTxt_ClearReward_2.transform.position;
        guidLight3.position = _GoTxt_ClearReward_3.transform.position;
        guidLight4.position = _GoTxt_ClearReward_4.transform.position;

        yield return StartCoroutine(PopupMgr.Instance.EventBanForSeconds(fDelay));

        yield return PopupMgr.Instance.SetTalk("클리어 보상을 표시해요. 보스대전 랭킹은 클리어 보상1인 포인트를 기준으로 책정해요.", TalkBox.BoxType.Big);

        guidLight.gameObject.SetActive(false);
        guidLight2.gameObject.SetActive(false);
        guidLight3.gameObject.SetActive(false);
        // guidLight4 is destroyed here because the groups that follow use at most three markers.
        Destroy(guidLight4.gameObject);

        guidLight.gameObject.SetActive(true);
        guidLight2.gameObject.SetActive(true);
        guidLight3.gameObject.SetActive(true);

        guidLight.position = _GoImg_Buff_1.transform.position;
        guidLight2.position = _GoImg_Buff_2.transform.position;
        guidLight3.position = _GoImg_Buff_3.transform.position;

        yield return StartCoroutine(PopupMgr.Instance.EventBanForSeconds(fDelay));
        yield return PopupMgr.Instance.SetTalk("전투 시 골드를 사용해서 도움되는 옵션을 선택할 수 있어요.", TalkBox.BoxType.Big);

        // After the buff explanation only guidLight is still needed, so the other two clones are
        // destroyed and no extra marker outlives the method.
        Destroy(guidLight2.gameObject);
        Destroy(guidLight3.gameObject);

        guidLight.position = _GoBtn_Start.transform.position;
        yield return StartCoroutine(PopupMgr.Instance.EventBanForSeconds(fDelay));

        yield return PopupMgr.Instance.SetTalk("보스 대전을 시작해요.", TalkBox.BoxType.Big);
        guidLight.gameObject.SetActive(false);
        yield return PopupMgr.Instance.SetTalk("포인트를 많이 모으면 한 달에 한번 추가 보상을 드리니까 포인트를 많이 모으시면 좋겠죠?", TalkBox.BoxType.Big);
        yield return PopupMgr.Instance.SetTalk("팁을 드리자면 포인트는 클리어 타임과 난이도에 영향이 많이 있어요.", TalkBox.BoxType.Big);
        yield return PopupMgr.Instance.SetTalk("자 그럼 시작해 볼까요?", TalkBox.BoxType.Big);

        guidLight.gameObject.SetActive(true);
        guidLight.position = _GoBtn_Start.transform.position;
        PopupMgr.Instance.talkBox.EnableBtnVirtual(_GoBtn_Start.transform.position, _GoBtn_Start);

        yield return PopupMgr.Instance.SetTalk("대전 시작 버튼을 터치하세요.", TalkBox.BoxType.smallMiddle, false);
        PopupMgr.Instance.LackBackGroundFunction(false, null);
        guidLight.gameObject.SetActive(false);

        // With the start press done by the tutorial, the boss stage popup handler gets 1, then the
        // last marker is destroyed and step 24 is reported.
        Pop_BossStageMap Pop_BossStageScript = PopupMgr.Instance.GetUI<Pop_BossStageMap>(E_UI_Index.BOSSCOMBATSTAGEMAP);
        Pop_BossStageScript.OnBaseButton(1);

        Destroy(guidLight.gameObject);
        NetworkScript.Instance.SendTutorialUpdate(24, 0, 0, false);

        CharacterStorage.EndProgressTutorial(true);
    }
    /// <summary>
    /// Shows dialogue, then selects hard difficulty on the world map, opens the first forest stage
    /// and presses its start button for the player.
    /// </summary>
    IEnumerator Lobby_25()
    {
        //키메라 하나 잡고 끝
        yield return PopupMgr.Instance.SetTalk("키메라를 처리 하셨다고 들었어요.", TalkBox.BoxType.Big);
        yield return PopupMgr.Instance.SetTalk("주변에 키메라가 있다는 생각도 못하고 있었네요.", TalkBox.BoxType.Big);
        yield return PopupMgr.Instance.SetTalk("전투 때마다 키메라들 때문에 곤란을 많이 겪었고 매번 여러 영웅들이 같이 싸웠었었죠.", TalkBox.BoxType.Big);
        yield return PopupMgr.Instance.SetTalk("혼자서 사냥할 수 있을 줄은 몰랐네요.", TalkBox.BoxType.Big);
        yield return PopupMgr.Instance.SetTalk("이제 숲 쪽에는 수련을 위해서가 아니면 갈 필요가 없을 것 같네요.", TalkBox.BoxType.Big);
        yield return PopupMgr.Instance.SetTalk("이제 동굴 신전 쪽으로 가시면 될 것 같은데", TalkBox.BoxType.Big);
        yield return PopupMgr.Instance.SetTalk("정보를 모아보니 신전을 지키던 락하운드 일지도 모른다는 생각이 들어요.", TalkBox.BoxType.Big);
        yield return PopupMgr.Instance.SetTalk("<size=30><color=yellow>" + CharacterStorage.Current.name + "</color></size>님의 실력을 봤을 때는 동굴 통과도 문제가 없을 것 같긴 하지만", TalkBox.BoxType.Big);
        yield return PopupMgr.Instance.SetTalk("수련을 잠시 해보시는 것은 어떨까요?", TalkBox.BoxType.Big);

        Transform guidLight = Instantiate(AssetManager.Load<GameObject>("PrefabSkill/Tutorial/Guide")).transform;

        yield return PopupMgr.Instance.SetTalk("챕터를 한번 클리어하면 새로운 난이도로 플레이가 가능해요.", TalkBox.BoxType.Big);
        yield return PopupMgr.Instance.SetTalk("몬스터들이 더 강해지지만 수련에는 많이 도움이 되고 보상도 좋아져요.", TalkBox.BoxType.Big);
        yield return PopupMgr.Instance.SetTalk("강함을 시험해보는 것도 좋겠죠.", TalkBox.BoxType.Big);

        UI_WorldMap _WorldMapScript = PopupMgr.Instance.GetUI<UI_WorldMap>(E_UI_Index.WORLDMAP);

        // Both target positions come from the world map script rather than from paths; WorldBtn[0]
        // is the highlight for the forest and must match OnWorldBtnUp(0) below.
        Vector2 forest = _WorldMapScript.WorldBtn[0].transform.position;

        Radio_Button[] radioBtn = _WorldMapScript.RadioGroup.GetRadioButton();
        // radioBtn[1] is the highlighted button and RadioButtonUp(1) presses the same index, so
        // the two must change together; fewer than two radio buttons would throw here.
        Vector2 hardBtn = radioBtn[1].transform.position;

        guidLight.gameObject.SetActive(true);
        guidLight.position = hardBtn;
        PopupMgr.Instance.talkBox.EnableBtnVirtual(GetWorldToScreenPoint(hardBtn));
        yield return PopupMgr.Instance.SetTalk("하드 난이도를 터치해 주세요.", TalkBox.BoxType.smallMiddle, false);
        PopupMgr.Instance.LackBackGroundFunction(false, null);
        guidLight.gameObject.SetActive(false);
        _WorldMapScript.RadioGroup.RadioButtonUp(1);

        guidLight.gameObject.SetActive(true);
        guidLight.position = forest;
        PopupMgr.Instance.talkBox.EnableBtnVirtual(GetWorldToScreenPoint(forest));
        // Unlike the other prompts, the background is not cleared right after this talk; that
        // happens only once the stage map has loaded below.
        yield return PopupMgr.Instance.SetTalk("울창한 숲을 터치해주세요", TalkBox.BoxType.smallMiddle, false);
        guidLight.gameObject.SetActive(false);
        _WorldMapScript.OnWorldBtnUp(0);

        // Checks every 0.1 seconds until the stage map UI can be fetched; if it never appears, the
        // coroutine keeps waiting.
        while (PopupMgr.Instance.GetUI<StageMap>(E_UI_Index.STAGEMAP) == null)
            yield return new WaitForSeconds(0.1f);

        StageMap _ForestStageScript = PopupMgr.Instance.GetUI<StageMap>(E_UI_Index.STAGEMAP);
        // Resets the drag position to 0, then lets two frames pass before GetBtnPos is read, so
        // the read comes after the reset has had frames to take effect.
        _ForestStageScript.SetDragePos(0);
        yield return null;
        yield return null;

        PopupMgr.Instance.LackBackGroundFunction(false, null);

        // GetBtnPos(0) gives the button that is marked, while the popup below is filled with
        // StageNo 1, so here button index 0 goes with stage number 1.
        Vector2 stage1 = _ForestStageScript.GetBtnPos(0);

        guidLight.gameObject.SetActive(true);
        guidLight.position = stage1;
        PopupMgr.Instance.talkBox.EnableBtnVirtual(GetWorldToScreenPoint(stage1));
        yield return PopupMgr.Instance.SetTalk("스테이지 아이콘을 터치하세요.", TalkBox.BoxType.SmallBottom, false);
        PopupMgr.Instance.LackBackGroundFunction(false, null);
        guidLight.gameObject.SetActive(false);

        // Moves the stage map's selection effect onto the chosen button, the way a real tap would
        // show it.
        _ForestStageScript.SelectEffect.transform.position = stage1;
        int StageNo = 1;
        // The result of ShowPopup is cast to Pop_StageMap, and Replace(StageNo) fills it before
        // its start button is looked up by path below.
        Pop_StageMap puStageMap = (Pop_StageMap)PopupMgr.Instance.ShowPopup(E_UI_Index.POPSTAGEMAP, true);
        puStageMap.Replace(StageNo);


        GameObject _GoStart = GameObject.Find("PopUp/Pop_StageMap(Clone)/Btn_Start");
        guidLight.gameObject.SetActive(true);
        guidLight.position = _GoStart.transform.position;
        PopupMgr.Instance.talkBox.EnableBtnVirtual(_GoStart.transform.position);
        yield return PopupMgr.Instance.SetTalk("스타트 버튼을 터치하세요.", TalkBox.BoxType.SmallBottom, false);
        PopupMgr.Instance.LackBackGroundFunction(false, null);
        guidLight.gameObject.SetActive(false);

        // Start is pressed through OnBaseBtnUp(1), and the guide is destroyed before step 25 is
        // reported and ended.
        puStageMap.OnBaseBtnUp(1);
        Destroy(guidLight.gameObject);


        NetworkScript.Instance.SendTutorialUpdate(25, 0, 0, false);

        CharacterStorage.EndProgressTutorial(true);
    }
    /// <summary>
    /// Upgrades the item chosen by nTutorial_26_Type and nTutorial_26_Index: type 1 indexes
    /// WearItemData and the other branch indexes InvanItemData, while the same index is used for
    /// the info popup and the data lookup.
    /// </summary>
    IEnumerator Lobby_26()
    {
        yield return PopupMgr.Instance.SetTalk("강화를 완료 하셨군요.", TalkBox.BoxType.Big);
        yield return PopupMgr.Instance.SetTalk("강화가 끝나면 무기를 승급할 수 있어요.", TalkBox.BoxType.Big);
        yield return PopupMgr.Instance.SetTalk("강화나 승급이나 품질이 높으면 더 성능이 좋아져요.", TalkBox.BoxType.Big);
        yield return PopupMgr.Instance.SetTalk("옵션 능력들도 더 좋아지구요.", TalkBox.BoxType.Big);
        yield return PopupMgr.Instance.SetTalk("승급을 한번 해볼까요?", TalkBox.BoxType.Big);

        // Only types 1 and 2 open an item info popup here, while the later branches treat every
        // value other than 1 as the inventory case.
        if(nTutorial_26_Type == 1)
            PopupMgr.Instance.ui_Equipment.OnWearButtonUp(nTutorial_26_Index);
        else if (nTutorial_26_Type == 2)
            PopupMgr.Instance.ui_Equipment.OnInvanButtonUp(nTutorial_26_Index);

        yield return StartCoroutine(PopupMgr.Instance.EventBanForSeconds(fDelay));

        // The path to the upgrade button differs between the two info popups, and unlike the other
        // popups in this file these paths have no (Clone) suffix.
        GameObject _GoUpGradeBtn = nTutorial_26_Type == 1 ? GameObject.Find("PopUp/Pop_EquipItemInfo/ButtonGround/UpGradeBtn") :
                                                            GameObject.Find("PopUp/Pop_InvanItemInfo/ButtonGround/UpGradeBtn");

        Transform guidLight = Instantiate(AssetManager.Load<GameObject>("PrefabSkill/Tutorial/Guide")).transform;
        guidLight.gameObject.SetActive(true);
        guidLight.position = _GoUpGradeBtn.transform.position;
        PopupMgr.Instance.talkBox.EnableBtnVirtual(_GoUpGradeBtn.transform.position);
        yield return PopupMgr.Instance.SetTalk("승급 버튼을 터치 해주세요..", TalkBox.BoxType.smallMiddle, false);
        PopupMgr.Instance.LackBackGroundFunction(false, null);
        guidLight.gameObject.SetActive(false);

        // Presses the upgrade button of whichever info popup was opened above, and that press
        // opens Pop_ItemUpGrade.
        if (nTutorial_26_Type == 1)
        {
            Pop_EquipItemInfo equip = PopupMgr.Instance.GetUI<Pop_EquipItemInfo>(E_UI_Index.EQUIPITEMINFO);
            equip.OnButtonUp(1);
        }
        else
        {
            Pop_InvanItemInfo invan = PopupMgr.Instance.GetUI<Pop_InvanItemInfo>(E_UI_Index.INVANITEMINFO);
            invan.OnButtonUp(1);
        }
        

        yield return StartCoroutine(PopupMgr.Instance.EventBanForSeconds(fDelay));

        // This second upgrade button belongs to Pop_ItemUpGrade, and the same guide clone is shown
        // on it again.
        GameObject _Go__UpGradeBtn = GameObject.Find("PopUp/Pop_ItemUpGrade(Clone)/Button/UpGradeBtn");
        guidLight.gameObject.SetActive(true);
        guidLight.position = _Go__UpGradeBtn.transform.position;
        PopupMgr.Instance.talkBox.EnableBtnVirtual(_Go__UpGradeBtn.transform.position);
        yield return PopupMgr.Instance.SetTalk("승급 버튼을 터치 해주세요..", TalkBox.BoxType.smallMiddle, false);
        PopupMgr.Instance.LackBackGroundFunction(false, null);
        guidLight.gameObject.SetActive(false);

        // For example, with type 1 and index 2, LIndex1 and LIndex2 of WearItemData[2] go both to
        // AddWorkItem and to the step 26 update, so the UI and the server get the same item pair.
        if (nTutorial_26_Type == 1)
        {
            PopupMgr.Instance.ui_Equipment.AddWorkItem(CharacterStorage.Current.WearItemData[nTutorial_26_Index].LIndex1, CharacterStorage.Current.WearItemData[nTutorial_26_Index].LIndex2);
            NetworkScript.Instance.SendTutorialUpdate(26, 
                CharacterStorage.Current.WearItemData[nTutorial_26_Index].LIndex1,
                CharacterStorage.Current.WearItemData[nTutorial_26_Index].LIndex2, false);
        }
        else
        {
            PopupMgr.Instance.ui_Equipment.AddWorkItem(CharacterStorage.Current.InvanItemData[nTutorial_26_Index].LIndex1, CharacterStorage.Current.InvanItemData[nTutorial_26_Index].LIndex2);
            NetworkScript.Instance.SendTutorialUpdate(26,
                CharacterStorage.Current.InvanItemData[nTutorial_26_Index].LIndex1,
                CharacterStorage.Current.InvanItemData[nTutorial_26_Index].LIndex2, false);
        }
                

        // Waits a fixed 2 seconds, not fDelay, before the congratulation dialogue.
        yield return StartCoroutine(PopupMgr.Instance.EventBanForSeconds(2.0f));


        yield return PopupMgr.Instance.SetTalk("승급 완료 축하드려요.", TalkBox.BoxType.Big);
        yield return PopupMgr.Instance.SetTalk("모든 장비가 S등급까지 승급이 가능해요.", TalkBox.BoxType.Big);
        yield return PopupMgr.Instance.SetTalk("그리고 높은 등급의 장비는 더 좋은 장비가 생겼을 때 재료로 쓰시면 효율적이란 것 잊지마세요.", TalkBox.BoxType.Big);
        yield return PopupMgr.Instance.SetTalk("여러 장비를 고르게 승급해두면 나중에 새로운 장비를 승급 할때 좋겠죠?", TalkBox.BoxType.Big);

        // After the closing dialogue, the upgrade popup gets OnButtonUp(0) and the background is
        // cleared before the guide is destroyed and the step is ended.
        Pop_ItemUpGrade popItemUPGrade = PopupMgr.Instance.GetUI<Pop_ItemUpGrade>(E_UI_Index.POPITEMUPGRADE);
        popItemUPGrade.OnButtonUp(0);

        PopupMgr.Instance.LackBackGroundFunction(false, null);
        Destroy(guidLight.gameObject);

        CharacterStorage.EndProgressTutorial(true);
    }
}
