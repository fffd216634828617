// Plain stand-in for the game's server (which is not rebuilt): which handler answers which request
// opcode, and with which reply opcode (the one MessageReceive.ParseData reads).
using System.Collections.Generic;

namespace GameServer
{
    /// <summary>Reads the request payload, changes the state, writes the reply payload.</summary>
    public delegate void Handler(ServerState state, PacketReader request, PacketWriter reply);

    public sealed class Route
    {
        public short Request;
        public short Reply;
        public Handler Handle;
    }

    public static class Routes
    {
        public static Dictionary<short, Route> All()
        {
            Dictionary<short, Route> routes = new Dictionary<short, Route>();
            LoginHandlers.Register(routes);
            FriendHandlers.Register(routes);
            RankingHandlers.Register(routes);
            CheckInHandlers.Register(routes);
            ActivityHandlers.Register(routes);
            MailAndMiscHandlers.Register(routes);
            return routes;
        }

        internal static void Add(Dictionary<short, Route> routes, short request, short reply, Handler handle)
        {
            routes[request] = new Route { Request = request, Reply = reply, Handle = handle };
        }
    }
}
