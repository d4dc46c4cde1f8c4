// Stand-in for Unity's UnityEngine.SceneManagement: scenes are built by the builders that the host registers in
// UnityHost.Scenes; a load is applied at the end of the frame, as Unity does.
using System.Collections.Generic;
using UnityHost;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public struct Scene
    {
        readonly string sceneName;

        internal Scene(string name)
        {
            sceneName = name;
        }

        public string name => sceneName;
    }

    public class SceneManager
    {
        static readonly List<(string name, LoadSceneMode mode, AsyncOperation op)> pending = new List<(string, LoadSceneMode, AsyncOperation)>();

        public static Scene GetSceneAt(int index) => new Scene(Runtime.scenes[index].name);

        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);

        public static void LoadScene(string sceneName, LoadSceneMode mode) => pending.Add((sceneName, mode, null));

        public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            AsyncOperation op = new AsyncOperation(false);
            pending.Add((sceneName, mode, op));
            return op;
        }

        internal static void Clear() => pending.Clear();

        internal static void ApplyPending()
        {
            // Loads that the new scenes ask for wait for the next frame.
            var loads = pending.ToArray();
            pending.Clear();
            foreach (var load in loads)
            {
                Load(load.name, load.mode);
                if (load.op != null)
                    load.op.isDone = true;
            }
        }

        static void Load(string sceneName, LoadSceneMode mode)
        {
            System.Action<string> build = Scenes.Builder(sceneName);
            // Even after this error, a Single load here still destroys the scene roots and records
            // the scene, unlike Unity, which only logs the error and leaves the loaded scenes as
            // they are.
            if (build == null)
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
            if (mode == LoadSceneMode.Single)
            {
                foreach (GameObject go in Runtime.LiveObjects())
                    if (go.tr.parentTr == null && go.scene != Runtime.kept && !go.destroyed)
                        Runtime.DestroyNow(go);
                Runtime.scenes.Clear();
                Time.LevelLoaded();
            }
            Runtime.SceneInfo scene = new Runtime.SceneInfo { name = sceneName };
            Runtime.scenes.Add(scene);
            if (build != null)
                Runtime.BuildScene(scene, build);
        }
    }
}
