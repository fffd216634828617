// Plain stand-in for the game's server (which is not rebuilt): friends, friend requests, energy
// gifts and map-unlock help (400-437). Every request starts with the caller's user id.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public static class FriendHandlers
    {
        public const int RecommendCount = 10;
        public const short EnergyPerGift = 1;

        public static void Register(Dictionary<short, Route> routes)
        {
            Routes.Add(routes, 400, 401, Recommend);
            Routes.Add(routes, 402, 403, FriendList);
            Routes.Add(routes, 404, 405, Apply);
            Routes.Add(routes, 406, 407, Accept);
            Routes.Add(routes, 408, 409, GiveEnergy);
            Routes.Add(routes, 410, 411, TakeEnergy);
            Routes.Add(routes, 412, 413, TakeAllEnergy);
            Routes.Add(routes, 414, 415, GiveAllEnergy);
            Routes.Add(routes, 416, 417, Delete);
            Routes.Add(routes, 418, 419, Find);
            Routes.Add(routes, 420, 421, IgnoreAll);
            Routes.Add(routes, 422, 423, IgnoreOne);
            Routes.Add(routes, 424, 425, AcceptAll);
            Routes.Add(routes, 426, 427, ApplyBatch);
            Routes.Add(routes, 430, 431, ApplyList);
            Routes.Add(routes, 432, 433, SeekHelp);
            Routes.Add(routes, 434, 435, AgreeHelp);
            Routes.Add(routes, 436, 437, CheckMap);
        }

        /// <summary>400: L me -> S n; n x {L id, str name, I icon, S maxLine, L lastLogin}. Players not yet friends nor asked.</summary>
        private static void Recommend(ServerState state, PacketReader req, PacketWriter reply)
        {
            Account me = state.Find(req.Long());
            List<Account> list = me == null ? new List<Account>() : state.Accounts.Values
                .Where(a => a != me && !me.Friends.Contains(a.RoleId) && !HasRequest(a, me.RoleId, FriendRequest.Friend))
                .OrderByDescending(a => a.LastLoginTime).Take(RecommendCount).ToList();
            reply.Short(list.Count);
            foreach (Account a in list)
                reply.Long(a.RoleId).String(a.DisplayName).Int(a.Icon).Short(a.MaxMainLineIndex).Long(a.LastLoginTime);
        }

        /// <summary>
        /// 402: L me, S begin, S count -> S total, S n; n x {L id, str name, I icon, S maxLine,
        /// S sendPowerNum (1 = may give today), S takePowerNum (gifts waiting from that friend)}.
        /// </summary>
        private static void FriendList(ServerState state, PacketReader req, PacketWriter reply)
        {
            Account me = state.Find(req.Long());
            int begin = Math.Max(0, (int)req.Short());
            int count = req.Short();
            List<Account> friends = me == null ? new List<Account>() : state.FriendsOf(me).OrderBy(f => f.RoleId).ToList();
            List<Account> page = friends.Skip(begin).Take(count > 0 ? count : friends.Count).ToList();
            reply.Short(friends.Count).Short(page.Count);
            foreach (Account f in page)
            {
                int waiting;
                me.EnergyFrom.TryGetValue(f.RoleId, out waiting);
                reply.Long(f.RoleId).String(f.DisplayName).Int(f.Icon).Short(f.MaxMainLineIndex)
                    .Short(GaveToday(state, me, f.RoleId) ? 0 : 1).Short(waiting);
            }
        }

        /// <summary>404: L me, L them -> B 1 asked (or became friends when they had asked first), 0 not possible.</summary>
        private static void Apply(ServerState state, PacketReader req, PacketWriter reply)
        {
            Account me = state.Find(req.Long());
            Account them = state.Find(req.Long());
            reply.Byte(ApplyTo(me, them) ? 1 : 0);
        }

        private static bool ApplyTo(Account me, Account them)
        {
            if (me == null || them == null || me == them || me.Friends.Contains(them.RoleId)) return false;
            if (RemoveRequests(me, them.RoleId, FriendRequest.Friend) > 0)
            {
                MakeFriends(me, them);
                return true;
            }
            if (!HasRequest(them, me.RoleId, FriendRequest.Friend))
                them.Requests.Add(new FriendRequest { FromId = me.RoleId, Type = FriendRequest.Friend });
            return true;
        }

        /// <summary>406: L me, L them -> B 1 when their friend request was waiting and is now accepted.</summary>
        private static void Accept(ServerState state, PacketReader req, PacketWriter reply)
        {
            Account me = state.Find(req.Long());
            Account them = state.Find(req.Long());
            bool ok = me != null && them != null && RemoveRequests(me, them.RoleId, FriendRequest.Friend) > 0;
            if (ok) MakeFriends(me, them);
            reply.Byte(ok ? 1 : 0);
        }

        /// <summary>408: L me, L them -> B 1 given (once a day per friend), 0 not.</summary>
        private static void GiveEnergy(ServerState state, PacketReader req, PacketWriter reply)
        {
            Account me = state.Find(req.Long());
            Account them = state.Find(req.Long());
            reply.Byte(Give(state, me, them) ? 1 : 0);
        }

        private static bool Give(ServerState state, Account me, Account them)
        {
            if (me == null || them == null || !me.Friends.Contains(them.RoleId) || GaveToday(state, me, them.RoleId)) return false;
            me.GaveOn[them.RoleId] = state.Now.Date;
            int waiting;
            them.EnergyFrom.TryGetValue(me.RoleId, out waiting);
            them.EnergyFrom[me.RoleId] = waiting + 1;
            return true;
        }

        /// <summary>410: L me, L them -> S energy taken from that friend's waiting gifts (0 = none).</summary>
        private static void TakeEnergy(ServerState state, PacketReader req, PacketWriter reply)
        {
            Account me = state.Find(req.Long());
            long from = req.Long();
            int waiting = 0;
            if (me != null && me.EnergyFrom.TryGetValue(from, out waiting)) me.EnergyFrom.Remove(from);
            reply.Short(waiting * EnergyPerGift);
        }

        /// <summary>412: L me -> S energy taken from every waiting gift.</summary>
        private static void TakeAllEnergy(ServerState state, PacketReader req, PacketWriter reply)
        {
            Account me = state.Find(req.Long());
            int total = 0;
            if (me != null)
            {
                total = me.EnergyFrom.Values.Sum();
                me.EnergyFrom.Clear();
            }
            reply.Short(total * EnergyPerGift);
        }

        /// <summary>414: L me -> S number of friends given to now.</summary>
        private static void GiveAllEnergy(ServerState state, PacketReader req, PacketWriter reply)
        {
            Account me = state.Find(req.Long());
            int sent = 0;
            if (me != null)
                foreach (Account f in state.FriendsOf(me).ToList())
                    if (Give(state, me, f)) sent++;
            reply.Short(sent);
        }

        /// <summary>416: L me, L them -> B 1 when they were friends (both sides drop it).</summary>
        private static void Delete(ServerState state, PacketReader req, PacketWriter reply)
        {
            Account me = state.Find(req.Long());
            Account them = state.Find(req.Long());
            bool ok = me != null && them != null && me.Friends.Remove(them.RoleId);
            if (ok)
            {
                them.Friends.Remove(me.RoleId);
                me.EnergyFrom.Remove(them.RoleId);
                them.EnergyFrom.Remove(me.RoleId);
            }
            reply.Byte(ok ? 1 : 0);
        }

        /// <summary>418: L id (the number the player sees, or the role id) -> B n; n x {L id, str name, I icon, S maxLine}.</summary>
        private static void Find(ServerState state, PacketReader req, PacketWriter reply)
        {
            long id = req.Long();
            List<Account> found = state.Accounts.Values.Where(a => a.UserAccount == id || a.RoleId == id).ToList();
            reply.Byte(found.Count);
            foreach (Account a in found) reply.Long(a.RoleId).String(a.DisplayName).Int(a.Icon).Short(a.MaxMainLineIndex);
        }

        /// <summary>420: L me -> S number of requests dropped.</summary>
        private static void IgnoreAll(ServerState state, PacketReader req, PacketWriter reply)
        {
            Account me = state.Find(req.Long());
            int n = 0;
            if (me != null)
            {
                n = me.Requests.Count;
                me.Requests.Clear();
            }
            reply.Short(n);
        }

        /// <summary>422: L me, L them -> S number of their requests dropped (0 = none was waiting).</summary>
        private static void IgnoreOne(ServerState state, PacketReader req, PacketWriter reply)
        {
            Account me = state.Find(req.Long());
            long them = req.Long();
            reply.Short(me == null ? 0 : me.Requests.RemoveAll(r => r.FromId == them));
        }

        /// <summary>424: L me, S num (0 or less = all) -> S n; n x L id of the new friends.</summary>
        private static void AcceptAll(ServerState state, PacketReader req, PacketWriter reply)
        {
            Account me = state.Find(req.Long());
            int num = req.Short();
            List<long> accepted = new List<long>();
            if (me != null)
            {
                foreach (FriendRequest r in me.Requests.Where(r => r.Type == FriendRequest.Friend).ToList())
                {
                    if (num > 0 && accepted.Count >= num) break;
                    me.Requests.Remove(r);
                    Account them = state.Find(r.FromId);
                    if (them == null) continue;
                    MakeFriends(me, them);
                    accepted.Add(them.RoleId);
                }
            }
            reply.Short(accepted.Count);
            foreach (long id in accepted) reply.Long(id);
        }

        /// <summary>426: L me, S n, n x L id -> S n; n x L id of those asked.</summary>
        private static void ApplyBatch(ServerState state, PacketReader req, PacketWriter reply)
        {
            Account me = state.Find(req.Long());
            int n = req.Short();
            List<long> asked = new List<long>();
            for (int i = 0; i < n; i++)
            {
                Account them = state.Find(req.Long());
                if (ApplyTo(me, them)) asked.Add(them.RoleId);
            }
            reply.Short(asked.Count);
            foreach (long id in asked) reply.Long(id);
        }

        /// <summary>
        /// 430: L me, S begin, S count -> S n; n x {L id, str name, B icon, S maxLine, B applyType,
        /// str mapId only when applyType is 2}.
        /// </summary>
        private static void ApplyList(ServerState state, PacketReader req, PacketWriter reply)
        {
            Account me = state.Find(req.Long());
            int begin = Math.Max(0, (int)req.Short());
            int count = req.Short();
            List<FriendRequest> all = me == null ? new List<FriendRequest>() : me.Requests.Where(r => state.Find(r.FromId) != null).ToList();
            List<FriendRequest> page = all.Skip(begin).Take(count > 0 ? count : all.Count).ToList();
            reply.Short(page.Count);
            foreach (FriendRequest r in page)
            {
                Account from = state.Find(r.FromId);
                reply.Long(from.RoleId).String(from.DisplayName).Byte(from.Icon).Short(from.MaxMainLineIndex).Byte(r.Type);
                if (r.Type == FriendRequest.MapHelp) reply.String(r.MapId);
            }
        }

        /// <summary>432: L me, L them, str mapId -> B 1 when the friend now has the help request.</summary>
        private static void SeekHelp(ServerState state, PacketReader req, PacketWriter reply)
        {
            Account me = state.Find(req.Long());
            Account them = state.Find(req.Long());
            string mapId = req.String();
            bool ok = me != null && them != null && me.Friends.Contains(them.RoleId) && !string.IsNullOrEmpty(mapId);
            if (ok && !them.Requests.Any(r => r.FromId == me.RoleId && r.Type == FriendRequest.MapHelp && r.MapId == mapId))
                them.Requests.Add(new FriendRequest { FromId = me.RoleId, Type = FriendRequest.MapHelp, MapId = mapId });
            reply.Byte(ok ? 1 : 0);
        }

        /// <summary>434: L me, str myName, I myIcon, L them, str mapId -> B 1 when their help request was waiting (it is recorded on their map).</summary>
        private static void AgreeHelp(ServerState state, PacketReader req, PacketWriter reply)
        {
            Account me = state.Find(req.Long());
            req.String();
            req.Int();
            Account them = state.Find(req.Long());
            string mapId = req.String();
            bool ok = me != null && them != null
                && me.Requests.RemoveAll(r => r.FromId == them.RoleId && r.Type == FriendRequest.MapHelp && r.MapId == mapId) > 0;
            if (ok)
            {
                List<long> helpers;
                if (!them.MapHelpers.TryGetValue(mapId, out helpers)) them.MapHelpers[mapId] = helpers = new List<long>();
                if (!helpers.Contains(me.RoleId)) helpers.Add(me.RoleId);
            }
            reply.Byte(ok ? 1 : 0);
        }

        /// <summary>436: L me, str mapId -> str mapId, str unlockInfo (ids of the friends who helped, joined by ',').</summary>
        private static void CheckMap(ServerState state, PacketReader req, PacketWriter reply)
        {
            Account me = state.Find(req.Long());
            string mapId = req.String();
            List<long> helpers = null;
            if (me != null) me.MapHelpers.TryGetValue(mapId, out helpers);
            reply.String(mapId).String(helpers == null ? string.Empty : string.Join(",", helpers));
        }

        private static bool GaveToday(ServerState state, Account me, long friendId)
        {
            DateTime day;
            return me.GaveOn.TryGetValue(friendId, out day) && day == state.Now.Date;
        }

        private static bool HasRequest(Account to, long fromId, byte type)
        {
            return to.Requests.Any(r => r.FromId == fromId && r.Type == type);
        }

        private static int RemoveRequests(Account to, long fromId, byte type)
        {
            return to.Requests.RemoveAll(r => r.FromId == fromId && r.Type == type);
        }

        private static void MakeFriends(Account a, Account b)
        {
            a.Friends.Add(b.RoleId);
            b.Friends.Add(a.RoleId);
            RemoveRequests(a, b.RoleId, FriendRequest.Friend);
            RemoveRequests(b, a.RoleId, FriendRequest.Friend);
        }
    }
}
