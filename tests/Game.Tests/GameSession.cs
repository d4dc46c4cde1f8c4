using System.Diagnostics;
using Player;
using UnityEngine.SceneManagement;
using UnityHost;
using Object = UnityEngine.Object;

// Starts the game server stand-in in-process on free loopback ports and boots the engine stand-in with the
// player's scene registry, as the player program joins them; a test then drives the game with the player's
// own commands (press, click, type, key) and checks what the screen and the server hold.
sealed class GameSession : IDisposable
{
    public readonly GameServer.Server Server = new GameServer.Server();
    public readonly string Data = Directory.CreateTempSubdirectory("gamedata-").FullName;

    public GameSession()
    {
        Server.Start(0, 0);
    }

    // Boots the client from its first scene (again), with its PlayerPrefs kept in Data.
    public void Boot(string scene = "Splash")
    {
        Engine.PersistentDataPath = Data;
        Engine.ResourcesRoot = Path.Combine(AppContext.BaseDirectory, "Resources");
        Engine.Reset();
        // As a new process: the singletons that the old objects' OnDestroy made again are gone (MainLoading's asks
        // GlobalController, whose Awake makes a NetworkScript), else the title would run on them.
        foreach (Type singleton in new[] { typeof(GlobalController), typeof(NetworkScript) })
            singleton.GetField("s_Instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
        CharacterStorage.MyCharacter.Clear();
        CharacterStorage.Current = null;
        CharacterStorage.EndProgressTutorial(true);   // no tutorial step under way
        CharacterStorage.EndProgressTutorial(false);
        Pop_Event.bEventDisplay = false;   // the event banner (once a process) counts as seen; LobbyTests shows it
        Pop_AchievementAlarm.list_AchievementInfo.Clear();   // as a new process: no alarm of the last run waits
        GlobalController.LevelOfDifficulty = FenneVo.E_LevelOfDifficulty.NORMAL;   // and the world map on Normal
        CharacterStorage.EndProgressTutorial(true);   // and no tutorial step running (it blocks the world map's input)
        CharacterStorage.EndProgressTutorial(false);
        // As a new process: the title patches this data folder afresh (the effect bundles the server lists).
        AssetManager.eManagerState = AssetManager.E_ASSET_DOWNLOAD_STATE.STAND;
        foreach (string state in new[] { "_downList", "_dicPatchList" })
        {
            System.Reflection.FieldInfo field = typeof(AssetManager).GetField(state, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            field.SetValue(null, Activator.CreateInstance(field.FieldType));
        }
        FenneVo.Define.bugReportUrl = "http://127.0.0.1:" + Server.HttpPort + "/report";   // as the player's --report-url
        SceneRegistry.Register("http://127.0.0.1:" + Server.HttpPort + "/");
        SceneManager.LoadScene(scene);
    }

    // One player command, then a few frames, as the player runs them.
    public string Run(string command)
    {
        string output = Commands.Run(command);
        for (int i = 0; i < 3; i++)
            Engine.Step();
        return output;
    }

    // Runs frames in real time (the server answers on its own threads) until done() or the time is up.
    public bool WaitUntil(Func<bool> done, double seconds = 20)
    {
        Stopwatch clock = Stopwatch.StartNew();
        while (!done())
        {
            if (clock.Elapsed.TotalSeconds > seconds)
                return false;
            Engine.Step();
            Thread.Sleep(1);
        }
        return true;
    }

    public void Wait(double seconds) => WaitUntil(() => false, seconds);

    public static T Find<T>() where T : Object => Object.FindObjectOfType<T>();

    public static bool Shown(string name) => UnityEngine.GameObject.Find(name) != null;

    public string Screen => Commands.Screen();

    // A new guest with one character of the given job whose tutorials are done, standing in the lobby. The
    // tutorials are marked done on the server once the guest account exists, before the game server reads them;
    // setup changes the new character on the server before it is chosen.
    public void ToLobby(int job = 1, string name = "Tester", Action<GameServer.Hero> setup = null)
    {
        Boot();
        Assert.True(WaitUntil(() => Shown("CollectLoginBtn")), "login buttons\n" + Screen);
        Run("press MainScript.SelectLoginType 1");
        Assert.True(WaitUntil(() => Shown("ServerSelect")), "server panel\n" + Screen);
        lock (Server.Sync)
            foreach (GameServer.Account account in Server.Accounts.Values)
                account.Tutorial = -1L;
        Run("press MainScript.OnButtonUp 0");
        Assert.True(WaitUntil(() => Find<UI_CharacterSelect>() != null), "character select\n" + Screen);
        Run("press UI_CharacterSelect.OnSelectUp 0");
        Assert.True(WaitUntil(() => Find<UI_CharacterCreate>() != null), "character create\n" + Screen);
        Run("press UI_CharacterCreate.OnCharacterRadioUp " + (job - 1));
        Run("type CharacterCreateName " + name);
        Run("press UI_CharacterCreate.OnButtonUp 1");
        // The list comes back and the new character's model stands in its slot.
        Assert.True(WaitUntil(() => CharacterStorage.MyCharacter.Count > 0 && CharacterMovement.Gamer != null), "character created\n" + Screen);
        if (setup != null)
            lock (Server.Sync)
                setup(Server.Heroes.Single());
        Run("press UI_CharacterSelect.OnButtonUp 4");
        Assert.True(WaitUntil(() => CharacterStorage.Current != null && PopupMgr.Instance.IsOpenWindow(FenneVo.E_UI_Index.LOBBY) && PopupMgr.Instance.IsEventEnable()), "lobby\n" + Screen);
    }

    // Boots the client and creates, as a new guest, one character of the job with that name: the character select
    // holds it afterwards (its tutorials are not done yet).
    public void CreateGuest(int job, string name)
    {
        Boot();
        Assert.True(WaitUntil(() => Shown("CollectLoginBtn")), "login buttons\n" + Screen);
        Run("press MainScript.SelectLoginType 1");
        Assert.True(WaitUntil(() => Shown("ServerSelect")), "server panel\n" + Screen);
        Run("press MainScript.OnButtonUp 0");
        Assert.True(WaitUntil(() => Find<UI_CharacterSelect>() != null), "character select\n" + Screen);
        Run("press UI_CharacterSelect.OnSelectUp 0");
        Assert.True(WaitUntil(() => Find<UI_CharacterCreate>() != null), "character create\n" + Screen);
        Run("press UI_CharacterCreate.OnCharacterRadioUp " + (job - 1));
        Run("type CharacterCreateName " + name);
        Run("press UI_CharacterCreate.OnButtonUp 1");
        Assert.True(WaitUntil(() => CharacterStorage.MyCharacter.Count > 0), "character created\n" + Screen);
    }

    public void Dispose()
    {
        Server.Stop();
    }
}

[CollectionDefinition("engine", DisableParallelization = true)]
public class EngineCollection
{
}
