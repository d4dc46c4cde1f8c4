/*
 * Tests of the my-dungeon screens, driven through the client as a player would while the test
 * server's hero state is set up and read back under its lock. Each test builds a hero in Lobby's
 * setup callback with mines and cards, opens the viewer, and checks both the server's records and
 * the client's stored copy after each action. Timers are checked as seconds left on a mine's
 * endTime in Unix milliseconds, with a ten-second window for the time the steps take.
 */
using FenneVo;
using GameServer;
using M = com.zalronix.p2.OneMessage;
using static CardsTests;

// My dungeon: UI_Lobby.OnButtonUp(14) opens UI_DungeonViewer, whose plots Block_0..2 show the dungeons
// around the scroll's index (at the start: Block_1 the core, Block_2 the next).
[Collection("engine")]
public class DungeonTests
{
    /// <summary>
    /// Unix milliseconds, the scale of a mine's endTime, so Now plus seconds times 1000 sets a
    /// timer.
    /// </summary>
    static long Now => DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();

    /// <summary>
    /// The exp table entry at index 13; the first test shows index 12 is still turned away at the
    /// gate while this one lets the viewer open.
    /// </summary>
    static readonly long Level15 = CharacterData.levelupExp[13];

    /// <summary>
    /// Appends to the hero's mine list, so the order of calls decides the index tests later read
    /// through h.Mines; callers run inside Lobby's setup, under the server lock.
    /// </summary>
    static M.Mine Mine(Hero h, int id, int level, DungeonState state = DungeonState.None, long endTime = 0)
    {
        M.Mine mine = new M.Mine { id = id, level = level, state = (int)state, endTime = endTime };
        h.Mines.Add(mine);
        return mine;
    }

    /// <summary>
    /// True when Player.Commands.Find resolves the path to an object; the out value is thrown away.
    /// </summary>
    static bool Shown(string path) => Player.Commands.Find(path, out _) != null;

    static string Warning => PopupMgr.Instance.puCommonWarning.szText.text;

    static void Viewer(GameSession s)
    {
        s.Run("press UI_Lobby.OnButtonUp 14");
        // On failure the message carries the screen dump, as in every WaitUntil here.
        Assert.True(PopupMgr.Instance.IsOpenWindow(E_UI_Index.DUNGEONVIEWER), s.Screen);
    }

    // Seconds left on the server's clock of a mine.
    static double Left(GameSession s, M.Mine mine) => Locked(s, () => (mine.endTime - Now) / 1000.0);

    [Fact]
    public void OpensAtLevelFifteenCollectsTheOutputAndFinishesABuildForGems()
    {
        using GameSession s = new GameSession();
        M.Mine core = null;
        Hero h = Lobby(s, x =>
        {
            x.Exp = CharacterData.levelupExp[12];
            core = Mine(x, 10, 1, DungeonState.Upgrade, Now + 3700 * 1000);
            // An endTime a second in the past means the work shift has already ended, so its
            // output is ready to collect.
            Mine(x, 121, 1, DungeonState.Work, Now - 1000);   // a fire gold mine, three fire cards at work
            // Positions 10, 11 and 12 are the mine's work slots, as placing cards in slot 0 and 1
            // later gives positions 10 and 11.
            for (int i = 0; i < 3; i++)
                Card(x, 11010, 0).position = 10 + i;
        });
        s.Run("press UI_Lobby.OnButtonUp 14");
        Assert.Equal("마이던전은 15레벨 부터 이용가능 합니다.", Warning);
        Assert.False(PopupMgr.Instance.IsOpenWindow(E_UI_Index.DUNGEONVIEWER));

        // The exp is raised on the server only; Enter logs in again so the client reads the new
        // level.
        lock (s.Server.Sync)
            h.Exp = Level15;
        Enter(s);
        Viewer(s);
        // The reward icon only shows once the client sees the finished shift.
        Assert.True(s.WaitUntil(() => Shown("Block_2/ItemReward")), s.Screen);
        // For example, with L = 2: 3 × 2 × 3 × 600 = 10800.
        Assert.Contains("\"+10800\"", s.Screen);   // 3 L (L + 1) 600 at ApplyLevel 2: level 1, a level more for three cards of its attribute
        Assert.Equal("", s.Run("click Block_2/ItemReward"));
        Assert.True(s.WaitUntil(() => PopupMgr.Instance.IsOpenPopup(E_UI_Index.OPENCARD)), s.Screen);
        Assert.Equal("Gold", PopupMgr.Instance.puOpenCard.txt_Name.text);
        // 20800 less the 10800 shown leaves the 10000 the account held before collecting.
        Assert.Equal(20800, Locked(s, () => h.Account.Gold));   // paid what the block showed
        Assert.Equal(20800, CharacterStorage.CharacGold);
        // A full shift with fewer than two cards is 60000 s; three cards take 10 %, 60000 × 0.9 =
        // 54000.
        Assert.InRange(Left(s, h.Mines[1]), 53990, 54000);   // the next shift, 10 % less with three
        s.Run("press Pop_OpenCard.OnBackPressed");

        // The core's build, an hour and some left: one gem a started three minutes.
        Assert.Equal("21", GameSession.Find<UI_DungeonViewer>().block[1].buildText[0].text);
        Assert.Equal("", s.Run("click Block_1/CreatingDungeon/NowCreate"));
        Assert.True(s.WaitUntil(() => Locked(s, () => core.level) == 2), s.Screen);
        // 79 is what remains after the 21 gems are paid.
        Assert.Equal(79, Locked(s, () => h.Account.Cash));
        // The client side catches up later than the server, so both the level and the gems are
        // waited for.
        Assert.True(s.WaitUntil(() => DungeonInfo.core.Level == 2 && CharacterStorage.CharacCache == 79), s.Screen);
    }

    [Fact]
    public void BuildsAGoldMineWithTheCardItAsksAfterTheWarnings()
    {
        using GameSession s = new GameSession();
        M.MonsterCard card = null;
        Hero h = Lobby(s, x =>
        {
            x.Exp = Level15;
            x.Account.Gold = 15000;
            Mine(x, 10, 1);
            card = Card(x, 11000, 0);
            // The filler slots carry runeID 0; only slot 0 holds a rune, which is what sets off
            // the rune warning when the card is used.
            for (int i = 0; i < 4; i++)   // as the server keeps a card that has had a rune: all four slots
                card.rune.Add(new M.Rune { position = i, runeID = i == 0 ? 60001 : 0, number = i == 0 ? 1 : 0, value = i == 0 ? 0.01f : 0f });
        });
        Viewer(s);
        s.Run("click Block_2/NewCreateBtn");
        Assert.True(PopupMgr.Instance.IsOpenPopup(E_UI_Index.DUNGEONCREATE), s.Screen);
        s.Run("click RadioBtn/Soul");
        s.Run("click DungeonInfoBtn_1");   // a soul generator asks for a Goblin
        Assert.Equal("카드 조건이 맞지 않습니다.", Warning);
        s.Run("press Pop_CommonWarning.OnButtonUp 0");
        s.Run("click RadioBtn/Card");
        s.Run("click DungeonInfoBtn_1");   // a card factory: 231 soul, 14000 gold
        Assert.Equal("소울이 부족 합니다.", Warning);
        s.Run("press Pop_CommonWarning.OnButtonUp 0");

        s.Run("click RadioBtn/Gold");
        Assert.Equal("10000", Player.Commands.Find("DungeonInfoBtn_1/Gold", out _).GetComponent<UnityEngine.UI.Text>().text);
        s.Run("click DungeonInfoBtn_1/monsterIcon0");   // an owned card: no navigation to find it
        Assert.False(PopupMgr.Instance.IsOpenPopup(E_UI_Index.STAGE_NAVIGATION), s.Screen);
        s.Run("click DungeonInfoBtn_2");   // the fire gold mine asks for the Slime as well
        Assert.Contains("룬이 박혀", GameSession.Find<SystemPopUp>().txtSystem.text);
        s.Run("click SystemPopUp(Clone)/Btn_Ok");
        // The confirm button shows again once the rune warning has closed and the build question
        // has opened in its place.
        Assert.True(s.WaitUntil(() => Shown("SystemPopUp(Clone)/Btn_Ok"), 3));   // one popup: the warning has shrunk away
        Assert.Contains("만드시겠습니까", s.Screen);
        Assert.Equal("", s.Run("click SystemPopUp(Clone)/Btn_Ok"));
        Assert.True(s.WaitUntil(() => !PopupMgr.Instance.IsOpenPopup(E_UI_Index.DUNGEONCREATE)), s.Screen);
        M.Mine mine = h.Mines[1];
        // 15000 gold less the 10000 shown for the mine leaves 5000, and the card is used up by the
        // build.
        Assert.Equal((121, (int)DungeonState.Upgrade, 5000L, false), Locked(s, () => (mine.id, mine.state, h.Account.Gold, h.Cards.Contains(card))));
        // A ten-second window for the time between the build request and this read.
        Assert.InRange(Left(s, mine), 590, 600);   // DungeonUpgradeTime(GoldMine, 0)
        Assert.Equal((5000L, DungeonType.GoldMine, DungeonState.Upgrade), (CharacterStorage.CharacGold, CharacterStorage.Current.DungeonData[1].Type, CharacterStorage.Current.DungeonData[1].state));
    }

    [Fact]
    public void PagesThePlotsByDragAndBuildsOnTheThirdPlot()
    {
        using GameSession s = new GameSession();
        Hero h = Lobby(s, x =>
        {
            x.Exp = Level15;
            x.Account.Gold = 10000;
            Mine(x, 10, 1);
            Mine(x, 120, 1);
            Card(x, 11000, 0);
        });
        Viewer(s);
        SoaScrollView view = GameSession.Find<UI_DungeonViewer>().view;
        Assert.True(!Shown("Block_0") && Shown("Block_2/MonsterSetting"), s.Screen);   // the core, the gold mine beside it
        // Dragging 300 to the left moves one plot on; a drag of 300 to the right moves one back.
        s.Run("drag ScrollRect/ScrollView -300 0");   // a plot on: the core, the gold mine, the third plot
        Assert.True(Shown("Block_0/Title") && Shown("Block_1/MonsterSetting") && !Shown("Block_2/Title"), s.Screen);
        s.Run("drag ScrollRect/ScrollView -300 0");
        s.Run("drag ScrollRect/ScrollView -300 0");   // the third plot is the last
        // Three drags reach index 2 only, since the third plot is the last one to scroll to.
        Assert.Equal(2, view.StandIndex);
        Assert.True(Shown("Block_0/MonsterSetting") && !Shown("Block_2"), s.Screen);

        s.Run("click Block_1/NewCreateBtn");
        s.Run("click RadioBtn/Gold");
        s.Run("click DungeonInfoBtn_1");
        Assert.True(s.WaitUntil(() => Shown("SystemPopUp(Clone)/Btn_Ok"), 3), s.Screen);
        s.Run("click SystemPopUp(Clone)/Btn_Ok");
        Assert.True(s.WaitUntil(() => Locked(s, () => h.Mines.Count) == 3), s.Screen);
        // Gold 10000 pays exactly the 10000 a gold mine costs, leaving 0.
        Assert.Equal((220, (int)DungeonState.Upgrade, 0L), Locked(s, () => (h.Mines[2].id, h.Mines[2].state, h.Account.Gold)));   // plot 2, a gold mine

        s.Run("drag ScrollRect/ScrollView 300 0");
        s.Run("drag ScrollRect/ScrollView 300 0");   // back at the core
        Assert.Equal(0, view.StandIndex);
        Assert.True(!Shown("Block_0") && Shown("Block_1/Title") && !Shown("Block_1/MonsterSetting"), s.Screen);
    }

    [Fact]
    public void LevelsUpTheCoreAndAGoldMineForSoulGoldAndCards()
    {
        using GameSession s = new GameSession();
        M.Mine core = null, mine = null;
        Hero h = Lobby(s, x =>
        {
            x.Exp = Level15;
            x.Account.Gold = 700000;
            x.Account.Soul = 1000;
            core = Mine(x, 10, 1);
            mine = Mine(x, 120, 1);
            Card(x, 11000, 0);
            Card(x, 11000, 0);
        });
        Viewer(s);
        s.Run("click Block_1/Title");
        Pop_DungeonCoreLevelUp popup = GameSession.Find<Pop_DungeonCoreLevelUp>();
        // With L = 2: 2 × 3002 × 102 = 612408 gold and 2 × 32 × 12 = 768 soul.
        Assert.Equal(("612408", "768"), (popup.costGold.text, popup.costSoul.text));   // L = 2: L(L+3000)(L+100), L(L+30)(L+10)
        s.Run("click Pop_DungeonCoreLevelUp(Clone)/monsterIcon0");   // the next owned card goes with the request
        s.Run("click LvUpBtn");
        Assert.True(s.WaitUntil(() => !PopupMgr.Instance.IsOpenPopup(E_UI_Index.DUNGEONCORELVUP)), s.Screen);   // the answer is in
        Assert.Equal((int)DungeonState.Upgrade, Locked(s, () => core.state));
        // 1000 soul less 768 is 232, 700000 gold less 612408 is 87592, and both cards are still
        // held.
        Assert.Equal((232L, 87592L, 2), Locked(s, () => (h.Account.Soul, h.Account.Gold, h.Cards.Count)));
        Assert.InRange(Left(s, core), 143990, 144000);   // DungeonUpgradeTime(Core, 1)

        s.Run("click Block_2/Title");
        Assert.True(PopupMgr.Instance.IsOpenPopup(E_UI_Index.DUNGEONCARDPLACE), s.Screen);
        s.Run("click Pop_DungeonCardPlace(Clone)/monsterIcon0");   // an owned card: no navigation to find it
        Assert.False(PopupMgr.Instance.IsOpenPopup(E_UI_Index.STAGE_NAVIGATION), s.Screen);
        s.Run("click DungeonInfomation/LevelUpBtn");
        Assert.True(s.WaitUntil(() => Locked(s, () => mine.state) == (int)DungeonState.Upgrade), s.Screen);
        // The mine's level-up takes a further 50000 gold, 87592 down to 37592, and one of the two
        // cards.
        Assert.Equal((37592L, 1), Locked(s, () => (h.Account.Gold, h.Cards.Count)));
        Assert.True(s.WaitUntil(() => CharacterStorage.CharacGold == 37592 && CharacterStorage.Current.MonsterCardData.Count == 1));
    }

    [Fact]
    public void PlacesMonstersToWorkAndFinishesTheWorkForGems()
    {
        using GameSession s = new GameSession();
        M.Mine mine = null;
        Hero h = Lobby(s, x =>
        {
            x.Exp = Level15;
            x.Account.Cash = 300;
            Mine(x, 10, 1);
            mine = Mine(x, 120, 1);
            Card(x, 11000, 0);
            Card(x, 11000, 0);
        });
        Viewer(s);
        s.Run("click Block_2/MonsterSetting");
        s.Run("click NowClearBtn");
        Assert.Equal("카드를 배치해주세요.", Warning);
        s.Run("press Pop_CommonWarning.OnButtonUp 0");

        s.Run("click CardScroll/CardBtn/CardInfoBtn_1");   // slot 0
        s.Run("click CardScroll/Card/CardInfoBtn_2");   // the first free card
        // DungeonInfo.current is the client's view of the mine this popup opened for, so its
        // CardList grows with each placement.
        Assert.True(s.WaitUntil(() => DungeonInfo.current.CardList.Count == 1), s.Screen);
        Assert.Equal(1, Locked(s, () => h.Cards.Count(c => c.position == 10)));
        // One card leaves the shift at the full 60000 s.
        Assert.InRange(Left(s, mine), 59990, 60000);
        s.Run("click CardScroll/CardBtn/CardInfoBtn_2");   // slot 1
        s.Run("click CardScroll/Card/CardInfoBtn_2");
        Assert.True(s.WaitUntil(() => DungeonInfo.current.CardList.Count == 2), s.Screen);
        Assert.Equal(1, Locked(s, () => h.Cards.Count(c => c.position == 11)));
        // 60000 × 0.95 = 57000 with two cards.
        Assert.InRange(Left(s, mine), 56990, 57000);   // 5 % less with two

        // 57000 s in 360 s steps: 57000 / 360 = 158.3, and a started step counts, giving 159; the
        // wait covers the cost label refreshing.
        Assert.True(s.WaitUntil(() => GameSession.Find<Pop_DungeonCardPlace>().NowClearCost.text == "159", 3));   // a gem a started six minutes
        s.Run("click NowClearBtn");
        // 300 gems less the 159 paid leaves 141.
        Assert.True(s.WaitUntil(() => CharacterStorage.CharacCache == 141), s.Screen);
        Assert.Equal(141, Locked(s, () => h.Account.Cash));
        // Finishing the work moves endTime to now or earlier, which also brings up the reward
        // icon.
        Assert.True(Left(s, mine) <= 0);
        Assert.True(s.WaitUntil(() => Shown("Block_2/ItemReward")), s.Screen);
    }
}
