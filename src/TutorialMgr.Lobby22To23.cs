/*
 * Two tutorial coroutines lead the player from the world map into a lobby screen: Lobby_22 goes to
 * the PvP lobby and Lobby_23 goes to the raid lobby. Each one runs a block of dialogue, then moves
 * one guide prefab over UI objects found by hierarchy path. At each object it bans input briefly,
 * places a virtual button at the object's screen point and shows a talk line. At each "touch this"
 * prompt, the coroutine waits for the talk to end and then calls that screen's own button handler
 * itself. Each one ends by destroying the guide, reporting its step number over the network and
 * ending tutorial progress in CharacterStorage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using FenneVo;
using UnityEngine.EventSystems;
using UnityEngine.Rendering;

public partial class TutorialMgr : MonoBehaviour
{

    /// <summary>
    /// Step 22 must start while the world map window is active. Its first lookup is a path under
    /// UI_WorldMap(Clone), and GameObject.Find returns null for a missing or inactive object, so
    /// the transform access below would throw.
    /// </summary>
    IEnumerator Lobby_22()
    {
        // The player's name is wrapped in Unity rich-text size and color tags. Each yield resumes
        // only after what SetTalk returns has completed, so the lines appear one after another.
        yield return PopupMgr.Instance.SetTalk("<size=30><color=yellow>" + CharacterStorage.Current.name + "</color></size>님 성장을 많이 하셨네요.", TalkBox.BoxType.Big);
        yield return PopupMgr.Instance.SetTalk("전투에 어느정도 적응이 되셨을 것 같아요.", TalkBox.BoxType.Big);
        yield return PopupMgr.Instance.SetTalk("다른 영웅들이 많다는 이야기는 지난번에 제가 했었죠?", TalkBox.BoxType.Big);
        yield return PopupMgr.Instance.SetTalk("비슷한 등급의 영웅들과 힘을 겨뤄 볼 수 있는데.", TalkBox.BoxType.Big);
        yield return PopupMgr.Instance.SetTalk("다른 영웅들과 힘을 겨뤄 보는 것은 어떨까요?", TalkBox.BoxType.Big);
        yield return PopupMgr.Instance.SetTalk("대전을 하시면 충분한 보상도 드리니까 한번 이동해 볼까요?", TalkBox.BoxType.Big);
        // One guide instance is created per coroutine and reused for every highlight below. It is
        // hidden and shown with SetActive rather than recreated, and it is destroyed only at the
        // end.
        Transform guidLight = Instantiate(AssetManager.Load<GameObject>("PrefabSkill/Tutorial/Guide")).transform;
        // This is a full hierarchy path, so renaming or re-parenting the world map's buttons
        // breaks the lookup.
        GameObject _GoPvPBtn = GameObject.Find("Window/UI_WorldMap(Clone)/UIBtn/PvPBtn");
        UI_WorldMap _WorldMapScript = PopupMgr.Instance.GetUI<UI_WorldMap>(E_UI_Index.WORLDMAP);
        guidLight.gameObject.SetActive(true);
        guidLight.position = _GoPvPBtn.transform.position;
        // Input is banned for fDelay seconds. Then the virtual button is placed at the target's
        // world position, converted through GetWorldToScreenPoint.
        yield return StartCoroutine(PopupMgr.Instance.EventBanForSeconds(fDelay));
        PopupMgr.Instance.talkBox.EnableBtnVirtual(GetWorldToScreenPoint(_GoPvPBtn.transform.position), null);
        // The third argument false is passed only on prompts that ask for a touch. After the talk
        // returns, the background function is turned off and the handler is invoked directly.
        yield return PopupMgr.Instance.SetTalk("PvP 버튼을 터치해 주세요.", TalkBox.BoxType.smallMiddle, false);
        PopupMgr.Instance.LackBackGroundFunction(false, null);
        guidLight.gameObject.SetActive(false);
        // The world map's button handler is called directly in place of a real press. The PvP
        // lobby objects looked up below must exist after this call and the following delay.
        _WorldMapScript.OnUIBtnUp(22);

        // This wait also comes before the PvP lobby objects are looked up with Find.
        yield return StartCoroutine(PopupMgr.Instance.EventBanForSeconds(fDelay));
        yield return PopupMgr.Instance.SetTalk("아레나에 오신 것을 환영해요.", TalkBox.BoxType.Big);
        yield return PopupMgr.Instance.SetTalk("처음이니 가슴이 두근두근 하실 듯 해요.", TalkBox.BoxType.Big);
        yield return PopupMgr.Instance.SetTalk("아레나는 기본적으로 비슷한 능력의 분들과 대전을 하게 됩니다.", TalkBox.BoxType.Big);
        yield return PopupMgr.Instance.SetTalk("편한 마음으로 즐기세요.", TalkBox.BoxType.Big);
        // All five lobby objects are resolved up front. If any path is missing, a later transform
        // access throws and the coroutine stops midway, never reaching SendTutorialUpdate.
        GameObject _GoLevel = GameObject.Find("Window/UI_PvpLobby(Clone)/InfomationText/Level");
        GameObject _GoTopRanking = GameObject.Find("Window/UI_PvpLobby(Clone)/TabBtn/TopRanking");
        GameObject _GoFriendRanking = GameObject.Find("Window/UI_PvpLobby(Clone)/TabBtn/FriendRanking");
        GameObject _GoPvpStart = GameObject.Find("Window/UI_PvpLobby(Clone)/PvpStart");
        GameObject _GoRankingBtn_6 = GameObject.Find("Window/UI_PvpLobby(Clone)/RankingScroll/RankingList/RankingBtn_6");
        // The guide was hidden after the world map touch, so it is shown again for the lobby tour.
        guidLight.gameObject.SetActive(true);
        guidLight.position = _GoLevel.transform.position;
        yield return StartCoroutine(PopupMgr.Instance.EventBanForSeconds(fDelay));
        PopupMgr.Instance.talkBox.EnableBtnVirtual(GetWorldToScreenPoint(_GoLevel.transform.position), null);
        yield return PopupMgr.Instance.SetTalk("<size=30><color=yellow>" + CharacterStorage.Current.name + "</color></size>님의 정보가 표시돼요", TalkBox.BoxType.Big);

        // Each tour stop repeats the same order: move the guide, ban input, place the virtual
        // button, then talk.
        guidLight.position = _GoTopRanking.transform.position;
        yield return StartCoroutine(PopupMgr.Instance.EventBanForSeconds(fDelay));
        PopupMgr.Instance.talkBox.EnableBtnVirtual(GetWorldToScreenPoint(_GoTopRanking.transform.position), null);
        yield return PopupMgr.Instance.SetTalk("대전에서 뛰어난 영웅들의 순위가 표시돼요", TalkBox.BoxType.Big);

        guidLight.position = _GoFriendRanking.transform.position;
        yield return StartCoroutine(PopupMgr.Instance.EventBanForSeconds(fDelay));
        PopupMgr.Instance.talkBox.EnableBtnVirtual(GetWorldToScreenPoint(_GoFriendRanking.transform.position), null);
        yield return PopupMgr.Instance.SetTalk("<size=30><color=yellow>" + CharacterStorage.Current.name + "</color></size>님 친구들의 순위가 표시돼요", TalkBox.BoxType.Big);


        guidLight.position = _GoPvpStart.transform.position;
        yield return StartCoroutine(PopupMgr.Instance.EventBanForSeconds(fDelay));
        PopupMgr.Instance.talkBox.EnableBtnVirtual(GetWorldToScreenPoint(_GoPvpStart.transform.position), null);
        yield return PopupMgr.Instance.SetTalk("PvP 대전을 시작해요. 대전 플레이를 할 때는 소울이 소모돼요.", TalkBox.BoxType.Big);

        guidLight.position = _GoRankingBtn_6.transform.position;
        yield return StartCoroutine(PopupMgr.Instance.EventBanForSeconds(fDelay));
        PopupMgr.Instance.talkBox.EnableBtnVirtual(GetWorldToScreenPoint(_GoRankingBtn_6.transform.position), null);
        yield return PopupMgr.Instance.SetTalk("<size=30><color=yellow>" + CharacterStorage.Current.name + "</color></size>님의 순위는 실시간으로 체크가 가능하고 전체 영웅들의 순위는 매일 오전 5시에 갱신되니 참고하세요.", TalkBox.BoxType.Big);


        // The tour returns to the start button. No input ban precedes this final prompt.
        guidLight.gameObject.SetActive(true);
        guidLight.position = _GoPvpStart.transform.position;
        PopupMgr.Instance.talkBox.EnableBtnVirtual(GetWorldToScreenPoint(_GoPvpStart.transform.position), null);
        yield return PopupMgr.Instance.SetTalk("대전 시작 버튼을 터치해 주세요.", TalkBox.BoxType.smallMiddle, false);
        PopupMgr.Instance.LackBackGroundFunction(false, null);
        guidLight.gameObject.SetActive(false);
        // The PvP lobby script is fetched only here, after the world map handler has opened that
        // window.
        UI_PvpLobby _PvPLobbyScript = PopupMgr.Instance.GetUI<UI_PvpLobby>(E_UI_Index.PVPLOBBY);
        _PvPLobbyScript.OnBaseButtonUp(1);

        // The guide is destroyed before progress is reported, so no guide instance stays in the
        // scene afterward.
        Destroy(guidLight.gameObject);

        // The step number sent matches this coroutine's number. The two long arguments are zero
        // and the flag is false.
        NetworkScript.Instance.SendTutorialUpdate(22, 0L, 0L, false);
        // Progress ends only after the report call. An exception anywhere above skips both calls.
        CharacterStorage.EndProgressTutorial(true);
    }

    /// <summary>
    /// Step 23 follows the Lobby_22 pattern but leads into the raid lobby. It simulates two presses
    /// at the end instead of one.
    /// </summary>
    IEnumerator Lobby_23()
    {
        yield return PopupMgr.Instance.SetTalk("챕터 보스 몬스터보다 더 강한 몬스터를 사냥하는 데 인원이 더 필요하다고 요청이 왔어요.", TalkBox.BoxType.Big);
        yield return PopupMgr.Instance.SetTalk("<size=30><color=yellow>" + CharacterStorage.Current.name + "</color></size>님도 이제 어엿한 영웅이 되었다고 생각해요.", TalkBox.BoxType.Big);
        yield return PopupMgr.Instance.SetTalk("보스 사냥을 좀 도와 주시겠어요?", TalkBox.BoxType.Big);
        yield return PopupMgr.Instance.SetTalk("레이드 역시 보상이 풍부하게 제공되요.", TalkBox.BoxType.Big);
        yield return PopupMgr.Instance.SetTalk("특히 구하기 힘든 액세서리도 보상으로 제공되니 다른 영웅들과 힘내주세요.", TalkBox.BoxType.Big);
        Transform guidLight = Instantiate(AssetManager.Load<GameObject>("PrefabSkill/Tutorial/Guide")).transform;
        UI_WorldMap _WorldMapScript = PopupMgr.Instance.GetUI<UI_WorldMap>(E_UI_Index.WORLDMAP);
        GameObject _GoRaidBtn = GameObject.Find("Window/UI_WorldMap(Clone)/UIBtn/RaidBtn");
        guidLight.gameObject.SetActive(true);
        guidLight.position = _GoRaidBtn.transform.position;
        // Unlike Lobby_22, no input ban comes before this first touch prompt.
        PopupMgr.Instance.talkBox.EnableBtnVirtual(GetWorldToScreenPoint(_GoRaidBtn.transform.position), null);
        yield return PopupMgr.Instance.SetTalk("레이드 버튼을 터치해 주세요.", TalkBox.BoxType.smallMiddle, false);
        PopupMgr.Instance.LackBackGroundFunction(false, null);
        guidLight.gameObject.SetActive(false);
        _WorldMapScript.OnUIBtnUp(20);
        // A fixed one-second wait, not fDelay, comes before the raid lobby objects are looked up.
        yield return StartCoroutine(PopupMgr.Instance.EventBanForSeconds(1f));

        // These paths must match the instantiated raid lobby window's hierarchy exactly, including
        // its spelling.
        GameObject _GoBossImage = GameObject.Find("Window/UI_RadeLobby(Clone)/BossImage");
        GameObject _GoRadeListBtn_2 = GameObject.Find("Window/UI_RadeLobby(Clone)/RadeScroll/RadeList/RadeListBtn_2");
        GameObject _GoHard = GameObject.Find("Window/UI_RadeLobby(Clone)/TabBtn/Hard");
        GameObject _GoStartBtn = GameObject.Find("Window/UI_RadeLobby(Clone)/StartBtn");
        guidLight.gameObject.SetActive(true);
        guidLight.position = _GoBossImage.transform.position;
        yield return StartCoroutine(PopupMgr.Instance.EventBanForSeconds(fDelay));
        PopupMgr.Instance.talkBox.EnableBtnVirtual(GetWorldToScreenPoint(_GoBossImage.transform.position), null);
        yield return PopupMgr.Instance.SetTalk("사냥할 몬스터의 간단한 소개를 하고 있어요.", TalkBox.BoxType.Big);

        guidLight.position = _GoRadeListBtn_2.transform.position;
        yield return StartCoroutine(PopupMgr.Instance.EventBanForSeconds(fDelay));
        PopupMgr.Instance.talkBox.EnableBtnVirtual(GetWorldToScreenPoint(_GoRadeListBtn_2.transform.position), null);
        yield return PopupMgr.Instance.SetTalk("사냥할 몬스터를 선택할 수 있어요. <size=30><color=yellow>" + CharacterStorage.Current.name + "</color></size>님이 싸웠던 몬스터만 선택할 수 있어요.", TalkBox.BoxType.Big);

        guidLight.position = _GoHard.transform.position;
        yield return StartCoroutine(PopupMgr.Instance.EventBanForSeconds(fDelay));
        PopupMgr.Instance.talkBox.EnableBtnVirtual(GetWorldToScreenPoint(_GoHard.transform.position), null);
        yield return PopupMgr.Instance.SetTalk("몬스터의 난이도를 선택할 수 있어요. 어려운 상대일 수록 보상이 더 좋아요.", TalkBox.BoxType.Big);

        guidLight.position = _GoStartBtn.transform.position;
        yield return StartCoroutine(PopupMgr.Instance.EventBanForSeconds(fDelay));
        PopupMgr.Instance.talkBox.EnableBtnVirtual(GetWorldToScreenPoint(_GoStartBtn.transform.position), null);
        yield return PopupMgr.Instance.SetTalk("레이드를 시작해요. 레이드는 적혀있는 숫자만큼 플레이 할 수 있어요.", TalkBox.BoxType.Big);

        // The guide is hidden during the two closing talk lines and shown again for the final
        // prompts.
        guidLight.gameObject.SetActive(false);
        yield return PopupMgr.Instance.SetTalk("<size=30><color=yellow>" + CharacterStorage.Current.name + "</color></size>님이 먼저 전투불능이 되어도 다른 영웅이 사냥에 성공하면 같이 보상을 받을 수 있으니까 잊지마세요", TalkBox.BoxType.Big);
        yield return PopupMgr.Instance.SetTalk("그럼 시작해 볼까요?", TalkBox.BoxType.Big);

        guidLight.gameObject.SetActive(true);
        guidLight.position = _GoRadeListBtn_2.transform.position;
        PopupMgr.Instance.talkBox.EnableBtnVirtual(GetWorldToScreenPoint(_GoRadeListBtn_2.transform.position), null);
        // This prompt uses the SmallBottom box type, unlike the other touch prompts.
        yield return PopupMgr.Instance.SetTalk("챕터 1 을 터치해주세요.", TalkBox.BoxType.SmallBottom, false);
        PopupMgr.Instance.LackBackGroundFunction(false, null);
        guidLight.gameObject.SetActive(false);
        // The list entry handler runs first and the start handler second, matching the order of
        // the two prompts. The same RadeLobby reference serves both calls.
        UI_RadeLobby RadeLobby = PopupMgr.Instance.GetUI<UI_RadeLobby>(E_UI_Index.RADELOBBY);
        RadeLobby.StageButtonUp(1);
        guidLight.gameObject.SetActive(true);
        guidLight.position = _GoStartBtn.transform.position;
        PopupMgr.Instance.talkBox.EnableBtnVirtual(GetWorldToScreenPoint(_GoStartBtn.transform.position), null);
        yield return PopupMgr.Instance.SetTalk("레이드 시작 버튼을 터치해주세요.", TalkBox.BoxType.smallMiddle, false);
        PopupMgr.Instance.LackBackGroundFunction(false, null);
        guidLight.gameObject.SetActive(false);
        RadeLobby.OnBaseButtonUp(1);
        // Cleanup and reporting mirror the end of Lobby_22, with step number 23.
        Destroy(guidLight.gameObject);

        NetworkScript.Instance.SendTutorialUpdate(23, 0L, 0L, false);
        CharacterStorage.EndProgressTutorial(true);
    }



}
