// Stands in for the game server: `dotnet run --project stubs/GameServer -- --port P --http H [--files DIR]` (DIR: files served over HTTP as they are); standard input takes `notice TEXT`, `public TEXT`, `tutorials` (every account's tutorials done), `mail NAME POST` (a RewardPostData post to that character), `grant NAME ID VALUE [RATING]` (gold, soul, gems, a card, pieces or runes to that character), `level NAME N`, `vip NAME LEVEL` (the account's VIP points up to that level, as bought), `cleared NAME CHAPTER N` (the chapter's progress: absolute stage N cleared), `hero NAME` (what the server holds for it), `status N` (the server's list state, 3: maintenance), `capacity N` (accounts it takes), `requests` (the HTTP GETs other than the patch files: bug reports) and `quit`.
using System;
using System.Threading;

namespace GameServer
{
    static class Program
    {
        static int Main(string[] args)
        {
            int port = 25251, http = 8080;
            string files = null;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--port")
                    port = int.Parse(args[i + 1]);
                else if (args[i] == "--http")
                    http = int.Parse(args[i + 1]);
                else if (args[i] == "--files")
                    files = args[i + 1];
                else
                {
                    Console.Error.WriteLine("usage: GameServer --port P --http H [--files DIR]");
                    return 1;
                }
            }
            Server server = new Server { Files = files };
            server.Start(port, http);
            Console.WriteLine("GameServer: 127.0.0.1:{0}, patch files at http://127.0.0.1:{1}/", server.Port, server.HttpPort);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (line == "quit")
                {
                    server.Stop();
                    return 0;
                }
                if (line.StartsWith("notice "))
                    server.Notice(line.Substring(7), 3);
                else if (line.StartsWith("public "))
                    server.PublicNotice(line.Substring(7));
                else if (line.StartsWith("mail "))
                {
                    string[] p = line.Split(' ');
                    server.Mail(p[1], int.Parse(p[2]));
                }
                else if (line.StartsWith("grant "))
                {
                    string[] p = line.Split(' ');
                    server.Give(p[1], int.Parse(p[2]), int.Parse(p[3]), p.Length > 4 ? int.Parse(p[4]) : 0);
                }
                else if (line.StartsWith("level "))
                {
                    string[] p = line.Split(' ');
                    server.SetLevel(p[1], int.Parse(p[2]));
                }
                else if (line.StartsWith("vip "))
                {
                    string[] p = line.Split(' ');
                    server.Vip(p[1], int.Parse(p[2]));
                }
                else if (line.StartsWith("cleared "))
                {
                    string[] p = line.Split(' ');
                    server.SetCleared(p[1], int.Parse(p[2]), int.Parse(p[3]));
                }
                else if (line.StartsWith("hero "))
                    Console.Write(server.Describe(line.Substring(5)));
                else if (line == "requests")
                    lock (server.Sync)
                        foreach (string request in server.HttpRequests)
                            Console.WriteLine(request);
                else if (line.StartsWith("status "))
                    server.Status = int.Parse(line.Substring(7));
                else if (line.StartsWith("capacity "))
                    server.Capacity = int.Parse(line.Substring(9));
                else if (line == "tutorials")
                    lock (server.Sync)
                        foreach (Account a in server.Accounts.Values)
                            a.Tutorial = -1L;
            }
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
