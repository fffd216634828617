// Plain stand-in for the game's server (which is not rebuilt): the console program. Listens on
// 127.0.0.1:10000 unless told otherwise (arguments "host port", "host:port", --host/--port, or
// GAME_SERVER_HOST / GAME_SERVER_PORT), and runs until killed or until standard input closes
// (--no-stdin: only until killed, for starting it with stdin on /dev/null).
using System;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            ServerSettings settings = ServerSettings.FromEnvironment();
            settings.ApplyArgs(args);
            using (StandInServer server = new StandInServer(settings.Host, settings.Port, new ServerState(settings)))
            {
                server.Log = Console.Out;
                server.Start();
                Console.WriteLine("GameServer listening on " + settings.Host + ":" + server.Port);
                Console.Out.Flush();

                ManualResetEventSlim done = new ManualResetEventSlim(false);
                Console.CancelKeyPress += (s, e) => { e.Cancel = true; done.Set(); };
                AppDomain.CurrentDomain.ProcessExit += (s, e) => done.Set();
                if (Array.IndexOf(args, "--no-stdin") < 0)
                {
                    Thread reader = new Thread(() =>
                    {
                        while (Console.In.ReadLine() != null) { }
                        done.Set();
                    });
                    reader.IsBackground = true;
                    reader.Start();
                }
                done.Wait();
            }
            return 0;
        }
    }
}
