using GameServer;
using UnityHost;

// The tutorial (D7): a new character's first stage is the Tutorial, whose steps talk, wait for the control they
// teach and can be skipped; the server then holds step 10, and the lobby's own tutorials (11, 12) run.
[Collection("engine")]
public class TutorialTests
{
    static TalkBox Talk => InterfaceMgr.Instance != null ? InterfaceMgr.Instance.talkBox : PopupMgr.IsInstance ? PopupMgr.Instance.talkBox : null;

    static string Line => Talk != null && Talk.IsActive() ? Talk.talkTxt[1].text : "";

    // Taps the talk box until the line asks for something else.
    static void TapUntil(GameSession s, string line)
    {
        for (int i = 0; i < 30 && !Line.Contains(line); i++)
        {
            s.Run("click btnBox");
            s.WaitUntil(() => Line != "", 3);
        }
        Assert.Contains(line, Line);
    }

    static bool Done(GameSession s, int step)
    {
        lock (s.Server.Sync)
            return s.Server.Accounts.Values.Single().TutorialDone(step);
    }

    [Fact]
    public void ANewCharacterPlaysTheTutorialThenTheLobbyTutorial()
    {
        using GameSession s = new GameSession();
        s.Boot();
        Assert.True(s.WaitUntil(() => GameSession.Shown("CollectLoginBtn")), s.Screen);
        s.Run("press MainScript.SelectLoginType 1");
        Assert.True(s.WaitUntil(() => GameSession.Shown("ServerSelect")), s.Screen);
        s.Run("press MainScript.OnButtonUp 0");
        Assert.True(s.WaitUntil(() => GameSession.Find<UI_CharacterSelect>() != null), s.Screen);
        s.Run("press UI_CharacterSelect.OnSelectUp 0");
        Assert.True(s.WaitUntil(() => GameSession.Find<UI_CharacterCreate>() != null), s.Screen);
        s.Run("type CharacterCreateName Tester");
        s.Run("press UI_CharacterCreate.OnButtonUp 1");
        Assert.True(s.WaitUntil(() => CharacterStorage.MyCharacter.Count > 0 && CharacterMovement.Gamer != null), s.Screen);
        s.Run("press UI_CharacterSelect.OnButtonUp 4");
        Assert.True(s.WaitUntil(() => Scenes.Loaded.Contains("Tutorial") && Line != "", 30), s.Screen);
        Assert.Contains("Level \"Level 30\"", s.Screen);   // the tutorial plays at level 30

        // The guide talks, then waits for the stick; the back key is ignored meanwhile.
        TapUntil(s, "조이스틱");
        s.Run("key escape");
        s.Wait(1);
        Assert.False(GlobalController.IsOpenPopup());
        s.Run("down touchRect 50 0");
        Assert.True(s.WaitUntil(() => Line.Contains("적들이 나타났어요"), 30), s.Screen);
        Assert.True(CharacterMovement.Gamer.MyTransform.position.x > 5);
        Assert.False(Done(s, 10));

        // The guard lesson waits for the guard button.
        TapUntil(s, "공격버튼을 눌러");
        s.Run("up touchRect");
        s.Run("down AttackBtn");
        TapUntil(s, "방어 버튼을 누르면");
        s.Wait(1);
        Assert.Contains("방어 버튼을 누르면", Line);
        s.Run("down AvoidBtn");
        s.Run("up AvoidBtn");
        Assert.Equal("", Line);

        // Played on as the guide asks (else walking right and attacking), Block_2-1's giant outlives the first hits
        // until Tuto_5 makes it invincible under 70 % for the counter lesson.
        MonsterMovement giant = null;
        for (int i = 0; i < 300 && !Line.Contains("방어력이 높은"); i++)
        {
            string line = Line;
            if (line.Contains("거대한"))
                giant = UnityEngine.GameObject.Find("Block_2-1").GetComponent<BlockController>().MonsterList[0];
            string pad = line.Contains("점프를") ? "JumpBtn" : line.Contains("하단이동") ? "DownJumpBtn" : line.Contains("누르세요") ? "AvoidBtn" : null;
            if (pad != null || line == "")
            {
                s.Run(pad != null ? "up touchRect" : "down touchRect 50 0");
                s.Run("down " + (pad ?? "AttackBtn"));
                s.Wait(0.3);
                s.Run("up " + (pad ?? "AttackBtn"));
            }
            else
                s.Run(line.Contains("스킬버튼을") ? "click btnVirtual" : "click btnBox");
            s.Wait(0.2);
        }
        Assert.True(giant != null && giant.Hp > 0 && giant.Hp < giant.MaxHp * 0.7f, s.Screen);

        s.Run("click UI_btnSkip(Clone)");
        Assert.True(s.WaitUntil(() => GlobalController.IsOpenPopup(SystemPopUp.E_Type.StageTutorialSkip)), s.Screen);
        s.Run("click Btn_Ok");
        Assert.True(s.WaitUntil(() => PopupMgr.IsInstance && PopupMgr.Instance.IsOpenWindow(FenneVo.E_UI_Index.LOBBY), 30), s.Screen);
        Assert.True(Done(s, 10));

        // The lobby's tutorial waits for the day's popups to close, then talks about the top bar.
        Assert.True(s.WaitUntil(() =>
        {
            foreach (string close in new[] { "btn_Ok", "Btn_Close" })   // attendance, events
                if (GameSession.Shown(close))
                    s.Run("click " + close);
            return Line != "";
        }, 20), s.Screen);
        TapUntil(s, "기존에 입고 계시던 장비");
        Assert.True(Done(s, 11));
        Assert.False(Done(s, 12));

        // Step 12 opens the soul shop, points at its second row and buys its first good for free.
        TapUntil(s, "가볍게 터치");
        s.Run("click btnVirtual");
        TapUntil(s, "장비를 터치 하세요");
        s.Run("click btnVirtual");
        Assert.True(s.WaitUntil(() => Line.Contains("구매 버튼")), s.Screen);
        s.Run("click btnVirtual");
        TapUntil(s, "장비를 구했으니");
        lock (s.Server.Sync)
        {
            Hero h = s.Server.Heroes.Single();
            Assert.Equal((true, 100L, false, true), (Done(s, 12), h.Account.Soul, h.ShopOpen[0], h.Items.Exists(i => i.uid2 == h.ShopStock[0].uid2)));
        }
    }

    // Step 15, when the world map first opens: the guide points at chapter 0's stages 1, 2 and 10 and the
    // popup's buff toggles, then starts stage 1.
    [Fact]
    public void TheWorldMapTutorialPointsAtTheTenthStageAndStartsStageOne()
    {
        using GameSession s = new GameSession();
        s.ToLobby();
        lock (s.Server.Sync)
            s.Server.Accounts.Values.Single().Tutorial = ~(1L << 14);   // all but step 15
        LobbyTests.Again(s);
        s.Run("press UI_Lobby.OnButtonUp 0");
        TapUntil(s, "울창한 숲 버튼");
        s.Run("click btnVirtual");
        TapUntil(s, "대형 보스가 있는 스테이지");
        Assert.Contains("Stage9 [button off]", s.Screen);
        TapUntil(s, "스테이지 버튼을 터치");
        s.Run("click btnVirtual");
        TapUntil(s, "전투시작 버튼");
        s.Run("click btnVirtual");
        Assert.True(s.WaitUntil(() => Scenes.Loaded.Contains("Stage1"), 30), s.Screen);
        Assert.True(Done(s, 15));
    }
}
