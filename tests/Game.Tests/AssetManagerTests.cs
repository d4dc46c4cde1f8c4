/*
 * Drives a full game boot against a local test server to check the title-screen patch step. The
 * test writes a patch list and bundle files into a temporary server folder and seeds PlayerPrefs
 * and persistentDataPath with an earlier run's state. After login buttons appear, it checks which
 * files were downloaded, kept or deleted, which requests the server saw, and the saved version
 * list.
 */
using System.Runtime.Serialization.Formatters.Binary;
using FenneVo;
using UnityEngine;
using UnityHost;

[Collection("engine")]
public class AssetManagerTests
{
    // Tokens are path segments hashed as AssetManager.CreateBundle hashes the path it loads.
    static string H(string path) => new LanvatiaConverter().GetEncryptPathName(path, "ENCRYPTION_KEY_PLACEHOLDER______");

    /// <summary>
    /// Produces the PlayerPrefs PatchList value: a BinaryFormatter-serialised dictionary,
    /// base64-encoded, in the same form that is decoded back at the end of the test.
    /// </summary>
    static string Encode(Dictionary<string, AssetManager.PatchInfo> list)
    {
        MemoryStream stream = new MemoryStream();
        new BinaryFormatter().Serialize(stream, list);
        return Convert.ToBase64String(stream.ToArray());
    }

    // The title screen fetches a Patch.txt with labelled bundles, compares it with PlayerPrefs PatchList,
    // downloads what is new or changed into persistentDataPath and deletes what is no longer listed.
    [Fact]
    public void TitlePatchDownloadsChangedBundlesAndDeletesUnlisted()
    {
        using GameSession s = new GameSession();
        string changed = H("patchtest/changed"), same = H("patchtest/same"), added = H("patchtest/sub/added"), top = H("top"), gone = H("gone"), outside = "../" + H("outside");
        string files = Directory.CreateTempSubdirectory("bundles-").FullName;
        s.Server.Files = files;
        // Labels nest, and the first number after each name is the version stored in the saved
        // list. So changed moves from 1 to 2, while same stays at 1.
        File.WriteAllText(Path.Combine(files, "Patch.txt"), string.Format(
            "Patch http://127.0.0.1:{0}/ 127.0.0.1 {1}\r\nLabel: {2} {{\r\n\t{3} 2 3\r\n\t{4} 1 4\r\n\tLabel: {5} {{ {6} 1 5 }}\r\n}}\r\n{7} 1 3\r\nLabel: .. {{ {8} 1 3 }}\r\n",
            s.Server.HttpPort, s.Server.Port, H("patchtest"), H("changed"), H("same"), H("sub"), H("added"), top, H("outside")));
        foreach ((string name, string body) in new[] { (changed, "new"), (same, "same"), (added, "added"), (top, "top") })
        {
            // A hashed name here holds directory segments, so its folder must exist before the
            // file is written.
            Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(files, name)));
            File.WriteAllText(Path.Combine(files, name + ".taldalio"), body);
        }

        // What an earlier run left: the changed bundle at version 1, the same one, and one the new list drops.
        Engine.PersistentDataPath = s.Data;
        Engine.Reset();
        // The seeded versions make changed stale, same current, and gone absent from the new list.
        PlayerPrefs.SetString("PatchList", Encode(new() { [changed] = new(1), [same] = new(1), [gone] = new(3) }));
        PlayerPrefs.Save();
        Directory.CreateDirectory(Path.Combine(s.Data, H("patchtest")));
        File.WriteAllText(Path.Combine(s.Data, changed + ".taldalio"), "old");
        File.WriteAllText(Path.Combine(s.Data, gone + ".taldalio"), "gone");
        AssetManager.eManagerState = AssetManager.E_ASSET_DOWNLOAD_STATE.STAND;   // a new process starts so

        s.Boot();
        Assert.True(s.WaitUntil(() => GameSession.Shown("CollectLoginBtn")), "login buttons\n" + s.Screen);

        Assert.Equal("new", File.ReadAllText(Path.Combine(s.Data, changed + ".taldalio")));
        Assert.Equal("added", File.ReadAllText(Path.Combine(s.Data, added + ".taldalio")));
        Assert.Equal("top", File.ReadAllText(Path.Combine(s.Data, top + ".taldalio")));
        // The path is cased differently from the one hashed, and the downloaded bundle must still
        // load.
        Assert.NotNull(AssetManager.CreateBundle("PatchTest/Changed"));
        Assert.False(File.Exists(Path.Combine(s.Data, same + ".taldalio")));   // same version: not fetched
        Assert.False(File.Exists(Path.Combine(s.Data, gone + ".taldalio")));
        // The entry under the ".." label must be neither fetched nor written.
        Assert.False(File.Exists(Path.Combine(s.Data, outside + ".taldalio")));
        // Requests are read under the server's lock. The expected order is list order: changed,
        // then added, then top, with same never requested.
        lock (s.Server.Sync)
            Assert.Equal(new[] { changed, added, top }.Select(n => "/" + n + ".taldalio"), s.Server.HttpRequests);

        MemoryStream saved = new MemoryStream(Convert.FromBase64String(PlayerPrefs.GetString("PatchList")));
        Dictionary<string, AssetManager.PatchInfo> list = (Dictionary<string, AssetManager.PatchInfo>)new BinaryFormatter().Deserialize(saved);
        // The saved list carries the new versions and no longer includes gone.
        Assert.Equal(new Dictionary<string, int> { [changed] = 2, [same] = 1, [added] = 1, [top] = 1 }, list.ToDictionary(p => p.Key, p => p.Value.version));
    }
}
