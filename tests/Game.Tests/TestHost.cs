using System.IO;
using UnityHost;

// Starts the engine stand-in afresh for one test, with empty persistent-data and Resources folders.
static class TestHost
{
    public static string Boot()
    {
        string dir = Path.Combine(Path.GetTempPath(), "gametest-" + Environment.ProcessId);
        if (Directory.Exists(dir))
            Directory.Delete(dir, true);
        Engine.PersistentDataPath = Path.Combine(dir, "persistent");
        Engine.ResourcesRoot = Path.Combine(dir, "Resources");
        Directory.CreateDirectory(Path.Combine(Engine.ResourcesRoot, "Data"));
        Engine.Reset();
        return dir;
    }
}
