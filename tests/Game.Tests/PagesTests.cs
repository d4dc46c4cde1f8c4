using GooglePlayGames;
using UnityEngine;
using UnityHost;

// The scenes that no code loads, started as `--scene NAME` starts them.
[Collection("engine")]
public class PagesTests
{
    // A tap below y 360 hops left, above it right; the hop must land on the side of the next twig.
    static void Tap(Mini mini, bool left)
    {
        UnityHost.Input.PointerDown(mini.gameObject, new Vector2(0, left ? 100 : 600));
        UnityHost.Input.PointerUp(mini.gameObject, new Vector2(0, left ? 100 : 600));
    }

    static bool NextTwigLeft(Mini mini) => ((RectTransform)mini.twigClt.GetChild(1)).anchoredPosition.x < 0;

    [Fact]
    public void MiniHopsToTheTwigSideAndEndsOnTheWrongOne()
    {
        using GameSession s = new GameSession();
        foreach (System.Reflection.FieldInfo hash in typeof(HashIDs).GetFields().Where(f => f.FieldType == typeof(int) && !f.IsLiteral))
            hash.SetValue(null, 0);   // as a new process: no GlobalController in this scene sets them
        s.Boot("Mini");
        Engine.Step();
        Assert.Equal("", s.Run("click Mini/Start/BtnStart"));
        Mini mini = GameSession.Find<Mini>();
        bool left = NextTwigLeft(mini);
        Tap(mini, left);
        Assert.True(s.WaitUntil(() => mini.txtGamePoint.text == "1", 5), s.Screen);
        Assert.Equal(left ? -200f : 200f, mini.Object.anchoredPosition.x);
        Assert.False(mini.objRetry.activeSelf);

        Tap(mini, !NextTwigLeft(mini));
        Assert.True(s.WaitUntil(() => mini.objRetry.activeSelf, 5), s.Screen);
        Assert.Equal("2", mini.txtGamePoint.text);
        Assert.True(s.WaitUntil(() => mini.btnRetry.interactable, 5), s.Screen);   // once the retry panel's clip has played
        Assert.Equal("", s.Run("click Mini/Retry/BtnRetry"));
        Assert.Equal("", s.Run("click Mini/Start/BtnStart"));   // a second game
        Assert.Null(Engine.LastException);
    }

    [Fact]
    public void GoogleTestSignsInAndShowsTheLocalPlayer()
    {
        using GameSession s = new GameSession();
        (string id, string name) = (PlayGamesPlatform.LocalPlayerId, PlayGamesPlatform.LocalPlayerName);
        (PlayGamesPlatform.LocalPlayerId, PlayGamesPlatform.LocalPlayerName) = ("g-4711", "Kim");
        try
        {
            s.Boot("GoogleTest");
            Engine.Step();
            Assert.Equal("", s.Run("click Btn_SignOut"));
            Assert.Contains("localUser.authenticated : False", s.Screen);
            s.Run("click Btn_Authenticate");
            Assert.True(s.WaitUntil(() => s.Screen.Contains("authenticated.result : Success")), s.Screen);
            Assert.Contains("GetUserId : g-4711", s.Screen);
            Assert.Contains("GetUserDisplayName : Kim", s.Screen);
        }
        finally
        {
            (PlayGamesPlatform.LocalPlayerId, PlayGamesPlatform.LocalPlayerName) = (id, name);
        }
    }

    // TestController reads the tables, sets stage 1 and wakes the monsters placed under it: they come at the Gamer.
    [Fact]
    public void TestControllerStartsItsStage()
    {
        using GameSession s = new GameSession();
        GlobalController.LoadStage = 0;
        s.Boot("TestController");
        Engine.Run(8f);
        Assert.Equal(1, GlobalController.LoadStage);
        Assert.True(CharacterMovement.Gamer.Hp < CharacterMovement.Gamer.MaxHp);
        Assert.Null(Engine.LastException);
    }
}
