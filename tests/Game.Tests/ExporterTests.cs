/*
 * Runs the editor exporters over tagged GameObjects made in the scene, then checks that the game's
 * own loaders read back what was written. InProject prepares the folders in the temp folder Boot
 * returns, points ResourcesRoot there and switches the working directory, because the exporters
 * write relative paths. The working directory is restored in finally, even when an assertion
 * fails.
 */
using System.Collections;
using System.IO;
using FenneVo;
using UnityEngine;
using Xunit;

// The editor exporters write under Assets/ of the working folder (the Unity project folder);
// each test runs them in a temp folder whose Assets/ResourcesBundle is the game's Resources.
[Collection("engine")]
public class ExporterTests
{
    /// <summary>
    /// Environment.CurrentDirectory is process-wide, so this relies on xUnit not running tests of
    /// the "engine" collection in parallel.
    /// </summary>
    static void InProject(Action<string> run)
    {
        string dir = TestHost.Boot();
        UnityHost.Engine.ResourcesRoot = Path.Combine(dir, "Assets", "ResourcesBundle");
        Directory.CreateDirectory(Path.Combine(dir, "Assets", "ResourcesBundle", "Data"));
        Directory.CreateDirectory(Path.Combine(dir, "Assets", "ExportScene", "Achievements"));
        string previous = Environment.CurrentDirectory;
        Environment.CurrentDirectory = dir;
        try
        {
            run(dir);
        }
        finally
        {
            Environment.CurrentDirectory = previous;
        }
    }

    static void RunToEnd(IEnumerator coroutine)
    {
        while (coroutine.MoveNext()) { }
    }

    /// <summary>
    /// Each record gets its own GameObject; the tests pass the exported component's type name as
    /// the tag.
    /// </summary>
    static T Tagged<T>(string name, string tag) where T : Component
    {
        var go = new GameObject(name) { tag = tag };
        return go.AddComponent<T>();
    }

    [Fact]
    public void DungeonConsumptionTableIsReadBackByTheGame()
    {
        InProject(dir =>
        {
            var info = Tagged<DungeonsConstructionConsumptionInfo>("Gold 3", "DungeonsConstructionConsumptionInfo");
            (info.nDungeonsKind, info.nDungeonsDetailsKind, info.nDungeonLevel) = ((int)E_DUNGEON_KIND.GOLD, (int)E_DUNGEON_DETAIL_KIND.FIRE, 3);
            (info.nNeedMonsterRating, info.nNeedMonsterUID) = (new[] { 1, 2, 3 }, new[] { 10001, 10002, 10003 });
            // The exporter is added to its own GameObject and called directly, without any editor
            // menu.
            new GameObject("Exporter").AddComponent<Export_DungeonsConstructionConsumption>().Export_DungeonsConstructionConsumptionData();

            var manager = DungeonsConstructionConsumptionManager.GetInstance();
            RunToEnd(manager.InitDungeonsConstructionConsumptionData());
            int[] rating = new int[3], uid = new int[3];
            manager.GetConsumptionMonsterCardInfo(E_DUNGEON_KIND.GOLD, E_DUNGEON_DETAIL_KIND.FIRE, 3, ref rating, ref uid);
            Assert.Equal(new[] { 1, 2, 3 }, rating);
            Assert.Equal(new[] { 10001, 10002, 10003 }, uid);
            // Level 4 has no row. The same arrays are reused from the call above, so an all-zero
            // uid shows the lookup cleared them instead of leaving the old values.
            manager.GetConsumptionMonsterCardInfo(E_DUNGEON_KIND.GOLD, E_DUNGEON_DETAIL_KIND.FIRE, 4, ref rating, ref uid);
            Assert.Equal(new int[3], uid);
        });
    }

    [Fact]
    public void AchievementTableIsReadBackByTheGame()
    {
        InProject(dir =>
        {
            // Two steps (0 and 1) of the same kind 3 and detail kind 6 make one achievement with
            // two steps.
            foreach (var (step, count) in new[] { (0, 10), (1, 20) })
            {
                var info = Tagged<AchievementInfo>("Kill " + count, "AchievementInfo");
                (info.nKind, info.nDetailsKind, info.nStep, info.nFinishedCount, info.strExplanation) = (3, 6, step, count, "Defeat monsters");
            }
            new GameObject("Exporter").AddComponent<Export_AchievementsData>().Export_AchievementData();

            // The server's table: entries, achievements, highest UID, then each one's step count.
            byte[] server = File.ReadAllBytes(Path.Combine(dir, "Assets", "ExportScene", "Achievements", "AchievementData_Server.txt"));
            int offset = 0;
            // The first four ints are: 2 entries, 1 achievement, highest UID 306 (the UID used
            // below for kind 3, detail kind 6), and 2 steps for it.
            Assert.Equal(new[] { 2, 1, 306, 2 }, LanvatiaConverter.ByteToStruct<int>(server, ref offset, 4));

            // The client's table goes into the bundled data, where the game reads it.
            File.Copy(Path.Combine(dir, "Assets", "ExportScene", "Achievements", "AchievementData_Client.bytes"),
                Path.Combine(UnityHost.Engine.ResourcesRoot, "Data", "AchievementData_Client.bytes"));
            // Until the copy above, the data folder made by InProject holds no achievement table,
            // so the manager reads exactly what was exported.
            var manager = AchievemenInfoManager.GetInstance();
            RunToEnd(manager.InitAchievementList());
            // Progress 5 sent as if by the server becomes nMinCount on every step of 306.
            manager.RecvAchievementList(new[] { new com.zalronix.p2.OneMessage.Achieve { id = 306, count = 5 } });
            var steps = manager.GetAllAchievementInfo_Key(306);
            // Step titles come from the GameObject names given to Tagged.
            Assert.Equal(new[] { "Kill 10", "Kill 20" }, steps.Select(s => s.strTitle));
            Assert.Equal(new[] { 10, 20 }, steps.Select(s => s.nMaxCount));
            Assert.All(steps, s => Assert.Equal((5, "Defeat monsters"), (s.nMinCount, s.strExplanation)));
        });
    }
}
