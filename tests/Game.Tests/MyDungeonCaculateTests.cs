/*
 * Checks MyDungeonCaculate's level formulas: upgrade cost and time, work time as monsters are
 * added, the prices for finishing early, and reward output with the VIP bonus. Expected values are
 * written as the products the formulas give, so a broken factor shows up directly in the failing
 * term. The reward test writes its own VIP table into the engine's resources folder, reloads
 * VipData and changes the shared VIPLevel, which is why the class sits in the "engine" collection
 * and does not run in parallel with other tests that use that state.
 */
using System.IO;
using System.Runtime.InteropServices;
using FenneVo;
using Xunit;

[Collection("engine")]
public class MyDungeonCaculateTests
{
    [Fact]
    public void UpgradeCostsAndTimesFollowTheLevelFormulas()
    {
        // L = level + 1. Core: soul L(L+30)(L+10), gold L(L+3000)(L+100); gold mine: gold 2500 L²(L+3).
        MyDungeonCaculate.DungeonUpgradeCost(DungeonType.Core, 4, out int soul, out int gold);
        // Core at level 4, L = 5: soul 5·35·15 = 2625 and gold 5·3005·105 = 1,577,625.
        Assert.Equal((5 * 35 * 15, 5 * 3005 * 105), (soul, gold));
        MyDungeonCaculate.DungeonUpgradeCost(DungeonType.GoldMine, 1, out soul, out gold);
        // Gold mine at level 1, L = 2: no soul, and gold 2500·4·5 = 50000.
        Assert.Equal((0, 50000), (soul, gold));
        MyDungeonCaculate.DungeonUpgradeCost(DungeonType.CardFactory, 0, out soul, out gold);
        // The card factory uses its own factors: at level 0 soul is 1·11·21 = 231 and gold is a
        // flat 14000.
        Assert.Equal((1 * 11 * 21, 14000), (soul, gold));

        // Core at level 0 gives 48000 and the soul generator at level 1 gives 8000; each is
        // asserted as the product of its factors.
        Assert.Equal(10 * 1 * 4 * 5 * 240, MyDungeonCaculate.DungeonUpgradeTime(DungeonType.Core, 0));
        Assert.Equal(10 * 2 * 2 * 4 * 5 * 5, MyDungeonCaculate.DungeonUpgradeTime(DungeonType.SoulGen, 1));
    }

    [Fact]
    public void WorkTimeDropsWithMoreMonstersAndFinishingNowCountsStartedBlocks()
    {
        // Gold mine, level 1: 40000 / 1.2 * 1.8 = 60000 s (float arithmetic may lose one second);
        // less 5 % with two monsters, 10 % with three.
        Assert.InRange(MyDungeonCaculate.DungeonWorkTime(DungeonType.GoldMine, 1, 1), 59999, 60000);
        // Two monsters take 5 % off 60000, which gives 57000.
        Assert.InRange(MyDungeonCaculate.DungeonWorkTime(DungeonType.GoldMine, 1, 2), 56999, 57000);
        Assert.InRange(MyDungeonCaculate.DungeonWorkTime(DungeonType.GoldMine, 1, 3), 53999, 54000);

        // Finishing a level-3 core early costs 21 with one hour left and 1000 with three days
        // left.
        Assert.Equal(21, MyDungeonCaculate.DungeonNowCreate(DungeonType.Core, 3, TimeSpan.FromHours(1)));
        Assert.Equal(1000, MyDungeonCaculate.DungeonNowCreate(DungeonType.Core, 3, TimeSpan.FromDays(3)));
        // For a level-3 gold mine the finish-now price is 11 with one hour left.
        Assert.Equal(11, MyDungeonCaculate.DungeonNowComplate(DungeonType.GoldMine, 3, TimeSpan.FromHours(1)));
    }

    [Fact]
    public void OutputAddsTheVipBonus()
    {
        // Boot has to run first so that UnityHost.Engine.ResourcesRoot points at a folder the data
        // file can be written into.
        TestHost.Boot();
        // Data/ClientVipData: no free products, then VIP 0 (no bonus) and VIP 1 (+25 % gold, +50 % soul).
        var rows = new[] { VipRow(0, 0f, 0f), VipRow(1, 0.25f, 0.5f) };
        // Layout that VipData.ReadData expects: an int count of free products (0 here), then the
        // VIP rows packed one after another.
        File.WriteAllBytes(Path.Combine(UnityHost.Engine.ResourcesRoot, "Data", "ClientVipData.bytes"),
            [.. LanvatiaConverter.StructureToByte(0), .. LanvatiaConverter.StructureToByte(rows[0]), .. LanvatiaConverter.StructureToByte(rows[1])]);
        // The table has to be reloaded after the file is written, or the bonus lookups would still
        // use the old data.
        VipData.ReadData();

        CharacterStorage.VipInfo.VIPLevel = 0;
        // VIP 0 adds nothing: the base gold output for a level-2 mine is 3·2·3·600 = 10800.
        Assert.Equal(3 * 2 * 3 * 600, MyDungeonCaculate.DungeonRewardCost(DungeonType.GoldMine, 2));
        CharacterStorage.VipInfo.VIPLevel = 1;
        // VIP 1 adds 25 % of 10800, which is 2700.
        Assert.Equal(10800 + 2700, MyDungeonCaculate.DungeonRewardCost(DungeonType.GoldMine, 2));
        // For soul the bonus is 50 % of 174, which is 87.
        Assert.Equal(174 + 87, MyDungeonCaculate.DungeonRewardCost(DungeonType.SoulGen, 5)); // 6·5·5.8 = 174
        // The card factory has no reward output, and the method reports that as -1.
        Assert.Equal(-1, MyDungeonCaculate.DungeonRewardCost(DungeonType.CardFactory, 5));
        // VIPLevel is shared static state, so it is put back to 0 for the other tests.
        CharacterStorage.VipInfo.VIPLevel = 0;
    }

    /// <summary>
    /// Every array field is filled so the row can be packed; in fDungeonOutputProbability, index 0
    /// carries the gold bonus and index 1 the soul bonus that the asserts above rely on.
    /// </summary>
    static stClientVipData VipRow(int level, float gold, float soul) => new stClientVipData
    {
        nLevel = level, szName = "VIP" + level,
        nGiftCash = new int[2], nGiftSoul = new int[2], nGiftRecovery = new int[2], nGiftPlayPoint = new int[2], nGiftFastClear = new int[2],
        nBuyFree = new int[18], fDungeonOutputProbability = new[] { gold, soul, 0f },
    };
}
