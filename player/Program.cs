// The host's part of Unity for this game (the start): reads the settings, registers the scenes, loads the
// first scene and runs the frame loop, taking typed commands from standard input or a script file.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using FenneVo;
using GooglePlayGames;
using UnityEngine.SceneManagement;
using UnityHost;

namespace Player
{
    public static class Program
    {
        const string Usage = "usage: Player --server 127.0.0.1:P --http H --data DIR [--script F] [--scene NAME] [--google-id ID --google-name NAME] [--report-url URL]";

        /// <summary>
        /// Returns 2 for an unknown option, a missing --http or --data, or a scene with no builder;
        /// returns 0 once the loop ends, whether by a quit line or by the game quitting.
        /// </summary>
        public static int Main(string[] args)
        {
            string server = null, http = null, data = null, script = null, scene = "Splash", reportUrl = null;
            // Arguments are read as option-value pairs, so a last argument with nothing after it
            // is never read.
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                string v = args[i + 1];
                switch (args[i])
                {
                    case "--server": server = v; break;
                    case "--http": http = v; break;
                    case "--data": data = v; break;
                    case "--script": script = v; break;
                    case "--scene": scene = v; break;
                    case "--google-id": PlayGamesPlatform.LocalPlayerId = v; break;
                    case "--google-name": PlayGamesPlatform.LocalPlayerName = v; break;
                    case "--report-url": reportUrl = v; break;
                    default: Console.Error.WriteLine(Usage); return 2;
                }
            }
            if (http == null || data == null)
            {
                Console.Error.WriteLine(Usage);
                return 2;
            }
            // Both console streams use UTF-8, so typed commands and printed text keep non-ASCII
            // characters.
            Console.InputEncoding = Console.OutputEncoding = Encoding.UTF8;
            Engine.PersistentDataPath = Path.GetFullPath(data);
            Directory.CreateDirectory(Engine.PersistentDataPath);
            Engine.Log = Commands.Log;
            // Without --report-url, bug reports go to the /report path on the --http port, the
            // same host that serves the scene bundle address.
            Define.bugReportUrl = reportUrl ?? "http://127.0.0.1:" + http + "/report";   // GlobalController.SendBugReport
            SceneRegistry.Register("http://127.0.0.1:" + http + "/");
            if (!Scenes.Has(scene))
            {
                Console.Error.WriteLine("no scene " + scene);
                return 2;
            }
            SceneManager.LoadScene(scene);

            // The reader thread only adds lines and the frame loop alone takes them, so all engine
            // work stays on the main thread. At end of input a quit is added, so a script that
            // lacks one still stops.
            BlockingCollection<string> lines = new BlockingCollection<string>();
            new Thread(() =>
            {
                TextReader reader = script != null ? new StreamReader(script) : Console.In;
                for (string line; (line = reader.ReadLine()) != null;)
                    lines.Add(line);
                lines.Add("quit");
            }) { IsBackground = true }.Start();

            string patchIP = Define.strIP;
            Stopwatch clock = Stopwatch.StartNew();
            double next = 0;
            while (!Engine.QuitRequested)
            {
                // Milliseconds left until the next frame is due, never below zero. TryTake waits
                // that long, so a line that arrives sooner is handled at once and an idle console
                // still gets frames. With FrameTime 0.02, each step sets next 20 ms ahead.
                int idle = (int)Math.Max(0, next - clock.Elapsed.TotalMilliseconds);
                if (!lines.TryTake(out string line, idle))
                {
                    Step(1);
                    next = clock.Elapsed.TotalMilliseconds + Engine.FrameTime * 1000;
                    Console.Write(Commands.TakeErrors());
                    continue;
                }
                // Lines are echoed only when read from a script file, so the output shows which
                // line each result follows.
                if (script != null)
                    Console.WriteLine("> " + line);
                // Splits at the first space only: "wait 2.5" gives "wait" and "2.5", and a bare
                // "wait" waits one second.
                string[] p = line.Trim().Split(' ', 2);
                if (p[0] == "quit")
                    break;
                if (p[0] == "wait")
                {
                    // A number that fails to parse leaves seconds at 0, so no frame runs.
                    float.TryParse(p.Length > 1 ? p[1] : "1", System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float seconds);
                    // Steps in real time: with FrameTime 0.02, "wait 1" runs about 50 frames and
                    // sleeps 20 ms after each. A game quit cuts the wait short.
                    for (float t = 0; t < seconds && !Engine.QuitRequested; t += Engine.FrameTime)
                    {
                        Step(1);
                        Thread.Sleep((int)(Engine.FrameTime * 1000));
                    }
                }
                else
                {
                    // The command's output is printed, then three frames run, and the errors those
                    // frames raised are printed next.
                    Console.Write(Commands.Run(line));
                    Step(3);
                }
                Console.Write(Commands.TakeErrors());
                // Checked after every line. When the game changes Define.strIP, the new login
                // address is compared once with --server, and a note is printed if they differ.
                if (patchIP != Define.strIP && server != null)
                {
                    patchIP = Define.strIP;
                    if (server != Define.strIP + ":" + Define.PortVerCheck)
                        Console.WriteLine("note: Patch.txt points the login server at " + Define.strIP + ":" + Define.PortVerCheck + ", not " + server);
                }
            }
            // QuitRequested tells a quit by the game apart from a typed or scripted quit.
            if (Engine.QuitRequested)
                Console.WriteLine("(the game called Application.Quit)");
            PlayerPrefsSave();
            return 0;
        }

        static void Step(int frames)
        {
            for (int i = 0; i < frames; i++)
                Engine.Step();
        }

        // Unity saves PlayerPrefs when the application quits.
        static void PlayerPrefsSave() => UnityEngine.PlayerPrefs.Save();
    }
}
