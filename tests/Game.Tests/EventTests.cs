/*
 * Drives achievements, the event window and daily attendance through the player's commands, and
 * checks each result twice: on the screen and in the server's state. Achievement progress the
 * client cannot earn in these flows, such as counts 708, 805 and 904, is written into the server's
 * state under its lock before Enter, so the client reads it on entry. Rewards come back as mail,
 * so each claim is confirmed by waiting on CharacterStorage.PostList and then reading the hero's
 * compensationCount and Mails.
 */
using com.zalronix.p2;
using FenneVo;
using static SocialTests;
using T = com.zalronix.p2.OneMessage.Type;

// Achievements, events and daily attendance, through the player's commands; the progress the
// server holds is set in its own state where no screen of these jobs counts it.
[Collection("engine")]
public class EventTests
{
    [Fact]
    public void AFriendRequestCountsAnAchievementWhoseRewardComesByMail()
    {
        using GameSession s = new GameSession();
        Lobby(s, 1, "Ann");
        // Bob must exist as a second client on the server, or the name search would find no one.
        new Peer(s, "Bob");
        GameServer.Hero me = Me(s);
        // Lobby button 5 opens the friend window, where the Search radio tab holds the name field.
        s.Run("press UI_Lobby.OnButtonUp 5");
        s.Run("click RadioGroup/Search");
        s.Run("type SearchName Bob");
        s.Run("click Btn_Search");
        Assert.True(s.WaitUntil(() => Names("Recommended").SequenceEqual(["Bob"])), s.Screen);
        s.Run("click Recommended/Player1/Add");
        Assert.True(s.WaitUntil(() => s.Screen.Contains("Title \"Reaching Out\"")), s.Screen);
        // The server works on its own threads, so its state is read under Sync.
        lock (s.Server.Sync)
            Assert.Equal(1, me.Account.Achieve[600].count);
        // The alarm is let close first, so it is not over the buttons pressed next.
        Assert.True(s.WaitUntil(() => !PopupMgr.Instance.puAchievementAlarm.gameObject.activeSelf), s.Screen);

        s.Run("click Btn_Back");
        // Lobby button 4 opens the achievement window.
        s.Run("press UI_Lobby.OnButtonUp 4");
        s.Run("click UI_AchieveMent/Tab4");
        Assert.True(s.WaitUntil(() => s.Screen.Contains("\"Reaching Out\"") && s.Screen.Contains("\"1 / 1\"")), s.Screen);
        Player.Commands.Run("click Row1/Reward");   // until the reply the claim is in flight (kind 3), not claimable again
        // Player.Commands.Run steps no frame, unlike s.Run, so the reply can't have arrived yet
        // and the in-flight kind is still readable here.
        Assert.Equal(3, AchievemenInfoManager.GetInstance().GetAllAchievementInfo_Key(600)[0].nProgressKind);
        Assert.True(s.WaitUntil(() => CharacterStorage.PostList.Any(p => p.Title == "Achievement reward")), s.Screen);
        lock (s.Server.Sync)
            Assert.Equal((1, 1000), (me.Account.Achieve[600].compensationCount, me.Mails.Single().Content.Single().value));
    }

    static bool Enabled(string path) => Player.Commands.Find(path, out _).GetComponent<UnityEngine.UI.Image>().enabled;

    [Fact]
    public void OnlyReachedStepsAreClaimedAndTheDailyEventDoublesTheirReward()
    {
        using GameSession s = new GameSession();
        Lobby(s, 1, "Ann");
        GameServer.Hero me = Me(s);
        lock (s.Server.Sync)
        {
            // Set before Enter, so the client reads these counts when it enters.
            me.Account.Achieve[708].count = 1;
            me.Account.Achieve[805].count = 5;
        }
        Enter(s);
        s.Run("press UI_Lobby.OnButtonUp 4");
        Assert.True(s.WaitUntil(() => s.Screen.Contains("\"Daily Adventure\"")), s.Screen);
        // The daily step shows 2000, twice the 1000 that the weekly claim later mails, because the
        // daily event doubles it.
        Assert.Contains("Text \"2000\"", s.Screen);
        Assert.True(Enabled("Row1/RewardX2"));
        s.Run("click Row1/Reward");
        Assert.True(s.WaitUntil(() => CharacterStorage.PostList.Count == 1), s.Screen);
        s.Run("click UI_AchieveMent/Tab1");
        Assert.True(s.WaitUntil(() => s.Screen.Contains("\"Weekly Counter\"")), s.Screen);
        // The weekly tab gets no doubling, so its X2 mark is off.
        Assert.False(Enabled("Row1/RewardX2"));
        s.Run("click Row1/Reward");
        s.Run("click UI_AchieveMent/Tab2");
        Assert.True(s.WaitUntil(() => s.Screen.Contains("\"Adventurer II\"") && s.Screen.Contains("\"0 / 1\"")), s.Screen);
        // This step stands at 0 / 1 and shows no reward; the click after it must not add a post.
        Assert.DoesNotContain("Text \"1000\"", s.Screen);
        s.Run("click Row1/Reward");
        Assert.True(s.WaitUntil(() => CharacterStorage.PostList.Count == 2), s.Screen);
        // Gives any stray reply to the unreached claim time to arrive before the server is
        // checked.
        s.Wait(1);
        lock (s.Server.Sync)
        {
            // Daily mail first, then weekly; achievement 500 stays unclaimed.
            Assert.Equal([2000, 1000], me.Mails.Select(m => m.Content.Single().value));
            Assert.Equal((1, 1, 0), (me.Account.Achieve[708].compensationCount, me.Account.Achieve[805].compensationCount, me.Account.Achieve[500].compensationCount));
        }
    }

    [Fact]
    public void TheEventWindowListsTheRunningEventAndClaimsItsMission()
    {
        using GameSession s = new GameSession();
        Lobby(s, 1, "Ann");
        GameServer.Hero me = Me(s);
        lock (s.Server.Sync)
            me.Account.Achieve[904].count = 1;
        Enter(s);
        UI_Lobby lobby = GameSession.Find<UI_Lobby>();
        Assert.True(lobby.TrBtnEvent.gameObject.activeSelf);
        // No event image is raised on entry.
        Assert.DoesNotContain(lobby.GoEvent, go => go.activeSelf);

        // Lobby button 11 opens the event window.
        s.Run("press UI_Lobby.OnButtonUp 11");
        Assert.True(s.WaitUntil(() => s.Screen.Contains("\"Normal Mode Event\"")), s.Screen);
        string title = Player.Commands.Find("Kind1/Title", out _).GetComponent<UnityEngine.UI.Text>().text;
        // On opening, the first kind is the selected one.
        Assert.Equal(title, Player.Commands.Find("Selected/Title", out _).GetComponent<UnityEngine.UI.Text>().text);
        Assert.Contains("Text \"1 / 1\"", s.Screen);
        s.Run("click Mission1/Claim");
        Assert.True(s.WaitUntil(() => Enabled("Mission1/Completion")), s.Screen);
        lock (s.Server.Sync)
            Assert.Equal((1, 1000), (me.Account.Achieve[904].compensationCount, me.Mails.Single().Content.Single().value));
        Assert.Contains("Claim [button off]", s.Screen);
    }

    [Fact]
    public void AttendanceIsShownOnTheDaysFirstSelectOnly()
    {
        using GameSession s = new GameSession();
        Lobby(s, 1, "Ann");
        GameServer.Hero me = Me(s);
        lock (s.Server.Sync)
            me.AttendDay--;
        Enter(s, false);
        Pop_AttendanceCheck sheet = GameSession.Find<Pop_AttendanceCheck>();
        Assert.True(PopupMgr.Instance.IsOpenPopup(E_UI_Index.ATTENDANCECHECK), s.Screen);
        Assert.Equal(2, AchievemenInfoManager.GetInstance().indexAttendace);
        Assert.Equal("Day1", sheet.ChekcProduction.transform.parent.name);
        s.Run("click btn_Ok");
        Assert.False(PopupMgr.Instance.IsOpenPopup(E_UI_Index.ATTENDANCECHECK));
        lock (s.Server.Sync)
            Assert.Equal(2, me.Attendance);

        // A second entry on the same day shows no popup and leaves Attendance at 2.
        Enter(s, false);
        s.Wait(1);
        Assert.False(PopupMgr.Instance.IsOpenPopup(E_UI_Index.ATTENDANCECHECK), s.Screen);
        lock (s.Server.Sync)
            Assert.Equal(2, me.Attendance);
    }

    [Fact]
    public void TheNextDaysAttendanceStartsTheDailyAchievementsOver()
    {
        using GameSession s = new GameSession();
        Lobby(s, 1, "Ann");
        GameServer.Hero me = Me(s);
        lock (s.Server.Sync)
        {
            // The daily step was reached and claimed yesterday; the new day's attendance clears
            // both numbers.
            me.Account.Achieve[708].count = me.Account.Achieve[708].compensationCount = 1;
            me.Account.Achieve[805].count = 5;
            me.AttendDay--;
        }
        Enter(s);
        // The weekly count 805 is cleared only when the day is a Thursday, so both checks below
        // branch on it.
        bool thursday = DateTime.Now.DayOfWeek == DayOfWeek.Thursday;
        s.Run("press UI_Lobby.OnButtonUp 4");
        Assert.True(s.WaitUntil(() => s.Screen.Contains("\"Daily Adventure\"") && s.Screen.Contains("\"0 / 1\"")), s.Screen);
        s.Run("click UI_AchieveMent/Tab1");
        Assert.True(s.WaitUntil(() => s.Screen.Contains(thursday ? "\"0 / 5\"" : "\"5 / 5\"")), s.Screen);
        lock (s.Server.Sync)
            Assert.Equal((0, 0, thursday ? 0 : 5), (me.Account.Achieve[708].count, me.Account.Achieve[708].compensationCount, me.Account.Achieve[805].count));
    }
}
