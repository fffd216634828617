// Plain stand-in for the game's server (which is not rebuilt): the friends' rankings, per level
// (550 -> 551) and overall (560 -> 561), from the map scores of the last uploads.
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public static class RankingHandlers
    {
        public const int OverallSize = 20; // "总数量(20个包含自己）"

        public static void Register(Dictionary<short, Route> routes)
        {
            Routes.Add(routes, 550, 551, MapRanking);
            Routes.Add(routes, 560, 561, OverallRanking);
        }

        /// <summary>
        /// 550: L me, str mapId -> S n; n x {L roleId, S icon, str name, I score}, best first: the
        /// caller (always listed, the client re-scores its own row) and friends who played the level.
        /// </summary>
        private static void MapRanking(ServerState state, PacketReader req, PacketWriter reply)
        {
            Account me = state.Find(req.Long());
            string mapId = req.String();
            List<KeyValuePair<Account, int>> rows = new List<KeyValuePair<Account, int>>();
            if (me != null)
            {
                rows.Add(new KeyValuePair<Account, int>(me, Score(me, mapId)));
                foreach (Account f in state.FriendsOf(me))
                    if (f.FindMap(mapId) != null) rows.Add(new KeyValuePair<Account, int>(f, Score(f, mapId)));
            }
            rows = rows.OrderByDescending(r => r.Value).ThenBy(r => r.Key.RoleId).ToList();
            reply.Short(rows.Count);
            foreach (var r in rows) reply.Long(r.Key.RoleId).Short(r.Key.Icon).String(r.Key.DisplayName).Int(r.Value);
        }

        /// <summary>
        /// 560: L me -> S n; n x {L roleId, str name, S icon, S star, S maxLine, S totalCup}: the caller
        /// and friends, most stars first, at most 20.
        /// </summary>
        private static void OverallRanking(ServerState state, PacketReader req, PacketWriter reply)
        {
            Account me = state.Find(req.Long());
            List<Account> rows = me == null ? new List<Account>() : state.FriendsOf(me).Concat(new[] { me })
                .OrderByDescending(a => a.Star).ThenByDescending(a => a.MaxMainLineIndex).ThenByDescending(a => a.TotalCup)
                .ThenBy(a => a.RoleId).Take(OverallSize).ToList();
            reply.Short(rows.Count);
            foreach (Account a in rows)
                reply.Long(a.RoleId).String(a.DisplayName).Short(a.Icon).Short(a.Star).Short(a.MaxMainLineIndex).Short(a.TotalCup);
        }

        private static int Score(Account a, string mapId)
        {
            MapRecord m = a.FindMap(mapId);
            return m == null ? 0 : m.Score;
        }
    }
}
