// Stands in for the game server: the framing of src/Connector.cs over TCP, the patch files over HTTP, and the dispatch of each request to its handler.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using ProtoBuf;
using M = com.zalronix.p2.OneMessage;
using T = com.zalronix.p2.OneMessage.Type;
using R = com.zalronix.p2.OneMessage.ResultCode;

namespace GameServer
{
    /// <summary>
    /// One run of the server on 127.0.0.1: the login and the game protocol share one TCP port. Every
    /// handler, timer and disconnect runs under Sync, so the state needs no other lock.
    /// </summary>
    public partial class Server
    {
        public int Port { get; private set; }
        public int HttpPort { get; private set; }
        /// <summary> Field 4 of Patch.txt: not newer than the player's Application.version. </summary>
        public string MinAppVersion = "1.0.0.b1";
        /// <summary> Every HTTP GET other than the patch files (the bug report ...), path and query. </summary>
        public readonly List<string> HttpRequests = new List<string>();
        /// <summary> A folder whose files the HTTP side serves as they are (bundles, a Patch.txt that lists them). </summary>
        public string Files;
        public readonly object Sync = new object();

        TcpListener listener;
        HttpListener http;
        volatile bool running;
        readonly List<Session> sessions = new List<Session>();
        readonly List<string> keys = new List<string>();
        readonly HashSet<Timer> timers = new HashSet<Timer>();
        readonly Dictionary<T, Route> routes = new Dictionary<T, Route>();
        internal readonly Random Dice = new Random();

        class Route
        {
            public T Result;
            public Func<Session, M, M> Handle;
            public bool Hero;
        }

        public Server()
        {
            InitLogin();
            InitItems();
            InitStages();
            InitCards();
            InitSocial();
            InitBattle();
            InitDungeon();
            InitMisc();
        }

        /// <summary>
        /// The handler returns the reply (sent with the result type) or null; with hero, a request
        /// before a character is selected answers RESULT_MISMATCH_STATE.
        /// </summary>
        void On(T request, T result, Func<Session, M, M> handle, bool hero = true)
        {
            routes[request] = new Route { Result = result, Handle = handle, Hero = hero };
        }

        internal static M Ok()
        {
            return new M { result = R.RESULT_SUCCESS };
        }

        internal static M Fail(R code)
        {
            return new M { result = code };
        }

        internal static M Push(T type)
        {
            return new M { type = type, result = R.RESULT_SUCCESS };
        }

        /// <summary> port 0 (or httpPort 0) takes a free port; the bound ones are in Port and HttpPort. </summary>
        public void Start(int port, int httpPort)
        {
            Tables.SetResources();
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            HttpPort = httpPort != 0 ? httpPort : FreePort();
            http = new HttpListener();
            http.Prefixes.Add("http://127.0.0.1:" + HttpPort + "/");
            http.Start();
            running = true;
            new Thread(Accept) { IsBackground = true, Name = "accept" }.Start();
            new Thread(Serve) { IsBackground = true, Name = "http" }.Start();
        }

        public void Stop()
        {
            running = false;
            listener.Stop();
            http.Close();
            lock (Sync)
            {
                foreach (Session s in sessions.ToArray())
                    s.Close();
                foreach (Timer t in timers)
                    t.Dispose();
                timers.Clear();
            }
        }

        static int FreePort()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        /// <summary> Runs the action under Sync after the given seconds, unless the server stopped. </summary>
        internal void After(double seconds, System.Action action)
        {
            Timer timer = null;
            timer = new Timer(_ =>
            {
                lock (Sync)
                {
                    timers.Remove(timer);
                    timer.Dispose();
                    if (running)
                        action();
                }
            });
            timers.Add(timer);
            timer.Change((int)(seconds * 1000), Timeout.Infinite);
        }

        internal IEnumerable<Session> Online
        {
            get
            {
                foreach (Session s in sessions)
                    if (s.Hero != null)
                        yield return s;
            }
        }

        void Accept()
        {
            while (running)
            {
                Socket socket;
                try
                {
                    socket = listener.AcceptSocket();
                }
                catch (Exception)
                {
                    return;
                }
                socket.NoDelay = true;
                Session session = new Session(socket);
                lock (Sync)
                    sessions.Add(session);
                new Thread(() => Read(session)) { IsBackground = true, Name = "session" }.Start();
            }
        }

        /// <summary>
        /// A frame is a 4-byte big-endian length, a flag (0 plain, 1 AES) and the protobuf OneMessage.
        /// A new connection that starts encrypted is the game connection of a client that got its key
        /// on a login connection: the key that opens its USER_CHECK becomes the session's key.
        /// </summary>
        void Read(Session s)
        {
            try
            {
                byte[] head = new byte[5];
                while (running)
                {
                    ReadExact(s.Socket, head);
                    byte[] body = new byte[head[0] << 24 | head[1] << 16 | head[2] << 8 | head[3]];
                    ReadExact(s.Socket, body);
                    lock (Sync)
                    {
                        M message = head[4] == 1 ? Open(s, body) : Parse(body);
                        Dispatch(s, message);
                    }
                }
            }
            catch (Exception)
            {
            }
            lock (Sync)
            {
                sessions.Remove(s);
                Leave(s);
            }
            s.Close();
        }

        static void ReadExact(Socket socket, byte[] buffer)
        {
            for (int done = 0; done < buffer.Length; )
            {
                int n = socket.Receive(buffer, done, buffer.Length - done, SocketFlags.None);
                if (n <= 0)
                    throw new IOException("closed");
                done += n;
            }
        }

        static M Parse(byte[] body)
        {
            return Serializer.Deserialize<M>(new MemoryStream(body));
        }

        M Open(Session s, byte[] body)
        {
            if (s.Key != null)
                return Parse(Crypt(s.Key, body, false));
            for (int i = keys.Count - 1; i >= 0; i--)
            {
                try
                {
                    M message = Parse(Crypt(keys[i], body, false));
                    if (message.type == T.USER_CHECK)
                    {
                        s.Key = keys[i];
                        s.Secure = true;
                        return message;
                    }
                }
                catch (Exception)
                {
                }
            }
            throw new IOException("no key opens the first message");
        }

        internal static byte[] Crypt(string key, byte[] data, bool encrypt)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Mode = CipherMode.CBC;
                aes.Padding = PaddingMode.PKCS7;
                aes.Key = Encoding.UTF8.GetBytes(key);
                aes.IV = Encoding.UTF8.GetBytes(key.Substring(0, 16));
                using (ICryptoTransform transform = encrypt ? aes.CreateEncryptor() : aes.CreateDecryptor())
                    return transform.TransformFinalBlock(data, 0, data.Length);
            }
        }

        /// <summary> A fresh 32-character key for the VERSION_CHECK_RESULT of one connection. </summary>
        string NewKey()
        {
            const string letters = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";
            char[] key = new char[32];
            for (int i = 0; i < key.Length; i++)
                key[i] = letters[Dice.Next(letters.Length)];
            string text = new string(key);
            keys.Add(text);
            return text;
        }

        void Dispatch(Session s, M message)
        {
            Route route;
            if (!routes.TryGetValue(message.type, out route))
            {
                Console.Error.WriteLine("GameServer: no handler for " + message.type);
                return;
            }
            M reply;
            try
            {
                if (route.Hero && s.Hero == null)
                    reply = Fail(R.RESULT_MISMATCH_STATE);
                else
                {
                    if (s.Hero != null)
                        Daily(s.Hero);
                    reply = route.Handle(s, message);
                }
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("GameServer: " + message.type + ": " + e);
                reply = Fail(R.RESULT_ERROR);
            }
            if (reply != null && route.Result != 0)
            {
                reply.type = route.Result;
                s.Send(reply);
            }
        }

        /// <summary> The effect bundles Pop_OpenCard and Pop_PostPopup open by name (PrefabSkill/UI/...): no art, an empty file each. </summary>
        static readonly string[] Effects = { "ui_effect_shop_ray", "ui_effect_draw", "ui_effect_upgrade_firework" };

        /// <summary> The final strike bundles the Archer and the Thief open by name (PrefabSkill/Character/...). </summary>
        static readonly string[] Finals = { "eff_cha2_skill4_effect", "eff_cha3_skill4", "eff_cha3_skill4_blade" };

        /// <summary> The chapters' stage maps, which UI_WorldMap opens from their bundle UI_Prefab/StageMap_{n} only. </summary>
        static readonly string[] StageMaps = { "stagemap_0", "stagemap_1", "stagemap_2" };

        static string Hashed(string name)
        {
            return new FenneVo.LanvatiaConverter().GetEncryptPathName(name, "ENCRYPTION_KEY_PLACEHOLDER______");
        }

        /// <summary> A file in Files, else: Patch.txt points the login server here and lists the effect and stage map bundles; State.txt is empty. </summary>
        void Serve()
        {
            while (running)
            {
                HttpListenerContext context;
                try
                {
                    context = http.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                string path = context.Request.Url.AbsolutePath.TrimStart('/');
                string file = Files != null ? Path.Combine(Files, path) : null;
                string text = string.Empty;
                if (path == "Patch.txt")
                    text = string.Format("Patch http://127.0.0.1:{0}/ 127.0.0.1 {1} {2}\r\nLabel: {3} {{ Label: {4} {{ {5}}} Label: {8} {{ {9}}} }}\r\nLabel: {6} {{ {7}}}\r\n", HttpPort, Port, MinAppVersion,
                        Hashed("prefabskill"), Hashed("ui"), string.Concat(Array.ConvertAll(Effects, e => Hashed(e) + " 1 1 ")),
                        Hashed("ui_prefab"), string.Concat(Array.ConvertAll(StageMaps, e => Hashed(e) + " 1 1 ")),
                        Hashed("character"), string.Concat(Array.ConvertAll(Finals, e => Hashed(e) + " 1 1 ")));
                else if (path != "State.txt" && (Files != null || !path.EndsWith(".taldalio")))
                    lock (Sync)
                        HttpRequests.Add(context.Request.Url.PathAndQuery);
                byte[] bytes = file != null && File.Exists(file) ? File.ReadAllBytes(file) : Encoding.UTF8.GetBytes(text);
                try
                {
                    context.Response.StatusCode = 200;
                    context.Response.ContentLength64 = bytes.Length;
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    context.Response.Close();
                }
                catch (Exception) when (!running)
                {
                    return;   // stopped while answering
                }
            }
        }
    }

    /// <summary> One TCP connection: the login one before SERVER_SELECT, the game one after. </summary>
    public class Session
    {
        internal readonly Socket Socket;
        internal string Key;
        /// <summary> Set once the key went out: every later frame is AES. </summary>
        internal bool Secure;
        internal Account Account;
        internal Hero Hero;
        internal int Channel = 1;

        internal Session(Socket socket)
        {
            Socket = socket;
        }

        /// <summary> One Send a frame: the client's reader expects a whole frame when data is waiting. </summary>
        internal void Send(M message)
        {
            MemoryStream stream = new MemoryStream();
            Serializer.Serialize(stream, message);
            byte[] body = stream.ToArray();
            bool secure = Secure && Key != null;
            if (secure)
                body = Server.Crypt(Key, body, true);
            byte[] frame = new byte[body.Length + 5];
            frame[0] = (byte)(body.Length >> 24);
            frame[1] = (byte)(body.Length >> 16);
            frame[2] = (byte)(body.Length >> 8);
            frame[3] = (byte)body.Length;
            frame[4] = (byte)(secure ? 1 : 0);
            Array.Copy(body, 0, frame, 5, body.Length);
            lock (this)
            {
                try
                {
                    Socket.Send(frame);
                }
                catch (Exception)
                {
                }
            }
        }

        internal void Close()
        {
            try
            {
                Socket.Close();
            }
            catch (Exception)
            {
            }
        }
    }
}
