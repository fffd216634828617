// Plain stand-in for the game's server (which is not rebuilt): notices (150 -> 151), client
// versions (160 -> 161), redeem codes (700 -> 701) and mail (710 -> 711, 720 -> 721).
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public static class MailAndMiscHandlers
    {
        public static void Register(Dictionary<short, Route> routes)
        {
            Routes.Add(routes, 150, 151, Notices);
            Routes.Add(routes, 160, 161, Versions);
            Routes.Add(routes, 700, 701, Redeem);
            Routes.Add(routes, 710, 711, MailList);
            Routes.Add(routes, 720, 721, ChangeMail);
        }

        /// <summary>150: nothing -> S n; n x {str title, str content}.</summary>
        private static void Notices(ServerState state, PacketReader req, PacketWriter reply)
        {
            reply.Short(state.Notices.Count);
            foreach (Notice n in state.Notices) reply.String(n.Title).String(n.Content);
        }

        /// <summary>
        /// 160: I platformId, str versionName -> S n; n x {str version, str content, str updateUrl,
        /// B force}: the versions newer than the client's (all of them when its version is unknown).
        /// n = 0 lets the log-in go on; a force entry stops it.
        /// </summary>
        private static void Versions(ServerState state, PacketReader req, PacketWriter reply)
        {
            req.Int();
            string client = req.Remaining > 0 ? req.String() : string.Empty;
            List<VersionEntry> newer = state.Versions.Where(v => Compare(v.Version, client) > 0).ToList();
            reply.Short(newer.Count);
            foreach (VersionEntry v in newer)
                reply.String(v.Version).String(v.Content ?? string.Empty).String(v.UpdateUrl ?? string.Empty).Bool(v.Force);
        }

        /// <summary>Dotted numbers compared part by part ("1.10" > "1.9"); an empty or unreadable client version is oldest.</summary>
        public static int Compare(string a, string b)
        {
            if (string.IsNullOrEmpty(b)) return 1;
            string[] pa = (a ?? string.Empty).Split('.'), pb = b.Split('.');
            for (int i = 0; i < Math.Max(pa.Length, pb.Length); i++)
            {
                long x = 0, y = 0;
                if (i < pa.Length && !long.TryParse(pa[i], out x)) return string.CompareOrdinal(a, b);
                if (i < pb.Length && !long.TryParse(pb[i], out y)) return string.CompareOrdinal(a, b);
                if (x != y) return x.CompareTo(y);
            }
            return 0;
        }

        /// <summary>
        /// 700: L userId, str code -> B status; when 1: str rewardId, I rewardNum. Otherwise
        /// 2 unknown code or player, 3 expired, 4 already used by this player.
        /// </summary>
        private static void Redeem(ServerState state, PacketReader req, PacketWriter reply)
        {
            Account me = state.Find(req.Long());
            string code = req.String().Trim();
            RedeemCode rc;
            if (me == null || !state.RedeemCodes.TryGetValue(code, out rc)) reply.Byte(2);
            else if (rc.ExpireTime > 0 && state.NowMs > rc.ExpireTime) reply.Byte(3);
            else if (!rc.UsedBy.Add(me.RoleId)) reply.Byte(4);
            else reply.Byte(1).String(rc.RewardId).Int(rc.RewardNum);
        }

        /// <summary>
        /// 710: L userId -> S n; n x {L mailId, L fromId, str fromName, B fromIcon, L toId, str title,
        /// str context, str attachmentId, I attachmentNum, B invalid (1 = expired)}: mail to the
        /// caller or to everyone, not yet taken.
        /// </summary>
        private static void MailList(ServerState state, PacketReader req, PacketWriter reply)
        {
            long me = req.Long();
            long now = state.NowMs;
            List<Mail> list = state.Find(me) == null ? new List<Mail>() : Visible(state, me).ToList();
            reply.Short(list.Count);
            foreach (Mail m in list)
            {
                reply.Long(m.MailId).Long(m.FromId).String(m.FromName).Byte(m.FromIcon).Long(me)
                    .String(m.Title).String(m.Context).String(m.AttachmentId).Int(m.AttachmentNum)
                    .Bool(m.ExpireTime > 0 && now > m.ExpireTime);
            }
        }

        /// <summary>720: L mailId, L userId (in that order) -> B 0 taken, 1 not (NetChangeMailInfo: 0 = success).</summary>
        private static void ChangeMail(ServerState state, PacketReader req, PacketWriter reply)
        {
            long mailId = req.Long();
            long me = req.Long();
            Mail m = state.Find(me) == null ? null : Visible(state, me).FirstOrDefault(x => x.MailId == mailId);
            bool ok = m != null && !(m.ExpireTime > 0 && state.NowMs > m.ExpireTime);
            if (ok) m.ClaimedBy.Add(me);
            reply.Byte(ok ? 0 : 1);
        }

        private static IEnumerable<Mail> Visible(ServerState state, long me)
        {
            return state.Mails.Where(m => (m.ToId == 0 || m.ToId == me) && !m.ClaimedBy.Contains(me));
        }
    }
}
