using FenneVo;
using GameServer;
using M = com.zalronix.p2.OneMessage;
using static CardsTests;

// The stage popup and the navigation to it: Pop_StageMap opened from the world map's chapter, its
// start, purchases and sweep, and what the character can't pay; the stamina clock behind it.
[Collection("engine")]
public class StageMapTests
{
    // The world map at a difficulty, a chapter's stage map, then the popup of one of its stages with the day's count.
    static Pop_StageMap Stage(GameSession s, int level, int chapter, int button)
    {
        s.Run("press UI_Lobby.OnButtonUp 0");
        s.Run("click Level" + level);
        s.Run("click WorldBtn" + chapter);
        Assert.True(s.WaitUntil(() => PopupMgr.Instance.IsOpenWindow(E_UI_Index.STAGEMAP)), s.Screen);
        s.Run("click Stage" + button);
        Pop_StageMap pop = null;
        Assert.True(s.WaitUntil(() => (pop = GameSession.Find<Pop_StageMap>()) != null && pop.Txt_RemainCount.text != ""), s.Screen);
        return pop;
    }

    static SystemPopUp Asked(GameSession s, SystemPopUp.E_Type type)
    {
        Assert.True(s.WaitUntil(() => GlobalController.IsOpenPopup(type)), s.Screen);
        return GlobalController.GetFirstPopup();
    }

    // OK, and the popup gone.
    static void Ok(GameSession s)
    {
        s.Run("click SystemPopUp(Clone)/Btn_Ok");
        Assert.True(s.WaitUntil(() => !GlobalController.IsOpenPopup()), s.Screen);
    }

    static bool Toggled(Pop_StageMap pop, int i) => pop.ToggleBtn[i].isOn;

    // A new character, set up on the server, back in the lobby.
    static Hero Ready(GameSession s, Action<Hero> setup)
    {
        s.ToLobby();
        Hero h = Hero(s);
        lock (s.Server.Sync)
            setup(h);
        LobbyTests.Again(s);
        return h;
    }

    [Fact]
    public void StartsTheStagePayingStaminaAndBuffsOnlyWhenTheServerAgrees()
    {
        using GameSession s = new GameSession();
        Hero h = Ready(s, x => x.Account.Gold = 1500);
        Pop_StageMap pop = Stage(s, 0, 0, 0);
        Assert.Equal(("Old Road", "5 (100)", "3 / 3"), (pop.Txt_StageName.text, pop.Txt_Cunsume.text, pop.Txt_RemainCount.text));
        s.Run("click Toggle_Buff_1");   // auto skill, 800
        s.Run("click Toggle_Buff_2");   // attack, 400
        lock (s.Server.Sync)
            h.PlayPoint = 0;   // spent on another device: the server refuses the start
        s.Run("click Pop_StageMap(Clone)/Btn_Start");
        s.Wait(1);
        Assert.True(Open(E_UI_Index.POPSTAGEMAP), s.Screen);
        Assert.Equal((1500L, 100), (CharacterStorage.CharacGold, CharacterStorage.Current.playPoint));
        Assert.Equal(1500L, Locked(s, () => h.Account.Gold));

        lock (s.Server.Sync)
            h.PlayPoint = 100;
        s.Run("click Pop_StageMap(Clone)/Btn_Start");
        Assert.True(s.WaitUntil(() => GameSession.Find<InterfaceMgr>() != null), s.Screen);
        Assert.Equal((300L, 95), (CharacterStorage.CharacGold, CharacterStorage.Current.playPoint));
        Assert.Equal((E_BuyBuff.AUTO_SKILL | E_BuyBuff.ATTACK_UP, 1, 1), (GlobalController.BuyBuff, GlobalController.LoadStage, GlobalController.SelectChapterInStageNumber));
        Assert.Equal((300L, 95, 1), Locked(s, () => (h.Account.Gold, h.PlayPoint, h.Play.Stage)));
    }

    // Stamina bought (VIP 0: once, 50 gems) and the play count reset (once, 30 gems); the sweep asks about the
    // full inventory and takes a clear ticket, a play and the stamina.
    [Fact]
    public void BuysStaminaResetsThePlayCountAndSweepsWithATicket()
    {
        using GameSession s = new GameSession();
        Hero h = Ready(s, x =>
        {
            x.PlayPoint = 3;
            x.Account.Cash = 80;
            x.Account.Destruction = 1;
            x.Cleared.Add(1);
            x.Plays[1] = 2;   // chapter 0, stage 1
            for (int i = 0; i < 22; i++)
                x.Items.Add(new M.Item { id = 34, uid1 = x.Uid1, uid2 = 5000 + i });
        });
        long gold = Locked(s, () => h.Account.Gold);
        Pop_StageMap pop = Stage(s, 0, 0, 0);
        Assert.Equal(("5 (3)", "1 / 3", "1"), (pop.Txt_Cunsume.text, pop.Txt_RemainCount.text, pop.Txt_TicketClearCount.text));

        s.Run("click Pop_StageMap(Clone)/Btn_Start");
        Assert.Contains("구매 가능 횟수 1/1", Asked(s, SystemPopUp.E_Type.RequestGem).txtSystem.text);
        Ok(s);
        Assert.True(s.WaitUntil(() => pop.Txt_Cunsume.text == "5 (123)"), s.Screen);
        Assert.Equal((123, 30, 1), Locked(s, () => (h.PlayPoint, (int)h.Account.Cash, h.PointBuys)));

        s.Run("click Btn_FastClear");
        Assert.Contains("인벤토리", Asked(s, SystemPopUp.E_Type.Ok_Cancle).txtSystem.text);
        Ok(s);
        Assert.True(s.WaitUntil(() => Open(E_UI_Index.OBTAINITEM)), s.Screen);
        Assert.Equal(("5 (118)", "0 / 3", "0"), (pop.Txt_Cunsume.text, pop.Txt_RemainCount.text, pop.Txt_TicketClearCount.text));
        Assert.Equal((118, 0, 3), Locked(s, () => (h.PlayPoint, h.Account.Destruction, h.Plays[1])));
        Assert.True(Locked(s, () => h.Account.Gold) > gold);
        s.Run("press Pop_ObtainItem.OnBackPressed");

        s.Run("click Btn_FastClear");   // three plays today: the reset
        Assert.Contains("리셋 가능 횟수 1/1", Asked(s, SystemPopUp.E_Type.RequestGem).txtSystem.text);
        Ok(s);
        Assert.True(s.WaitUntil(() => pop.Txt_RemainCount.text == "3 / 3"), s.Screen);
        Assert.Equal((0L, 1, false), Locked(s, () => (h.Account.Cash, h.CountResets, h.Plays.ContainsKey(1))));
        Assert.Equal(0L, CharacterStorage.CharacCache);

        s.Run("click Btn_FastClear");
        Asked(s, SystemPopUp.E_Type.Ok_Cancle);   // the inventory again, then no ticket
        s.Run("click SystemPopUp(Clone)/Btn_Ok");
        Assert.True(s.WaitUntil(() => GlobalController.IsOpenPopup(SystemPopUp.E_Type.ClearTicketLack)), s.Screen);
    }

    // Each buff is taken only while the total of the ticked ones (800, 400, 400) is affordable; the gems a
    // purchase costs are checked before it is asked.
    [Fact]
    public void WhatTheCharacterCannotPayIsRefused()
    {
        using GameSession s = new GameSession();
        Hero h = Ready(s, x => { x.Account.Gold = 1200; x.Account.Cash = 40; x.PlayPoint = 3; });
        Pop_StageMap pop = Stage(s, 0, 0, 0);
        s.Run("click Toggle_Buff_2");
        s.Run("click Toggle_Buff_3");
        s.Run("click Toggle_Buff_1");   // 1600 of 1200
        Assert.Equal((false, true, true), (Toggled(pop, 0), Toggled(pop, 1), Toggled(pop, 2)));
        s.Run("click Toggle_Buff_3");
        s.Run("click Toggle_Buff_1");   // 1200
        Assert.Equal((true, true, false), (Toggled(pop, 0), Toggled(pop, 1), Toggled(pop, 2)));

        s.Run("click Pop_StageMap(Clone)/Btn_Start");
        Asked(s, SystemPopUp.E_Type.RequestGem);
        s.Run("click SystemPopUp(Clone)/Btn_Ok");   // 50 gems of 40
        Assert.True(s.WaitUntil(() => GlobalController.IsOpenPopup(SystemPopUp.E_Type.GemLack)), s.Screen);
        Assert.Equal((40L, 0, 3), Locked(s, () => (h.Account.Cash, h.PointBuys, h.PlayPoint)));
    }

    // The clock starts when stamina is spent from the top: a point every two minutes, none above 100.
    [Fact]
    public void StaminaComesBackAPointEveryTwoMinutesUpToAHundred()
    {
        using GameSession s = new GameSession();
        s.ToLobby();
        TopPlayerInfo top = PopupMgr.Instance.puTopPlayerInfo;
        CharacterInfo me = CharacterStorage.Current;
        me.UsePlayPoint();
        Assert.Equal("95/ 100", top.szPlayPoint.text);
        Assert.True(s.WaitUntil(() => top.szPlayPointTime.text == "1:59"), top.szPlayPointTime.text);

        me.CalculateBaseTime(-5 * 60 * 1000);   // the next point was due five minutes ago
        Assert.True(s.WaitUntil(() => top.szPlayPoint.text == "98/ 100", 3), top.szPlayPoint.text);
        Assert.StartsWith("0:5", top.szPlayPointTime.text);
        me.SetPlayPoint(99);
        me.CalculateBaseTime(-5 * 60 * 1000);
        Assert.True(s.WaitUntil(() => top.szPlayPoint.text == "100/ 100", 3), top.szPlayPoint.text);
        Assert.True(string.IsNullOrEmpty(top.szPlayPointTime.text));
    }

    // The card making page short of Slime pieces lists Hard stage 1 (its Hell drop is the same piece), and
    // the row leads back through the lobby to the world map on Hard and that stage's popup.
    [Fact]
    public void NavigationLeadsFromAMissingPieceToTheStageThatDropsIt()
    {
        using GameSession s = new GameSession();
        Ready(s, x => x.Cleared.Add(11));   // Hard stage 1 cleared
        s.Run("press UI_Lobby.OnButtonUp 6");
        s.Run("press Ui_MonsterCard.OnTabButtonUp 6");
        s.Run("press UI_MakingPage.OnButtonPiece 6");   // Slime: no piece
        Assert.True(Open(E_UI_Index.STAGE_NAVIGATION), s.Screen);
        Pop_Navigation nav = GameSession.Find<Pop_Navigation>();
        Assert.Equal(("1 - 1 - 1 - Old Road", true), (nav.text_ScrollView[1].text, nav.BtnMov[1].interactable));
        Assert.False(nav.Go_BackGround[2].activeSelf);

        s.Run("click BtnMov1");
        Pop_StageMap pop = null;
        Assert.True(s.WaitUntil(() => PopupMgr.Instance.IsOpenWindow(E_UI_Index.STAGEMAP) && (pop = GameSession.Find<Pop_StageMap>()) != null && pop.Txt_RemainCount.text != ""), s.Screen);
        Assert.Equal((E_LevelOfDifficulty.HARD, 0), (GlobalController.LevelOfDifficulty, GlobalController.SelectChapterIndex));
        Assert.Equal(("Old Road", true), (pop.Txt_StageName.text, pop.Btn_FastClear.interactable));
        Assert.False(PopupMgr.Instance.IsOpenWindow(E_UI_Index.CARD) || Open(E_UI_Index.STAGE_NAVIGATION));
    }
}
