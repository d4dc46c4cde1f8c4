using FenneVo;
using GameServer;
using UnityEngine;
using static CardsTests;
using M = com.zalronix.p2.OneMessage;
using T = com.zalronix.p2.OneMessage.Type;

// PvP: UI_PvpLobby's matching, the fight in PvP_1 against the opponent the server pairs a lone player
// with (PvpAutoBot plays it), the give-up and the time-over that end it, and PvpResultWindow's buttons.
[Collection("engine")]
public class PvpTests
{
    // A level 6 character (the world map's PvP button needs 5) whose worn gear is made strong: all of it for WEAPON
    // (it outlasts a bot's final strike), all but the weapon for ARMOR.
    internal static Hero Arena(GameSession s, long soul, E_Item_Kind? strong)
    {
        s.Server.BotWait = 0.5;
        Hero h = Lobby(s, x =>
        {
            x.Exp = CharacterData.levelupExp[4];
            x.Account.Soul = soul;
            foreach (M.Item item in x.Items.Where(i => i.partNum == (int)E_Item_Part.EQUIP && strong != null && (strong == E_Item_Kind.WEAPON || Tables.Kind(i.id) != E_Item_Kind.WEAPON)))
                item.baseValue = 100000;
        });
        s.Run("press UI_Lobby.OnButtonUp 0");
        s.Run("press UI_WorldMap.OnUIBtnUp 22");
        Assert.True(s.WaitUntil(() => PopupMgr.Instance.IsOpenWindow(E_UI_Index.PVPLOBBY)), s.Screen);
        return h;
    }

    static CharacterMovement Bot => GameObject.FindWithTag("PlayerOther").GetComponent<CharacterMovement>();

    // The fight begins once the server's PVP_START lifts the player's control ban.
    static void Fight(GameSession s)
    {
        Assert.True(s.WaitUntil(() => GameSession.Find<OtherPlayerController>() != null && !CharacterMovement.Gamer.IsControlBan()), s.Screen);
        Assert.True(Bot.IsBot());
    }

    static string[] Result(GameSession s)
    {
        PvpResultWindow result = null;
        Assert.True(s.WaitUntil(() => (result = GameSession.Find<PvpResultWindow>()) != null && result.TransText.GetChild(4).GetComponent<UnityEngine.UI.Text>().text != "", 60), s.Screen);
        return Enumerable.Range(0, 5).Select(i => result.TransText.GetChild(i).GetComponent<UnityEngine.UI.Text>().text).ToArray();
    }

    [Fact]
    public void MatchesABotFightsToTheResultAndRematches()
    {
        using GameSession s = new GameSession();
        Hero h = Arena(s, 10, E_Item_Kind.WEAPON);
        Assert.Contains("Level \"6\"", s.Screen);
        s.Run("click PvpStart");
        Fight(s);
        Assert.Equal(8L, Locked(s, () => h.Account.Soul));   // the fight's 2 soul
        Assert.Equal(8L, CharacterStorage.CharacSoul);

        // The bot comes to the player, who holds the attack: the bot dies and the client reports its give-up.
        s.Run("down AttackBtn");
        string[] result = Result(s);
        Assert.Equal(("1", "+10", "+5"), (result[2], result[3], result[4]));
        Assert.Equal((10, 13L), Locked(s, () => (h.PvpScore, h.Account.Soul)));
        Assert.Equal((13L, 1, 10), (CharacterStorage.CharacSoul, CharacterStorage.Current.win, CharacterStorage.Current.score));

        s.Run("click Btn_TryAgain");
        Fight(s);
        Assert.Equal(11L, Locked(s, () => h.Account.Soul));
    }

    // The bot wins: the player's death is its give-up. One soul is left, so the rematch is off; a friend request
    // doesn't go to a bot; the PvP list leads back to the lobby, whose start asks for soul and, at 20 wins, confirms.
    [Fact]
    public void LosesToTheBotAndNeedsSoulForTheNextFight()
    {
        using GameSession s = new GameSession();
        Hero h = Arena(s, 2, null);
        CharacterStorage.Current.winCount = 20;
        s.Run("click PvpStart");
        SystemPopUp ask = null;
        Assert.True(s.WaitUntil(() => (ask = GameSession.Find<SystemPopUp>()) != null), s.Screen);
        s.Run("click SystemPopUp(Clone)/Btn_Cancel");
        s.Wait(1);
        Assert.Null(GameSession.Find<OtherPlayerController>());
        s.Run("click PvpStart");
        Assert.True(s.WaitUntil(() => GameSession.Find<SystemPopUp>() != null), s.Screen);
        s.Run("click SystemPopUp(Clone)/Btn_Ok");
        Fight(s);

        string[] result = Result(s);
        Assert.Equal(("0", "+2", "+1"), (result[2], result[3], result[4]));
        Assert.Equal((2, 1L), Locked(s, () => (h.PvpScore, h.Account.Soul)));
        Assert.False(GameSession.Find<PvpResultWindow>().tryAgain.interactable);
        s.Run("click Btn_FriendAdd");
        s.Wait(1);
        Assert.False(GameSession.Find<PvpResultWindow>().btn_FriendADD.interactable);
        Assert.Equal(0, Locked(s, () => s.Server.Heroes.Sum(x => x.Requests.Count)));

        s.Run("click Btn_PvpList");
        Assert.True(s.WaitUntil(() => PopupMgr.IsInstance && PopupMgr.Instance.IsOpenWindow(E_UI_Index.PVPLOBBY)), s.Screen);
        s.Run("click PvpStart");
        Assert.True(s.WaitUntil(() => Open(E_UI_Index.COMMONWARNING)), s.Screen);
        s.Wait(1);
        Assert.Null(GameSession.Find<SystemPopUp>());
    }

    // The lobby asks the server for the standing when it opens (PVP_INFO): after a new login it shows the server's
    // score, ranking and record, where the session alone knows none of them.
    [Fact]
    public void LobbyShowsTheServersStandingAfterANewLogin()
    {
        using GameSession s = new GameSession();
        Lobby(s, x =>
        {
            x.Exp = CharacterData.levelupExp[4];
            (x.PvpScore, x.PvpWin, x.PvpLose) = (24, 2, 1);
        });
        s.Run("press UI_Lobby.OnButtonUp 0");
        s.Run("press UI_WorldMap.OnUIBtnUp 22");
        UI_PvpLobby lobby = null;
        Assert.True(s.WaitUntil(() => (lobby = GameSession.Find<UI_PvpLobby>()) != null && lobby.MyPvp_Record.text == "2승 1패"), s.Screen);
        Assert.Equal(("24", "1"), (lobby.MyPvp_Score.text, lobby.MyPvp_Ranking.text));
    }

    // Neither side falls before the server's PVP_TIMEOVER_SC (sooner here than the 99 seconds): the client judges
    // against the bot by HP (a draw counts as no win) and the result shows the full 99 seconds.
    [Fact]
    public void TimeOverShowsTheFullTimeAndJudgesByHp()
    {
        using GameSession s = new GameSession();
        s.Server.PvpTime = 8;
        Hero h = Arena(s, 10, E_Item_Kind.ARMOR);
        s.Run("click PvpStart");
        Fight(s);
        s.Wait(3);
        Assert.NotNull(GameSession.Find<OtherPlayerController>());
        string[] result = Result(s);
        Assert.Equal(("1", "39", "+2"), (result[0], result[1], result[3]));
        Assert.Equal(2, Locked(s, () => h.PvpScore));
    }

    // Another player (a second client on the server) waits first and is matched: the moves, actions and hits each
    // side sends reach the other through the server; the two walk into each other and stand body to body, where
    // the other's attack hits the player; the opponent's give-up is the player's win, and the result's friend
    // request goes to that player.
    // A relayed move or action, which Connector.PopMessage (the peer's Wait) passes over: read one message at a time.
    internal static M Relayed(GameSession s, SocialTests.Peer peer, T type, int from)
    {
        Connector connector = (Connector)typeof(SocialTests.Peer).GetField("connector", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(peer);
        M found = null;
        Assert.True(s.WaitUntil(() => { connector.onRead(); return (found = peer.Got.Skip(from).FirstOrDefault(x => x.type == type)) != null; }, 10), "no " + type);
        return found;
    }

    [Fact]
    public void FightsAnotherPlayerThroughTheServer()
    {
        using GameSession s = new GameSession();
        Hero h = Arena(s, 10, null);
        s.Server.BotWait = 60;
        SocialTests.Peer bob = new SocialTests.Peer(s, "Bob");
        bob.Send(new M { type = T.PVP_MATCHING });
        s.Wait(0.5);
        s.Run("click PvpStart");
        M matched = bob.Wait(T.PVP_MATCHINGRESULT);
        Assert.Equal(("Tester", false), (matched.pvpMatchingResult.name, matched.pvpMatchingResult.isBot));
        Assert.True(s.WaitUntil(() => GameSession.Find<OtherPlayerController>() != null), s.Screen);
        bob.Send(new M { type = T.PVP_READY });
        Assert.True(s.WaitUntil(() => !CharacterMovement.Gamer.IsControlBan()), s.Screen);
        CharacterMovement other = GameObject.FindWithTag("PlayerOther").GetComponent<CharacterMovement>();
        Assert.False(other.IsBot());
        Assert.Equal((4f, -4f), (CharacterMovement.Gamer.MyTransform.position.x, other.MyTransform.position.x));   // Bob waited: left

        int seen = bob.Got.Count;
        bob.Send(new M { type = T.POSITION_SYNC, positionSync = new M.PositionSync { x = -4f, y = 0.0002f } });   // walks right
        s.Run("down touchRect -60 0");
        s.Wait(3);
        s.Run("up touchRect");
        Assert.True(Relayed(s, bob, T.POSITION_SYNC, seen).positionSync.x < 4f);
        Assert.InRange(CharacterMovement.Gamer.MyTransform.position.x - other.MyTransform.position.x, 0.5f, 0.9f);   // body to body
        bob.Send(new M { type = T.ACTION, action = new M.Action { direction = 1, actionID = (int)E_Action_Index.ATTACK_1 } });
        Assert.True(s.WaitUntil(() => other.CurrentAnim == HashIDs.Attack1), other.CurrentAnim + " " + HashIDs.Attack1);
        Assert.True(Relayed(s, bob, T.ATTACK_HIT, seen).attackHit.damage > 0);
        int hp = other.Hp;
        bob.Send(new M { type = T.ATTACK_HIT, attackHit = new M.AttackHit { skillID = -101, damage = 1000 } });
        Assert.True(s.WaitUntil(() => other.Hp <= hp - 1000 + 100), s.Screen);

        bob.Send(new M { type = T.PVP_GIVEUP, pvpGiveup = new M.PvpGiveup() });
        string[] result = Result(s);
        Assert.Equal(("1", "+10"), (result[2], result[3]));
        Assert.Equal((10, 1, 0), Locked(s, () => (h.PvpScore, h.PvpWin, h.PvpLose)));
        s.Run("click Btn_FriendAdd");
        Assert.True(s.WaitUntil(() => Locked(s, () => bob.Hero.Requests.Contains(h))), s.Screen);
    }
}
