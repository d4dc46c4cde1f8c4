using System.IO;
using UnityHost;

// Starts the engine stand-in afresh for one test, with its own persistent-data and Resources folders.
static class TestHost
{
    public static string Boot()
    {
        string dir = Directory.CreateTempSubdirectory("gametest-").FullName;
        Engine.PersistentDataPath = Path.Combine(dir, "persistent");
        Engine.ResourcesRoot = Path.Combine(dir, "Resources");
        Engine.DataPath = Path.Combine(dir, "Assets");
        Directory.CreateDirectory(Path.Combine(Engine.ResourcesRoot, "Data"));
        Engine.Reset();
        return dir;
    }
}
