// Stand-in for the Unity player's own loop: what a host (the player program or a test) uses to drive the engine.
//
// Host API (namespace UnityHost):
//   Engine.ResourcesRoot, PersistentDataPath, Version, DataPath, FrameTime, Log, LastException, QuitRequested
//   Engine.Reset(), Step(), Run(seconds), RunUntil(done, maxSeconds), AllRoots()
//   Engine.ApplicationPause(paused): sends OnApplicationPause(paused) to every active script (added).
//   Scenes.Register(name, build), Register(match, build), Has(name), Loaded
//     While a builder runs, the objects it makes belong to that scene and their Awake/OnEnable wait until it
//     returns (as Unity wakes a scene after loading all of it), so a builder can set the values an inspector
//     would; then the null serialised fields of their scripts are filled (see Prefabs.cs) and they wake.
//   Input (UI part): KeyUp, Click, Type, PointerDown, PointerUp, Drag.
//
// Hooks into the UI/physics part (same assembly):
//   - Physics2D: the UI part declares `public partial class Physics2D` and implements
//     `static partial void SimulateStep(float dt)` (the 2D physics step, called by Step() after FixedUpdate)
//     and `static partial void ResetState()` (its statics, called by Reset()).
//   - UnityHost.Input.KeyUp(key) calls `UnityEngine.Input.PressKeyUp(key)` (internal): GetKeyUp(key) is then
//     true during the next frame.
//   - Messages.Send(go, name, value) (internal) delivers trigger/collision messages (SendMessage rules);
//     Runtime.components lists the live components in creation order; Engine.Report(e) logs a caught
//     script exception.
//   - Life cycle messages go to every component class that declares them, engine ones too.
//   - Object.Instantiate copies the fields of engine components (private too, except readonly and
//     [NonSerialized] ones) and the serialised fields of scripts: UnityEngine.Object references into the
//     copied hierarchy are remapped, arrays and List<> are copied, UnityEvents are new with only their
//     persistent calls, [Serializable] classes are copied, other objects keep what the new one was made with.
//   - A Graphic asked of a prefab-made object (or a field of type Graphic) is an Image, a Collider2D a BoxCollider2D,
//     a Renderer a SpriteRenderer, a Selectable a Button (Runtime.Concrete).
//   - The objects of a new copy (Object.Instantiate) wake children first (Runtime.AddCopy).
// Every GameObject carries a RectTransform (default anchors and pivot centred, sizeDelta 100 x 100).
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace UnityHost
{
    public static class Engine
    {
        public static string ResourcesRoot = Path.Combine(AppContext.BaseDirectory, "Resources");
        public static string PersistentDataPath = Path.Combine(Path.GetTempPath(), "unityhost-" + Environment.ProcessId);
        public static string Version = "1.0.0.b1";
        public static string DataPath = AppContext.BaseDirectory;
        public static float FrameTime = 1f / 40;
        public static Action<string> Log;
        public static Exception LastException;
        public static bool QuitRequested;      // Application.Quit() was called

        internal static void Write(string line, bool error)
        {
            if (Log != null)
                Log(line);
            else if (error)
                Console.Error.WriteLine(line);
        }

        // A script's exception: logged and kept, and the frame goes on.
        internal static void Report(Exception e)
        {
            LastException = e;
            Write("Exception: " + e, true);
        }

        public static void Reset()
        {
            foreach (GameObject go in Runtime.LiveObjects())
                if (go.tr.parentTr == null)
                    Runtime.DestroyNow(go);
            Runtime.DestroyPending();
            Runtime.Clear();
            Coroutines.Clear();
            Invokes.Clear();
            Prefabs.Clear();
            Resources.Clear();
            SceneManager.Clear();
            UnityEngine.Time.Clear();
            UnityEngine.Input.Clear();
            UnityEngine.Physics2D.__Reset();
            PlayerPrefs.Reload();
            LastException = null;
            QuitRequested = false;
        }

        public static void Step()
        {
            float dt = FrameTime;
            UnityEngine.Time.Advance(dt);
            UnityEngine.Input.NextFrame();
            Runtime.StartPending();
            Runtime.Broadcast("FixedUpdate");
            UnityEngine.Physics2D.__Step(UnityEngine.Time.fixedDeltaTime);
            Coroutines.Resume(Coroutines.Phase.Fixed);
            Runtime.Broadcast("Update");
            Invokes.Run();
            Coroutines.Resume(Coroutines.Phase.Update);
            Runtime.Broadcast("LateUpdate");
            Coroutines.Resume(Coroutines.Phase.EndOfFrame);
            SceneManager.ApplyPending();
            Runtime.DestroyPending();
        }

        public static void Run(float seconds)
        {
            for (float t = 0f; t < seconds - FrameTime * 0.5f; t += FrameTime)
                Step();
        }

        public static bool RunUntil(Func<bool> done, float maxSeconds)
        {
            for (float t = 0f; !done(); t += FrameTime)
            {
                if (t >= maxSeconds)
                    return false;
                Step();
            }
            return true;
        }

        public static IEnumerable<GameObject> AllRoots()
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject go in Runtime.objects)
                if (go.tr.parentTr == null)
                    list.Add(go);
            return list;
        }

        public static void ApplicationPause(bool paused) => Runtime.SendToAll("OnApplicationPause", paused);
    }

    public static class Scenes
    {
        static readonly Dictionary<string, Action<string>> named = new Dictionary<string, Action<string>>();
        static readonly List<(Func<string, bool> match, Action<string> build)> patterns = new List<(Func<string, bool>, Action<string>)>();

        public static void Register(string sceneName, Action<string> build) => named[sceneName] = build;

        public static void Register(Func<string, bool> match, Action<string> build) => patterns.Add((match, build));

        public static bool Has(string sceneName) => Builder(sceneName) != null;

        internal static Action<string> Builder(string sceneName)
        {
            if (sceneName == null)
                return null;
            if (named.TryGetValue(sceneName, out Action<string> build))
                return build;
            foreach (var p in patterns)
                if (p.match(sceneName))
                    return p.build;
            return null;
        }

        public static IReadOnlyList<string> Loaded => Runtime.scenes.ConvertAll(s => s.name);
    }
}

namespace UnityEngine
{
    public partial class Physics2D
    {
        static partial void SimulateStep(float dt);

        static partial void ResetState();

        internal static void __Step(float dt) => SimulateStep(dt);

        internal static void __Reset() => ResetState();
    }
}
