/*
 * Runs lobby tutorial steps 11 to 15 as coroutines on TutorialMgr. Each step plays talk lines
 * through PopupMgr.SetTalk, yielding each one so they run strictly in order. Some steps spawn one
 * or more guide-marker prefabs from AssetManager and move them between UI elements, and the script
 * itself calls the UI handlers a real tap would trigger. Each step ends by sending its number with
 * NetworkScript.SendTutorialUpdate and then calling CharacterStorage.EndProgressTutorial(true).
 * Later steps rely on screens opened earlier: Lobby_13 calls the lobby's OnButtonUp(2), Lobby_14
 * then works with ui_Equipment, and Lobby_15 looks up the world map by scene path.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using FenneVo;

using Object = UnityEngine.Object;

public partial class TutorialMgr : MonoBehaviour
{
    /// <summary>
    /// Walks one guide marker across five fields of the top player-info bar, explaining each field
    /// in turn. Every move is followed by a fDelay wait and then the talk for that field.
    /// </summary>
    IEnumerator Lobby_11()
    {

        // The character name is spliced between rich-text size and color tags, so a name
        // containing '<' or '>' would be read as markup by the talk box.
        yield return PopupMgr.Instance.SetTalk("깨어나셨군요. <size=30><color=yellow>" + CharacterStorage.Current.name + "</color></size>님", TalkBox.BoxType.Big);
        yield return PopupMgr.Instance.SetTalk("긴 꿈을 꾸셨나봐요.\r\n여기로 오신지도 많은 시간이 흘렀는데 이제 인사 드리네요.", TalkBox.BoxType.Big);
        yield return PopupMgr.Instance.SetTalk("전 레이첼이에요.\r\n깨어날 수 있을 것이라고는 생각 안했었는데\r\n역시 그 분은 보는 안목이 있으시네요", TalkBox.BoxType.Big);
        yield return PopupMgr.Instance.SetTalk("깨어 나시면 이것 저것 도움을 드리라고 그 분께 지시를 받았어요.\r\n그럼 로비에 관해 간단하게 설명해 드릴께요", TalkBox.BoxType.Big);

        // The marker is a fresh instance of the Guide prefab owned by this coroutine. It is only
        // moved, never re-created, and is destroyed at the end of the step.
        Transform guidLight = Object.Instantiate(AssetManager.Load<GameObject>("PrefabSkill/Tutorial/Guide")).transform;
        guidLight.position = PopupMgr.Instance.puTopPlayerInfo.szPlayPoint.transform.position;
        // StartCoroutine runs EventBanForSeconds(fDelay) to completion before the next talk, so
        // the marker sits at its new position for fDelay before the explanation appears.
        yield return StartCoroutine(PopupMgr.Instance.EventBanForSeconds(fDelay));
        yield return PopupMgr.Instance.SetTalk("모험을 하기 위해서 필요한 포인트로 시간이 지나면 채워져요.", TalkBox.BoxType.Big);
        guidLight.position = PopupMgr.Instance.puTopPlayerInfo.szGold.transform.position;
        yield return StartCoroutine(PopupMgr.Instance.EventBanForSeconds(fDelay));
        yield return PopupMgr.Instance.SetTalk("앞으로 많이 사용하게 될 화폐로 모험 중에 습득할 수 있어요.", TalkBox.BoxType.Big);

        guidLight.position = PopupMgr.Instance.puTopPlayerInfo.szCash.transform.position;
        yield return StartCoroutine(PopupMgr.Instance.EventBanForSeconds(fDelay));
        yield return PopupMgr.Instance.SetTalk("골드로 할 수 없는 것들을 할 수 있어요.\r\n구매하거나 업적을 통해서 습득할 수 있어요.", TalkBox.BoxType.Big);

        guidLight.position = PopupMgr.Instance.puTopPlayerInfo.szFriendShip.transform.position;
        yield return StartCoroutine(PopupMgr.Instance.EventBanForSeconds(fDelay));
        yield return PopupMgr.Instance.SetTalk("친구를 초대하거나 하면 받을 수 있는 포인트로\r\n많이 모으면 선물을 드려요.", TalkBox.BoxType.Big);


        guidLight.position = PopupMgr.Instance.puTopPlayerInfo.szSoul.transform.position;
        yield return StartCoroutine(PopupMgr.Instance.EventBanForSeconds(fDelay));
        yield return PopupMgr.Instance.SetTalk("대전을 통해서 구할 수 있어요.\r\n소울 상점을 이용할 때 주로 사용하게 될거에요.", TalkBox.BoxType.Big);

     
        // Teardown order: the marker is destroyed first, then step 11 is reported to the server,
        // then local tutorial progress is closed with EndProgressTutorial(true).
        PopupMgr.Instance.LackBackGroundFunction();
        Object.Destroy((GameObject)guidLight.gameObject);
        NetworkScript.Instance.SendTutorialUpdate(11);
        CharacterStorage.EndProgressTutorial(true);
    }

    /// <summary>
    /// Guides a purchase in the soul shop. The user taps the shop icon, an item and the buy button.
    /// After each tap the script performs the matching shop action itself, then stores the shop
    /// state and moves the success marker under the first scroll child.
    /// </summary>
    IEnumerator Lobby_12()
    {
        yield return PopupMgr.Instance.SetTalk("기존에 입고 계시던 장비는 쓸 수 없어서 기본 장비를 지급해 드렸어요.", TalkBox.BoxType.Big);
        yield return PopupMgr.Instance.SetTalk("예전 장비와는 차이가 많이 나겠지만 보급품이 부족한 상태라서 이해해 주길 바래요.", TalkBox.BoxType.Big);
        yield return PopupMgr.Instance.SetTalk("대신 제가 선물 하나를 드릴게요", TalkBox.BoxType.Big);

        //로비에서
        Transform guidLight = Object.Instantiate(AssetManager.Load<GameObject>("PrefabSkill/Tutorial/Guide")).transform;
        // BtnPos[0] is the lobby element used for the soul shop icon here; BtnPos must hold at
        // least one entry.
        guidLight.position = PopupMgr.Instance.ui_Lobby.BtnPos[0].transform.position;
        yield return PopupMgr.Instance.SetTalk("소울상점 아이콘이 보이죠?", TalkBox.BoxType.Big);

        // 소울샵 팝업열어서 장비 하나 자동 구매한 후 장착시키도록 한다
        PopupMgr.Instance.talkBox.EnableBtnVirtual(GetWorldToScreenPoint(PopupMgr.Instance.ui_Lobby.BtnPos[0].transform.position), null);
        // EnableBtnVirtual receives the icon's world position converted by GetWorldToScreenPoint.
        // The talk is passed false and the coroutine waits on it before opening the shop itself at
        // ShowPopup.
        yield return PopupMgr.Instance.SetTalk("가볍게 터치 해 주세요.", TalkBox.BoxType.smallMiddle, false);
        PopupMgr.Instance.LackBackGroundFunction();

        // The marker is only hidden here because it is reused for the item and buy-button steps
        // below.
        guidLight.gameObject.SetActive(false);

        // The shop popup is shown before any GameObject.Find into it. GameObject.Find returns null
        // for inactive objects, and the .transform access below would then throw.
        PopupMgr.Instance.ShowPopup(E_UI_Index.SOULSHOP);
        yield return PopupMgr.Instance.SetTalk("소울로 구매를 할수 있는 상점이에요.", TalkBox.BoxType.Big);
        yield return PopupMgr.Instance.SetTalk("매일 한번씩 리스트가 바뀌는 개인상점이구요.", TalkBox.BoxType.Big);
        yield return PopupMgr.Instance.SetTalk("미리미리 소울을 모아뒀다가 좋은 상품이 올라왔을 때 구매하면 좋겠죠?", TalkBox.BoxType.Big);
        yield return PopupMgr.Instance.SetTalk("보석을 사용하면 리스트를 바로 바꿀 수도 있으니 참고하세요", TalkBox.BoxType.Big);

        yield return PopupMgr.Instance.SetTalk("그럼 제가 장비를 무료로 구매 할 수 있게 해 드릴게요", TalkBox.BoxType.Big);


        yield return PopupMgr.Instance.SetTalk("장비를 터치해서 구매해 보세요", TalkBox.BoxType.Big);

        //클릭
        GameObject _GoSellItem_2 = GameObject.Find("PopUp/Pop_SoulShop/SellItemScroll/SellItemBtn/SellItem_2");
        guidLight.gameObject.SetActive(true);
        // The marker is placed at SellItem_2, found by a fixed scene path under the shop's item
        // scroll. Renaming that hierarchy breaks this step.
        guidLight.position = _GoSellItem_2.transform.position;
        // Unlike the lobby icon, this call receives the item's world position unconverted,
        // together with the item object itself.
        PopupMgr.Instance.talkBox.EnableBtnVirtual(_GoSellItem_2.transform.position, _GoSellItem_2);
        yield return PopupMgr.Instance.SetTalk("장비를 터치 하세요 .", TalkBox.BoxType.smallMiddle, false);
        PopupMgr.Instance.LackBackGroundFunction();

        //클릭
        PopupMgr.Instance.puSoulShop.OnSelectItemButtonUp(1);
        // The code selects item index 1 through OnSelectItemButtonUp before looking up BuyBtn. The
        // BuyWindow path must be active by then, or the Find at 89 returns null.
        guidLight.gameObject.SetActive(false);
        GameObject _GoBuyBtn = GameObject.Find("PopUp/Pop_SoulShop/BuyWindow/BuyBtn");
        guidLight.gameObject.SetActive(true);
        guidLight.position = _GoBuyBtn.transform.position;
        PopupMgr.Instance.talkBox.EnableBtnVirtual(_GoBuyBtn.transform.position);
        yield return PopupMgr.Instance.SetTalk("구매 버튼을 터치 하세요 .", TalkBox.BoxType.SmallBottom, false);
        PopupMgr.Instance.LackBackGroundFunction();

        // Completes the purchase in this order: close the buy window, reset the scroll to index 0,
        // refresh icons, then call BuySelectItem on the selected item.
        PopupMgr.Instance.puSoulShop.TransBuyPopup.gameObject.SetActive(false);
        PopupMgr.Instance.puSoulShop.ScrollView.ResetIndex(0);
        PopupMgr.Instance.puSoulShop.SetIconSetting();
        PopupMgr.Instance.puSoulShop.BuySelectItem();


        // Refreshes the top player-info bar after the purchase, while the marker is destroyed
        // before the closing talk.
        PopupMgr.Instance.puTopPlayerInfo.Replace();
        Object.Destroy((GameObject)guidLight.gameObject);
        yield return PopupMgr.Instance.SetTalk("가지고 계신 장비보다는 좋은 장비니까 도움이 될 것 같아요.", TalkBox.BoxType.Big);
        // The shop is closed and step 12 is reported before the shop bookkeeping below runs.
        PopupMgr.Instance.ShowPopup(E_UI_Index.SOULSHOP, false);
        NetworkScript.Instance.SendTutorialUpdate(12);
        // BuyCheck(0) and ShopInfomationSave run after the popup is closed; they act on puSoulShop
        // directly, not on the visible UI.
        PopupMgr.Instance.puSoulShop.BuyCheck(0);
        PopupMgr.Instance.puSoulShop.ShopInfomationSave();
        Transform trfSelect = PopupMgr.Instance.puSoulShop.BuySuccessObj[0].transform;
        // SetParent keeps world position and scale by default. Scale (1,1,1) and localPosition
        // zero are therefore reset afterwards, so the success marker sits at the origin of the
        // first scroll child at unit size.
        trfSelect.SetParent(PopupMgr.Instance.puSoulShop.ScrollView.transform.GetChild(0).transform);
        trfSelect.localScale = new Vector3(1, 1, 1);
        trfSelect.localPosition = Vector2.zero;

        PopupMgr.Instance.LackBackGroundFunction();
        CharacterStorage.EndProgressTutorial(true);
    }

    /// <summary>
    /// Points at lobby element BtnPos[1]. It waits for the talk paired with a virtual button at
    /// that element's screen position, then calls the lobby's OnButtonUp(2) itself.
    /// </summary>
    IEnumerator Lobby_13()
    {
        yield return PopupMgr.Instance.SetTalk("장비를 구했으니 장착을 해봐야겠죠?", TalkBox.BoxType.Big);
        yield return PopupMgr.Instance.SetTalk("간단하게 장착하는 방법을 알려 드릴게요.", TalkBox.BoxType.Big);
        yield return PopupMgr.Instance.SetTalk("먼저 장비 버튼을 터치해보세요", TalkBox.BoxType.Big);

        Transform guidLight = Object.Instantiate(AssetManager.Load<GameObject>("PrefabSkill/Tutorial/Guide")).transform;
        guidLight.position = PopupMgr.Instance.ui_Lobby.BtnPos[1].transform.position;
        PopupMgr.Instance.talkBox.EnableBtnVirtual(GetWorldToScreenPoint(PopupMgr.Instance.ui_Lobby.BtnPos[1].transform.position));

        yield return PopupMgr.Instance.SetTalk("장비 버튼을 터치 하세요.", TalkBox.BoxType.smallMiddle, false);
        PopupMgr.Instance.LackBackGroundFunction();
        // The button id passed here (2) differs from the BtnPos index (1) used to place the marker
        // and virtual button; the two numberings are separate.
        PopupMgr.Instance.ui_Lobby.OnButtonUp(2);
        Object.Destroy((GameObject)guidLight.gameObject);
        NetworkScript.Instance.SendTutorialUpdate(13);
        CharacterStorage.EndProgressTutorial(true);
    }
    /// <summary>
    ///  튜토리얼 장비 장착 및 창고 설명 
    /// </summary>
    IEnumerator Lobby_14()
    {
        // Describes the equipment screen through lobby BtnPos entries 13 to 18, triggers
        // auto-equip and then back. BtnPos must therefore hold at least 19 elements.
        yield return PopupMgr.Instance.SetTalk("장비창에서는 장비를 장착하거나 강화할 수 있어요.", TalkBox.BoxType.Big);
        yield return PopupMgr.Instance.SetTalk("그리고 <size=30><color=yellow>" + CharacterStorage.Current.name + "</color></size>님의 능력도 확인할 수 있어요.", TalkBox.BoxType.Big);
        yield return PopupMgr.Instance.SetTalk("간단하게 항목 설명을 드릴게요.", TalkBox.BoxType.Big);

        Transform guidLight = Object.Instantiate(AssetManager.Load<GameObject>("PrefabSkill/Tutorial/Guide")).transform;
        // Entries 13, 14, 15, 16 and 17 are shown in that order, each with a fDelay wait before
        // its talk.
        guidLight.position = PopupMgr.Instance.ui_Lobby.BtnPos[13].transform.position;
        yield return StartCoroutine(PopupMgr.Instance.EventBanForSeconds(fDelay));
        yield return PopupMgr.Instance.SetTalk("<size=30><color=yellow>" + CharacterStorage.Current.name + "</color></size>님의 능력을 총괄해서 보여주는 항목이에요", TalkBox.BoxType.Big);

        guidLight.position = PopupMgr.Instance.ui_Lobby.BtnPos[14].transform.position;
        yield return StartCoroutine(PopupMgr.Instance.EventBanForSeconds(fDelay));
        yield return PopupMgr.Instance.SetTalk("현재 장착하고 있는 장비를 보여주는 항목으로 장비를 터치하면 자세한 내용과 함께 강화나 승급을 할 수 있어요.", TalkBox.BoxType.Big);

        guidLight.position = PopupMgr.Instance.ui_Lobby.BtnPos[15].transform.position;
        yield return StartCoroutine(PopupMgr.Instance.EventBanForSeconds(fDelay));
        yield return PopupMgr.Instance.SetTalk("가지고 있는 장비 전체를 보여주는 항목이에요. 장비를 터치해서 장착, 강화, 승급을 할 수 있어요.", TalkBox.BoxType.Big);


        guidLight.position = PopupMgr.Instance.ui_Lobby.BtnPos[16].transform.position;
        yield return StartCoroutine(PopupMgr.Instance.EventBanForSeconds(fDelay));
        yield return PopupMgr.Instance.SetTalk("가지고 있는 장비 중에 가장 좋은 장비로 장착시켜주는 버튼이에요.", TalkBox.BoxType.Big);

        guidLight.position = PopupMgr.Instance.ui_Lobby.BtnPos[17].transform.position;
        yield return StartCoroutine(PopupMgr.Instance.EventBanForSeconds(fDelay));
        yield return PopupMgr.Instance.SetTalk("창고를 열수 있는 버튼이에요. 들고 다닐 수 있는 장비 숫자는 한계가 있으니 오래 가지고 있을 장비가 있다면 창고에 넣어두는 것도 방법이에요.", TalkBox.BoxType.Big);

        // The marker returns to entry 16 for the interactive step, which is the same entry
        // explained earlier.
        guidLight.position = PopupMgr.Instance.ui_Lobby.BtnPos[16].transform.position;

        PopupMgr.Instance.talkBox.EnableBtnVirtual(GetWorldToScreenPoint(PopupMgr.Instance.ui_Lobby.BtnPos[16].transform.position));
        yield return PopupMgr.Instance.SetTalk("자동 장착 버튼을 터치 하세요.", TalkBox.BoxType.smallMiddle, false);
        PopupMgr.Instance.LackBackGroundFunction();

        guidLight.gameObject.SetActive(false);
        // After the paired talk finishes, the script hides the marker and calls OnAutoEquipped on
        // ui_Equipment itself.
        PopupMgr.Instance.ui_Equipment.OnAutoEquipped();

        yield return PopupMgr.Instance.SetTalk("그럼 새 장비도 입었으니 몸이 더 가벼워졌겠죠?", TalkBox.BoxType.Big);

        guidLight.gameObject.SetActive(true);
        guidLight.position = PopupMgr.Instance.ui_Lobby.BtnPos[18].transform.position;

        // BtnPos[18] is used only for this back step; OnButtonUp(0) on ui_Equipment runs after the
        // paired talk.
        PopupMgr.Instance.talkBox.EnableBtnVirtual(GetWorldToScreenPoint(PopupMgr.Instance.ui_Lobby.BtnPos[18].transform.position));
        yield return PopupMgr.Instance.SetTalk("뒤로가기 버튼을 터치 하세요.", TalkBox.BoxType.smallMiddle, false);
        PopupMgr.Instance.LackBackGroundFunction();
        PopupMgr.Instance.ui_Equipment.OnButtonUp(0);

        Object.Destroy((GameObject)guidLight.gameObject);
        NetworkScript.Instance.SendTutorialUpdate(14);
        // Adds 1 to an achievement counter after the step is reported and before tutorial progress
        // is ended.
        AchievemenInfoManager.GetInstance().AddCount(0, 9, 1);
        CharacterStorage.EndProgressTutorial(true);
    }

    /// <summary>
    /// Explains the world map with up to five markers at once. It then opens the first world,
    /// explains the stage map and its popup, and starts stage 1 through the popup's OnBaseBtnUp(1).
    /// </summary>
    IEnumerator Lobby_15()
    {
        yield return PopupMgr.Instance.SetTalk("숲의 대부분의 생명체에 변이가 일어났다는 이야기가 농담처럼 들리지 않을 정도라서", TalkBox.BoxType.Big);
        yield return PopupMgr.Instance.SetTalk("보이는 대로 사냥하시는 것이 좋을 거라 생각해요", TalkBox.BoxType.Big);
        yield return PopupMgr.Instance.SetTalk("그럼 출발해 볼까요?", TalkBox.BoxType.Big);

        Transform guidLight = Object.Instantiate(AssetManager.Load<GameObject>("PrefabSkill/Tutorial/Guide")).transform;
        yield return PopupMgr.Instance.SetTalk("월드맵에서 여러가지 모험을 할 수 있어요.", TalkBox.BoxType.Big);

        // The world map UI is fetched through PopupMgr.GetUI. Its buttons are also found by scene
        // path under "UI_WorldMap(Clone)", the name Unity gives an instantiated prefab, so the
        // world map must already exist and be active.
        UI_WorldMap _WorldMapScript = PopupMgr.Instance.GetUI<UI_WorldMap>(E_UI_Index.WORLDMAP); // 월드맵 스크립트 
        Radio_Button[] radioBtn = _WorldMapScript.RadioGroup.GetRadioButton(); // RadioGroup : 스크립트 RadioBtn : 라디오 버튼
        GameObject _GoRaidBtn = GameObject.Find("Window/UI_WorldMap(Clone)/UIBtn/RaidBtn");
        GameObject _GoInfiniteBtn = GameObject.Find("Window/UI_WorldMap(Clone)/UIBtn/InfiniteBtn");
        GameObject _GoPvPBtn = GameObject.Find("Window/UI_WorldMap(Clone)/UIBtn/PvPBtn");
        // Four more markers are made so several elements can be highlighted together. guidLight4
        // and guidLight5 are destroyed after the chapter step, and the first three at the end.
        Transform guidLight2 = Object.Instantiate(AssetManager.Load<GameObject>("PrefabSkill/Tutorial/Guide")).transform;
        Transform guidLight3 = Object.Instantiate(AssetManager.Load<GameObject>("PrefabSkill/Tutorial/Guide")).transform;
        Transform guidLight4 = Object.Instantiate(AssetManager.Load<GameObject>("PrefabSkill/Tutorial/Guide")).transform;
        Transform guidLight5 = Object.Instantiate(AssetManager.Load<GameObject>("PrefabSkill/Tutorial/Guide")).transform;

        guidLight.gameObject.SetActive(false);
        guidLight2.gameObject.SetActive(false);
        guidLight3.gameObject.SetActive(false);
        guidLight4.gameObject.SetActive(false);
        guidLight5.gameObject.SetActive(false);

        guidLight.gameObject.SetActive(true);
        guidLight2.gameObject.SetActive(true);
        guidLight3.gameObject.SetActive(true);
        // radioBtn needs at least three entries; each marker is placed on one difficulty radio
        // button.
        guidLight.position = radioBtn[0].transform.position; // 난이도
        guidLight2.position = radioBtn[1].transform.position;
        guidLight3.position = radioBtn[2].transform.position;
        yield return StartCoroutine(PopupMgr.Instance.EventBanForSeconds(fDelay));
        yield return PopupMgr.Instance.SetTalk("첫번째, 난이도 ", TalkBox.BoxType.Big);
        yield return PopupMgr.Instance.SetTalk("모험 난이도를 설정해요. 하드 -> 헬 로 갈수록 난이도가 높아지는 대신 보상은 더 좋은 것들이 나와요.", TalkBox.BoxType.Big);
        
        guidLight.gameObject.SetActive(false);
        guidLight2.gameObject.SetActive(false);
        guidLight3.gameObject.SetActive(false);

        guidLight.gameObject.SetActive(true); // 챕터
        guidLight2.gameObject.SetActive(true);
        guidLight3.gameObject.SetActive(true);
        guidLight4.gameObject.SetActive(true);
        guidLight5.gameObject.SetActive(true);
        // WorldBtn must hold at least five entries, one per marker; all five chapters are
        // highlighted together.
        guidLight.position = _WorldMapScript.WorldBtn[0].transform.position;
        guidLight2.position = _WorldMapScript.WorldBtn[1].transform.position;
        guidLight3.position = _WorldMapScript.WorldBtn[2].transform.position;
        guidLight4.position = _WorldMapScript.WorldBtn[3].transform.position;
        guidLight5.position = _WorldMapScript.WorldBtn[4].transform.position;
        yield return StartCoroutine(PopupMgr.Instance.EventBanForSeconds(fDelay));
        yield return PopupMgr.Instance.SetTalk("두번째, 맵선택 ", TalkBox.BoxType.Big);
        yield return PopupMgr.Instance.SetTalk("모험할 챕터를 선택해요. 하나의 챕터를 모두 클리어하면 다음 챕터로 갈 수 있어요.", TalkBox.BoxType.Big);
        // Object.Destroy is deferred to the end of the frame, so these two markers are gone before
        // the next talk finishes.
        Object.Destroy(guidLight4.gameObject);
        Object.Destroy(guidLight5.gameObject);

        guidLight.gameObject.SetActive(false); // 레이드,보스대전,PvP
        guidLight2.gameObject.SetActive(false);
        guidLight3.gameObject.SetActive(false);
        guidLight4.gameObject.SetActive(false);
        guidLight.gameObject.SetActive(true);
        guidLight2.gameObject.SetActive(true);
        guidLight3.gameObject.SetActive(true);
        // The three markers are moved onto the raid, infinite and PvP buttons found earlier by
        // path.
        guidLight.position = _GoRaidBtn.transform.position;
        guidLight2.position = _GoInfiniteBtn.transform.position;
        guidLight3.position = _GoPvPBtn.transform.position;
        yield return StartCoroutine(PopupMgr.Instance.EventBanForSeconds(fDelay));
        yield return PopupMgr.Instance.SetTalk("세번째, 레이드, 보스대전, PvP", TalkBox.BoxType.Big);
        yield return PopupMgr.Instance.SetTalk("다른 유저들과 색다른 모험을 할 수 있어요. 아직은 Level이 낮으니 기본 모험을 하고 나면 제가 다시 설명해 드릴게요.", TalkBox.BoxType.Big);
        guidLight.gameObject.SetActive(false);
        guidLight2.gameObject.SetActive(false);
        guidLight3.gameObject.SetActive(false);
        yield return PopupMgr.Instance.SetTalk("그럼 숲에 있는 몬스터를 처리하러 가볼게요.", TalkBox.BoxType.Big);

        //숲선택 에 대한 코드 
        guidLight.gameObject.SetActive(true);
        // Only WorldBtn[0] gets the virtual button, and the script itself calls OnWorldBtnUp(0)
        // after the talk.
        guidLight.position = _WorldMapScript.WorldBtn[0].transform.position;
        PopupMgr.Instance.talkBox.EnableBtnVirtual(GetWorldToScreenPoint(_WorldMapScript.WorldBtn[0].transform.position));
        yield return PopupMgr.Instance.SetTalk("울창한 숲 버튼을 터치해 주세요.", TalkBox.BoxType.SmallBottom, false);

        guidLight.gameObject.SetActive(false);
        _WorldMapScript.OnWorldBtnUp(0);
        // Polls every 0.1 s until GetUI returns a StageMap. The coroutine waits for as long as the
        // stage map does not appear.
        while(PopupMgr.Instance.GetUI<StageMap>(E_UI_Index.STAGEMAP) == null)
        {
            yield return new WaitForSeconds(0.1f);
        }
        StageMap _ForestStageScript = PopupMgr.Instance.GetUI<StageMap>(E_UI_Index.STAGEMAP); // 스테이지 스크립트 
        // Drag position is reset to 0 and two frames pass before GetBtnPos is read. Example: if
        // the map were scrolled, stage 1's position would otherwise be taken from the scrolled
        // layout.
        _ForestStageScript.SetDragePos(0f); // 위치 초기화 
        yield return null;
        yield return null;
        PopupMgr.Instance.LackBackGroundFunction();
        yield return PopupMgr.Instance.SetTalk("월드 맵 안에는 다양한 스테이지가 구성되어 있어요.", TalkBox.BoxType.Big);

        // Indices 0, 1 and 9 are stages 1, 2 and 10. These Vector2 values are assigned to
        // Transform.position, which sets z to 0.
        Vector2 stage1 = _ForestStageScript.GetBtnPos(0);
        Vector2 stage2 = _ForestStageScript.GetBtnPos(1);
        Vector2 stage10 = _ForestStageScript.GetBtnPos(9);

        guidLight.gameObject.SetActive(true);
        guidLight.position = stage1;
        yield return StartCoroutine(PopupMgr.Instance.EventBanForSeconds(fDelay));
        yield return PopupMgr.Instance.SetTalk("플레이가 가능한 스테이지를 표시해요. 클리어 하면 다음 스테이지를 플레이 할 수 있어요.", TalkBox.BoxType.Big);
        guidLight.position = stage2;
        yield return StartCoroutine(PopupMgr.Instance.EventBanForSeconds(fDelay));
        yield return PopupMgr.Instance.SetTalk("아직 플레이가 블가능한 스테이지를 표시해요.", TalkBox.BoxType.Big);
        guidLight.position = _ForestStageScript.LevelOfDifficulty.transform.position;
        yield return StartCoroutine(PopupMgr.Instance.EventBanForSeconds(fDelay));
        yield return PopupMgr.Instance.SetTalk("현재 난이도를 표시해요.", TalkBox.BoxType.Big);
        guidLight.position = stage10;
        yield return StartCoroutine(PopupMgr.Instance.EventBanForSeconds(fDelay));
        yield return PopupMgr.Instance.SetTalk("대형 보스가 있는 스테이지를 표시해요.", TalkBox.BoxType.Big);
        guidLight.position = stage1;

        // The stage-1 position is converted to a screen point for the virtual button, while the
        // marker uses it directly.
        PopupMgr.Instance.talkBox.EnableBtnVirtual(GetWorldToScreenPoint(stage1));
        yield return PopupMgr.Instance.SetTalk("스테이지 버튼을 터치하세요.", TalkBox.BoxType.smallMiddle, false);
        PopupMgr.Instance.LackBackGroundFunction();

        guidLight.gameObject.SetActive(false);
        // 팝업 오픈  버튼 사라지는거 생각해서
        _ForestStageScript.SelectEffect.transform.position = stage1;
        int StageNo = 1;
        // The popup is cast to Pop_StageMap and filled for StageNo 1. One fDelay wait follows
        // before GameObject.Find looks into "Pop_StageMap(Clone)".
        Pop_StageMap puStageMap = ((Pop_StageMap)PopupMgr.Instance.ShowPopup(E_UI_Index.POPSTAGEMAP));
        puStageMap.Replace(StageNo);
        yield return StartCoroutine(PopupMgr.Instance.EventBanForSeconds(fDelay));

        //팝업 내부 설명 

        //버튼선언
        GameObject _GoStart = GameObject.Find("PopUp/Pop_StageMap(Clone)/Btn_Start");
        // These lookups return null if the popup hierarchy is renamed or inactive, and the
        // position reads below would then throw.
        GameObject _GoImg_Icon = GameObject.Find("PopUp/Pop_StageMap(Clone)/Img_BossIcon");
        GameObject _GoToggle_Buff_1 = GameObject.Find("PopUp/Pop_StageMap(Clone)/Toggle_Buff_1");
        GameObject _GoToggle_Buff_2 = GameObject.Find("PopUp/Pop_StageMap(Clone)/Toggle_Buff_2");
        GameObject _GoToggle_Buff_3 = GameObject.Find("PopUp/Pop_StageMap(Clone)/Toggle_Buff_3");
             

        guidLight.gameObject.SetActive(true);
        guidLight.position = _GoImg_Icon.transform.position;
        yield return StartCoroutine(PopupMgr.Instance.EventBanForSeconds(fDelay));
        yield return PopupMgr.Instance.SetTalk("클리어 보상과 등장하는 보스를 소개해요.", TalkBox.BoxType.Big);

        // The single marker is toggled off and on, then joined by two more so all three buff
        // toggles are marked together.
        guidLight.gameObject.SetActive(false);
        guidLight.gameObject.SetActive(true);
        guidLight2.gameObject.SetActive(true);
        guidLight3.gameObject.SetActive(true);
        guidLight.position = _GoToggle_Buff_1.transform.position;
        guidLight2.position = _GoToggle_Buff_2.transform.position;
        guidLight3.position = _GoToggle_Buff_3.transform.position;
        yield return StartCoroutine(PopupMgr.Instance.EventBanForSeconds(fDelay));
        yield return PopupMgr.Instance.SetTalk("전투 시 골드를 사용해서 도움되는 옵션을 선택할 수 있어요.", TalkBox.BoxType.Big);

        guidLight.gameObject.SetActive(false);
        guidLight2.gameObject.SetActive(false);
        guidLight3.gameObject.SetActive(false);

        guidLight.gameObject.SetActive(true);
        guidLight.position = _GoStart.transform.position;
        yield return StartCoroutine(PopupMgr.Instance.EventBanForSeconds(fDelay));
        yield return PopupMgr.Instance.SetTalk("전투를 시작해요.", TalkBox.BoxType.Big);

        guidLight.gameObject.SetActive(false);
        guidLight.gameObject.SetActive(true);
        guidLight.position = _GoStart.transform.position;
        // The Start button's world position is passed without conversion. After the paired talk
        // the script calls OnBaseBtnUp(1) on the popup.
        PopupMgr.Instance.talkBox.EnableBtnVirtual(_GoStart.transform.position);
        yield return PopupMgr.Instance.SetTalk("전투시작 버튼을 터치해주요.", TalkBox.BoxType.SmallBottom, false);
        PopupMgr.Instance.LackBackGroundFunction();

        guidLight.gameObject.SetActive(false);
        puStageMap.OnBaseBtnUp(1);
      
        // Step 15 is reported only after the battle start call, then the three remaining markers
        // are destroyed.
        NetworkScript.Instance.SendTutorialUpdate(15);
        Object.Destroy((GameObject)guidLight.gameObject);
        Object.Destroy((GameObject)guidLight2.gameObject);
        Object.Destroy((GameObject)guidLight3.gameObject);

        // Local tutorial progress is closed last, after the server update and marker cleanup, the
        // same order as every other step.
        CharacterStorage.EndProgressTutorial(true);
    }

}
