/*
 * Item and skill features tested end to end. Each test seeds the server-side Hero inside Lobby's
 * setup, before the client boots, then presses UI handlers by index through Do. It then compares
 * server state, read through On under the server lock, with CharacterStorage and the screen text.
 * Korean warning strings are asserted exactly as the client shows them. From the assertions,
 * partNum 0 means inventory, 1 storage and 2 worn, and rating 0, 1 and 2 are D, C and B.
 */
using FenneVo;
using GameServer;
using UnityHost;
using M = com.zalronix.p2.OneMessage;

// Items and skills through the player's commands; what the screen and the server hold afterwards.
[Collection("engine")]
public class ItemsTests
{
    // A new guest whose character (tutorials done, set up on the server first) stands in the lobby.
    internal static Hero Lobby(GameSession s, Action<Hero> setup = null)
    {
        // Setup runs under the lock after CreateGuest and before Boot, so the client's first
        // character list already carries the seeded items; Single requires that the guest is the
        // only hero.
        s.CreateGuest(1, "Tester");
        Hero me;
        lock (s.Server.Sync)
        {
            me = s.Server.Heroes.Single();
            me.Account.Tutorial = -1L;
            setup?.Invoke(me);
        }
        s.Boot();
        Assert.True(s.WaitUntil(() => GameSession.Shown("ServerSelect")), "auto login\n" + s.Screen);
        // Goes from the server select screen to the character list, selects the first character
        // and enters; the half-second waits let each screen settle before the next press.
        s.Run("press MainScript.OnButtonUp 0");
        Assert.True(s.WaitUntil(() => GameSession.Find<UI_CharacterSelect>() != null && CharacterStorage.MyCharacter.Count > 0), "character list\n" + s.Screen);
        s.Wait(0.5);
        s.Run("press UI_CharacterSelect.OnSelectUp 0");
        s.Run("press UI_CharacterSelect.OnButtonUp 4");
        // The failure message adds Engine.LastException, because a client exception can stop the
        // lobby from opening.
        Assert.True(s.WaitUntil(() => CharacterStorage.Current != null && PopupMgr.IsInstance && PopupMgr.Instance.IsOpenWindow(E_UI_Index.LOBBY)), "lobby\n" + s.Screen + Engine.LastException);
        s.Wait(0.5);
        // The attendance sheet appears only on the day's first entry, so it is closed only when
        // shown.
        if (GameSession.Shown("btn_Ok"))
            s.Run("click btn_Ok");   // the day's attendance
        return me;
    }

    internal static M.Item Item(Hero h, int id, int rating, int value, int lv = 0, int part = 0)
    {
        // uid2 is 9000 plus the hero's item count, which stays unique as long as items are only
        // added. exp is the cumulative exp for the rating and level, so level and exp agree from
        // the start.
        M.Item i = new M.Item { id = id, uid1 = h.Uid1, uid2 = 9000 + h.Items.Count, @class = rating, baseValue = value, lv = lv, partNum = part, exp = ItemData.GetItemCumulativeExp((E_Rating)rating, lv) };
        h.Items.Add(i);
        return i;
    }

    internal static T On<T>(GameSession s, Func<T> read)
    {
        // Reading under Sync keeps the values consistent with the server thread, which changes
        // them while handling requests.
        lock (s.Server.Sync)
            return read();
    }

    // Runs the commands, each followed by a second of frames (the server answers meanwhile).
    internal static string Do(GameSession s, params string[] commands)
    {
        // Each command is followed by 0.3 s of frames; with no commands, Do just returns the
        // current screen.
        foreach (string c in commands)
        {
            s.Run(c);
            s.Wait(0.3);
        }
        return s.Screen;
    }

    static CharacterInfo Me => CharacterStorage.Current;

    /// <summary>
    /// An item counts as worn when the slot's LIndex2 equals its uid2.
    /// </summary>
    static bool Worn(stIngameItemData worn, M.Item item) => worn.LIndex2 == item.uid2;

    [Fact]
    public void EquipFromTheInfoPopupAutoEquipAndShowTheCostume()
    {
        using GameSession s = new GameSession();
        M.Item strong = null, weak = null, helm = null, gloves = null, costume = null;
        // Seeded are a strong B blade (500), a weak D blade (10), a C helm (300), D gloves worth
        // only 1, and a costume.
        Hero h = Lobby(s, x => { strong = Item(x, 39, 2, 500); weak = Item(x, 34, 0, 10); helm = Item(x, 35, 1, 300); gloves = Item(x, 37, 0, 1); costume = Item(x, 50101, 0, 0); });
        Do(s, "press UI_Lobby.OnButtonUp 2", "press UI_Equipment.OnInvanButtonUp 1");
        Assert.Contains("TextItmeName \"Rookie Blade\"", s.Screen);
        Do(s, "press Pop_InvanItemInfo.OnButtonUp 0");
        Assert.True(Worn(Me.WearItemData[0], weak));
        // Equipping from the info popup moves the weak blade to worn (partNum 2) on the server
        // too.
        Assert.Equal(2, On(s, () => weak.partNum));

        // Auto-equip: the best of each kind that beats what is worn; the 1-point gloves stay.
        Do(s, "press UI_Equipment.OnAutoEquipped");
        Assert.True(Worn(Me.WearItemData[0], strong) && Worn(Me.WearItemData[1], helm));
        Assert.Equal((2, 0, 2, 0), On(s, () => (strong.partNum, weak.partNum, helm.partNum, gloves.partNum)));
        Assert.Equal(4, Me.InvanItemData.Count);   // the gloves, the first blade, the weak blade, the first helm

        // The costume tab: wearing the costume shows it; the weapon toggle hides it (mask 0).
        Do(s, "press UI_Equipment.OnButtonUp 5", "press UI_Equipment.OnInvanButtonUp 0", "press Pop_InvanItemInfo.OnButtonUp 0");
        // The costume occupies wear slot 7, and its weapon option starts on.
        Assert.True(Worn(Me.WearItemData[7], costume) && Me.bShowCostume_Weapon);
        Assert.Contains("txtCostumeOptionWeapon", s.Screen);
        Assert.Equal((2, 1), On(s, () => (costume.partNum, h.CosView)));
        Do(s, "press UI_Equipment.OnButtonUp 9");
        Assert.False(Me.bShowCostume_Weapon);
        Assert.Equal(0, On(s, () => h.CosView));

        // The stats popup closes on the back key.
        Do(s, "press UI_Equipment.OnButtonUp 1");
        Assert.True(PopupMgr.Instance.IsOpenPopup(E_UI_Index.CHARACTERINFO));
        Do(s, "key escape");
        Assert.False(PopupMgr.Instance.IsOpenPopup(E_UI_Index.CHARACTERINFO));
    }

    [Fact]
    public void ItemsGoToTheStorageAndBack()
    {
        using GameSession s = new GameSession();
        M.Item blade = null;
        Lobby(s, x => blade = Item(x, 39, 2, 500));
        // Opens equipment, switches to the storage view, and stores the first inventory item (info
        // button 5).
        Do(s, "press UI_Lobby.OnButtonUp 2", "press UI_Equipment.OnButtonUp 4", "press UI_Equipment.OnInvanButtonUp 0", "press Pop_InvanItemInfo.OnButtonUp 5");
        Assert.Equal(1, On(s, () => blade.partNum));
        Assert.Equal(blade.uid2, Me.StorageItemData.Single().LIndex2);
        Assert.Empty(Me.InvanItemData);
        Assert.Contains("Storage0 [button]", s.Screen);

        Do(s, "press UI_Equipment.OnStorageButtonUp 0", "press Pop_EquipItemInfo.OnButtonUp 5");
        Assert.Equal(0, On(s, () => blade.partNum));
        Assert.Empty(Me.StorageItemData);
        Assert.Contains("Invan0 [button]", s.Screen);   // the inventory shows under the storage window
    }

    // A full storage or a full inventory refuses the move with AREA_LACK and sends nothing.
    [Fact]
    public void AFullStorageOrInventoryRefusesTheMove()
    {
        using GameSession s = new GameSession();
        List<M.Item> stored = new List<M.Item>();
        M.Item kept = null;
        Lobby(s, x =>
        {
            // The 25 stored items fill the starting storage of 25 slots (one five-slot expansion
            // makes it 30, as the expansion test shows), and the 24 kept items fill the inventory.
            for (int i = 0; i < 25; i++)
                stored.Add(Item(x, 34, 0, 10, part: 1));
            for (int i = 0; i < 24; i++)
                kept = Item(x, 35, 0, 10);
        });
        Do(s, "press UI_Lobby.OnButtonUp 8", "press UI_Equipment.OnInvanButtonUp 0", "press Pop_InvanItemInfo.OnButtonUp 5");
        Assert.Contains("빈 공간이 부족 합니다.", s.Screen);
        Do(s, "key escape");
        Assert.False(PopupMgr.Instance.IsOpenPopup(E_UI_Index.COMMONWARNING));
        Do(s, "press UI_Equipment.OnStorageButtonUp 0", "press Pop_EquipItemInfo.OnButtonUp 5");
        Assert.Contains("빈 공간이 부족 합니다.", s.Screen);
        // Neither move happened: both counts are unchanged, and the server still has each item
        // where it was.
        Assert.Equal((25, 24), (Me.StorageItemData.Count, Me.InvanItemData.Count));
        Assert.Equal((0, 1), On(s, () => (kept.partNum, stored[0].partNum)));
    }

    // Expansions add five slots (a second page) for the gem ladder 30, 30, 50 ...; without the gems, CASH_LACK.
    [Fact]
    public void StorageExpandsForGemsAndPages()
    {
        using GameSession s = new GameSession();
        // 110 gems pay for exactly three expansions (30 + 30 + 50); storage goes 25 → 30 → 35 → 40
        // and the gems go to 0, so a fourth attempt is refused.
        Hero h = Lobby(s, x => x.Account.Cash = 110);
        Do(s, "press UI_Lobby.OnButtonUp 8", "press UI_Storage.OnButtonUp 3");
        Assert.Contains("szMoneyText \"30\"", s.Screen);
        Do(s, "press Pop_QuestionCash.OnButtonUp 0");
        Assert.Contains("szPageText \"2/2\"", s.Screen);
        Assert.Equal((30, 80L), On(s, () => (h.Warehouse, h.Account.Cash)));
        // The client's storage size and gem cache match the server after the first expansion.
        Assert.Equal((30, 80L), (Me.storageMax, CharacterStorage.CharacCache));
        Do(s, "press UI_Storage.OnButtonUp 1");
        Assert.Contains("szPageText \"1/2\"", s.Screen);

        Do(s, "press UI_Storage.OnButtonUp 3", "press Pop_QuestionCash.OnButtonUp 0", "press UI_Storage.OnButtonUp 3");
        Assert.Contains("szMoneyText \"50\"", s.Screen);
        Do(s, "press Pop_QuestionCash.OnButtonUp 0", "press UI_Storage.OnButtonUp 3");
        Assert.Contains("보석이 부족 합니다.", s.Screen);
        Assert.Equal((40, 0L, 3), On(s, () => (h.Warehouse, h.Account.Cash, h.WarehouseUps)));
        Assert.Equal(40, Me.storageMax);
    }

    // Materials picked by tapping the inventory, 100 gold each for a D item; the level and the
    // 2% a level agree on both sides, and the materials are gone.
    [Fact]
    public void EnhanceWithMaterials()
    {
        using GameSession s = new GameSession();
        M.Item target = null;
        // The first item is the target; the D items in slots 1 and 2 are tapped as materials.
        Hero h = Lobby(s, x => { target = Item(x, 39, 0, 100); Item(x, 34, 0, 10); Item(x, 35, 0, 10); });
        Do(s, "press UI_Lobby.OnButtonUp 2", "press UI_Equipment.OnInvanButtonUp 0", "press Pop_InvanItemInfo.OnButtonUp 2",
            "press UI_Equipment.OnInvanButtonUp 1", "press UI_Equipment.OnInvanButtonUp 2");
        // Two materials at 100 gold each make 200, and 10000 − 200 leaves the 9800 checked below.
        Assert.Contains("LevelMoneyText \"200\"", s.Screen);
        Do(s, "press Pop_ItemLevelUp.OnButtonUp 0");
        s.Wait(2);
        stIngameItemData mine = Me.InvanItemData.Single();
        // Only the target stays in the inventory: both materials were consumed on the server.
        Assert.Equal((9800L, 1), On(s, () => (h.Account.Gold, h.Items.Count(i => i.partNum == 0))));
        Assert.Equal((target.lv, target.exp, target.baseValue), (mine.nItemEnchantLevel, mine.nItemEnchantEXP, mine.BasicAbility));
        Assert.True(target.lv > 0 && target.baseValue > 100);
        Assert.Equal(9800L, CharacterStorage.CharacGold);
    }

    // Gold per material by the target's rating (C: 200), and the gold must exceed it (GOLD_LACK);
    // no more than five materials; a full level 5 stops at 5.
    [Fact]
    public void EnhanceCostsGoldByRatingUpToFiveMaterialsAndLevelFive()
    {
        using GameSession s = new GameSession();
        M.Item target = null;
        Hero h = Lobby(s, x =>
        {
            x.Account.Gold = 1000;
            target = Item(x, 39, 1, 100);
            // Six C materials are tapped but only five are taken: 5 × 200 = 1000 equals the 1000
            // gold, which is not more, so the level-up is refused.
            for (int i = 0; i < 6; i++)
                Item(x, 34, 4, 10);
        });
        Do(s, "press UI_Lobby.OnButtonUp 2", "press UI_Equipment.OnInvanButtonUp 0", "press Pop_InvanItemInfo.OnButtonUp 2");
        for (int i = 1; i <= 6; i++)
            s.Run("press UI_Equipment.OnInvanButtonUp " + i);
        Assert.Contains("LevelMoneyText \"1000\"", Do(s));
        Do(s, "press Pop_ItemLevelUp.OnButtonUp 0");
        Assert.Contains("골드가 부족 합니다.", s.Screen);
        Assert.Equal((1000L, 0), On(s, () => (h.Account.Gold, target.lv)));

        // Removing one material leaves 4 × 200 = 800 and 200 gold after. Four materials bring the
        // target to level 5, the cap, and 5 levels at 2% of 100 make 110. Of the seven items, four
        // were consumed, so three remain.
        Do(s, "key escape", "press Pop_ItemLevelUp.OnItemListButtonUp 0", "press Pop_ItemLevelUp.OnButtonUp 0");
        s.Wait(2);
        Assert.Equal((200L, 5, 110), On(s, () => (h.Account.Gold, target.lv, target.baseValue)));   // 100 +2 +2 +2 +2 +2
        Assert.Equal((5, 110, 3), (Me.InvanItemData[0].nItemEnchantLevel, Me.InvanItemData[0].BasicAbility, Me.InvanItemData.Count));
    }

    // At level 5 the rating goes up for soul (C: 20), the level back to 0.
    [Fact]
    public void UpgradeRaisesTheRatingForSoul()
    {
        using GameSession s = new GameSession();
        M.Item blade = null;
        // The C blade already stands at level 5, which allows the upgrade.
        Hero h = Lobby(s, x => blade = Item(x, 39, 1, 100, 5));
        Do(s, "press UI_Lobby.OnButtonUp 2", "press UI_Equipment.OnInvanButtonUp 0", "press Pop_InvanItemInfo.OnButtonUp 1");
        Assert.Contains("TextLevelMoney \"20\"", s.Screen);
        Do(s, "press Pop_ItemUpGrade.OnButtonUp 1");
        // Soul goes from the account's starting amount to 80 for the C cost of 20; the rating
        // becomes B (2), and the level drops to 0.
        Assert.Equal((2, 0, 80L), On(s, () => (blade.@class, blade.lv, h.Account.Soul)));
        Assert.Equal((E_Rating.B, 0, 80L), (Me.InvanItemData[0].eRating, Me.InvanItemData[0].nItemEnchantLevel, CharacterStorage.CharacSoul));
        Assert.Contains("TextItmeName \"Iron Blade+0\"", s.Screen);
    }

    // D costs 10 soul, and the soul must exceed it: with exactly 10, SOUL_LACK and nothing sent.
    [Fact]
    public void UpgradeNeedsMoreSoulThanItsCost()
    {
        using GameSession s = new GameSession();
        M.Item blade = null;
        // Soul equal to the D cost of 10 is not enough, so the upgrade is refused and nothing
        // changes on the server.
        Hero h = Lobby(s, x => { x.Account.Soul = 10; blade = Item(x, 39, 0, 100, 5); });
        Do(s, "press UI_Lobby.OnButtonUp 2", "press UI_Equipment.OnInvanButtonUp 0", "press Pop_InvanItemInfo.OnButtonUp 1");
        Assert.Contains("TextLevelMoney \"10\"", s.Screen);
        Assert.Contains("소울이 부족 합니다.", Do(s, "press Pop_ItemUpGrade.OnButtonUp 1"));
        Assert.Equal((0, 10L), On(s, () => (blade.@class, h.Account.Soul)));
    }

    // One item for COptionFunction.ItemSellMoney, then every D item at once; no bulk sale while enhancing.
    [Fact]
    public void SellOneItemThenEveryItemOfARating()
    {
        using GameSession s = new GameSession();
        // Seeded are a C item (the one sold first), a level-5 D item, a level-0 D item and a B
        // item; 10000 is the starting gold.
        Hero h = Lobby(s, x => { Item(x, 39, 1, 100); Item(x, 34, 0, 10, 5); Item(x, 35, 0, 10); Item(x, 36, 2, 10); });
        long gold = 10000 + COptionFunction.ItemSellMoney(0, E_Rating.C, 0);
        Do(s, "press UI_Lobby.OnButtonUp 2", "press UI_Equipment.OnInvanButtonUp 0", "press Pop_InvanItemInfo.OnButtonUp 3");
        Assert.Contains("TextMoney \"" + COptionFunction.ItemSellMoney(0, E_Rating.C, 0) + "\"", s.Screen);
        Do(s, "press Pop_EquipItemSell.OnButtonUp 0");
        Assert.Equal((gold, 3), On(s, () => (h.Account.Gold, h.Items.Count(i => i.partNum == 0))));
        Assert.Equal((gold, 3), (CharacterStorage.CharacGold, Me.InvanItemData.Count));

        gold += COptionFunction.ItemSellMoney(0, E_Rating.D, 5) + COptionFunction.ItemSellMoney(0, E_Rating.D, 0);
        Do(s, "press UI_Equipment.OnButtonUpItemMassSell", "click ToggleBtn1");
        // The bulk sale sells both D items; its total is formatted with ToString("N0"), using the
        // current culture's group separators.
        Assert.Contains("SellMoneyText \"" + (gold - CharacterStorage.CharacGold).ToString("N0") + "\"", s.Screen);
        Do(s, "click Btn_Sell");
        // Only the B item (id 36) is left in the inventory.
        Assert.Equal((gold, 36), On(s, () => (h.Account.Gold, h.Items.Single(i => i.partNum == 0).id)));
        Assert.Equal((gold, E_Rating.B), (CharacterStorage.CharacGold, Me.InvanItemData.Single().eRating));

        // With the enhance popup open, the bulk sale window does not open.
        Do(s, "press UI_Equipment.OnInvanButtonUp 0", "press Pop_InvanItemInfo.OnButtonUp 2", "press UI_Equipment.OnButtonUpItemMassSell");
        Assert.False(PopupMgr.Instance.IsOpenPopup(E_UI_Index.POPITEMMASSSELL));
    }

    // An active skill for level + 2 points, a passive for one; a reset gives them back for 100 gems, the next costs 300.
    [Fact]
    public void SkillsLevelUpForPointsAndResetForGems()
    {
        using GameSession s = new GameSession();
        Hero h = Lobby(s, x => x.SkillPoint = 10);
        int first = Tables.SkillIds(1)[0], passive = (int)soa.E_Skill_Id.PASSIVE_BASE;
        // The first active goes from 0 to 1 for 0 + 2 = 2 points, and the passive for 1, so 10 − 2
        // − 1 leaves 7.
        Do(s, "press UI_Lobby.OnButtonUp 3", "click SkillLevelUp");
        Assert.Contains("NowSkillLevelText0 \"1/3\"", s.Screen);
        Do(s, "click Skill_4", "click SkillSelectBtn_2", "click SkillLevelUp");
        Assert.Contains("NowSkillLevelText1 \"1/10\"", s.Screen);
        Assert.Contains("SkillPoint \"7\"", s.Screen);
        Assert.Equal((7, 1, 1), On(s, () => (h.SkillPoint, h.Skills[first][0], h.Skills[passive][1])));

        // The reset costs 100 gems, leaving 0, gives back all 10 points, and raises the next
        // reset's price to 300.
        Do(s, "click SkillPointReset", "press Pop_QuestionCash.OnButtonUp 0");
        Assert.Contains("SkillPointReset \"300\"", s.Screen);
        Assert.Equal((10, 0, 0, 0L), On(s, () => (h.SkillPoint, h.Skills[first][0], h.Skills[passive][1], h.Account.Cash)));
        Assert.Equal((10, 0L), (Me.skillPoint, CharacterStorage.CharacCache));
    }

    // The second active needs level 5; a level costs level + 2 points (SKILL_LACK below that).
    [Fact]
    public void SkillsNeedTheirLevelAndEnoughPoints()
    {
        using GameSession s = new GameSession();
        Hero h = Lobby(s, x => x.SkillPoint = 4);
        int first = Tables.SkillIds(1)[0];
        // The second active shows its level-5 requirement instead of leveling up.
        Do(s, "press UI_Lobby.OnButtonUp 3", "press UI_Skill.OnButtonUpSkillChoice 1", "press UI_Skill.OnButtonUpSkillBase 2");
        Assert.Contains("(Lv.5 달성 시, 자동습득)", s.Screen);
        // Two level-ups of the first active: 0 → 1 costs 2 and leaves 2 points; 1 → 2 would cost
        // 3, so it is refused, leaving 2 points and level 1.
        Do(s, "key escape", "press UI_Skill.OnButtonUpSkillChoice 0", "press UI_Skill.OnButtonUpSkillBase 2", "press UI_Skill.OnButtonUpSkillBase 2");
        Assert.Contains("스킬 포인트가 부족 합니다.", s.Screen);
        Assert.Equal((2, 1, 0), On(s, () => (h.SkillPoint, h.Skills[first][0], h.Skills[Tables.SkillIds(1)[1]][0])));
    }
}
