// Stand-in for Unity's Application, Time, Screen, Input, Debug and the small settings classes.
using System;
using System.Collections.Generic;
using UnityHost;

namespace UnityEngine
{
    public sealed class Application
    {
        public static string persistentDataPath
        {
            get
            {
                System.IO.Directory.CreateDirectory(Engine.PersistentDataPath);
                return Engine.PersistentDataPath;
            }
        }

        public static string dataPath => Engine.DataPath;

        public static string version => Engine.Version;

        public static int targetFrameRate { get; set; } = -1;

        /// <summary>
        /// Always reports a local-network connection, unlike Unity, which gives the device's actual
        /// reachability.
        /// </summary>
        public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;

        public static bool CanStreamedLevelBeLoaded(string levelName) => Scenes.Has(levelName);

        // Records the request and saves PlayerPrefs as Unity does on quitting; the host decides whether to stop.
        public static void Quit()
        {
            PlayerPrefs.Save();
            Engine.QuitRequested = true;
        }

        /// <summary>
        /// Only writes the URL to the host's output, where Unity would open it.
        /// </summary>
        public static void OpenURL(string url) => Engine.Write("OpenURL: " + url, false);
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public sealed class Time
    {
        internal static int frame;
        static float now, delta, unscaledNow, unscaledDelta, levelLoad, fixedDelta = 0.02f;

        public static float time => now;
        public static float deltaTime => delta;
        public static float unscaledTime => unscaledNow;
        public static float unscaledDeltaTime => unscaledDelta;
        public static float fixedDeltaTime => fixedDelta;
        public static float timeSinceLevelLoad => now - levelLoad;
        public static float timeScale { get; set; } = 1f;

        internal static void Advance(float dt)
        {
            frame++;
            unscaledDelta = dt;
            unscaledNow += dt;
            delta = dt * timeScale;
            now += delta;
            // Unity's fixedDeltaTime is a fixed physics step (0.02 by default) that is independent
            // of frame time; here it follows every frame's dt, and it has no setter.
            fixedDelta = dt;
        }

        internal static void LevelLoaded() => levelLoad = now;

        internal static void Clear()
        {
            frame = 0;
            now = delta = unscaledNow = unscaledDelta = levelLoad = 0f;
            fixedDelta = 0.02f;
            timeScale = 1f;
        }
    }

    public sealed class Screen
    {
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;

        /// <summary>
        /// The fullscreen argument is ignored; only the size is stored.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public sealed class SleepTimeout
    {
        public const int NeverSleep = -1;
        internal const int SystemSetting = -2;
    }

    public sealed class QualitySettings
    {
        public static int vSyncCount { get; set; }
    }

    public sealed class Caching
    {
        public static bool ready => true;
    }

    public sealed class Input
    {
        static readonly HashSet<KeyCode> queued = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();

        public static IMECompositionMode imeCompositionMode { get; set; }

        public static bool GetKeyUp(KeyCode key) => up.Contains(key);

        // Hook for UnityHost.Input.KeyUp: the key is up during the next frame.
        internal static void PressKeyUp(KeyCode key) => queued.Add(key);

        internal static void NextFrame()
        {
            up.Clear();
            up.UnionWith(queued);
            queued.Clear();
        }

        internal static void Clear()
        {
            queued.Clear();
            up.Clear();
        }
    }

    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Return = 13,
        Escape = 27,
        Space = 32,
        Menu = 319
    }

    public enum IMECompositionMode
    {
        Auto,
        On,
        Off
    }

    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }

    public enum LogType
    {
        Error,
        Assert,
        Warning,
        Log,
        Exception
    }

    public sealed class Debug
    {
        public static void Log(object message) => Engine.Write(message?.ToString() ?? "Null", false);

        public static void LogError(object message) => Engine.Write("Error: " + (message?.ToString() ?? "Null"), true);

        public static void LogException(Exception exception) => Engine.Write("Exception: " + exception, true);

        /// <summary>
        /// Empty body: nothing is drawn, unlike Unity's Scene view line.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration)
        {
        }
    }

    public enum TextAnchor
    {
        UpperLeft,
        UpperCenter,
        UpperRight,
        MiddleLeft,
        MiddleCenter,
        MiddleRight,
        LowerLeft,
        LowerCenter,
        LowerRight
    }

    public enum FontStyle
    {
        Normal,
        Bold,
        Italic,
        BoldAndItalic
    }

    public enum TextureFormat
    {
        RGB24 = 3,
        RGBA32 = 4
    }

    internal class UnityException : Exception
    {
        internal UnityException(string message) : base(message)
        {
        }
    }
}
