using FenneVo;
using GameServer;
using UnityEngine.UI;
using static CardsTests;

// The lobby hub and the world map: UI_Lobby's windows, the top bar from the server, the notices on
// entry, and the chapters the world map opens by progress and difficulty (chapter 0 has ten stages, 1 and 2 one).
[Collection("engine")]
public class LobbyTests
{
    static bool Window(E_UI_Index i) => PopupMgr.Instance.IsOpenWindow(i);

    static string Warning => PopupMgr.Instance.puCommonWarning.szText.text;

    static void Back(GameSession s)
    {
        s.Run("key escape");
        Assert.True(s.WaitUntil(() => Window(E_UI_Index.LOBBY) && !PopupMgr.Instance.IsOpenPopup()), s.Screen);
    }

    static UI_Shop.Tab Tab(UI_Shop shop) => (UI_Shop.Tab)typeof(UI_Shop).GetField("selectTab", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(shop);

    // The world map's chapter buttons that can be pressed.
    static string Chapters() => string.Concat(GameSession.Find<UI_WorldMap>().WorldBtn.Select(b => b.interactable ? "1" : "0"));

    static void Progress(GameSession s, Hero h, params int[] cleared)
    {
        lock (s.Server.Sync)
        {
            h.Cleared.Clear();
            h.Cleared.AddRange(cleared);
        }
        Again(s);
        s.Run("press UI_Lobby.OnButtonUp 0");
        s.Run("click Level0");
    }

    // Logs in again (the account's currencies come with the login): the last character is selected by itself
    // and taken to the lobby (a second select would enter it twice).
    internal static void Again(GameSession s)
    {
        s.Boot();
        Assert.True(s.WaitUntil(() => GameSession.Shown("ServerSelect")), s.Screen);
        s.Run("press MainScript.OnButtonUp 0");
        Assert.True(s.WaitUntil(() => PopupMgr.IsInstance && PopupMgr.Instance.IsOpenWindow(E_UI_Index.LOBBY) && PopupMgr.Instance.IsEventEnable()), s.Screen);
    }

    [Fact]
    public void TheLobbyShowsTheServersPointsItsNoticesOnceAndOpensItsWindows()
    {
        using GameSession s = new GameSession();
        s.ToLobby();
        Hero h = Hero(s);
        lock (s.Server.Sync)
        {
            h.Account.Gold = 1234;
            h.Account.Cash = 56;
            h.Account.Soul = 78;
            h.PlayPoint = 90;
            h.Exp = CharacterData.levelupExp[3];
            h.AttendDay--;   // this entry is the next day's first
        }
        Again(s);
        TopPlayerInfo top = PopupMgr.Instance.puTopPlayerInfo;
        Assert.Equal(("90/ 100", "1234", "56", "78"), (top.szPlayPoint.text, top.szGold.text, top.szCash.text, top.szSoul.text));
        Assert.Equal("Lv.5 Tester", PopupMgr.Instance.ui_Lobby.CharacterLevelName.text);

        // The day's attendance, then (no VIP level) the event banner, as a new process has not shown it yet.
        Assert.True(Open(E_UI_Index.ATTENDANCECHECK), s.Screen);
        Pop_Event.bEventDisplay = true;
        s.Run("click btn_Ok");
        Assert.True(Open(E_UI_Index.POPEVENT) && !Open(E_UI_Index.ATTENDANCECHECK), s.Screen);
        Assert.Equal(2, Locked(s, () => h.Attendance));
        s.Run("click Pop_Event(Clone)/Btn_Close");
        Assert.False(PopupMgr.Instance.IsOpenPopup(), s.Screen);

        // Each window in its turn, and back to the lobby, which shows no notice again.
        (int, E_UI_Index)[] windows =
        {
            (0, E_UI_Index.WORLDMAP), (2, E_UI_Index.EQUIPMENT), (3, E_UI_Index.SKILL), (4, E_UI_Index.ACHIEVEMENT), (5, E_UI_Index.FRIEND),
            (6, E_UI_Index.CARD), (7, E_UI_Index.SHOP), (8, E_UI_Index.STORAGE), (9, E_UI_Index.MONSTERBOOK), (11, E_UI_Index.EVENT),
        };
        foreach ((int button, E_UI_Index window) in windows)
        {
            s.Run("press UI_Lobby.OnButtonUp " + button);
            Assert.True(Window(window) && !Window(E_UI_Index.LOBBY), button + "\n" + s.Screen);
            Back(s);
        }
        Assert.Equal(UI_Shop.Tab.Rune, Tab(PopupMgr.Instance.ui_Shop));
        foreach ((int button, E_UI_Index popup) in new[] { (10, E_UI_Index.POST), (13, E_UI_Index.SOULSHOP) })
        {
            s.Run("press UI_Lobby.OnButtonUp " + button);
            Assert.True(Open(popup) && Window(E_UI_Index.LOBBY), button + "\n" + s.Screen);
            Back(s);
        }
        s.Run("press UI_Lobby.OnButtonUp 1");
        Assert.True(Window(E_UI_Index.CHARACTERSELECT) && !top.gameObject.activeSelf, s.Screen);
        s.Run("press UI_CharacterSelect.OnButtonUp 4");
        Assert.True(s.WaitUntil(() => Window(E_UI_Index.LOBBY)), s.Screen);

        // The top bar: the shop on its Gold and Gem tabs, the chat and the options.
        foreach ((int button, UI_Shop.Tab tab) in new[] { (1, UI_Shop.Tab.Gold), (2, UI_Shop.Tab.Gem) })
        {
            s.Run("press TopPlayerInfo.OnButtonUp " + button);
            Assert.True(Window(E_UI_Index.SHOP) && Tab(PopupMgr.Instance.ui_Shop) == tab, button + "\n" + s.Screen);
            Back(s);
        }
        foreach ((int button, E_UI_Index popup) in new[] { (10, E_UI_Index.CHATING), (11, E_UI_Index.OPTION) })
        {
            s.Run("press TopPlayerInfo.OnButtonUp " + button);
            Assert.True(Open(popup), button + "\n" + s.Screen);
            Back(s);
        }
    }

    // The chapter's stage map shows the stages reached; raid, boss combat and PvP wait for chapter-0 progress
    // 10, level 3 and level 5.
    [Fact]
    public void TheWorldMapOpensAChaptersStagesAndGatesRaidBossAndPvp()
    {
        using GameSession s = new GameSession();
        s.ToLobby(1, "Tester", x => x.Cleared.Add(2));
        Hero h = Hero(s);
        s.Run("press UI_Lobby.OnButtonUp 0");
        Assert.True(Window(E_UI_Index.WORLDMAP) && !Window(E_UI_Index.LOBBY), s.Screen);
        s.Run("click Level0");
        s.Run("click WorldBtn0");
        Assert.True(s.WaitUntil(() => Window(E_UI_Index.STAGEMAP) && !Window(E_UI_Index.WORLDMAP)), s.Screen);
        StageMap map = GameSession.Find<StageMap>();
        Assert.Equal("1110000000", string.Concat(map.StageBtnCollection.GetComponentsInChildren<Button>().Select(b => b.interactable ? "1" : "0")));
        s.Run("click StageMap_0(Clone)/BackBtn");
        Assert.True(Window(E_UI_Index.WORLDMAP) && !Window(E_UI_Index.STAGEMAP), s.Screen);

        foreach ((string button, string warning) in new[] { ("RaidBtn", "1챕터를 모두 클리어하면 오픈됩니다."), ("InfiniteBtn", "보스대전은 레벨 3이상 부터 입장가능 합니다."), ("PvPBtn", "PVP는 레벨 5이상 부터 입장가능 합니다.") })
        {
            s.Run("click " + button);
            Assert.True(Open(E_UI_Index.COMMONWARNING) && Warning == warning && Window(E_UI_Index.WORLDMAP), button + "\n" + s.Screen);
            s.Run("press Pop_CommonWarning.OnButtonUp 0");
        }

        lock (s.Server.Sync)
            h.Exp = CharacterData.levelupExp[3];
        Progress(s, h, 10);   // chapter 0 on Normal
        foreach ((string button, E_UI_Index window) in new[] { ("RaidBtn", E_UI_Index.RADELOBBY), ("InfiniteBtn", E_UI_Index.PVBLOBBY), ("PvPBtn", E_UI_Index.PVPLOBBY) })
        {
            s.Run("click " + button);
            Assert.True(Window(window) && !Window(E_UI_Index.WORLDMAP) && !Open(E_UI_Index.COMMONWARNING), button + "\n" + s.Screen);
            s.Run("key escape");
            Assert.True(s.WaitUntil(() => Window(E_UI_Index.WORLDMAP) && !Window(window)), button + "\n" + s.Screen);
        }
    }

    // A chapter opens on a difficulty once its progress reaches stage count x difficulty and the chapter before
    // it is cleared; from the third, Normal also needs the chapter three before cleared on Hard.
    [Fact]
    public void AChapterOpensByItsProgressTheChapterBeforeAndHard()
    {
        using GameSession s = new GameSession();
        s.ToLobby();
        Hero h = Hero(s);
        Progress(s, h, 10);   // chapter 0 on Normal
        Assert.Equal("11000", Chapters());
        s.Run("click Level1");
        Assert.Equal("10000", Chapters());
        // The picked difficulty's event image is raised by 20 over where the window found it, the others go back.
        UnityEngine.GameObject[] events = GameSession.Find<UI_WorldMap>().GoEvent;
        Assert.Equal((0f, 20f), (events[2].transform.localPosition.y, events[3].transform.localPosition.y));
        s.Run("click Level2");
        Assert.Equal("00000", Chapters());

        Progress(s, h, 10, 1);
        Assert.Equal("11100", Chapters());
        s.Run("click WorldBtn2");
        Assert.True(GlobalController.IsOpenPopup(SystemPopUp.E_Type.WorldMapChapterLock), s.Screen);
        Assert.False(Window(E_UI_Index.STAGEMAP));

        Progress(s, h, 20, 1);   // chapter 0 on Hard too
        s.Run("click WorldBtn2");
        Assert.True(s.WaitUntil(() => Window(E_UI_Index.STAGEMAP)), s.Screen);
        Assert.Equal(("StageMap_2(Clone)", 2), (GameSession.Find<StageMap>().name, GlobalController.SelectChapterIndex));
    }
}
