/*
 * Loads every shipped table from the Resources folder copied beside the test binaries, through
 * GlobalController.ReadData and the two managers whose loaders are coroutines, then spot-checks
 * one row of each. The coroutine loaders are driven to completion synchronously by RunToEnd
 * instead of by a frame loop. Each assertion compares a tuple, so a failure prints every checked
 * field of the row at once.
 */
using System.Collections;
using System.Reflection;
using FenneVo;
using UnityHost;

// Issue 8: the shipped tables (src/Resources, as tools/MakeData wrote them) load through the game's own readers,
// and one row of each reads back with the values it was written with.
[Collection("engine")]
public class DataTests
{
    /// <summary>
    /// Steps the coroutine until MoveNext returns false and ignores every yielded value. Waits on
    /// frames or timers therefore pass at once, and a yielded nested IEnumerator is not run.
    /// </summary>
    static void RunToEnd(IEnumerator coroutine)
    {
        while (coroutine.MoveNext()) { }
    }

    [Fact]
    public void EveryShippedTableLoadsAndARowOfEachReadsBack()
    {
        TestHost.Boot();
        // This is set after Boot, so the tables are read from the output folder's Resources rather
        // than from the root Boot left behind.
        Engine.ResourcesRoot = Path.Combine(AppContext.BaseDirectory, "Resources");
        GlobalController.Instance.ReadData();
        AchievemenInfoManager achievements = AchievemenInfoManager.GetInstance();
        RunToEnd(achievements.InitAchievementList());
        DungeonsConstructionConsumptionManager dungeon = DungeonsConstructionConsumptionManager.GetInstance();
        RunToEnd(dungeon.InitDungeonsConstructionConsumptionData());

        Assert.True(ItemData.GetData(189, out stClientItemData item));
        Assert.Equal(("Hunter Bow", (byte)2, E_Item_Kind.WEAPON), (item.szName, item.byJob, item.eKind));

        CharacterData.CalculateState(2, 1, out stClientCharacterData archer);
        Assert.Equal((6f, 2000, 111, 171), (archer.fMoveSpeed, archer.nMaxHp, archer.nFirstProcureID, archer.nSpecialID));
        // Index 29 of the shared passive list, which is a field of the table's common block rather
        // than of any one class.
        Assert.Equal(9030, CharacterData.StorageCommon.nPassiveSubUID[29]);
        Assert.Equal(7, CharacterData.GetNeedPlaypoint(20));

        Assert.True(SkillData.GetData(121, out stClientSkillData skill));   // through the AES wrapper
        Assert.Equal((3f, 7.5f, 9f), (skill.fAttack, skill.fMaxRange, skill.fCoolTime));
        MonsterData.GetData(1020, out stClientMonsterData golem);
        Assert.Equal(("Stone Golem", 5000f, 1223), (golem.szName, golem.fMaxHP, golem.nProcureID[2]));
        CardData.GetData(11020, out stClientCardData card);
        Assert.Equal((200, 20121, E_Attribute.WATER), (card.nAttack, card.nCardSkillUID, card.eCardAttribute));
        Assert.Equal("Stone Golem card: summons the Stone Golem to attack.", SkillDescriptData.GetDescript(20121));

        Assert.True(ShopData.GetData(6, out stClientExportShopInfo[] gems));   // the last of the seven blocks
        Assert.Equal(("Gem Pile", 2, 1200, "gem_100"), (gems[0].szSellItemName, gems[0].nSellCondition, gems[0].nSellMoney, gems[0].ProductID));

        // Chapter 0 holds stages 1-10, chapters 1 and 2 one stage each; the names come from LanguageData.
        Assert.Equal((10, 1), (ChapterData.GetStageCount(0), ChapterData.GetStageCount(2)));
        ChapterData.WhereIsStage(12, out int area, out int chapter);
        Assert.Equal((0, 2, 41020), (area, chapter, ChapterData.GetStageInfo(3).nMonsterCardPieceUID_Hell));
        Assert.Equal(("Chapter 3: The Keep", "Stone Golem"), (ChapterData.GetChapterName(2), LanguageData.LoadString("stage_boss_name_3")));
        // Both Single calls must hold: the Stage3b block has exactly one entry, and that entry
        // holds exactly one monster.
        PDBlockData.MonsterInfo boss = Assert.Single(Assert.Single(ChapterData.GetPDData("Stage3b")).monsterData);
        Assert.Equal(("Stone Golem", 4f), (boss.data.szName, boss.x));

        Assert.Equal("Boss combat reward", RewardPostData.GetTitle(10));
        // Post 10's contents are compared in order, so gold must come before soul.
        Assert.Equal(new[] { (ItemData.id_Gold, 5000), (ItemData.id_Soul, 50) }, RewardPostData.GetPost(10).Select(p => (p.IconID, p.Count)));
        Assert.Equal((ItemData.id_Gem, 200), (RewardPostData.GetIconID(103), RewardPostData.GetCount(103)));
        Assert.Equal(("Gem Pile", ItemData.id_Gem, 5), (AdvertisingShopData.GetTitle(2), AdvertisingShopData.GetIcon(2), AdvertisingShopData.GetCost(2)));
        Assert.Equal((10001, "Wyvern Nest", 10), (BossCombatData.Data[0].stageNumber, BossCombatData.GetStageName(0), BossCombatData.Data[0].rewardPostID));

        Assert.Equal((3, "VIP 2", 1500), (VipData.GetMaxLevel(), VipData.GetVipName(2), VipData.GetNeedVipPoint(2)));
        Assert.True(VipData.GetData(2, out VIP_Info_Client vip));
        Assert.Equal((102, 30), (vip.GiftBoxID, vip.nBuyFree[0]));
        VipData.GetData_ListVipFreeItem(out List<int> free);
        Assert.Equal((9, (int)CommenTypeBase.Type_Card), (free.Count, free[0]));

        // The banned word is replaced by one asterisk per letter: "operator" has eight letters and
        // gives eight asterisks.
        Assert.Equal("an ******** here", FilterStorage.Filter_Chatting("an operator here"));
        // List_EventInfo is private and static, so it is read by reflection; if the field is
        // renamed, GetField returns null and the GetValue call throws.
        List<EventInfo> events = (List<EventInfo>)typeof(GlobalController).GetField("List_EventInfo", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        Assert.Equal((9, 4, 9999999999999L), (events[0].nKind, events[0].nDetailsKind, events[0].lEndTime));

        // Steps of achievement 500 (none sent by a server: all listed as done), their reward from post 1.
        achievements.RecvAchievementList(new com.zalronix.p2.OneMessage.Achieve[0]);
        stGetAchievementInfo[] steps = achievements.GetAllAchievementInfo_Key(500);
        Assert.Equal(new[] { ("Adventurer I", 1, 1000), ("Adventurer VI", 6, 1000) }, new[] { steps[0], steps[5] }.Select(s => (s.strTitle, s.nMaxCount, s.nCompensationCount)));
        Assert.Equal(6, steps.Length);
        int[] rating = new int[3], need = new int[3];
        // rating and need are sized 3 and passed by ref; only need is checked, and its first slot
        // holds card 11020, the card read above.
        dungeon.GetConsumptionMonsterCardInfo(E_DUNGEON_KIND.CARD, E_DUNGEON_DETAIL_KIND.CORE, 4, ref rating, ref need);
        Assert.Equal(new[] { 11020, 0, 0 }, need);
    }
}
