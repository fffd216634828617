// Plain stand-in for the game's server (which is not rebuilt): activities (602 -> 603), the
// caller's activity-level scores (610 -> 611), and purchase records (600 -> 601).
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public static class ActivityHandlers
    {
        public static void Register(Dictionary<short, Route> routes)
        {
            Routes.Add(routes, 602, 603, AllActive);
            Routes.Add(routes, 610, 611, ActiveMaps);
            Routes.Add(routes, 600, 601, PayRecord);
        }

        /// <summary>Activities running now; activeType 0 = every type.</summary>
        public static List<Activity> Running(ServerState state, int activeType)
        {
            long now = state.NowMs;
            return state.Activities.Where(a => (activeType == 0 || a.ActiveType == activeType)
                && a.StartTime <= now && now <= a.EndTime).ToList();
        }

        /// <summary>602: S type (0 = all; no user id) -> S n; n x {L id, str configId, str details, L start, L end, I activeType}.</summary>
        private static void AllActive(ServerState state, PacketReader req, PacketWriter reply)
        {
            List<Activity> list = Running(state, req.Short());
            reply.Short(list.Count);
            foreach (Activity a in list)
                reply.Long(a.Id).String(a.ConfigId).String(a.Details).Long(a.StartTime).Long(a.EndTime).Int(a.ActiveType);
        }

        /// <summary>610: L userId, L activeId -> S n; n x {str mapId, I score, S stars}, from the caller's uploads.</summary>
        private static void ActiveMaps(ServerState state, PacketReader req, PacketWriter reply)
        {
            Account me = state.Find(req.Long());
            long activeId = req.Long();
            List<MapRecord> maps = null;
            if (me != null) me.ActiveMaps.TryGetValue(activeId, out maps);
            maps = maps ?? new List<MapRecord>();
            reply.Short(maps.Count);
            foreach (MapRecord m in maps) reply.String(m.MapId).Int(m.Score).Short(m.Star);
        }

        /// <summary>
        /// 600 (MessageSend.SetPayInfo): L userId, then for "0!a!b!c!d" B 0, I a, S b, L c, str d, B 0;
        /// for "1!a!b" B 1, I a, L b; for "2" nothing. -> B 1 stored (the client drops the record), 0 unknown player.
        /// </summary>
        private static void PayRecord(ServerState state, PacketReader req, PacketWriter reply)
        {
            Account me = state.Find(req.Long());
            PayRecord r = new PayRecord { Kind = 2, ReceivedAt = state.NowMs };
            if (req.Remaining > 0)
            {
                r.Kind = req.Byte();
                r.Amount = req.Int();
                if (r.Kind == 0)
                {
                    r.Extra = req.Short();
                    r.Time = req.Long();
                    r.Info = req.String();
                    req.Byte();
                }
                else r.Time = req.Long();
            }
            if (me == null)
            {
                reply.Byte(0);
                return;
            }
            r.RoleId = me.RoleId;
            me.PayRecords.Add(r);
            reply.Byte(1);
        }
    }
}
