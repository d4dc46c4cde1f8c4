// Stands in for the game server: `dotnet run --project stubs/GameServer -- --port P --http H [--files DIR]` (DIR: files served over HTTP as they are); standard input takes `notice TEXT`, `public TEXT` and `quit`.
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
            }
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
