/*
 * Runs the game client through its own screens with Player commands against an in-process
 * GameServer owned by GameSession, while each Peer is an extra player speaking the protocol
 * directly. Lobby and Enter take the client's player into the lobby, and Me finds that player's
 * hero on the server. The tests then cover friend requests, search, gifts and deletion, chat
 * channels, notices and mail, asserting both the rendered Screen text and the server's records;
 * the server's data is always read or changed under s.Server.Sync.
 */
using com.zalronix.p2;
using FenneVo;
using T = com.zalronix.p2.OneMessage.Type;

// Friends, chat and notices, and the mailbox: the player under test goes through the game's own
// screens by the player's commands; a second player is a raw connection with the project's Connector.
[Collection("engine")]
public class SocialTests
{
    // A second player: guest login, a new character of its own, selected; its replies and pushes are kept.
    internal sealed class Peer
    {
        /// <summary>
        /// Filled through the connector's callback; Wait calls PopMessage before each look, so that
        /// is when new messages show up here.
        /// </summary>
        public readonly List<OneMessage> Got = new List<OneMessage>();
        public readonly GameServer.Hero Hero;
        readonly Connector connector;
        /// <summary>
        /// Stays false until the session key is set, so the version check is written in plain text
        /// and everything after it encrypted.
        /// </summary>
        bool keyed;

        public Peer(GameSession s, string name, int job = 2)
        {
            // Got.Add is the message callback, so every reply and push is kept in arrival order.
            connector = new Connector("127.0.0.1", s.Server.Port, Got.Add);
            // The version check comes first because its reply carries the key.
            string key = Ask(new OneMessage { type = T.VERSION_CHECK, versionCheck = new OneMessage.VersionCheck { version = UnityEngine.Application.version } }, T.VERSION_CHECK_RESULT).versionCheckResult.decodeKey;
            connector.SetEncryptionkey(key);
            keyed = true;
            // A guest login with the name as id; the server returns the account id that the
            // following requests use.
            string id = Ask(new OneMessage { type = T.ACCOUNT_CHECK, accountCheck = new OneMessage.AccountCheck { interType = OneMessage.InterType.INTER_NONE, id = name } }, T.ACCOUNT_CHECK_RESULT).accountCheckResult.id;
            Ask(new OneMessage { type = T.USER_CHECK, userCheck = new OneMessage.UserCheck { id = id } }, T.USER_CHECK_RESULT);
            Ask(new OneMessage { type = T.CHARACTER_CREATE, characterCreate = new OneMessage.CharacterCreate { job = job, name = name } }, T.CHARACTER_CREATE_RESULT);
            Ask(new OneMessage { type = T.CHARACTER_SELECT, characterSelect = new OneMessage.CharacterSelect() }, T.CHARACTER_SELECT_RESULT);
            // The character just created is the account's first slot.
            lock (s.Server.Sync)
                Hero = s.Server.Accounts[id].Slots[0];
        }

        public void Send(OneMessage m) => connector.Write(m, false, keyed);

        // Sends and waits for the reply of the given type (the engine runs on meanwhile: its pushes come too).
        public OneMessage Ask(OneMessage m, T reply)
        {
            // The count is taken before sending, so an older message of the same type is not
            // mistaken for the reply.
            int seen = Got.Count;
            Send(m);
            return Wait(reply, seen);
        }

        // The first message of the type from the given index on.
        public OneMessage Wait(T type, int from = 0)
        {
            // Up to 500 tries 5 ms apart; stepping the engine keeps the client under test running
            // while this player waits.
            for (int i = 0; i < 500; i++)
            {
                connector.PopMessage();
                // Only messages from index from onward are searched.
                OneMessage found = Got.Skip(from).FirstOrDefault(x => x.type == type);
                if (found != null)
                    return found;
                UnityHost.Engine.Step();
                Thread.Sleep(5);
            }
            // The exception names the type that never came, which identifies the stalled step.
            throw new TimeoutException("no " + type);
        }

        public OneMessage.UUID Uid(GameServer.Hero h) => new OneMessage.UUID { uid1 = h.Uid1, uid2 = h.Uid2 };
    }

    // Boots the client, a guest with one character of the job (tutorials done) standing in the lobby.
    internal static void Lobby(GameSession s, int job, string name)
    {
        // Engine log lines go to the player's command log, from which the lobby check's failure
        // message draws its errors.
        UnityHost.Engine.Log = Player.Commands.Log;
        s.CreateGuest(job, name);
        lock (s.Server.Sync)
            foreach (GameServer.Account account in s.Server.Accounts.Values)
                account.Tutorial = -1L;
        Enter(s);
    }

    // Boots the client again: the guest logs in and selects its first character; the lobby opens, the
    // attendance sheet (if the day's first) is confirmed.
    internal static void Enter(GameSession s, bool attend = true)
    {
        s.Boot();
        // The guest's automatic login ends on the server selection screen.
        Assert.True(s.WaitUntil(() => GameSession.Shown("ServerSelect")), "auto login\n" + s.Screen);
        s.Run("press MainScript.OnButtonUp 0");
        Assert.True(s.WaitUntil(() => GameSession.Find<CharacterMovement>() != null), "character list\n" + s.Screen);
        // Selects character slot 0, then presses the select screen's button 4.
        s.Run("press UI_CharacterSelect.OnSelectUp 0");
        s.Run("press UI_CharacterSelect.OnButtonUp 4");
        // The failure message includes the screen dump and any errors collected from the log.
        Assert.True(s.WaitUntil(() => PopupMgr.IsInstance && PopupMgr.Instance.IsOpenWindow(E_UI_Index.LOBBY)), "lobby\n" + s.Screen + Player.Commands.TakeErrors());
        if (attend)
            s.Run("press Pop_AttendanceCheck.OnOkButtonUp");
    }

    internal static GameServer.Hero Me(GameSession s)
    {
        // Looks the hero up by the client's current character name, so the name must be unique
        // among the server's heroes.
        lock (s.Server.Sync)
            return s.Server.Heroes.First(h => h.Name == CharacterStorage.Current.name);
    }

    [Fact]
    public void FriendsAreRequestedAcceptedGiftedAndDeleted()
    {
        using GameSession s = new GameSession();
        Lobby(s, 1, "Ann");
        Peer bob = new Peer(s, "Bob"), cid = new Peer(s, "Cid", 3);
        GameServer.Hero ann = Me(s);
        // Cid's request is already waiting before Ann opens the friends screen.
        cid.Ask(new OneMessage { type = T.FRIEND_REQUEST, friendRequest = cid.Uid(ann) }, T.FRIEND_REQUEST_RESULT);

        s.Run("press UI_Lobby.OnButtonUp 5");
        s.Run("click RadioGroup/Search");
        // Names appear as name#…; the leading quote anchors the match at the start of the text in
        // the screen dump.
        Assert.True(s.WaitUntil(() => s.Screen.Contains("\"Cid#")), s.Screen);
        s.Run("type SearchName Bob");
        s.Run("click Btn_Search");
        Assert.True(s.WaitUntil(() => s.Screen.Contains("\"Bob#")), s.Screen);
        // Adding the first search result must leave Ann in Bob's pending requests on the server.
        s.Run("click Recommended/Player1/Add");
        Assert.True(s.WaitUntil(() => { lock (s.Server.Sync) return bob.Hero.Requests.Contains(ann); }), s.Screen);
        bob.Ask(new OneMessage { type = T.FRIEND_ACCEPT, friendAccept = bob.Uid(ann) }, T.FRIEND_ACCEPT_RESULT);
        // Ann accepts Cid's request on screen, while Bob accepted Ann's request over the protocol
        // just above.
        s.Run("click Requests/Request1/Accept");
        // Accepting must make the friendship mutual on the server.
        Assert.True(s.WaitUntil(() => { lock (s.Server.Sync) return ann.Friends.Contains(cid.Hero) && cid.Hero.Friends.Contains(ann); }), s.Screen);

        s.Run("click RadioGroup/Friends");
        Assert.True(s.WaitUntil(() => s.Screen.Contains("\"Bob#") && s.Screen.Contains("\"Cid#") && s.Screen.Contains("Total \"2\"")), s.Screen);
        s.Run("click List/Friend1/Gift");
        // After sending a gift the button is switched off.
        Assert.True(s.WaitUntil(() => s.Screen.Contains("Gift [button off]")), s.Screen);
        // The first friend in the client's list is the one that was gifted and is about to be
        // deleted.
        string first = CharacterStorage.Current.List_Firend[0].strName;
        lock (s.Server.Sync)
            Assert.Equal(10, s.Server.Heroes.First(h => h.Name == first).Friendship);
        s.Run("click List/Friend1/Delete");
        Assert.True(s.WaitUntil(() => s.Screen.Contains("Total \"1\"")), s.Screen);
        lock (s.Server.Sync)
            Assert.Equal(1, ann.Friends.Count);
        Assert.DoesNotContain("\"" + first + "#", s.Screen);
    }

    /// <summary>
    /// Reads the Text components named "Name" under the list, skips empty ones and keeps the part
    /// before '#'.
    /// </summary>
    internal static string[] Names(string list) => Player.Commands.Find(list, out _).GetComponentsInChildren<UnityEngine.UI.Text>()
        .Where(t => t.name == "Name" && t.text != "").Select(t => t.text.Split('#')[0]).ToArray();

    [Fact]
    public void SearchLeavesOutOwnFriendsAndRequestersAndAnEmptyNameIsNotSent()
    {
        using GameSession s = new GameSession();
        Lobby(s, 1, "Xan");
        Peer bob = new Peer(s, "Xbob"), cid = new Peer(s, "Xcid", 3);
        // Xdan and Yed have no link to Xan; Yed also does not start with X.
        new Peer(s, "Xdan");
        new Peer(s, "Yed", 3);
        GameServer.Hero me = Me(s);
        // Xbob is made a friend directly on the server, on both sides.
        lock (s.Server.Sync)
        {
            me.Friends.Add(bob.Hero);
            bob.Hero.Friends.Add(me);
        }
        cid.Ask(new OneMessage { type = T.FRIEND_REQUEST, friendRequest = cid.Uid(me) }, T.FRIEND_REQUEST_RESULT);
        s.Run("press UI_Lobby.OnButtonUp 5");
        Assert.True(s.WaitUntil(() => s.Screen.Contains("\"Xbob#")), s.Screen);
        s.Run("click RadioGroup/Search");
        // With Xbob a friend and Xcid a requester, the recommendations hold only Xdan and Yed.
        Assert.True(s.WaitUntil(() => Names("Requests").SequenceEqual(["Xcid"]) && Names("Recommended").Length == 2), s.Screen);

        s.Run("type SearchName X");
        s.Run("click Btn_Search");
        // The search "X" also matches Xan, Xbob and Xcid, yet only Xdan may be listed.
        Assert.True(s.WaitUntil(() => Names("Recommended").SequenceEqual(["Xdan"])), s.Screen);
        s.Run("type SearchName");
        s.Run("click Btn_Search");
        // An empty search sends nothing, so after waiting the list is unchanged.
        s.Wait(1);
        Assert.Equal(["Xdan"], Names("Recommended"));

        // Rejecting a request clears it both on screen and on the server.
        s.Run("click Requests/Request1/Reject");
        Assert.True(s.WaitUntil(() => Names("Requests").Length == 0), s.Screen);
        lock (s.Server.Sync)
            Assert.Empty(me.Requests);
    }

    [Fact]
    public void ChatJoinsAChannelAndTradesLinesWithAnotherPlayer()
    {
        using GameSession s = new GameSession();
        Lobby(s, 1, "Ann");
        Peer bob = new Peer(s, "Bob");
        bob.Ask(new OneMessage { type = T.CHANNEL_JOIN, channelJoin = new OneMessage.ChannelJoin { number = 7 } }, T.CHANNEL_JOIN_RESULT);
        // Waits for Bob's own line to come back as a CHAT message.
        bob.Ask(new OneMessage { type = T.CHAT, chat = new OneMessage.Chat { name = "Bob", text = "hi" } }, T.CHAT);

        s.Run("press TopPlayerInfo.OnButtonUp 10");
        // The chat window opens on channel 1.
        Assert.Contains("\"Channel 1\"", s.Screen);
        s.Run("type Input_channel 7");
        s.Run("click Btn_Join");
        // Joining channel 7 must also show the line Bob sent before Ann joined.
        Assert.True(s.WaitUntil(() => s.Screen.Contains("\"Channel 7\"") && s.Screen.Contains("\"Bob : hi\"")), s.Screen);
        int seen = bob.Got.Count;
        // Typing into the field sends the line without a button press.
        s.Run("type Input_Field hello");
        OneMessage line = bob.Wait(T.CHAT, seen);
        Assert.Equal(("Ann", "hello"), (line.chat.name, line.chat.text));
        Assert.True(s.WaitUntil(() => s.Screen.Contains("\"Ann : hello\"")), s.Screen);
        s.Run("click Btn_Close");
        Assert.False(PopupMgr.Instance.IsOpenPopup(E_UI_Index.CHATING), s.Screen);
    }

    [Fact]
    public void ChannelsAreClampedAndEmptyLinesAreNotSent()
    {
        using GameSession s = new GameSession();
        Lobby(s, 1, "Ann");
        Peer bob = new Peer(s, "Bob");
        bob.Ask(new OneMessage { type = T.CHANNEL_JOIN, channelJoin = new OneMessage.ChannelJoin { number = 100 } }, T.CHANNEL_JOIN_RESULT);
        s.Run("press TopPlayerInfo.OnButtonUp 10");
        s.Run("type Input_channel 250");
        // A typed 250 is clamped to 100 in the input field.
        Assert.Contains("Input_channel [input \"100\"]", s.Screen);
        s.Run("click Btn_Join");
        Assert.True(s.WaitUntil(() => s.Screen.Contains("\"Channel 100\"")), s.Screen);
        int seen = bob.Got.Count;
        // The empty line must not be sent, so the first line Bob gets after seen is "bye".
        s.Run("type Input_Field");
        s.Run("type Input_Field bye");
        Assert.Equal("bye", bob.Wait(T.CHAT, seen).chat.text);
    }

    [Fact]
    public void PublicChatIsANoticeAndNoticeChatRunsInTheTopBar()
    {
        using GameSession s = new GameSession();
        Lobby(s, 1, "Ann");
        s.Server.PublicNotice("Server restarts at six");
        Assert.True(s.WaitUntil(() => s.Screen.Contains("\"Server restarts at six\"")), s.Screen);
        s.Server.Notice("Double gold this weekend", 1);
        Assert.True(s.WaitUntil(() => GameSession.Find<TopPlayerInfo>().chatText.text == "Double gold this weekend", 60), s.Screen);
    }

    [Fact]
    public void MailFromTheServerIsReadOneByOneAndAllAtOnce()
    {
        using GameSession s = new GameSession();
        Lobby(s, 1, "Ann");
        GameServer.Hero me = Me(s);
        // Balances are noted before the mail is paid out.
        long gold = CharacterStorage.CharacGold, gems = CharacterStorage.CharacCache;
        s.Server.Mail("Ann", 10);
        s.Server.Mail("Ann", 2);
        // Booting again makes the client load the mailbox at login.
        Enter(s);
        Assert.True(s.WaitUntil(() => CharacterStorage.PostList.Count == 2), s.Screen);

        s.Run("press UI_Lobby.OnButtonUp 10");
        Assert.True(s.WaitUntil(() => s.Screen.Contains("\"Boss combat reward\"") && s.Screen.Contains("\"Achievement gems\"")), s.Screen);
        // Button names are 1-based, so the list index is shifted by one.
        int slot = CharacterStorage.PostList.FindIndex(p => p.Title == "Boss combat reward") + 1;
        s.Run("click buttons" + slot);
        // Reading the boss reward opens the obtain popup showing 5000 and 50, and the gold arrives
        // at once.
        Assert.True(s.WaitUntil(() => PopupMgr.Instance.IsOpenPopup(E_UI_Index.OBTAINITEM) && s.Screen.Contains("\"5000\"") && s.Screen.Contains("\"50\"")), s.Screen);
        Assert.Equal(gold + 5000, CharacterStorage.CharacGold);
        s.Run("click Btn_Ok");
        s.Run("click Btn_AllRead");
        // Read all takes the remaining gem mail and adds its 20 gems.
        Assert.True(s.WaitUntil(() => CharacterStorage.PostList.Count == 0 && CharacterStorage.CharacCache == gems + 20), s.Screen);
        lock (s.Server.Sync)
            Assert.Equal((gold + 5000, gems + 20, 0), (me.Account.Gold, me.Account.Cash, me.Mails.Count));
        Assert.DoesNotContain("\"Achievement gems\"", s.Screen);
        s.Run("click Btn_Ok");
        s.Run("click Btn_Close");
        Assert.False(PopupMgr.Instance.IsOpenPopup(E_UI_Index.POST), s.Screen);
    }

    [Fact]
    public void ExpiredMailIsDroppedWithAWarning()
    {
        using GameSession s = new GameSession();
        Lobby(s, 1, "Ann");
        long gold = CharacterStorage.CharacGold;
        // The third argument is in days: 2/86400 is two seconds.
        s.Server.Mail("Ann", 1, 2.0 / 86400);
        Assert.True(s.WaitUntil(() => CharacterStorage.PostList.Count == 1), s.Screen);
        s.Run("press UI_Lobby.OnButtonUp 10");
        Assert.True(s.WaitUntil(() => s.Screen.Contains("\"Achievement reward\"")), s.Screen);
        // Waits past the two-second lifetime before the mail is opened.
        Thread.Sleep(2500);
        s.Run("click buttons1");
        Assert.True(PopupMgr.Instance.IsOpenPopup(E_UI_Index.COMMONWARNING), s.Screen);
        Assert.Empty(CharacterStorage.PostList);
        s.Wait(1);
        // Expired mail pays nothing.
        Assert.Equal(gold, CharacterStorage.CharacGold);
    }

    [Fact]
    public void TheMailboxIsAskedForAgainAtFive()
    {
        using GameSession s = new GameSession();
        Lobby(s, 1, "Ann");
        GameServer.Hero me = Me(s);
        lock (s.Server.Sync)
            me.Mails.Add(new GameServer.Mail { Uid = 1, PostId = 2, Content = [new OneMessage.CommenContent { id = ItemData.id_Gem, value = 20 }], Ends = DateTime.UtcNow.AddDays(1) });
        s.Wait(2);
        Assert.Empty(CharacterStorage.PostList);
        // The day turns: the refresh time GlobalController waits for has passed.
        typeof(GlobalController).GetField("nextRefreshTicks", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(GlobalController.Instance, GlobalController.NowTicks - 1);
        Assert.True(s.WaitUntil(() => CharacterStorage.PostList.Count == 1), s.Screen);
        // PostId 2 has the title "Achievement gems", the same as the Mail(…, 2) used in the mail
        // test.
        Assert.Equal("Achievement gems", CharacterStorage.PostList[0].Title);
    }
}
