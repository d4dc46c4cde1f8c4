/*
 * Works out a dungeon building's upgrade cost, upgrade time, reward, work time and count figures
 * from its type and level, using fixed polynomial formulas. The cost, upgrade-time and
 * creation-count methods add one to the level first, so they are priced at the level being
 * reached. Reward, work time and completion count use the level as given. Only DungeonRewardCost
 * reads shared state: it looks up the player's VIP level and adds a per-type bonus fraction to the
 * reward. A type with no case in a switch gives zero.
 */
using System;

public static class MyDungeonCaculate
{
    public static void DungeonUpgradeCost(DungeonType Type, int nNowLevel, out int soul, out int gold)
    {
        // The level is raised to the target level before pricing. Going from level 1 to 2 prices
        // level 2: Core soul = 2*32*12 = 768 and gold = 2*3002*102 = 612408.
        ++nNowLevel;
        switch (Type) {
            case DungeonType.Core:
                soul = nNowLevel * (nNowLevel + 30) * (nNowLevel + 10);
                gold = nNowLevel * (nNowLevel + 3000) * (nNowLevel + 100);
                break;
            case DungeonType.GoldMine:
                soul = 0;
                // All factors are ints. At target level 2 a GoldMine costs 5*2*2*5*500 = 50000
                // gold; SoulGen differs only in the final factor, 700 instead of 500.
                gold = 5 * nNowLevel * nNowLevel * (nNowLevel + 3) * 500;
                break;
            case DungeonType.SoulGen:
                soul = 0;
                gold = 5 * nNowLevel * nNowLevel * (nNowLevel + 3) * 700;
                break;
            case DungeonType.CardFactory:
                soul = nNowLevel * (nNowLevel + 10) * (nNowLevel + 20);
                gold = 5 * nNowLevel * nNowLevel * (nNowLevel + 3) * 700;
                break;
            // Both out parameters must be assigned on every path, so any other type costs zero of
            // each.
            default:
                soul = 0;
                gold = 0;
                break;
        }
    }

    public static int DungeonUpgradeTime(DungeonType Type, int nNowLevel)
    {
        int Time = 0;
        // This uses the same +1 target level as the cost. At target level 2 a Core takes
        // 10*2*5*6*240 = 144000, and a GoldMine takes 10*2*2*4*5*5 = 4000.
        ++nNowLevel;
        switch (Type) {
            case DungeonType.Core:
                Time = 10 * nNowLevel * (nNowLevel + 3) * (nNowLevel + 4) * 240;
                break;
            case DungeonType.GoldMine:
                Time = 10 * nNowLevel * nNowLevel * (nNowLevel + 2) * (nNowLevel + 3) * 5;
                break;
            case DungeonType.SoulGen:
                Time = 10 * nNowLevel * nNowLevel * (nNowLevel + 2) * (nNowLevel + 3) * 5;
                break;
            case DungeonType.CardFactory:
                Time = 10 * nNowLevel * nNowLevel * (nNowLevel + 2) * (nNowLevel + 3) * 5;
                break;
        }
        return Time;
    }

    public static int DungeonRewardCost(DungeonType Type, int nNowLevel)
    {
        FenneVo.VIP_Info_Client VipClient;
        // The VIP row for the current VIP level supplies the bonus fractions: index 0 for GoldMine
        // and index 1 for SoulGen.
        VipData.GetData(CharacterStorage.VipInfo.VIPLevel, out VipClient);

        float reward = 0;
        switch (Type) {
            case DungeonType.GoldMine:
                // This uses the current level with no +1. At level 2 it is 3*2*3*600 = 10800, and
                // with a bonus of 0.1 it becomes 11880.
                reward = 3 * nNowLevel * (nNowLevel + 1) * 600;
                reward = reward + reward * VipClient.fDungeonOutputProbability[0];
                break;
            case DungeonType.SoulGen:
                reward = 6 * nNowLevel * (nNowLevel + 0.8f);
                reward = reward + reward * VipClient.fDungeonOutputProbability[1];
                break;
            case DungeonType.CardFactory:
                // CardFactory gets -1 instead of an amount, and the int cast keeps it as -1.
                reward = -1;
                break;
        }
        // The cast truncates toward zero, so any fraction left after the VIP bonus is dropped.
        return (int)reward;
    }

    public static int DungeonWorkTime(DungeonType Type, int nNowLevel, int nMonsterCount)
    {
        int Time = 0;
        int DecreaseRatingTime = 0;
        // Two monsters cut the time by 5% and three by 10%. Any other count gives no cut.
        switch (nMonsterCount) {
            case 2:
                DecreaseRatingTime = 5;
                break;
            case 3:
                DecreaseRatingTime = 10;
                break;
        }
        switch (Type) {
            case DungeonType.GoldMine:
                // At level 1 this is 40000/1.2*1*1.8 = 60000. At level 2 it is 40000/4.6*2*2.8,
                // about 48695. As the level grows the value moves toward 40000/1.1, about 36363.
                Time = (int)((40000 / (1.1f * nNowLevel * nNowLevel + 0.1f * nNowLevel)) * nNowLevel * (nNowLevel + 0.8f));
                break;
            case DungeonType.SoulGen:
                Time = (int)((40000 / (1.1f * nNowLevel * nNowLevel + 0.1f * nNowLevel)) * nNowLevel * (nNowLevel + 0.8f));
                break;
            case DungeonType.CardFactory:
                Time = (int)((50000 / (1.1f * nNowLevel * nNowLevel + 0.1f * nNowLevel)) * nNowLevel * (nNowLevel + 0.8f));
                break;
        }
        // The cut is truncated before it is subtracted. With three monsters, 60000 becomes 60000 -
        // 6000 = 54000.
        Time = Time - (int)(Time * (DecreaseRatingTime / 100.0f));
        return Time;
    }

    public static int DungeonNowCreate(DungeonType Type, int nNowLevel, TimeSpan RemainTime)
    {
        int Create = 0;
        ++nNowLevel;
        switch (Type) {
            case DungeonType.Core:
                // Each whole 180 seconds remaining counts once, plus one more for the partial
                // block. 400 s gives 2 + 1 = 3.
                Create = (int)(RemainTime.TotalSeconds / 180);
                Create++;
                break;
            case DungeonType.GoldMine:
                Create = (int)(RemainTime.TotalSeconds / 180);
                Create++;
                break;
            case DungeonType.SoulGen:
                Create = (int)(RemainTime.TotalSeconds / 180);
                Create++;
                break;
            case DungeonType.CardFactory:
                Create = (int)(RemainTime.TotalSeconds / 180);
                Create++;
                break;
        }
        // The result is capped at 1000 whatever the remaining time.
        if (Create > 1000)
            Create = 1000;
        return Create;
    }

    public static int DungeonNowComplate(DungeonType Type, int nNowLevel, TimeSpan RemainTime)
    {
        int Complate = 0;
        switch (Type) {
            case DungeonType.GoldMine:
                // This uses 360-second blocks plus one and has no cap. Core has no case here, so
                // it gives 0.
                Complate = (int)(RemainTime.TotalSeconds / 360);
                Complate++;
                break;
            case DungeonType.SoulGen:
                Complate = (int)(RemainTime.TotalSeconds / 360);
                Complate++;
                break;
            case DungeonType.CardFactory:
                Complate = (int)(RemainTime.TotalSeconds / 360);
                Complate++;
                break;
        }
        return Complate;
    }
}
