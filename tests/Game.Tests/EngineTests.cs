using UnityEngine;
using UnityEngine.UI;
using UnityHost;

// Issue 7, shown by the game's own classes on the engine stand-in: GlobalController comes up with its layers,
// its OpenPopUp shows a SystemPopUp whose OK button answers a touch, and the Splash scene fades in and hands
// over to MainLoading through the player's scene registry.
[Collection("engine")]
public class EngineTests
{
    [Fact]
    public void GlobalControllerComesUpWithItsLayersAndPlaceholders()
    {
        TestHost.Boot();
        GlobalController.mainFont = null;
        GlobalController g = GlobalController.Instance;
        Assert.Same(g, GlobalController.Instance);
        Canvas canvas = g.GetComponent<Canvas>();
        Assert.Equal((RenderMode.ScreenSpaceOverlay, 100), (canvas.renderMode, canvas.sortingOrder));

        // Awake's layers: the sub layer, the popup parent with its hidden background and the blind holding Loading.
        Transform pop = g.transform.Find("popParentObj");
        Assert.NotNull(g.transform.Find("subLayer"));
        Assert.NotNull(pop.Find("Blind/Loading(Clone)"));
        Assert.False(pop.GetComponent<Image>().enabled);
        Assert.NotNull(pop.GetComponent<Image>().sprite);
        Assert.NotNull(pop.Find("Blind").GetComponent<Image>().sprite);
        Assert.True(GlobalController.mainFont != null && GlobalController.subFont != null);
    }

    [Fact]
    public void OpenPopUpShowsASystemPopUpWhoseOkButtonCallsBack()
    {
        TestHost.Boot();
        Engine.ResourcesRoot = Path.Combine(AppContext.BaseDirectory, "Resources");   // SystemPopUp.prefab
        List<E_SP> pressed = new List<E_SP>();
        SystemPopUp popup = GlobalController.Instance.OpenPopUp(SystemPopUp.E_Type.Ok_Cancle, "Sell it?", (p, sp) =>
        {
            pressed.Add(sp);
            p.Close();
        });
        Assert.Same(GlobalController.Instance.transform.Find("popParentObj"), popup.transform.parent);
        Assert.Equal("Sell it?", popup.txtSystem.text);
        Engine.Run(0.5f);
        Assert.Equal((1f, 1f), (popup.transform.localScale.x, popup.transform.localScale.y));   // scaled open

        Assert.True(UnityHost.Input.Click(popup.Btn_Ok.gameObject));
        Assert.Equal(new[] { E_SP.Ok }, pressed);
        Assert.False(UnityHost.Input.Click(popup.Btn_Ok.gameObject));   // taken once
        Engine.Run(0.5f);
        Assert.True(popup == null);   // shrunk and destroyed
        Assert.False(GlobalController.IsOpenPopup());
    }

    [Fact]
    public void SplashFadesInAndLoadsMainLoadingThroughTheRegistry()
    {
        using GameSession s = new GameSession();
        s.Boot();   // SceneManager.LoadScene("Splash") with the player's scene registry
        Engine.Step();
        Splash splash = GameSession.Find<Splash>();
        Assert.False(splash.canvas.enabled);
        Engine.Step();   // Start, then the end of the frame
        Assert.True(splash.canvas.enabled);
        Image piece = splash.backgroundPiece[1];
        Assert.Equal(0f, piece.color.a);
        GlobalController g = GlobalController.Instance;

        Engine.Run(0.5f);
        Assert.InRange(piece.color.a, 0.3f, 0.7f);
        Assert.Equal(new[] { "Splash" }, Scenes.Loaded);
        Assert.True(Engine.RunUntil(() => Scenes.Loaded.Contains("MainLoading"), 2f));
        Assert.Equal(1f, piece.color.a);
        Assert.Equal(new[] { "MainLoading" }, Scenes.Loaded);
        Assert.NotNull(GameSession.Find<MainScript>());
        Assert.True(g != null && g == GlobalController.Instance);   // kept through the load
    }
}
