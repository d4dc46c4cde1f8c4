/*
 * Exercises the client's title flow from boot to the lobby: resource loading, the notice and terms
 * popups, guest and Google login, server choice, and character select with create, delete and slot
 * buy. Each test runs a fresh GameSession and drives it with click, type and press commands by
 * object path. It then compares the UI with the in-process server's accounts and heroes, read
 * under Server.Sync through Locked. Title boots to the login buttons, and Select goes on as a new
 * guest to character select, optionally changing the account before Start. Create makes one
 * character. Between boots, tests set server fields such as Status, Capacity, Files and
 * MinAppVersion to steer what the client is told.
 */
using FenneVo;
using GameServer;
using UnityEngine;
using UnityHost;
using Object = UnityEngine.Object;

// The title jobs: boot, terms and login, the server, character select, create, delete and slot buy.
[Collection("engine")]
public class TitleTests
{
    static bool Shown(string name) => GameSession.Shown(name);

    /// <summary>
    /// Reads the UI Text component on the object at path.
    /// </summary>
    static string Text(string path) => At(path).GetComponent<UnityEngine.UI.Text>().text;

    static GameObject At(string path) => Player.Commands.Find(path, out _);

    static string Popup => Object.FindObjectOfType<SystemPopUp>()?.txtSystem.text;

    /// <summary>
    /// Reads the common warning popup's text directly, without checking whether that popup is
    /// showing.
    /// </summary>
    static string Warning => PopupMgr.Instance.puCommonWarning.szText.text;

    static T Locked<T>(GameSession s, Func<T> read)
    {
        lock (s.Server.Sync)
            return read();
    }

    // A first run up to the login buttons.
    static void Title(GameSession s)
    {
        s.Boot();
        // Waits only for the login buttons; the terms popup may still be open over them.
        Assert.True(s.WaitUntil(() => Shown("CollectLoginBtn")), "login buttons\n" + s.Screen);
    }

    // A new guest (its account set up on the server) at the character select.
    static Account Select(GameSession s, Action<Account> setup = null)
    {
        Title(s);
        s.Run("click Btn_Guest");
        Assert.True(s.WaitUntil(() => Shown("ServerSelect")), "server panel\n" + s.Screen);
        // The guest login has just created the only account. Setup runs under the server lock and
        // before Start, so the change is already in place when the client starts.
        Account a = Locked(s, () => s.Server.Accounts.Values.Single());
        lock (s.Server.Sync)
            setup?.Invoke(a);
        s.Run("click Btn_Start");
        Assert.True(s.WaitUntil(() => PopupMgr.IsInstance && PopupMgr.Instance.IsOpenWindow(E_UI_Index.CHARACTERSELECT)), "character select\n" + s.Screen);
        return a;
    }

    static void Create(GameSession s, int slot, int job, string name)
    {
        // Job n is chosen with button Character(n-1), so job 1 is Character0. The wait ends once
        // the slot holds the new character and its model exists.
        s.Run("click Slot" + slot);
        s.Run("click Character" + (job - 1));
        s.Run("type CharacterCreateName " + name);
        s.Run("click UI_CharacterCreate(Clone)/Btn_Create");
        Assert.True(s.WaitUntil(() => CharacterStorage.MyCharacter.ContainsKey(slot) && CharacterMovement.Gamer != null), "created\n" + s.Screen);
    }

    [Fact]
    public void ANewGuestReadsTheDataAcceptsTheTermsAndLogsInByItselfNextTime()
    {
        using GameSession s = new GameSession();
        Title(s);
        // Boot has read the data tables: the gem item is known, and the card key range ends above
        // 10000.
        Assert.True(ItemData.GetData(ItemData.id_Gem, out _) && CardData.nEndCardKey > 10000);
        // With no notice file there is no notice popup.
        Assert.False(Shown("PoP_Notice"));
        Assert.Equal("1. This game is offered as it is.", Text("_LeftTextSoaScrollView/Text1"));

        // The close button shows only while both boxes are checked; closing needs both.
        s.Run("click LeftToggle");
        Assert.False(Shown("Go_BtnClose"));
        // Pressing base button 0 with only one box checked leaves the popup open.
        s.Run("press PoP_TermsandConditions.OnBaseButtonUp 0");
        Assert.NotNull(GameSession.Find<PoP_TermsandConditions>());
        s.Run("click RightToggle");
        Assert.True(Shown("Go_BtnClose"));
        s.Run("click LeftToggle");
        Assert.False(Shown("Go_BtnClose"));
        s.Run("click LeftToggle");
        s.Run("click Go_BtnClose");
        Assert.Null(GameSession.Find<PoP_TermsandConditions>());

        s.Run("click Btn_Guest");
        Assert.True(s.WaitUntil(() => Shown("ServerSelect")), s.Screen);
        Assert.Equal("1서버", Text("Txt_Server"));
        Assert.False(Shown("CollectLoginBtn"));
        string id = Locked(s, () => s.Server.Accounts.Keys.Single());
        // Guest login makes exactly one account, stores Had Login as 1 and uses the account's key
        // as the connectID.
        Assert.Equal((1, id), (PlayerPrefs.GetInt("Had Login"), NetworkScript.Instance.connectID));

        // A second boot logs in by itself from the saved prefs, shows neither the buttons nor the
        // terms, and creates no new account.
        s.Boot();
        Assert.True(s.WaitUntil(() => Shown("ServerSelect")), "auto login\n" + s.Screen);
        Assert.False(Shown("CollectLoginBtn") || GameSession.Find<PoP_TermsandConditions>() != null);
        Assert.Equal(id, Locked(s, () => s.Server.Accounts.Keys.Single()));
    }

    [Fact]
    public void GoogleLoginFindsTheSameAccountOnAnotherDevice()
    {
        using GameSession s = new GameSession();
        // Sets the id that PlayGamesPlatform reports for the local player; the finally block
        // restores the usual id for later tests.
        GooglePlayGames.PlayGamesPlatform.LocalPlayerId = "g-title";
        try
        {
            Title(s);
            s.Run("click Btn_Google");
            Assert.True(s.WaitUntil(() => Shown("ServerSelect")), s.Screen);
            string id = NetworkScript.Instance.connectID;
            Assert.Equal((int)com.zalronix.p2.OneMessage.InterType.INTER_GOOGLE, PlayerPrefs.GetInt("LoginType"));

            File.Delete(Path.Combine(s.Data, "PlayerPrefs.json"));   // a new device
            Title(s);
            s.Run("click Btn_Google");
            Assert.True(s.WaitUntil(() => Shown("ServerSelect")), s.Screen);
            // The same Google id with fresh prefs reaches the same connectID without creating a
            // second account.
            Assert.Equal((id, 1), (NetworkScript.Instance.connectID, Locked(s, () => s.Server.Accounts.Count)));
        }
        finally
        {
            GooglePlayGames.PlayGamesPlatform.LocalPlayerId = "local-player";
        }
    }

    [Fact]
    public void TheBootShowsTheNoticeFirstAndStopsForMaintenanceOrAnUpdate()
    {
        using GameSession s = new GameSession();
        // The built Resources tree is copied into a temp folder, so Notice.txt can be added
        // without touching the build output.
        string root = Directory.CreateTempSubdirectory("title-res-").FullName;
        try
        {
            foreach (string file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources"), "*", SearchOption.AllDirectories))
            {
                string to = Path.Combine(root, Path.GetRelativePath(Path.Combine(AppContext.BaseDirectory, "Resources"), file));
                Directory.CreateDirectory(Path.GetDirectoryName(to));
                File.Copy(file, to);
            }
            File.WriteAllText(Path.Combine(root, "Data", "Notice.txt"), "Servers rest on Monday.");
            s.Boot();
            // The root is switched after Boot is called, and the notice text still comes from the
            // copy.
            Engine.ResourcesRoot = root;
            Assert.True(s.WaitUntil(() => Shown("PoP_Notice")), s.Screen);
            Assert.Equal("Servers rest on Monday.", Text("Txt_Notice"));
            // Half a second later the login buttons are still held back by the notice; they appear
            // only once it is closed.
            s.Wait(0.5);
            Assert.False(Shown("CollectLoginBtn"));
            s.Run("click PoP_Notice/Btn_Close");
            Assert.True(s.WaitUntil(() => Shown("CollectLoginBtn")), s.Screen);
        }
        finally
        {
            // The copy is deleted even when an assertion fails.
            Directory.Delete(root, true);
        }

        // A State.txt of more than one character is shown and quits, before any login.
        s.Server.Files = Directory.CreateTempSubdirectory("title-files-").FullName;
        File.WriteAllText(Path.Combine(s.Server.Files, "State.txt"), "Maintenance until 10:00");
        s.Boot();
        Assert.True(s.WaitUntil(() => Popup == "Maintenance until 10:00"), s.Screen);
        // OK on the State.txt popup sets Engine.QuitRequested.
        s.Run("click Btn_Ok");
        Assert.True(Engine.QuitRequested);
        // Clearing Files means later boots find no State.txt.
        Directory.Delete(s.Server.Files, true);
        s.Server.Files = null;

        // A newer version in Patch.txt asks for the store and connects nowhere.
        s.Server.MinAppVersion = "1.0.1.b1";
        s.Boot();
        // Only the update popup's prefix is checked; the login buttons and the terms never appear.
        Assert.True(s.WaitUntil(() => Popup != null && Popup.StartsWith("업데이트 사항이")), s.Screen);
        s.Wait(0.5);
        Assert.False(Shown("CollectLoginBtn") || GameSession.Find<PoP_TermsandConditions>() != null);

        // An app newer in an earlier part (1.1.0.b1 against 1.0.1.b2) goes on to the login.
        string version = Engine.Version;
        // Parts compare in order: 1.1 beats 1.0 in the second part, so the minimum's later b2
        // doesn't matter. The finally block restores Engine.Version.
        Engine.Version = "1.1.0.b1";
        s.Server.MinAppVersion = "1.0.1.b2";
        try
        {
            s.Boot();
            Assert.True(s.WaitUntil(() => Shown("CollectLoginBtn")), "popup: " + Popup);
        }
        finally
        {
            Engine.Version = version;
        }
    }

    [Fact]
    public void TheServerListPicksTheServerAndAClosedOrFullOneSaysSo()
    {
        using GameSession s = new GameSession();
        Title(s);
        s.Run("click Btn_Guest");
        Assert.True(s.WaitUntil(() => Shown("ServerSelect")), s.Screen);
        s.Run("click Btn_ServerList");
        Assert.True(s.WaitUntil(() => Shown("Pop_ServerSelect(Clone)")), s.Screen);
        // The entry at Server2 is labelled 1 in both the recommended list and bundle 1. Picking it
        // closes the list and sets the server label.
        Assert.Equal("1", Text("recommandScroll/Server2/Text"));
        s.Run("click Bundle1");
        Assert.Equal("1", Text("serverListScroll/Server2/Text"));
        s.Run("click serverListScroll/Server2");
        Assert.False(Shown("Pop_ServerSelect(Clone)"));
        Assert.Equal("1서버", Text("Txt_Server"));

        // In maintenance the list won't take it and the start is refused.
        s.Server.Status = 3;
        s.Run("click Btn_ServerList");
        Assert.True(s.WaitUntil(() => Shown("Pop_ServerSelect(Clone)")), s.Screen);
        s.Run("click recommandScroll/Server2");
        Assert.Equal("점검 중입니다.", Popup);
        Assert.True(Shown("Pop_ServerSelect(Clone)"));
        s.Run("click Pop_ServerSelect(Clone)/Btn_Close");
        s.Run("click Btn_Start");
        Assert.True(s.WaitUntil(() => Popup == "서버 점검 중입니다."), s.Screen);
        Assert.True(GameSession.Find<MainScript>().buttonStart.interactable);

        // Full: a new account is turned away, one that played here gets in.
        s.Server.Status = 1;
        // With capacity 0 this account is turned away, and Btn_Ok clears each popup before the
        // next Start. Capacity 1 lets it in.
        s.Server.Capacity = 0;
        s.Run("click Btn_Ok");
        s.Run("click Btn_Start");
        Assert.True(s.WaitUntil(() => Popup != null && Popup.StartsWith("해당 서버는 허용인원을 초과")), s.Screen);
        s.Server.Capacity = 1;
        s.Run("click Btn_Ok");
        s.Run("click Btn_Start");
        Assert.True(s.WaitUntil(() => GameSession.Find<UI_CharacterSelect>() != null), s.Screen);
        // Back at capacity 0, a reboot and Start still reach character select, now that this
        // account has entered this server.
        s.Server.Capacity = 0;
        s.Boot();
        Assert.True(s.WaitUntil(() => Shown("ServerSelect")), s.Screen);
        s.Run("click Btn_Start");
        Assert.True(s.WaitUntil(() => GameSession.Find<UI_CharacterSelect>() != null), s.Screen);
    }

    [Fact]
    public void TheLastCharacterIsEnteredByItselfAndANewOneGoesToTheTutorialFirst()
    {
        using GameSession s = new GameSession();
        Select(s);
        Create(s, 0, 1, "Aria");
        Create(s, 1, 2, "Bram");
        s.Run("click Slot1");
        s.Run("click Btn_Start");
        // A new character's start loads InGameUI for the tutorial, and the server holds Bram, job
        // 2, in slot 1.
        Assert.True(s.WaitUntil(() => Scenes.Loaded.Contains("InGameUI")), "tutorial\n" + s.Screen);
        Assert.Equal(("Bram", 2), Locked(s, () => s.Server.Heroes.Where(h => h.Slot == 1).Select(h => (h.Name, h.Job)).Single()));

        lock (s.Server.Sync)
            s.Server.Accounts.Values.Single().Tutorial = -1L;
        s.Boot();
        Assert.True(s.WaitUntil(() => Shown("ServerSelect")), s.Screen);
        s.Run("click Btn_Start");
        Assert.True(s.WaitUntil(() => PopupMgr.IsInstance && PopupMgr.Instance.IsOpenWindow(E_UI_Index.LOBBY)), "lobby\n" + s.Screen);
        Assert.Equal(("Bram", "Lv.1 Bram"), (CharacterStorage.Current.name, Text("CharacterLevelName")));

        // A select reply for a slot the player has left meanwhile is ignored (the taps come before the reply).
        s.Run("click btn_Ok");   // the day's attendance
        // Lobby button 1 leads back to character select.
        Assert.Equal("", s.Run("press UI_Lobby.OnButtonUp 1"));
        s.Wait(1);
        // The three taps go straight through Player.Commands, back to back, so the reply for slot
        // 0 comes after Slot1 is chosen. The client stays in character select with Bram current.
        Player.Commands.Run("click Slot0");
        Player.Commands.Run("click Btn_Start");
        Player.Commands.Run("click Slot1");
        s.Wait(1);
        Assert.True(PopupMgr.Instance.IsOpenWindow(E_UI_Index.CHARACTERSELECT) && !PopupMgr.Instance.IsOpenWindow(E_UI_Index.LOBBY), s.Screen);
        Assert.Equal("Bram", CharacterStorage.Current.name);
    }

    [Fact]
    public void CreateWarnsOfANameOrJobItCantTakeAndWantsASlot()
    {
        using GameSession s = new GameSession();
        Select(s);
        s.Run("click Btn_Create");
        // Create with no slot chosen only shows a popup.
        Assert.Equal("슬롯을 선택해 주세요.", Popup);

        s.Run("click Slot0");
        UnityEngine.UI.Image create = At("UI_CharacterCreate(Clone)/Btn_Create").GetComponent<UnityEngine.UI.Image>();
        // The create button's image is enabled only while the name field is non-empty.
        Assert.False(create.enabled);
        s.Run("type CharacterCreateName Aria");
        Assert.True(create.enabled);
        s.Run("type CharacterCreateName ");
        Assert.False(create.enabled);
        s.Run("type CharacterCreateName ABCDEFGHIJKLMNOPQRS");
        // Names are cut to length: 19 Latin letters keep 16.
        Assert.Equal("ABCDEFGHIJKLMNOP", At("CharacterCreateName").GetComponent<UnityEngine.UI.InputField>().text);
        s.Run("type CharacterCreateName 가나다라마바사아자");
        // Nine Hangul syllables keep 8.
        Assert.Equal("가나다라마바사아", At("CharacterCreateName").GetComponent<UnityEngine.UI.InputField>().text);

        s.Run("type CharacterCreateName myadmin");
        s.Run("click UI_CharacterCreate(Clone)/Btn_Create");
        // A name the filter rejects raises the common warning and empties the field.
        Assert.Equal("사용할 수 없는 언어가 포함되어 있습니다.", Warning);
        Assert.Equal("", At("CharacterCreateName").GetComponent<UnityEngine.UI.InputField>().text);
        s.Run("click Pop_CommonWarning/Btn_Ok");

        s.Run("type CharacterCreateName Aria");
        s.Run("click UI_CharacterCreate(Clone)/Btn_Create");
        Assert.True(s.WaitUntil(() => CharacterStorage.MyCharacter.ContainsKey(0) && CharacterMovement.Gamer != null), s.Screen);
        s.Run("click Slot1");
        s.Run("click Character0");
        s.Run("type CharacterCreateName Bram");
        s.Run("click UI_CharacterCreate(Clone)/Btn_Create");
        // The same name is refused even in another slot with another job, and the server still
        // holds one hero.
        Assert.Equal("동일한 캐릭터가 존재합니다.\n 동일한 캐릭터는 생성 할 수 없습니다.", Warning);
        s.Wait(0.5);
        Assert.Equal(1, Locked(s, () => s.Server.Heroes.Count()));
    }

    [Fact]
    public void DeleteAsksFirstAndASlotIsBoughtWithGemsNextInLine()
    {
        using GameSession s = new GameSession();
        // The account starts with one open slot.
        Account a = Select(s, x => x.SlotCount = 1);
        Create(s, 0, 1, "Aria");
        s.Run("click Btn_Delete");
        Assert.Equal("캐릭터를 삭제 하시겠습니까?", Popup);
        s.Run("click Btn_Cancel");
        s.Wait(0.5);
        s.Run("click Btn_Delete");
        s.Run("click Btn_Ok");
        Assert.True(s.WaitUntil(() => !CharacterStorage.MyCharacter.ContainsKey(0)), s.Screen);
        Assert.Equal(0, Locked(s, () => a.Slots.Count));
        // OK removes the hero on both the client and the server, and the slot's label becomes
        // empty.
        Assert.Equal("", Text("Slot0/Text"));

        // A locked slot offers the next one: slot 1 at 500 gems, more than the 100 there are.
        s.Run("click Slot2");
        Assert.True(PopupMgr.Instance.IsOpenPopup(E_UI_Index.CHARACTERSLOTBUY));
        Assert.Equal(("500", "100"), (Text("NeedCashText"), Text("NowCashText")));
        s.Run("click Pop_CharacterSlotBuy/Btn_Ok");
        Assert.Equal("보석이 부족 합니다.", Warning);
        s.Wait(0.5);
        // After the refusal, the server's slot count and its 100 cash are unchanged.
        Assert.Equal((1, 100L), Locked(s, () => (a.SlotCount, a.Cash)));

        s.Run("click Pop_CommonWarning/Btn_Ok");
        // Gems are raised to 600 on both the client and the server so the two agree before the
        // second try.
        CharacterStorage.SetGem(600);
        lock (s.Server.Sync)
            a.Cash = 600;
        s.Run("click Slot2");
        s.Run("click Pop_CharacterSlotBuy/Btn_Ok");
        Assert.True(s.WaitUntil(() => CharacterStorage.openSlotCnt == 2), s.Screen);
        // The buy costs 500, so 600 becomes 100 on the server and in CharacCache, and two slots
        // are open with the new one empty.
        Assert.Equal((2, 100L, 100L), Locked(s, () => (a.SlotCount, a.Cash, CharacterStorage.CharacCache)));
        Assert.Equal("", Text("Slot1/Text"));

        // Past the third slot there is nothing to buy.
        s.Run("click Slot3");
        Assert.False(PopupMgr.Instance.IsOpenPopup(E_UI_Index.CHARACTERSLOTBUY));
        // Slot3 opens no buy popup, only the warning that the slot count is at its maximum.
        Assert.Equal("캐릭터 슬롯 오픈 갯수가 최대 입니다.", Warning);
    }
}
