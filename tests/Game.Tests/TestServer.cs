using System;
using GameServer;

namespace Game.Tests
{
    /// <summary>
    /// The game-server stand-in, started in this process on a free port for one test.
    /// </summary>
    public sealed class TestServer : IDisposable
    {
        public StandInServer Server { get; }

        public TestServer()
        {
            Server = new StandInServer("127.0.0.1", 0);
            Server.Start();
        }

        public ServerState State => Server.State;

        /// <summary>A game run whose requests reach this server.</summary>
        public GameProcess Game(string saveFolder = null)
        {
            return new GameProcess(saveFolder) { ServerPort = Server.Port };
        }

        public void Dispose()
        {
            Server.Dispose();
        }
    }
}
