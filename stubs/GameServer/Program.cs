// Stand-in game server for running the client without the real one: the command line.
using System;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        const string Usage = "usage: GameServer --master-port N --http-port N [--data DIR] [--state FILE]   (port 0 = a free port)";

        public static int Main(string[] args)
        {
            int masterPort = -1, httpPort = -1;
            string data = null, state = null;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--master-port": masterPort = int.Parse(args[i + 1]); break;
                    case "--http-port": httpPort = int.Parse(args[i + 1]); break;
                    case "--data": data = args[i + 1]; break;
                    case "--state": state = args[i + 1]; break;
                    default: Console.Error.WriteLine(Usage); return 2;
                }
            }
            if (masterPort < 0 || httpPort < 0 || args.Length % 2 != 0)
            {
                Console.Error.WriteLine(Usage);
                return 2;
            }
            var server = new Server(masterPort, httpPort, data, state);
            server.Start();
            Console.WriteLine($"master listening on 127.0.0.1:{server.MasterPort}");
            Console.WriteLine($"http listening on http://127.0.0.1:{server.HttpPort}/");
            Console.WriteLine($"world listening on 127.0.0.1:{server.WorldServer.Port}");
            var stop = new ManualResetEventSlim();
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
            AppDomain.CurrentDomain.ProcessExit += (s, e) => stop.Set();
            stop.Wait();
            server.Stop();
            return 0;
        }
    }
}
