using FenneVo;
using GameServer;
using UnityEngine;
using static CardsTests;
using M = com.zalronix.p2.OneMessage;
using T = com.zalronix.p2.OneMessage.Type;

// Raid: UI_RadeLobby's points, purchase, boss and join; the fight in Rade_n where the host drives the
// bots the server fills the party with; the result's 4-card draw. Boss combat: UI_BvpLobby's stages
// and rankings, Pop_BossStageMap and the fight to PVB_CLEAR.
[Collection("engine")]
public class RaidBossTests
{
    // A level 6 character (the boss lobby needs 3) that has passed chapter 0 twice (the raid needs progress 10:
    // normal and hard raid bosses open); a strong weapon, if asked, ends fights at once.
    static Hero Ready(GameSession s, bool strong, Action<Hero> setup)
    {
        s.Server.BotWait = 0.5;
        return Lobby(s, x =>
        {
            x.Exp = CharacterData.levelupExp[4];
            x.Cleared.Add(20);
            foreach (M.Item item in x.Items.Where(i => strong && i.partNum == (int)E_Item_Part.EQUIP && Tables.Kind(i.id) == E_Item_Kind.WEAPON))
                item.baseValue = 100000;
            setup(x);
        });
    }

    static void Window(GameSession s, int worldButton, E_UI_Index window)
    {
        s.Run("press UI_Lobby.OnButtonUp 0");
        s.Run("press UI_WorldMap.OnUIBtnUp " + worldButton);
        Assert.True(s.WaitUntil(() => PopupMgr.Instance.IsOpenWindow(window)), s.Screen);
    }

    static void Answer(GameSession s, string button, string text = "")
    {
        Assert.True(s.WaitUntil(() => s.Screen is string screen && screen.Contains(text) && screen.Split("SystemPopUp(Clone)").Length == 2), s.Screen);
        Assert.Equal("", s.Run("click SystemPopUp(Clone)/" + button));
    }

    // The raid scene's controller bans the controls in its Start, sends PVE_READY and lifts the ban on PVE_START
    // (which a host gets after PVE_HOST); the HUD takes touches half a second after the loading view goes.
    static void Fight(GameSession s, SocialTests.Peer other = null)
    {
        if (other != null)
            other.Wait(T.PVE_START);
        else
            Assert.True(s.WaitUntil(() => CharacterStorage.radeHost), s.Screen);
        Live(s);
    }

    static void Live(GameSession s)
    {
        Assert.True(s.WaitUntil(() => !CharacterMovement.Gamer.IsControlBan() && GameSession.Find<StageLoading>().GetComponent<UnityEngine.UI.GraphicRaycaster>().enabled), s.Screen);
    }

    static ClearWindow Cleared(GameSession s)
    {
        ClearWindow clear = null;
        Assert.True(s.WaitUntil(() => (clear = GameSession.Find<ClearWindow>()) != null && GameSession.Shown("TextGold"), 60), s.Screen);
        return clear;
    }

    [Fact]
    public void JoinsARaidClearsTheBossWithBotsAndDrawsACard()
    {
        using GameSession s = new GameSession();
        Hero h = Ready(s, true, x => { });
        Window(s, 20, E_UI_Index.RADELOBBY);
        Assert.Contains("PlayPoint \"3 / 3\"", s.Screen);
        s.Run("click RadeListBtn_2");   // RadeListBtn_n shows boss n - 1
        s.Run("click StartBtn");
        Fight(s);
        GameObject[] party = GameObject.FindGameObjectsWithTag("PlayerOther");
        Assert.Equal(2, party.Count(p => p.GetComponent<RadeAutoBot>() != null));
        Assert.Equal((2, 2), (Locked(s, () => h.RaidTicket), CharacterStorage.Current.radePlayPoint));
        long gold = Locked(s, () => h.Account.Gold);

        s.Run("down AttackBtn");
        ClearWindow clear = Cleared(s);
        Assert.Equal(-1, GlobalController.LoadStage);
        Assert.Equal(gold + 1000, Locked(s, () => h.Account.Gold));
        Assert.Equal(4, GlobalController.Instance.TempContent.Count);

        s.Run("click Card2");
        Assert.True(s.WaitUntil(() => s.Screen.Contains("Card2 [button off]\n      Icon <SoaItemIcon>\n        Level \"Tester\"")), s.Screen);
        Assert.Contains("Card0 [button off]", s.Screen);
        s.Run("click BtnBossSelect");
        Assert.True(s.WaitUntil(() => PopupMgr.IsInstance && PopupMgr.Instance.IsOpenWindow(E_UI_Index.RADELOBBY)), s.Screen);
        Assert.Contains("PlayPoint \"2 / 3\"", s.Screen);
    }

    // Out of points: VIP 0 may buy none (the gem shop opens); VIP 1 buys +3 once for 50 gems. A join needs a
    // boss; a join stopped before the party forms spends nothing.
    [Fact]
    public void BuysRaidPointsByVipAndStopsAJoin()
    {
        using GameSession s = new GameSession();
        Hero h = Ready(s, false, x => x.RaidTicket = 0);
        Window(s, 20, E_UI_Index.RADELOBBY);
        s.Run("click StartBtn");
        Answer(s, "Btn_Ok");
        Answer(s, "Btn_Ok", "VIP");
        Assert.True(s.WaitUntil(() => PopupMgr.Instance.IsOpenWindow(E_UI_Index.SHOP)), s.Screen);

        lock (s.Server.Sync)
        {
            h.Account.VipLevel = 1;
            h.AttendDay = 0;   // the next day's attendance brings the VIP level
        }
        Enter(s);
        Assert.True(s.WaitUntil(() => CharacterStorage.VipInfo.VIPLevel == 1), s.Screen);
        s.Run("press Pop_AttendanceCheck.OnOkButtonUp");
        Window(s, 20, E_UI_Index.RADELOBBY);
        s.Run("click StartBtn");
        Answer(s, "Btn_Ok");
        Assert.True(s.WaitUntil(() => Open(E_UI_Index.QUESTIONCASH)), s.Screen);
        s.Run("press Pop_QuestionCash.OnButtonUp 0");
        Assert.True(s.WaitUntil(() => s.Screen.Contains("PlayPoint \"3 / 3\"")), s.Screen);
        Assert.Equal((3, 50L, 50L), (Locked(s, () => h.RaidTicket), Locked(s, () => h.Account.Cash), CharacterStorage.CharacCache));

        s.Server.BotWait = 60;
        s.Run("click StartBtn");
        Assert.True(s.WaitUntil(() => Open(E_UI_Index.COMMONWARNING)), s.Screen);   // PVE_STAGE_ZERO
        s.Run("key escape");
        s.Run("click RadeListBtn_2");
        s.Run("click StartBtn");
        Answer(s, "Btn_Cancel");
        Assert.True(s.WaitUntil(() => GameSession.Find<SystemPopUp>() == null), s.Screen);
        s.Wait(1);
        Assert.Null(GameSession.Find<StageLoading>());
        Assert.Equal(3, Locked(s, () => h.RaidTicket));
    }

    // Another player joins first and becomes the host; the player's client plays the third slot's bot only as
    // the host would. The clear comes from the host; each member's pick of the cards shows on the others.
    [Fact]
    public void RaidsWithAnotherPlayerWhoHostsAndSharesThePicks()
    {
        using GameSession s = new GameSession();
        Hero h = Ready(s, false, x => { });
        SocialTests.Peer bob = new SocialTests.Peer(s, "Bob");
        s.Server.BotWait = 3;
        bob.Ask(new M { type = T.PVE_JOIN, pveJoin = new M.PveJoin { stage = 0, level = 0 } }, T.PVE_JOIN_RESULT);
        Window(s, 20, E_UI_Index.RADELOBBY);
        s.Run("click RadeListBtn_2");
        s.Run("click StartBtn");
        Assert.True(s.WaitUntil(() => GameSession.Find<RadePlayerController>() != null), s.Screen);
        Assert.Equal(1, CharacterStorage.Current.nIndex);
        bob.Send(new M { type = T.PVE_READY });
        Fight(s, bob);
        Assert.False(CharacterStorage.radeHost);

        int seen = bob.Got.Count;
        s.Run("down touchRect 60 0");
        s.Run("up touchRect");
        Assert.Equal(1, PvpTests.Relayed(s, bob, T.PVE_POSITION_SYNC, seen).pvePositionSync.index);
        bob.Send(new M { type = T.PVE_GAME_CLEAR });
        ClearWindow clear = Cleared(s);
        bob.Send(new M { type = T.PVE_DRAWBOX, pveDrawbox = new M.PveDrawbox { select = 3 } });
        Assert.True(s.WaitUntil(() => s.Screen.Contains("Card3 [button off]\n      Icon <SoaItemIcon>\n        Level \"Bob\"")), s.Screen);
        Assert.Equal(3, bob.Wait(T.PVE_DRAWBOX_RESULT, seen).pveDrawboxResult.select);   // the answer to Bob's own pick
        seen = bob.Got.Count;
        s.Run("click Card1");
        M.PveDrawboxResult pick = bob.Wait(T.PVE_DRAWBOX_RESULT, seen).pveDrawboxResult;
        Assert.Equal((1, 1), (pick.index, pick.select));
    }

    // The host reports the three players dead: the raid fails, the point is spent, no gold, no card to draw.
    [Fact]
    public void ARaidWhosePartyDiesEndsWithoutAReward()
    {
        using GameSession s = new GameSession();
        Hero h = Ready(s, false, x => { });
        SocialTests.Peer bob = new SocialTests.Peer(s, "Bob");
        bob.Ask(new M { type = T.PVE_JOIN, pveJoin = new M.PveJoin { stage = 0, level = 0 } }, T.PVE_JOIN_RESULT);
        Window(s, 20, E_UI_Index.RADELOBBY);
        s.Run("click RadeListBtn_2");
        s.Run("click StartBtn");
        Assert.True(s.WaitUntil(() => GameSession.Find<RadePlayerController>() != null), s.Screen);
        bob.Send(new M { type = T.PVE_READY });
        Fight(s, bob);
        long gold = Locked(s, () => h.Account.Gold);
        for (int i = 0; i < 3; i++)
            bob.Send(new M { type = T.PVE_GIVEUP, pveGiveUp = new M.PveGiveUp { index = i } });
        Cleared(s);
        Assert.Contains("TextGold \"0\"", s.Screen);
        s.Run("click Card1");
        s.Wait(1);
        Assert.Contains("Card1 [button]\n", s.Screen);
        Assert.Equal((2, gold), (Locked(s, () => h.RaidTicket), Locked(s, () => h.Account.Gold)));
    }

    [Fact]
    public void ClearsABossStageWithABuffAndReportsTheTimeLeft()
    {
        using GameSession s = new GameSession();
        Hero h = Ready(s, true, x => { });
        Window(s, 21, E_UI_Index.PVBLOBBY);
        Assert.Contains("BvpStage_MapName1 \"Wyvern Nest\"", s.Screen);
        s.Run("click BvpStart");
        Assert.True(s.WaitUntil(() => Open(E_UI_Index.BOSSCOMBATSTAGEMAP)), s.Screen);
        Assert.Contains("PointText \"5 / 5\"", s.Screen);
        s.Run("click Toggle_Buff_2");   // attack up, 400 gold
        s.Run("click Pop_BossStageMap(Clone)/Btn_Start");
        Assert.True(s.WaitUntil(() => GameSession.Find<GameController>() != null && GlobalController.LoadStage == 10001), s.Screen);
        Assert.Equal((4, 9600L), Locked(s, () => (h.PvbPoint, h.Account.Gold)));
        Assert.Equal((E_BuyBuff.ATTACK_UP, 4, 9600L), (GlobalController.BuyBuff, CharacterStorage.Current.pvbPlayPoint, CharacterStorage.CharacGold));

        Live(s);
        s.Run("down touchRect 60 0");   // to the boss
        Assert.True(s.WaitUntil(() => GameSession.Find<MonsterMovement>() is MonsterMovement boss && boss.MyTransform.position.x - CharacterMovement.Gamer.MyTransform.position.x < 3), s.Screen);
        s.Run("up touchRect");
        s.Run("down AttackBtn");
        Cleared(s);
        Assert.True(s.WaitUntil(() => Locked(s, () => h.PvbScore) > 0), s.Screen);
        int score = Locked(s, () => h.PvbScore), left = score - 100;   // normal: 100 and the seconds left
        Assert.InRange(left + GlobalController.InGamePlayTime, 179, 181);
        Assert.Equal(1, Locked(s, () => h.PvbClear[0]));
        Assert.True(s.WaitUntil(() => s.Screen.Contains("TextLevel \"" + score + "\"")), s.Screen);
        Assert.Equal(9600L + 5000, Locked(s, () => h.Account.Gold));

        // Back in the lobby the stage opens on hard: normal, cleared, can't be chosen.
        s.Run("click BtnBossSelect");
        Assert.True(s.WaitUntil(() => PopupMgr.IsInstance && PopupMgr.Instance.IsOpenWindow(E_UI_Index.PVBLOBBY)), s.Screen);
        Assert.Contains("Ranking \"1\"", s.Screen);
        s.Run("click BvpStart");
        Assert.True(s.WaitUntil(() => Open(E_UI_Index.BOSSCOMBATSTAGEMAP)), s.Screen);
        Assert.Contains("Txt_ClearReward_2 \"10000\"", s.Screen);
        s.Run("click LevelTabBtn/Normal");
        Assert.Contains("Txt_ClearReward_2 \"10000\"", s.Screen);
    }

    // The bosses' own code (AI_Original's five): each boss half of a chapter's last stage, and boss combat's second
    // stage with the twins, fought by auto-hunt to the clear. The boss picks its attacks with its own SelectAttack
    // (from its skills; Blok's subs too), its regions break with the AI's change, the twins both die, and the clear
    // comes as for any stage or boss combat.
    [Theory]
    [InlineData(10, typeof(AI_Chimera))]
    [InlineData(11, typeof(AI_RockHound))]
    [InlineData(12, typeof(AI_DraKan))]
    [InlineData(10002, typeof(AI_Blok))]
    public void EachBossFightsWithItsOwnCodeToTheClear(int stage, Type boss)
    {
        using GameSession s = new GameSession();
        Hero h = Ready(s, false, x =>
        {
            x.Cleared.Add(1);
            x.PvbClear.Add(1);   // boss combat's second stage opens selected
        });
        if (stage > 10000)
        {
            Window(s, 21, E_UI_Index.PVBLOBBY);
            s.Run("click BvpStart");
            Assert.True(s.WaitUntil(() => Open(E_UI_Index.BOSSCOMBATSTAGEMAP)), s.Screen);
            s.Run("click Pop_BossStageMap(Clone)/Btn_Start");
            Assert.True(s.WaitUntil(() => GameSession.Find<GameController>() != null && GlobalController.LoadStage == stage), s.Screen);
            Live(s);
        }
        else
            StageTests.Enter(s, stage);
        long gold = Locked(s, () => h.Account.Gold);
        if (!InterfaceMgr.Instance.AutoBtnToggle.isOn)
            s.Run("click AutoBtnToggle");

        AI_Original[] ais = null;
        Assert.True(s.WaitUntil(() => (ais = boss == typeof(AI_Blok) ? new AI_Original[] { GameSession.Find<AI_Blok>(), GameSession.Find<AI_Blon>() } : new[] { GameSession.Find<AI_Original>() }).All(a => a != null), 120), s.Screen);
        Assert.IsType(boss, ais[0]);
        MonsterMovement[] mons = ais.Select(a => a.GetComponent<MonsterMovement>()).ToArray();
        Assert.All(ais, a => Assert.Same(a, a.GetComponent<MonsterMovement>().SelectAttackCall.Target));
        MonsterRegion[] regions = ais.SelectMany(a => a.GetComponentsInChildren<MonsterRegion>()).ToArray();
        SpriteRenderer[] parts = ais.OfType<AI_DraKan>().SelectMany(d => new[] { d.CoreCover_1, d.Feeler_1 }).ToArray();
        Assert.All(parts, p => Assert.NotNull(p.sprite));
        HashSet<int> used = new HashSet<int>();
        Assert.True(s.WaitUntil(() =>
        {
            foreach (MonsterMovement m in mons)
                used.UnionWith(m.ActiveSkill.Select(k => k.StSkillData.nUID));
            return mons.All(m => m.IsDeath());
        }, 180), s.Screen);
        int[] skills = mons.SelectMany(m => m.Data.nProcureID).Concat(boss == typeof(AI_Blok) ? new[] { 1464, 1468 } : new int[0]).ToArray();
        Assert.NotEmpty(used);
        Assert.Subset(skills.ToHashSet(), used);
        Assert.Equal(boss == typeof(AI_DraKan) ? 2 : 1, regions.Length);
        Assert.All(regions, r => Assert.True(r.IsDeath));
        Assert.All(regions.Where(r => boss != typeof(AI_DraKan)), r => Assert.Equal(boss == typeof(AI_Chimera), r.gameObject.activeSelf));   // the helmets go
        Assert.All(parts, p => Assert.Null(p.sprite));
        // The death clip's DeathEffect: the Rock Hound's death effect (Blon plays it too), Drakan's own.
        string death = boss == typeof(AI_DraKan) ? "Boss125_Drakhan_death_1" : boss == typeof(AI_Chimera) ? null : "Boss119_RockHound_death_1";
        Assert.True(death == null || s.WaitUntil(() => GameObject.Find(death + "(Clone)") != null, 5), s.Screen);

        Cleared(s);
        Assert.True(s.WaitUntil(() => Locked(s, () => h.Account.Gold) > gold && (stage < 10000 || Locked(s, () => h.PvbClear[1]) == 1)), s.Screen);
    }

    // The top ranking from the server and the friends by PvB score; a ranker's row opens the info popup. Without a
    // PvB point the start asks; a stage with every difficulty cleared (mask 7) can't be selected.
    [Fact]
    public void ShowsRankingsARankersInfoAndGuardsTheStart()
    {
        using GameSession s = new GameSession();
        Hero h = Ready(s, false, x =>
        {
            x.PvbPoint = 0;
            x.PvbClear.Add(7);
        });
        SocialTests.Peer bob = new SocialTests.Peer(s, "Bob");
        lock (s.Server.Sync)
        {
            h.Friends.Add(bob.Hero);
            bob.Hero.Friends.Add(h);
            bob.Hero.PvbScore = 321;
        }
        Window(s, 21, E_UI_Index.PVBLOBBY);
        Assert.True(s.WaitUntil(() => s.Screen.Contains("BvpRanking_Name1 \"Bob\"")), s.Screen);
        Assert.Contains("BvpRanking_BvpPoint1 \"321\"", s.Screen);
        s.Run("click RankingBtn1");
        Assert.True(s.WaitUntil(() => Open(E_UI_Index.RANKERINFOMATION) && s.Screen.Contains("RankerInfo1 \"Bob\"")), s.Screen);
        s.Run("click CloseBtn");
        Assert.False(Open(E_UI_Index.RANKERINFOMATION));
        s.Run("click TabBtn/FriendRanking");
        Assert.Contains("BvpRanking_Name1 \"Bob\"", s.Screen);

        UI_BvpLobby lobby = GameSession.Find<UI_BvpLobby>();
        Assert.Equal("StageBtn_3", lobby.SelectObj.transform.parent.name);   // the next stage
        s.Run("click StageBtn_2");
        Assert.Equal("StageBtn_3", lobby.SelectObj.transform.parent.name);
        s.Run("click BvpStart");
        Assert.True(s.WaitUntil(() => Open(E_UI_Index.BOSSCOMBATSTAGEMAP)), s.Screen);
        Assert.Contains("PointText \"0 / 5\"", s.Screen);
        Assert.Contains("MonsterLevelText0 \"레벨 : 12\"", s.Screen);
        s.Run("click Pop_BossStageMap(Clone)/Btn_Start");
        Answer(s, "Btn_Ok");   // PvBPointLack
        Assert.True(s.WaitUntil(() => !Open(E_UI_Index.BOSSCOMBATSTAGEMAP)), s.Screen);
        Assert.Null(GameSession.Find<StageLoading>());
    }
}
