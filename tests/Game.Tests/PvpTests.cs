using FenneVo;
using GameServer;
using UnityEngine;
using static CardsTests;
using M = com.zalronix.p2.OneMessage;

// PvP (I1, I2): UI_PvpLobby's matching, the fight in PvP_1 against the opponent the server pairs a lone player
// with (PvpAutoBot plays it), the give-up and the time-over that end it, and PvpResultWindow's buttons.
[Collection("engine")]
public class PvpTests
{
    // A level 6 character (the world map's PvP button needs 5) whose worn weapon or armour is made strong.
    internal static Hero Arena(GameSession s, long soul, E_Item_Kind? strong)
    {
        s.Server.BotWait = 0.5;
        Hero h = Lobby(s, x =>
        {
            x.Exp = CharacterData.levelupExp[4];
            x.Account.Soul = soul;
            foreach (M.Item item in x.Items.Where(i => i.partNum == (int)E_Item_Part.EQUIP && strong != null && (Tables.Kind(i.id) == E_Item_Kind.WEAPON) == (strong == E_Item_Kind.WEAPON)))
                item.baseValue = 100000;
        });
        s.Run("press UI_Lobby.OnButtonUp 0");
        s.Run("press UI_WorldMap.OnUIBtnUp 22");
        Assert.True(s.WaitUntil(() => Open(E_UI_Index.PVPLOBBY)), s.Screen);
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
        Assert.True(s.WaitUntil(() => PopupMgr.IsInstance && Open(E_UI_Index.PVPLOBBY)), s.Screen);
        s.Run("click PvpStart");
        Assert.True(s.WaitUntil(() => Open(E_UI_Index.COMMONWARNING)), s.Screen);
        s.Wait(1);
        Assert.Null(GameSession.Find<SystemPopUp>());
    }

    // Neither side falls in 99 seconds: PVP_TIMEOVER_SC, the client judges against the bot by HP (a draw counts
    // as no win) and the result shows the full time.
    [Fact]
    public void TimeOverAfterNinetyNineSeconds()
    {
        using GameSession s = new GameSession();
        Hero h = Arena(s, 10, E_Item_Kind.ARMOR);
        s.Run("click PvpStart");
        Fight(s);
        s.Wait(3);
        Assert.NotNull(GameSession.Find<OtherPlayerController>());
        string[] result = Result(s);
        Assert.Equal(("1", "39", "+2"), (result[0], result[1], result[3]));
        Assert.Equal(2, Locked(s, () => h.PvpScore));
    }
}
