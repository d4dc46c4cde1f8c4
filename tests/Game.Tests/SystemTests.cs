/*
 * Drives the running game client through its options popup and system dialogs with GameSession
 * commands, then checks both the client UI and the in-process server's state. Each test starts a
 * fresh session and reaches the lobby. It opens Pop_Option on a tab through Options, then clicks,
 * types or presses keys by object path and waits for the screen that follows. Server collections
 * are read only inside Locked, which holds Server.Sync so the reads don't race the server. Again
 * reboots the client with the saved PlayerPrefs, so settings and login carry over between boots
 * within one test.
 */
using FenneVo;
using GameServer;
using UnityEngine;
using UnityHost;
using Object = UnityEngine.Object;

// The options and system jobs (N1-N3): Pop_Option and its account, coupon, withdrawal and help popups, the
// system dialogs, the back key, quit and the bug report.
[Collection("engine")]
public class SystemTests
{
    static bool Shown(string name) => GameSession.Shown(name);

    /// <summary>
    /// Looks up a GameObject by the same path syntax the click and type commands use, discarding
    /// Find's second result.
    /// </summary>
    static GameObject At(string path) => Player.Commands.Find(path, out _);

    /// <summary>
    /// Text of the first SystemPopUp in the scene, or null when there is none; the quit test uses
    /// the null to see that the dialog has closed.
    /// </summary>
    static string Popup => Object.FindObjectOfType<SystemPopUp>()?.txtSystem.text;

    static bool On(string path) => At(path).GetComponent<UnityEngine.UI.Toggle>().isOn;

    /// <summary>
    /// Runs read while holding Server.Sync and returns its value from inside the lock, so counts,
    /// mails and request lists are read as one consistent snapshot.
    /// </summary>
    static T Locked<T>(GameSession s, Func<T> read)
    {
        lock (s.Server.Sync)
            return read();
    }

    /// <summary>
    /// Opens the options popup through button 11 of the top player info, then picks a tab. Here tab
    /// 0 holds the setting toggles, 1 the account and 2 the coupon, withdrawal, help, terms and
    /// report buttons.
    /// </summary>
    static void Options(GameSession s, int tab)
    {
        s.Run("press TopPlayerInfo.OnButtonUp 11");
        s.Run("click Tab" + tab);
    }

    // The player quits (PlayerPrefs saved) and starts again: the auto login takes the last character to the lobby.
    static void Again(GameSession s)
    {
        // Prefs are flushed before Boot so the restarted client reads the toggles and login
        // written in this run.
        PlayerPrefs.Save();
        s.Boot();
        Assert.True(s.WaitUntil(() => Shown("ServerSelect")), s.Screen);
        s.Run("click Btn_Start");
        // Waiting also for IsEventEnable keeps later clicks from arriving before the lobby accepts
        // input.
        Assert.True(s.WaitUntil(() => PopupMgr.IsInstance && PopupMgr.Instance.IsOpenWindow(E_UI_Index.LOBBY) && PopupMgr.Instance.IsEventEnable()), "lobby\n" + s.Screen);
    }

    [Fact]
    public void OptionsAreKeptInPlayerPrefsWithZeroForOn()
    {
        using GameSession s = new GameSession();
        s.ToLobby();
        Options(s, 0);
        // Every toggle starts on, and in the alpha group Alpha2 is the default choice.
        Assert.True(On("Settings/Sfx") && On("Settings/Music") && On("Settings/Vibration") && On("Settings/Push") && On("Settings/Alpha2"));
        s.Run("click Settings/Music");
        s.Run("click Settings/Push");
        s.Run("click Settings/Alpha1");
        // Storage is inverted: Music and Push, now off, are stored as 1, and Sfx, still on, as 0.
        // Choosing Alpha1 stores 0.235.
        Assert.Equal((1, 0, 1, 0.235f), (PlayerPrefs.GetInt("Option_BGM"), PlayerPrefs.GetInt("Option_SoundEffects"), PlayerPrefs.GetInt("Option_PushNotifications"), PlayerPrefs.GetFloat("Option_ControllerAlpha")));
        s.Run("click Pop_Option(Clone)/Btn_Close");
        Assert.False(Shown("Pop_Option(Clone)"));

        Again(s);
        Options(s, 0);
        // After the reboot the toggles are rebuilt from the stored values, and Define.musicOn
        // follows the stored 1 as false.
        Assert.True(!On("Settings/Music") && !On("Settings/Push") && On("Settings/Sfx") && On("Settings/Alpha1"));
        Assert.False(Define.musicOn);

        // An alpha below the first step is taken as the middle one.
        PlayerPrefs.SetFloat("Option_ControllerAlpha", 0.1f);
        Again(s);
        // 0.1 lies below the 0.235 step, so the reloaded controller alpha is 0.47.
        Assert.Equal(0.47f, Define.controllerAlpha);
    }

    [Fact]
    public void TheAccountTabCopiesTheIdLinksGoogleAndLogsOutToTheTitle()
    {
        using GameSession s = new GameSession();
        s.ToLobby();
        Options(s, 1);
        string id = NetworkScript.Instance.connectID;
        Assert.Equal(id, At("Account/Id").GetComponent<UnityEngine.UI.Text>().text);
        Assert.True(Shown("Account/Guest") && !Shown("Account/Google"));
        s.Run("click Btn_Copy");
        // The copy button writes to NetworkScript's private static clipBoard field, which has to
        // be read by reflection.
        Assert.Equal(id, typeof(NetworkScript).GetField("clipBoard", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null));

        // Linking goes through a confirm popup. After OK, the stored LoginType becomes the Google
        // value, and reopening tab 1 swaps the guest panel for the Google one.
        s.Run("click Account/Guest/Btn_Google");
        Assert.True(PopupMgr.Instance.IsOpenPopup(E_UI_Index.COMMONSELECT));
        s.Run("click Pop_CommonSelectWin/Btn_Ok");
        Assert.True(s.WaitUntil(() => PlayerPrefs.GetInt("LoginType") == (int)com.zalronix.p2.OneMessage.InterType.INTER_GOOGLE), s.Screen);
        s.Run("click Tab1");
        Assert.True(Shown("Account/Google") && !Shown("Account/Guest"));

        // Logout returns to the login buttons and clears both the saved login flag and the
        // AccountID, so the next boot won't log in by itself.
        s.Run("click Btn_Logout");
        Assert.True(s.WaitUntil(() => Shown("CollectLoginBtn")), "title\n" + s.Screen);
        Assert.False(PlayerPrefs.GetInt("Had Login") == 1 || PlayerPrefs.GetString("AccountID") != "");
        s.Run("click Btn_Google");
        Assert.True(s.WaitUntil(() => Shown("ServerSelect")), s.Screen);
        // Logging in with Google again reaches the linked account: the same connectID, and still
        // one account and one hero on the server.
        Assert.Equal((id, 1, 1), (NetworkScript.Instance.connectID, Locked(s, () => s.Server.Accounts.Count), Locked(s, () => s.Server.Heroes.Count())));
    }

    [Fact]
    public void ACouponIsSentAsTypedAndMailsItsPostOnce()
    {
        using GameSession s = new GameSession();
        s.ToLobby();
        // The single hero is kept so that its mailbox can be checked after each attempt.
        Hero h = Locked(s, () => s.Server.Heroes.Single());
        Options(s, 2);
        s.Run("click Btn_Coupon");
        UnityEngine.UI.InputField code = At("Pop_CouponInput(Clone)/Coupon").GetComponent<UnityEngine.UI.InputField>();
        s.Run("click Pop_CouponInput(Clone)/Btn_Ok");   // empty: the server answers
        // The refusal text is matched exactly; the same text is expected later for a reused code.
        Assert.True(s.WaitUntil(() => Popup == "유효하지 않는 번호입니다."), s.Screen);
        s.Run("click SystemPopUp(Clone)/Btn_Ok");
        // The short wait lets the popup close before the next type command.
        s.Wait(0.5);

        s.Run("type Coupon WELCOME");
        s.Run("click Pop_CouponInput(Clone)/Btn_Ok");
        Assert.True(s.WaitUntil(() => Popup == "정상 처리되었습니다.\r\n우편함을 확인해주세요"), s.Screen);
        // Success clears the input field and mails exactly one post, with PostId 2.
        Assert.Equal(("", 2), (code.text, Locked(s, () => h.Mails.Single().PostId)));
        s.Run("click SystemPopUp(Clone)/Btn_Ok");
        s.Wait(0.5);

        s.Run("type Coupon WELCOME");
        s.Run("click Pop_CouponInput(Clone)/Btn_Ok");
        Assert.True(s.WaitUntil(() => Popup == "유효하지 않는 번호입니다."), s.Screen);
        // A second use of the same code is refused, the code stays in the field and no further
        // mail is added.
        Assert.Equal(("WELCOME", 1), (code.text, Locked(s, () => h.Mails.Count)));
    }

    [Fact]
    public void WithdrawalAsksFirstThenEndsTheAccount()
    {
        using GameSession s = new GameSession();
        s.ToLobby();
        Options(s, 2);
        s.Run("click Btn_Withdraw");
        s.Run("click Pop_Secession(Clone)/Btn_Cancel");
        Assert.False(Shown("Pop_Secession(Clone)"));
        s.Wait(0.5);
        // Cancel only closes the confirm popup; half a second later the server still holds the
        // account.
        Assert.Equal(1, Locked(s, () => s.Server.Accounts.Count));

        s.Run("click Btn_Withdraw");
        s.Run("click Pop_Secession(Clone)/Btn_Ok");
        // OK removes the account and its heroes on the server, clears the stored AccountID and
        // returns to the login buttons.
        Assert.True(s.WaitUntil(() => Shown("CollectLoginBtn")), "title\n" + s.Screen);
        Assert.Equal((0, 0), Locked(s, () => (s.Server.Accounts.Count, s.Server.Heroes.Count())));
        Assert.Equal("", PlayerPrefs.GetString("AccountID"));
    }

    [Fact]
    public void HelpShowsTheOptionPagesAndTheTermsOpenFromTheOptions()
    {
        using GameSession s = new GameSession();
        s.ToLobby();
        Options(s, 2);
        s.Run("click Btn_Help");
        Pop_Help help = GameSession.Find<Pop_Help>();
        // The help popup fills its root with four pages over time, so the test waits for the child
        // count, then checks that it opened in option mode.
        Assert.True(s.WaitUntil(() => help.rootTransform.childCount == 4), s.Screen);
        Assert.Equal(Pop_Help.eHelpType.E_OPTION, help._eHelpType);
        s.Run("click Pop_Help(Clone)/Btn_Close");
        Assert.False(PopupMgr.Instance.IsOpenPopup(E_UI_Index.HELP));

        s.Run("click Btn_Terms");
        Assert.True(PopupMgr.Instance.IsOpenPopup(E_UI_Index.TERMS_AND_CONDITIONS));
        // Opened from the options, the terms popup hides its acceptance toggles and can be closed
        // at once.
        Assert.False(Shown("Go_Toggle"));
        s.Run("click Go_BtnClose");
        Assert.False(PopupMgr.Instance.IsOpenPopup(E_UI_Index.TERMS_AND_CONDITIONS));
    }

    [Fact]
    public void BackClosesTheTopPopupThenAsksToQuitWhichOnlyItsButtonsAnswer()
    {
        using GameSession s = new GameSession();
        s.ToLobby();
        s.Run("click btn_Ok");   // the day's attendance
        Options(s, 2);
        s.Run("click Btn_Coupon");
        // Each escape closes only the topmost popup: first the coupon input, leaving the options
        // open, then the options.
        s.Run("key escape");
        // The 0.6 second waits keep presses more than half a second apart, so each one counts as a
        // single press.
        s.Wait(0.6);
        Assert.True(!PopupMgr.Instance.IsOpenPopup(E_UI_Index.COUPONINPUT) && PopupMgr.Instance.IsOpenPopup(E_UI_Index.OPTION), s.Screen);
        s.Run("key escape");
        s.Wait(0.6);
        Assert.False(PopupMgr.Instance.IsOpenPopup(E_UI_Index.OPTION));
        // With no popup left to close, escape opens the quit question.
        s.Run("key escape");
        s.Wait(0.6);
        Assert.Equal("게임을 종료하시겠습니까?", Popup);
        // A further escape leaves the question open; only its Cancel button closes it.
        s.Run("key escape");
        s.Wait(0.6);
        s.Run("click SystemPopUp(Clone)/Btn_Cancel");
        s.Wait(0.5);
        Assert.Null(Popup);

        // Twice in half a second asks at once; OK quits.
        s.Run("key escape");
        s.Run("key escape");
        Assert.Equal("게임을 종료하시겠습니까?", Popup);
        s.Run("click SystemPopUp(Clone)/Btn_Ok");
        // Choosing OK is seen as Engine.QuitRequested being set.
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void TheBugReportGoesToTheReportSetting()
    {
        using GameSession s = new GameSession();
        // The hero is named Reporter so the name can be found in the sent report.
        s.ToLobby(1, "Reporter");
        Options(s, 2);
        s.Run("click Btn_BugReport");
        s.Run("type Input the boss froze");
        s.Run("click SystemPopUp(Clone)/Btn_Ok");
        // The report arrives as an HTTP request recorded in Server.HttpRequests; the test waits
        // for the first one on /report.
        Assert.True(s.WaitUntil(() => Locked(s, () => s.Server.HttpRequests.Any(r => r.StartsWith("/report?")))), s.Screen);
        // The request is unescaped so the description's spaces compare as typed.
        string report = Uri.UnescapeDataString(Locked(s, () => s.Server.HttpRequests.Single(r => r.StartsWith("/report?"))));
        Assert.Contains("&connectID=" + NetworkScript.Instance.connectID + "&characName=Reporter&description=the boss froze&", report);
        // Device model and phone number lead the query, while connectID, character name and
        // description sit together further on.
        Assert.StartsWith("/report?deviceModel=PC&phoneNumber=00000000000&", report);
    }
}
