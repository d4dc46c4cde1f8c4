using GameServer;
using UnityHost;

// The tutorial: a new character's first stage is the Tutorial, whose steps talk, wait for the control they
// teach and can be skipped; the server then holds step 10, and the lobby's own tutorials (11, 12) run. What the
// guide gives in steps 27 (a rune) and 33 (the dungeon) the server holds too.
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

    // Taps the talk box, or the virtual button the guide points at, until the server holds the step.
    static void Through(GameSession s, int step)
    {
        for (int i = 0; i < 200 && !Done(s, step); i++)
        {
            s.Run(Talk != null && Talk.btnVirtual.interactable ? "click btnVirtual" : "click btnBox");
            s.WaitUntil(() => Done(s, step), 0.2);
        }
        Assert.True(Done(s, step), s.Screen);
    }

    // A new login with every tutorial done but these steps.
    static void Again(GameSession s, params int[] steps)
    {
        lock (s.Server.Sync)
            s.Server.Accounts.Values.Single().Tutorial = ~steps.Sum(x => 1L << (x - 1));
        LobbyTests.Again(s);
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
        s.Run("press UI_CharacterCreate.OnCharacterRadioUp 1");   // an Archer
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
        TapUntil(s, "회피 버튼을 누르면");
        s.Wait(1);
        Assert.Contains("회피 버튼을 누르면", Line);
        s.Run("down AvoidBtn");
        s.Run("up AvoidBtn");
        Assert.Equal("", Line);

        // Played on as the guide asks (else walking to the nearest monster and attacking), Block_2-1's giant outlives
        // the first hits until Tuto_5 makes it invincible under 70 % for the counter lesson.
        MonsterMovement giant = null;
        for (int i = 0; i < 300 && !Line.Contains("방어력이 높은"); i++)
        {
            string line = Line;
            if (line.Contains("거대한"))
                giant = UnityEngine.GameObject.Find("Block_2-1").GetComponent<BlockController>().MonsterList[0];
            string pad = line.Contains("점프를") ? "JumpBtn" : line.Contains("하단이동") ? "DownJumpBtn" : line.Contains("누르세요") ? "AvoidBtn" : null;
            if (pad != null || line == "")
            {
                float x = CharacterMovement.Gamer.MyTransform.position.x;
                MonsterMovement near = new[] { "Block_1", "Block_1-1", "Block_2", "Block_2-1" }.Select(b => UnityEngine.GameObject.Find(b))
                    .Where(b => b != null).SelectMany(b => b.GetComponent<BlockController>().MonsterList)
                    .Where(m => m.gameObject.activeSelf && !m.IsDeath()).OrderBy(m => Math.Abs(m.MyTransform.position.x - x)).FirstOrDefault();
                s.Run(pad != null ? "up touchRect" : near != null && near.MyTransform.position.x < x ? "down touchRect -50 0" : "down touchRect 50 0");
                s.Run("down " + (pad ?? "AttackBtn"));
                s.Wait(0.3);
                s.Run("up " + (pad ?? "AttackBtn"));
            }
            else
                s.Run(line.Contains("스킬버튼을") ? "click btnVirtual" : "click btnBox");
            s.Wait(0.2);
        }
        Assert.True(giant != null && giant.Hp > 0 && giant.Hp < giant.MaxHp * 0.7f, s.Screen);

        // The counter lesson: the giant's hit has not landed yet at the evade prompt, and the Archer's counter kills it.
        int hp = CharacterMovement.Gamer.Hp;
        s.Run("up touchRect");
        TapUntil(s, "방어 버튼을 누르세요");
        Assert.Equal(hp, CharacterMovement.Gamer.Hp);
        s.Run("down AvoidBtn");
        s.Run("up AvoidBtn");
        TapUntil(s, "공격 버튼을 누르세요");
        s.Run("down AttackBtn");
        s.Run("up AttackBtn");
        Assert.True(s.WaitUntil(() => giant.Hp <= 0, 3), s.Screen);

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

    // Step 17 in the skill window (level 2 on) levels the first skill up and resets it, both free; step 26 in the
    // equipment window upgrades the +5 weapon for free.
    [Fact]
    public void TheSkillTutorialLevelsUpAndResetsAndTheUpgradeTutorialUpgradesTheFiveWeapon()
    {
        using GameSession s = new GameSession();
        s.ToLobby();
        s.Server.SetLevel("Tester", 2);
        com.zalronix.p2.OneMessage.Item weapon;
        lock (s.Server.Sync)
            (weapon = s.Server.Heroes.Single().Items.First(i => i.partNum == (int)FenneVo.E_Item_Part.EQUIP && Tables.Kind(i.id) == FenneVo.E_Item_Kind.WEAPON)).lv = 5;
        Again(s, 17, 26);
        s.Run("press UI_Lobby.OnButtonUp 3");
        TapUntil(s, "스킬버튼을 터치");
        s.Run("click btnVirtual");
        TapUntil(s, "성능 강화하기");
        s.Run("click btnVirtual");
        TapUntil(s, "스킬포인트 초기화 버튼");
        Assert.Contains("NowSkillLevelText0 \"1/3\"", s.Screen);
        s.Run("click btnVirtual");
        Through(s, 17);
        Assert.Contains("NowSkillLevelText0 \"0/3\"", s.Screen);
        Assert.Equal(100L, CharacterStorage.CharacCache);

        s.Run("click SkillBaseBtn/BackBtn");
        s.Run("press UI_Lobby.OnButtonUp 2");
        TapUntil(s, "승급 버튼");
        s.Run("click btnVirtual");
        Assert.True(s.WaitUntil(() => GameSession.Shown("Pop_ItemUpGrade(Clone)/Button/UpGradeBtn") && Line != ""), s.Screen);
        s.Run("click btnVirtual");
        Through(s, 26);
        lock (s.Server.Sync)
            Assert.Equal((1, 0), (weapon.@class, weapon.lv));
    }

    // Step 24 on the world map (level 3 on) points at the boss lobby's second stage and the stage popup's bosses,
    // rewards and buffs, and starts the boss stage; step 29 talks in the lobby after it; step 22 (level 5) points at
    // the PvP lobby's sixth ranking row and starts a match.
    [Fact]
    public void TheBossTutorialThenTheLobbyAndPvpTutorials()
    {
        using GameSession s = new GameSession();
        s.ToLobby();
        s.Server.SetLevel("Tester", 5);
        Again(s, 24, 29, 22);
        s.Run("press UI_Lobby.OnButtonUp 0");
        TapUntil(s, "보스 대전 버튼을 터치");
        s.Run("click btnVirtual");
        TapUntil(s, "보스 스테이지를 선택");
        s.Run("click btnVirtual");
        TapUntil(s, "대전 준비 아이콘");
        Assert.Equal("StageBtn_2", GameSession.Find<UI_BvpLobby>().SelectObj.transform.parent.name);
        s.Run("click btnVirtual");
        TapUntil(s, "대전 시작 버튼을 터치");
        Assert.Contains("Txt_ClearReward_2 \"5000\"", s.Screen);
        s.Run("click btnVirtual");
        Assert.True(s.WaitUntil(() => Done(s, 24) && Scenes.Loaded.Contains("PvB_Stage_1"), 30), s.Screen);

        LobbyTests.Again(s);
        Through(s, 29);
        s.Run("press UI_Lobby.OnButtonUp 0");
        TapUntil(s, "PvP 버튼을 터치");
        s.Run("click btnVirtual");
        TapUntil(s, "대전 시작 버튼을 터치");
        s.Run("click btnVirtual");
        Assert.True(s.WaitUntil(() => Done(s, 22)), s.Screen);
    }

    // Step 23 on the world map (a chapter cleared, step 25 done) points at the raid lobby's second row and starts
    // the raid of boss 1.
    [Fact]
    public void TheRaidTutorialStartsTheRaidOfTheSecondRow()
    {
        using GameSession s = new GameSession();
        s.ToLobby();
        s.Server.SetCleared("Tester", 0, 10);
        Again(s, 23);
        s.Run("press UI_Lobby.OnButtonUp 0");
        TapUntil(s, "레이드 버튼을 터치");
        s.Run("click btnVirtual");
        TapUntil(s, "챕터 1 을 터치");
        s.Run("click btnVirtual");
        TapUntil(s, "레이드 시작 버튼");
        s.Run("click btnVirtual");
        Assert.True(s.WaitUntil(() => Done(s, 23) && Scenes.Loaded.Contains("Rade_1"), 30), s.Screen);
    }

    // Step 27 in the card window: the guide's rune goes into the C card's first slot on the server too, and
    // stays there after a new login.
    [Fact]
    public void TheRuneTutorialEquipsTheGiftOnTheServer()
    {
        using GameSession s = new GameSession();
        s.ToLobby();
        Again(s, 27);
        s.Run("press UI_Lobby.OnButtonUp 6");
        Through(s, 27);
        Assert.True(s.WaitUntil(() => Ui_MonsterCard.selectCard.stRuneData[0].nUID == 60001 && CharacterStorage.Current.InvanRunData[0].nBundleCnt == 3), s.Screen);
        lock (s.Server.Sync)
        {
            Hero h = s.Server.Heroes.Single();
            Assert.Equal((60001, 1, 3), (h.Cards[0].rune[0].runeID, h.Cards[0].rune[0].number, h.Runes[60001]));
        }
        LobbyTests.Again(s);
        Assert.Equal(60001, CharacterStorage.Current.MonsterCardData.Single().stRuneData[0].nUID);
    }

    // Step 33 builds the core and the gold mine and puts the rabbit to work, on the server too; once the work's
    // 120 s are over, a new login's step 31 leads to the viewer, where step 34 collects the mine's gold.
    [Fact]
    public void TheDungeonTutorialsBuildOnTheServerAndCollectAfterANewLogin()
    {
        using GameSession s = new GameSession();
        s.ToLobby(setup: x => x.Exp = CharacterData.levelupExp[13]);
        Again(s, 31, 33, 34);
        s.Run("press UI_Lobby.OnButtonUp 14");
        Through(s, 33);
        Assert.True(s.WaitUntil(() => !CharacterStorage.IsProgressTutorial()), s.Screen);
        Assert.Contains("open windows and popups: LOBBY\n", s.Screen);
        Assert.DoesNotContain("Pop_DungeonNewCreate", s.Screen);   // no build popup left behind
        Assert.Null(Engine.LastException);
        Hero h = s.Server.Heroes.Single();
        lock (s.Server.Sync)
        {
            Assert.Equal("10/1/0 120/1/2", string.Join(" ", h.Mines.Select(x => x.id + "/" + x.level + "/" + x.state)));
            Assert.Equal(10, h.Cards.Single(c => c.id == Tables.Rabbit).position);
            h.Mines[1].endTime = 0;   // the 120 s are over
        }
        Again(s, 31, 34);
        Through(s, 31);
        Through(s, 34);
        Assert.True(s.WaitUntil(() => CharacterStorage.CharacGold == 13600), s.Screen);
        lock (s.Server.Sync)
            Assert.Equal(13600, h.Account.Gold);
    }
}
