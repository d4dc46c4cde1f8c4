/*
 * Shows the outcome of a finished PvP match and lets the player add the opponent as a friend,
 * queue again or return to the lobby. Awake binds the UI, registers handlers for game-set and
 * matching-result messages and then reports the fight end. The server's game-set reply reaches
 * ReceivePvP_GameSet, which updates the player's stats, achievements, score and soul and fills the
 * five result texts. Queueing again sends a matching request; a successful matching result
 * rebuilds OtherCharacter[0] from the message and starts PvpMatchingAni, which loads InGameUI.
 * OnDestroy unregisters both handlers and drops the references.
 */
using System.Collections;
using System.Text;

using UnityEngine.UI;
using UnityEngine;
using System.Collections.Generic;

using com.zalronix.p2;



public class PvpResultWindow : CObjectSound
{

    /// <summary>
    /// Filled in Awake from the first five children of TransText, in order: minutes, seconds, win
    /// streak, score gained, soul gained.
    /// </summary>
    Text[] ResultText = new Text[5];

    public Image ScreenShot;
    public Image[] backGroundPiece;

    public Image WinCharacterIcon;
    public Transform TransText;
    public Image WinImage;
    public Image LoseImage;
    public GameObject resultAni;

    public Button tryAgain;
    public Button btn_FriendADD;
    

    // Use this for initialization
    void Awake()
    {

        ScreenShot.sprite = GlobalController.Instance.GetSpriteFromScreenShot();

        // Only the first two loaded sprites are used, so the sheet needs at least two and
        // backGroundPiece needs at least two entries.
        Sprite[] backGroundSprite = AssetManager.LoadAll<Sprite>("UI_Image/ui_baseGround");

        backGroundPiece[0].sprite = backGroundSprite[0];
        backGroundPiece[1].sprite = backGroundSprite[1];

        // TransText must have at least five children that each carry a Text; a missing child makes
        // GetChild fail.
        for ( int i = 0; i < 5; i++ )
        {
            ResultText[i] = TransText.GetChild(i).GetComponent<Text>();
        }

        // Stays hidden until a successful game-set message arrives.
        resultAni.SetActive(false);

        // Both handlers are registered before SendPVPFightEnd, so a handler is already in place
        // when the reply arrives.
        NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.PVP_GAMESET, ReceivePvP_GameSet);
        NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.PVP_MATCHINGRESULT, ReceivePvP_Matching);

        NetworkScript.Instance.SendPVPFightEnd();

        // Queueing again needs at least 2 soul, so 1 soul disables the button. This is checked
        // only here; the soul reward added later in ReceivePvP_GameSet does not change it.
        tryAgain.interactable = CharacterStorage.CharacSoul >= 2;
        btn_FriendADD.interactable = true;
    }

    // Use this for initialization
    public void Start()
    {
    }

    /// <summary>
    /// nBtn is 0 to 3 as set on the buttons; any other value does nothing.
    /// </summary>
    public void OnButtonUp(int nBtn)
    {
        switch ( nBtn )
        {
            // 지인추가
            case 0:
                // A request is sent only for a human opponent, but the button is disabled in
                // either case, so it works once per window.
                if ( CharacterStorage.OtherCharacter[0].bIsBot == false )
                {
                    long uid1 = 0;
                    long uid2 = 0;
                    CharacterStorage.OtherCharacter[0].GetGUID(ref uid1, ref uid2);
                    NetworkScript.Instance.SendFriendRequest(uid1, uid2);
                }
                
                btn_FriendADD.interactable = false;
                break;
            // 다시하기
            case 1:
                // With 20 or more wins, a confirmation popup comes first and only Ok goes on to
                // matching; Cancel just closes it.
                if ( CharacterStorage.Current.winCount >= 20 )
                {
                    GlobalController.Instance.OpenPopUp(SystemPopUp.E_Type.PvpWinCountOver, null,
                        (popup, eSP) => {
                            popup.Close();
                            if ( eSP == E_SP.Ok )
                            {
                                NetworkScript.Instance.SendPVPMatching();

                                // The PVPCancel popup stays open while matching runs. Its callback
                                // sends a stop, then registers a one-shot handler that closes the
                                // popup only on success and clears itself by registering null.
                                GlobalController.Instance.OpenPopUp(SystemPopUp.E_Type.PVPCancel, null,
                                    (popup2, eSP2) => {
                                        NetworkScript.Instance.SendPVPMatchingStop();
                                        NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.PVP_MATCHING_STOP_RESULT,
                                            (message) =>
                                            {
                                                if ( message.result.Equals(OneMessage.ResultCode.RESULT_SUCCESS) )
                                                {
                                                    popup2.Close();
                                                }
                                                NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.PVP_MATCHING_STOP_RESULT, null);
                                            });
                                    });
                            }
                            else if ( eSP == E_SP.Cancel )
                            {

                            }
                        });
                }
                else
                {
                    // Below 20 wins, matching starts at once with the same cancel flow as above.
                    NetworkScript.Instance.SendPVPMatching();

                    GlobalController.Instance.OpenPopUp(SystemPopUp.E_Type.PVPCancel, null,
                                    (popup, eSP) => {
                                        NetworkScript.Instance.SendPVPMatchingStop();
                                        NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.PVP_MATCHING_STOP_RESULT,
                                            (message) =>
                                            {

                                                if ( message.result.Equals(OneMessage.ResultCode.RESULT_SUCCESS) )
                                                {
                                                    popup.Close();
                                                }
                                                NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.PVP_MATCHING_STOP_RESULT, null);

                                            });
                                    });
                }

                break;
            // 마을로
            case 2:
                // Case 3 differs only in setting GlobalController.LobbyToPrevUI before loading the
                // same scene.
                AssetManager.LoadLevel("LobbyLoading");
                break;
            // 대결 리스트
            case 3:
                GlobalController.LobbyToPrevUI = true;
                AssetManager.LoadLevel("LobbyLoading");
                break;
        }
    }


    // 매칭 결과를 받았다.
    void ReceivePvP_Matching(OneMessage message)
    {
        // Other message types and failed results are ignored, so the cancel popup stays open.
        if ( message.type != OneMessage.Type.PVP_MATCHINGRESULT )
        {

        }
        else
        {
            if ( message.result.Equals(OneMessage.ResultCode.RESULT_SUCCESS) )
            {
                // 매칭 창 닫기
                GlobalController.Instance.ClosePopup(SystemPopUp.E_Type.PVPCancel);

                // The player's side comes from the message; the opponent gets the opposite side
                // below.
                CharacterStorage.Current.leftRight = message.pvpMatchingResult.left;
                // Cleared so that OtherCharacter holds only the new opponent added under key 0 at
                // the end.
                CharacterStorage.OtherCharacter.Clear();

                FenneVo.stClientCharacterData characterData;

                // Derives the opponent's base stats from job and level before the CharacterInfo is
                // built from them.
                CharacterData.CalculateState(message.pvpMatchingResult.job,
                    message.pvpMatchingResult.lv,
                    out characterData);

                CharacterInfo otherInfo = new CharacterInfo(
                    message.pvpMatchingResult.uid1, 
                    message.pvpMatchingResult.uid2, 
                    message.pvpMatchingResult.name, 
                    message.pvpMatchingResult.lv, 
                    characterData
                    );


                for ( int i = 0; i < CharacterStorage.Current.List_Firend.Count; i++ )
                {
                    if ( CharacterStorage.Current.List_Firend[i].uid1 == message.pvpMatchingResult.uid1 &&
                        CharacterStorage.Current.List_Firend[i].uid2 == message.pvpMatchingResult.uid2 )
                    {
                        btn_FriendADD.interactable = false;
                        break;
                    }
                }


                // cosnView holds bit flags: 1 weapon, 2 armor, 4 decor. For example, view 5 shows
                // weapon and decor but not armor. Flags only ever set fields to true here.
                int view = System.Convert.ToInt32(message.pvpMatchingResult.cosnView.data);
                if ( 0 < (1 & view) )
                {
                    otherInfo.bShowCostume_Weapon = true;
                }
                if ( 0 < (2 & view) )
                {
                    otherInfo.bShowCostume_Armor = true;
                }
                if ( 0 < (4 & view) )
                {
                    otherInfo.bShowCostume_Decor = true;
                }

                otherInfo.bIsBot = message.pvpMatchingResult.isBot;
                otherInfo.leftRight = !message.pvpMatchingResult.left;

                // nUID holds the job and is later used as nUID - 1 to pick the reward icon.
                otherInfo.CharacData.nUID = message.pvpMatchingResult.job;
                otherInfo.ranking = message.pvpMatchingResult.ranking;
                otherInfo.score = message.pvpMatchingResult.score;

                // PVP_MATCH_ITEM_INFO 착용 아이템 정보
                for ( int i = 0; i < message.pvpMatchingResult.item.Count; i++ )
                {
                    FenneVo.stIngameItemData stItem = ItemData.MixClientData(message.pvpMatchingResult.item[i]);
                    // Items are slotted by kind, so kind 1 goes to slot 0; kind must be at least
                    // 1, and a later item of the same kind overwrites an earlier one.
                    otherInfo.WearItemData[(byte)stItem.eKind - 1] = stItem;
                }

                // PVP_SKILL_INFO
                for ( int i = 0; i < message.pvpMatchingResult.skill.Count; i++ )
                {
                    FenneVo.E_Skill_Classify eSkillClassify = otherInfo.GetUIDToSkillClassify(message.pvpMatchingResult.skill[i].id);
                    // Counter skills store only level slot 0; every other classification stores
                    // lv1 to lv3 in slots 0 to 2. Each level is cast to byte.
                    switch ( eSkillClassify )
                    {
                        case FenneVo.E_Skill_Classify.COUNTER_BUFF:
                        case FenneVo.E_Skill_Classify.COUNTER_ATTACK:
                            otherInfo.SetSkillLevel(eSkillClassify, 0, (byte)message.pvpMatchingResult.skill[i].lv1);
                            break;
                        default:
                            otherInfo.SetSkillLevel(eSkillClassify, 0, (byte)message.pvpMatchingResult.skill[i].lv1);
                            otherInfo.SetSkillLevel(eSkillClassify, 1, (byte)message.pvpMatchingResult.skill[i].lv2);
                            otherInfo.SetSkillLevel(eSkillClassify, 2, (byte)message.pvpMatchingResult.skill[i].lv3);
                            break;
                    }
                }

                // PVP_MATCH_MONCARD_INFO 착용 몬스터 
                for ( int i = 0; i < message.pvpMatchingResult.monsterCard.Count; i++ )
                {
                    // Monster cards are appended in the order the message lists them.
                    otherInfo.MonsterCardData.Add(CardData.MixClientData(message.pvpMatchingResult.monsterCard[i]));
                }

                CharacterStorage.OtherCharacter.Add(0, otherInfo);

                // Stopping by name first means a repeated matching result restarts the VS
                // animation instead of running it twice.
                StopCoroutine("PvpMatchingAni");
                StartCoroutine("PvpMatchingAni");

            }
        }
    }

    /// <summary>
    /// Places the VS prefab under this window and on top of its siblings, then loads InGameUI after
    /// 2 seconds.
    /// </summary>
    IEnumerator PvpMatchingAni()
    {
        GameObject LoadingImg = Instantiate(AssetManager.Load<GameObject>("PrefabSkill/UI/PvP_VS")) as GameObject;

        Transform trfLoading = LoadingImg.transform;
        trfLoading.SetParent(transform);

        trfLoading.SetAsLastSibling();
        // SetParent keeps the world transform, so local position and scale are reset to sit the
        // prefab at the window's origin at unit size.
        trfLoading.localPosition = new Vector3(0f, 0f, 0f);
        trfLoading.localScale = new Vector3(1, 1, 1);

        yield return new WaitForSeconds(2f);

        AssetManager.LoadLevel("InGameUI");
    }

    // 결과를 받았고 싶어 보냈다.
    void ReceivePvP_GameSet(OneMessage message)
    {
        // On failure nothing is updated: resultAni stays hidden and the texts keep their defaults.
        if ( message.result.Equals(OneMessage.ResultCode.RESULT_SUCCESS) )
        {
            long uid1 = 0;
            long uid2 = 0;
            // Relies on OtherCharacter[0] still holding the opponent of the match that just ended.
            CharacterStorage.OtherCharacter[0].GetGUID(ref uid1, ref uid2);


            for ( int i = 0; i < CharacterStorage.Current.List_Firend.Count; i++ )
            {
                if ( CharacterStorage.Current.List_Firend[i].uid1 == uid1 &&
                    CharacterStorage.Current.List_Firend[i].uid2 == uid2 )
                {
                    btn_FriendADD.interactable = false;
                    break;
                }
            }

            resultAni.SetActive(true);
            int nIndex;

            // 이겼다.
            if ( message.pvpGameSet.isWin )
            {
                CharacterStorage.Current.win++;
                CharacterStorage.Current.winCount++;
                CharacterStorage.Current.winning++;

                // The icon shows the winner: the player's own job on a win and the opponent's on a
                // loss. For example, nUID 3 loads "PvP/ui_pvprewardicon_2".
                nIndex = CharacterStorage.Current.CharacData.nUID - 1;

                WinImage.enabled = true;

                int startCount = AchievemenInfoManager.GetInstance().GetCurrentCount(3, 5);
                int startCount1 = AchievemenInfoManager.GetInstance().GetCurrentCount(7, 7);
                int startCount2 = AchievemenInfoManager.GetInstance().GetCurrentCount(8, 10);

                // A win adds 1 to each of these five achievement counters.
                AchievemenInfoManager.GetInstance().AddCount(3, 5, 1, true);
                AchievemenInfoManager.GetInstance().AddCount(7, 7, 1, true);
                AchievemenInfoManager.GetInstance().AddCount(8, 10, 1, true);

                AchievemenInfoManager.GetInstance().AddCount(0, 3, 1, true);
                AchievemenInfoManager.GetInstance().AddCount(5, 1, 1, true);
            }
            // 졌다.
            else
            {
                // A loss subtracts the current streak from the three counters a win increments, so
                // a streak of 4 takes each back by 4. This must run before winning is reset to 0.
                AchievemenInfoManager.GetInstance().AddCount(8, 10, -CharacterStorage.Current.winning, true);
                AchievemenInfoManager.GetInstance().AddCount(7, 7, -CharacterStorage.Current.winning, true);
                AchievemenInfoManager.GetInstance().AddCount(3, 5, -CharacterStorage.Current.winning, true);

                CharacterStorage.Current.lose = CharacterStorage.Current.lose + 1;
                CharacterStorage.Current.winning = 0;

                nIndex = CharacterStorage.OtherCharacter[0].CharacData.nUID - 1;

                LoseImage.enabled = true;
            }

            // Added once per match, whether it was won or lost.
            AchievemenInfoManager.GetInstance().AddCount(7, 9, 1, true);
            AchievemenInfoManager.GetInstance().AddCount(9, 0, 1, true);

            // Checks the ranking held before the match; the new ranking is stored two lines below.
            AchievemenInfoManager.GetInstance().Check_PvPRanking(CharacterStorage.Current.ranking);
            AchievemenInfoManager.GetInstance().AddCount(10, 0, message.pvpGameSet.score, true);

            CharacterStorage.Current.score += message.pvpGameSet.score;
            CharacterStorage.Current.ranking = message.pvpGameSet.ranking;

            // 보상 계산
            CharacterStorage.AddSoul(message.pvpGameSet.soul, false);

            StringBuilder s = new StringBuilder();
            s.AppendFormat("PvP/ui_pvprewardicon_{0}", nIndex);

            WinCharacterIcon.sprite = AssetManager.Load<Sprite>(s.ToString());

            // Play time is truncated to whole seconds, e.g. 135.7 gives "2" and "15"; seconds are
            // not zero-padded, so 65 shows "1" and "5".
            ResultText[0].text = ((int)GlobalController.InGamePlayTime / 60).ToString();
            ResultText[1].text = ((int)GlobalController.InGamePlayTime % 60).ToString();
            // Shows the streak after this match, which is 0 after a loss.
            ResultText[2].text = CharacterStorage.Current.winning.ToString();
            ResultText[3].text = "+" + message.pvpGameSet.score.ToString();
            ResultText[4].text = "+" + message.pvpGameSet.soul.ToString();
        }
    }


    public override void OnDestroy()
    {
        // Handlers are cleared only while a NetworkScript instance still exists.
        if ( NetworkScript.IsInstance )
        {
            NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.PVP_GAMESET, null);
            NetworkScript.Instance.RegisterCallMethod(OneMessage.Type.PVP_MATCHINGRESULT, null);
        }

        ScreenShot = null;
        
        // Sprites are cleared from each piece before the array reference is dropped.
        for ( int i = 0; i < backGroundPiece.Length; i++ )
        {
            backGroundPiece[i].sprite = null;
        }
        backGroundPiece = null;
        WinCharacterIcon = null;
        ResultText = null;
        TransText = null;
        WinImage = null;
        LoseImage = null;
        resultAni = null;
    }
}
