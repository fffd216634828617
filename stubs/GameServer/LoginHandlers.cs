// Plain stand-in for the game's server (which is not rebuilt): log-in, account binding and the save
// upload. 208/204 -> 209, 206 -> 207, 500 -> 501.
using System.Collections.Generic;

namespace GameServer
{
    public static class LoginHandlers
    {
        public static void Register(Dictionary<short, Route> routes)
        {
            Routes.Add(routes, 208, 209, Login);
            Routes.Add(routes, 204, 209, DebugLogin);
            Routes.Add(routes, 206, 207, Bind);
            Routes.Add(routes, 500, 501, SaveUpload);
        }

        /// <summary>208: str user (device id or open id), S type (0 guest), I version (the client always sends -1).</summary>
        private static void Login(ServerState state, PacketReader req, PacketWriter reply)
        {
            string user = req.String();
            short type = req.Short();
            if (req.Remaining >= 4) req.Int();
            if (string.IsNullOrEmpty(user) || state.RefuseLogins > 0)
            {
                if (state.RefuseLogins > 0) state.RefuseLogins--;
                reply.Byte(0);
                return;
            }
            WriteLogin(state, state.LoginAccount(user, type), reply);
        }

        /// <summary>204 (SetDebugLogin): L userId, I version.</summary>
        private static void DebugLogin(ServerState state, PacketReader req, PacketWriter reply)
        {
            Account a = state.Find(req.Long());
            if (a == null)
            {
                reply.Byte(0);
                return;
            }
            a.LastLoginTime = state.NowMs;
            WriteLogin(state, a, reply);
        }

        /// <summary>The 209 body as MessageReceive.LoginAccount reads it.</summary>
        internal static void WriteLogin(ServerState state, Account a, PacketWriter w)
        {
            w.Byte(1).String(a.Identity).Short(a.AccountType).Bool(a.IsBind).Long(state.NowMs);
            w.Int(a.ClientKey).Int(a.DataVersion).Long(a.RoleId).Long(a.UserAccount).Bool(a.HasData);
            if (a.HasData)
            {
                w.Byte(a.Icon).Byte(a.Level).String(a.RoleName).Short(a.Power).Int(a.Diamond).Int(a.Star);
                w.String(a.HeroData).String(a.ItemData).String(a.TaskData).Long(a.ClientTime);
                w.Short(a.MaxMainLineIndex).Short(a.SceneMark).String(a.LastMap).Int(a.TotalCup).Int(a.CurrentCup);
                foreach (string ext in a.ExtendData) w.String(ext);
                w.Short(a.Maps.Count);
                foreach (MapRecord m in a.Maps) w.String(m.MapId).Short(m.Star).Int(m.Score).Byte(m.Lock);
            }
            w.Bool(true); // isPay (the client sets PlayerDataUtil.isPay = true whatever comes)
            w.Short(ActivityHandlers.Running(state, Activity.LevelType).Count);
            w.Short(ActivityHandlers.Running(state, Activity.ShopType).Count);
        }

        /// <summary>
        /// 206: str guest device id, str channel open id. The channel account takes over the guest's
        /// save; the client then wipes itself and logs in with the open id. 207: B 0 bound, 1 failed
        /// (NetAccountBind's comment: 0 = success).
        /// </summary>
        private static void Bind(ServerState state, PacketReader req, PacketWriter reply)
        {
            Account guest = state.FindByIdentity(req.String(), 0);
            string openId = req.String();
            Account channel = state.FindByIdentity(openId, 1); // any channel type
            if (guest == null || channel == null || guest == channel)
            {
                reply.Byte(1);
                return;
            }
            CopySave(guest, channel);
            guest.IsBind = true;
            channel.IsBind = true;
            reply.Byte(0);
        }

        private static void CopySave(Account from, Account to)
        {
            to.ClientKey = from.ClientKey;
            to.DataVersion = from.DataVersion;
            to.HasData = from.HasData;
            to.Icon = from.Icon;
            to.Level = from.Level;
            to.RoleName = from.RoleName;
            to.Power = from.Power;
            to.Diamond = from.Diamond;
            to.Star = from.Star;
            to.HeroData = from.HeroData;
            to.ItemData = from.ItemData;
            to.TaskData = from.TaskData;
            to.ClientTime = from.ClientTime;
            to.MaxMainLineIndex = from.MaxMainLineIndex;
            to.SceneMark = from.SceneMark;
            to.LastMap = from.LastMap;
            to.TotalCup = from.TotalCup;
            to.CurrentCup = from.CurrentCup;
            to.ExtendData = (string[])from.ExtendData.Clone();
            to.Maps = from.Maps.ConvertAll(Clone);
            to.ActiveMaps = new Dictionary<long, List<MapRecord>>();
            foreach (var kv in from.ActiveMaps) to.ActiveMaps[kv.Key] = kv.Value.ConvertAll(Clone);
        }

        private static MapRecord Clone(MapRecord m)
        {
            return new MapRecord { MapId = m.MapId, Score = m.Score, Star = m.Star, Lock = m.Lock, Time = m.Time };
        }

        /// <summary>
        /// 500: I dataVersion, S mask, L userId, [str identity], L clientTime, S energy, I newClientKey,
        /// then the sections named by the mask bits (ConnectServer.GetDataBuffer). 501: B status —
        /// 1 stored (the client then adds one to its data version, so does the server), -1 the data
        /// version differs from the stored one (another device uploaded), -2 the identity belongs to
        /// another account, -3 unknown account (the client logs in again), -4 unreadable body.
        /// </summary>
        private static void SaveUpload(ServerState state, PacketReader req, PacketWriter reply)
        {
            int version = req.Int();
            short mask = req.Short();
            long userId = req.Long();
            int start = req.Position;
            // The identity string is left out when a channel account's OpenId has no comma
            // (PlayerDataUtil.GetCommonDataForPlay), so the body is read both ways.
            Upload up = Upload.TryRead(req, mask, true);
            if (up == null)
            {
                req.Position = start;
                up = Upload.TryRead(req, mask, false);
            }
            if (up == null)
            {
                reply.Byte(-4);
                return;
            }
            Account a = state.Find(userId);
            if (a == null && !string.IsNullOrEmpty(up.Identity)) a = state.FindByIdentity(up.Identity);
            if (a == null)
            {
                reply.Byte(-3);
                return;
            }
            if (up.Identity != null && up.Identity != a.Identity)
            {
                reply.Byte(-2);
                return;
            }
            if (version != a.DataVersion)
            {
                reply.Byte(-1);
                return;
            }
            up.ApplyTo(a);
            a.DataVersion = version + 1;
            a.HasData = true;
            reply.Byte(1);
        }
    }
}
