using FenneVo;
using GameServer;
using UnityEngine;
using UnityHost;

// Playing a stage, reviving and the result through the player's commands: the stick and the in-game
// buttons held down and let go, the result's cards; what the screen and the server hold afterwards.
[Collection("engine")]
public class StageTests
{
    static T On<T>(GameSession s, Func<T> read)
    {
        lock (s.Server.Sync)
            return read();
    }

    // The world map's chapter of the stage, the stage's button, start.
    internal static void Enter(GameSession s, int stage)
    {
        ChapterData.WhereIsStage(stage, out int area, out int chapter);
        s.WaitUntil(() => GameSession.Shown("Pop_AttendanceCheck(Clone)"), 2);   // the day's attendance comes first
        if (GameSession.Shown("Pop_AttendanceCheck(Clone)"))
            s.Run("click btn_Ok");
        s.Run("press UI_Lobby.OnButtonUp 0");
        s.Run("click WorldBtn" + chapter);
        Assert.True(s.WaitUntil(() => PopupMgr.Instance.IsOpenWindow(E_UI_Index.STAGEMAP)), s.Screen);
        s.Run("click Stage" + (ChapterData.GetStageInfo(stage).chapterInNumber - 1));
        Assert.True(s.WaitUntil(() => GameSession.Find<Pop_StageMap>() != null), s.Screen);
        s.Run("click Pop_StageMap(Clone)/Btn_Start");
        Playing(s);
    }

    // Control comes once the camera has settled, touches once the loading view has gone. Auto-hunt carries over
    // from an earlier stage (a static): it is switched off.
    static void Playing(GameSession s)
    {
        Assert.True(s.WaitUntil(() => GameController.Instance != null && !CharacterMovement.Gamer.IsControlBan() && InterfaceMgr.Instance.GetComponent<UnityEngine.UI.GraphicRaycaster>().enabled, 30), s.Screen);
        if (InterfaceMgr.Instance.AutoBtnToggle.isOn)
            s.Run("click AutoBtnToggle");
    }

    // The stick held to the right until the first block has opened and woken its monsters.
    static MonsterMovement[] Walk(GameSession s)
    {
        s.Run("down touchRect 50 0");
        BlockController block = GameController.Instance.BlockCtrl[0];
        Assert.True(s.WaitUntil(() => block.MonsterList.All(m => m.gameObject.activeSelf)), s.Screen);
        s.Run("up touchRect");
        return block.MonsterList.ToArray();
    }

    static bool Result => Scenes.Loaded.Contains("ResultPage");

    // The stick and the attack button clear stage 1; a free draw on the last of its three cards and a 50-gem
    // draw; a retry's sweep credited at once; stage select opens the chapter's stage map, with the credit shown; the
    // played clear's achievement counts go with the sweep's, the gold earned when the lobby opens.
    [Fact]
    public void StageOneIsClearedByHandAndItsDrawsAreCredited()
    {
        using GameSession s = new GameSession();
        s.ToLobby();
        Hero h = On(s, () => s.Server.Heroes.Single());
        On(s, () => h.Account.Destruction = 1);   // a clear ticket, read at the next login
        LobbyTests.Again(s);
        Enter(s, 1);
        Assert.Contains("stageName \"Old Road\"", s.Screen);
        // The stats (CharacterInfo.CalculateFinalStat): the job's base, the worn weapon on attack, the rest on defence.
        CharacterInfo me = CharacterStorage.Current;
        Assert.Equal((me.CharacData.fAttack + me.WearItemData.Where(i => i.IsWeapon()).Sum(i => i.BasicAbility), me.CharacData.fDefence + me.WearItemData.Where(i => !i.IsWeapon()).Sum(i => i.BasicAbility)),
            (CharacterMovement.Gamer.GetPower(), CharacterMovement.Gamer.GetDefence()));
        MonsterMovement[] mons = Walk(s);
        int[] before = mons.Select(m => m.Hp).ToArray();
        float cut = CharacterMovement.Gamer.GetPower() - mons[0].GetDefence();
        s.Run("down AttackBtn");
        Assert.True(s.WaitUntil(() => mons.Any(m => m.Hp < before[Array.IndexOf(mons, m)])), s.Screen);
        // A basic attack (x1): (power - defence) x 0.95..1.05, a critical x1.3.
        int hit = mons.Select((m, i) => before[i] - m.Hp).Max();
        Assert.InRange(hit, (int)(cut * 0.95f), (int)(cut * 1.05f * 1.3f) + 1);
        Assert.True(s.WaitUntil(() => Result, 60), s.Screen);
        s.Run("up AttackBtn");
        Assert.True(s.WaitUntil(() => On(s, () => h.Play?.Draw) != null && GameSession.Find<ClearWindow>().TextGold.text == "150"), s.Screen);
        Assert.Equal(1, On(s, () => h.Cleared[0]));

        // The picked card opens, then all of them; one more turns them face down to pick again.
        Assert.DoesNotContain("Card3", s.Screen);
        s.Run("click Card2");
        Assert.True(s.WaitUntil(() => On(s, () => h.Play.Drawn) == 1 && s.Screen.Contains("Card0 [button off]")), s.Screen);
        s.Run("click BtnOnMore");
        Assert.True(s.WaitUntil(() => s.Screen.Contains("Card0 [button]")), s.Screen);
        s.Run("click Card0");
        Assert.True(s.WaitUntil(() => On(s, () => h.Play.Drawn) == 2 && CharacterStorage.CharacCache == 50), s.Screen);
        var drawn = On(s, () => h.Play.Draw.Take(2).ToList());
        long gold = 10150 + drawn.Where(c => c.id == ItemData.id_Gold).Sum(c => (long)c.value);
        Assert.Equal((gold, 50L), On(s, () => (h.Account.Gold, h.Account.Cash)));
        Assert.Equal(On(s, () => (h.Account.Soul, h.Items.Count(i => i.partNum == 0))), (CharacterStorage.CharacSoul, CharacterStorage.Current.InvanItemData.Count));

        s.Run("click BtnRetry");
        Assert.True(s.WaitUntil(() => GameSession.Find<Pop_StageMap>() != null), s.Screen);
        s.Run("click Btn_FastClear");
        Assert.True(s.WaitUntil(() => GameSession.Find<Pop_ObtainItem>() != null), s.Screen);
        gold = On(s, () => h.Account.Gold);
        Assert.Equal((gold, On(s, () => h.Items.Count(i => i.partNum == 0))), (CharacterStorage.CharacGold, CharacterStorage.Current.InvanItemData.Count));
        s.Run("press Pop_ObtainItem.OnBackPressed");
        s.Run("click Pop_StageMap(Clone)/Btn_Back");

        s.Run("click BtnGotoStageSelect");
        Assert.True(s.WaitUntil(() => PopupMgr.IsInstance && PopupMgr.Instance.IsOpenWindow(E_UI_Index.STAGEMAP), 30), s.Screen);
        Assert.Contains("szGold \"" + gold + "\"", s.Screen);

        // Back in the lobby the server holds two stage clears (500: the played one went with the sweep's) and the gold
        // earned (115), which the lobby sends.
        s.Run("click StageMap_0(Clone)/BackBtn");
        s.Run("click UI_WorldMap(Clone)/UIBtn/BackBtn");
        Assert.True(s.WaitUntil(() => On(s, () => (h.Account.Achieve[500].count, h.Account.Achieve[115].count)) == (2, (int)gold - 10000)), s.Screen);
    }

    // A death opens the revival; OK pays 30 gems on the server and brings the character back at full health.
    // Revival is once a stage: the next death fails the stage, and the give-up (nothing killed) pays nothing.
    [Fact]
    public void ADeathIsRevivedOnceFor30GemsThenTheStageFails()
    {
        using GameSession s = new GameSession();
        s.ToLobby();
        Hero h = On(s, () => s.Server.Heroes.Single());
        Enter(s, 1);
        Walk(s);
        PopupIngameCommon popup = InterfaceMgr.Instance.ui_IngameCommon;
        Assert.True(s.WaitUntil(() => popup.IsOpen(), 120), s.Screen);
        Assert.Equal(("30", true), (popup.szMoneyText.text, popup.BtnOk.interactable));
        s.Run("click BtnOk");
        Assert.True(s.WaitUntil(() => !CharacterMovement.Gamer.bDeath), s.Screen);
        Assert.Equal((70L, true), On(s, () => (h.Account.Cash, h.Play.Revived)));
        Assert.Equal((70L, CharacterMovement.Gamer.MaxHp), (CharacterStorage.CharacCache, CharacterMovement.Gamer.Hp));

        Assert.True(s.WaitUntil(() => Result && GameSession.Find<ClearWindow>().TextGold.text == "0", 120), s.Screen);
        Assert.Equal((10000L, 70L, null), On(s, () => (h.Account.Gold, h.Account.Cash, h.Play)));
    }

    // Revival pricing: a ticket goes before gems; below 30 gems OK is off and the ad revives for nothing.
    [Fact]
    public void ARevivalTakesATicketFirstAndTheAdIsFree()
    {
        using GameSession s = new GameSession();
        Hero h = ItemsTests.Lobby(s, x => { x.Account.Revival = 1; x.Account.Cash = 20; });
        Enter(s, 1);
        Walk(s);
        PopupIngameCommon popup = InterfaceMgr.Instance.ui_IngameCommon;
        Assert.True(s.WaitUntil(() => popup.IsOpen(), 120), s.Screen);
        Assert.Equal(("1", true), (popup.szMoneyText.text, popup.BtnOk.interactable));
        s.Run("click BtnOk");
        Assert.True(s.WaitUntil(() => !CharacterMovement.Gamer.bDeath), s.Screen);
        Assert.Equal((0, 20L), On(s, () => (h.Account.Revival, h.Account.Cash)));
        Assert.Equal(0, CharacterStorage.CharacRevival);
        Assert.True(s.WaitUntil(() => Result, 120), s.Screen);

        s.Run("click BtnRetry");
        s.Run("click Pop_StageMap(Clone)/Btn_Start");
        Playing(s);
        Walk(s);
        popup = InterfaceMgr.Instance.ui_IngameCommon;
        Assert.True(s.WaitUntil(() => popup.IsOpen(), 120), s.Screen);
        Assert.Equal(("30", false), (popup.szMoneyText.text, popup.BtnOk.interactable));
        s.Run("click BtnAds");
        Assert.True(s.WaitUntil(() => !CharacterMovement.Gamer.bDeath), s.Screen);
        Assert.Equal((20L, false), On(s, () => (h.Account.Cash, h.Play.Revived)));
    }

    // With the archer: auto-hunt fights by itself; stage 3's only block gone, its boss half loads with the same
    // character; the boss's block gone, the stage is cleared on the server.
    [Fact]
    public void AutoHuntClearsBothHalvesOfABossStage()
    {
        using GameSession s = new GameSession();
        s.ToLobby(2, "Tester", x => x.Cleared.Add(2));
        Hero h = On(s, () => s.Server.Heroes.Single());
        Enter(s, 3);
        CharacterMovement archer = CharacterMovement.Gamer;
        Assert.IsType<Archer>(archer);
        s.Run("click AutoBtnToggle");
        Assert.True(s.WaitUntil(() => Scenes.Loaded.Contains("Stage3b") || Result, 120), s.Screen);
        Assert.False(Result);
        Assert.Same(archer, CharacterMovement.Gamer);
        Assert.True(s.WaitUntil(() => Result, 120), s.Screen);
        Assert.True(s.WaitUntil(() => On(s, () => h.Cleared[0]) == 3), s.Screen);
        Assert.Equal(10250L, On(s, () => h.Account.Gold));
    }

    // The archer's final strike comes from its downloaded bundle: time stops while it plays, then goes on.
    [Fact]
    public void TheFinalStrikePlaysFromItsBundleAndTimeGoesOn()
    {
        using GameSession s = new GameSession();
        s.ToLobby(2, "Tester");
        Enter(s, 1);
        Walk(s);
        CharacterMovement.Gamer.AngerChange(1000);
        s.Run("down FullGageBtn");
        Assert.True(s.WaitUntil(() => Time.timeScale != 1f, 5), s.Screen);
        s.Run("up FullGageBtn");
        Assert.True(s.WaitUntil(() => Time.timeScale == 1f && CharacterMovement.Gamer.nAnger == 0, 30), s.Screen);
    }

    // The option popup pauses the game and sets the options; the back key asks to give up, which ends the stage
    // with nothing (the server's give-up at ratio 0).
    [Fact]
    public void TheOptionsPauseAndTheBackKeyGivesUp()
    {
        using GameSession s = new GameSession();
        s.ToLobby();
        Hero h = On(s, () => s.Server.Heroes.Single());
        Enter(s, 1);
        s.Run("click Option");
        Assert.Equal(0f, Time.timeScale);
        s.Run("click Sfx");
        Assert.False(Define.sfxOn);
        s.Run("click Btn_Close");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(GameSession.Shown("Pop_InGameOption(Clone)"));

        s.Run("key escape");
        Assert.True(s.WaitUntil(() => GlobalController.IsOpenPopup(SystemPopUp.E_Type.Ok_Cancle)), s.Screen);
        s.Run("click Btn_Ok");
        Assert.True(s.WaitUntil(() => Result && On(s, () => h.Play) == null, 30), s.Screen);
        Assert.Equal((10000L, 0), On(s, () => (h.Account.Gold, h.Cleared.Count)));
    }
}
