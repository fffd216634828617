// Plain stand-in for the game's server (which is not rebuilt): everything it remembers, in memory.
// Handlers run one at a time under Sync; tests that change the state from outside take Sync too
// (the Add* helpers here do).
using System;
using System.Collections.Generic;

namespace GameServer
{
    public sealed class ServerState
    {
        public readonly object Sync = new object();

        /// <summary>The server's clock (local time, as the client's own clock). Tests may replace it.</summary>
        public Func<DateTime> Clock = () => DateTime.Now;

        public readonly ServerSettings Settings;
        public readonly Dictionary<long, Account> Accounts = new Dictionary<long, Account>();
        private readonly Dictionary<string, Account> byIdentity = new Dictionary<string, Account>();

        public readonly List<Notice> Notices = new List<Notice>();
        public readonly List<VersionEntry> Versions = new List<VersionEntry>();
        public readonly List<Activity> Activities = new List<Activity>();
        public readonly List<Mail> Mails = new List<Mail>();
        public readonly Dictionary<string, RedeemCode> RedeemCodes = new Dictionary<string, RedeemCode>();

        /// <summary>Logins refused (209 loginResult 0) before the server takes players again, as in a maintenance window.</summary>
        public int RefuseLogins;

        private long nextRoleId = 10001;
        private long nextActivityId = 1;
        private long nextMailId = 1;

        public ServerState() : this(new ServerSettings()) { }

        public ServerState(ServerSettings settings)
        {
            Settings = settings ?? new ServerSettings();
            if (!string.IsNullOrEmpty(Settings.LatestVersion))
                Versions.Add(new VersionEntry
                {
                    Version = Settings.LatestVersion,
                    Content = Settings.UpdateContent,
                    UpdateUrl = Settings.UpdateUrl,
                    Force = Settings.ForceUpdate,
                });
            Notices.AddRange(Settings.Notices);
            foreach (Activity a in Settings.Activities) AddActivity(a);
            foreach (RedeemCode c in Settings.RedeemCodes) RedeemCodes[c.Code] = c;
        }

        public DateTime Now { get { return Clock(); } }

        /// <summary>The client's time unit (PlayerDataUtil.GetNowTime): ms since 1970-01-01 08:00 on the local clock.</summary>
        public long NowMs { get { return ToClientMs(Clock()); } }

        public static long ToClientMs(DateTime t)
        {
            return (t.Ticks - new DateTime(1970, 1, 1, 8, 0, 0).Ticks) / 10000L;
        }

        private static string Key(string identity, short type)
        {
            return (type == 0 ? "guest/" : "open/") + identity;
        }

        public Account Find(long roleId)
        {
            Account a;
            return Accounts.TryGetValue(roleId, out a) ? a : null;
        }

        public Account FindByIdentity(string identity, short type)
        {
            Account a;
            return byIdentity.TryGetValue(Key(identity, type), out a) ? a : null;
        }

        /// <summary>Finds a guest or channel account by its id string, whatever its type.</summary>
        public Account FindByIdentity(string identity)
        {
            return FindByIdentity(identity, 0) ?? FindByIdentity(identity, 1);
        }

        /// <summary>Finds the account for a login, creating it on first sight.</summary>
        public Account LoginAccount(string identity, short type)
        {
            Account a = FindByIdentity(identity, type);
            if (a == null)
            {
                a = new Account { RoleId = nextRoleId++, Identity = identity, AccountType = type };
                a.UserAccount = 1000000 + a.RoleId;
                Accounts.Add(a.RoleId, a);
                byIdentity[Key(identity, type)] = a;
            }
            else if (type != 0)
            {
                a.AccountType = type;
            }
            a.LastLoginTime = NowMs;
            return a;
        }

        public IEnumerable<Account> FriendsOf(Account a)
        {
            foreach (long id in a.Friends)
            {
                Account f = Find(id);
                if (f != null) yield return f;
            }
        }

        // ---- helpers for tests and settings (they take the lock) ----

        public Activity AddActivity(Activity a)
        {
            lock (Sync)
            {
                if (a.Id == 0) a.Id = nextActivityId++;
                else nextActivityId = Math.Max(nextActivityId, a.Id + 1);
                Activities.Add(a);
                return a;
            }
        }

        public Mail AddMail(Mail m)
        {
            lock (Sync)
            {
                if (m.MailId == 0) m.MailId = nextMailId++;
                else nextMailId = Math.Max(nextMailId, m.MailId + 1);
                Mails.Add(m);
                return m;
            }
        }

        public void AddNotice(string title, string content)
        {
            lock (Sync) Notices.Add(new Notice { Title = title, Content = content });
        }

        public void AddVersion(string version, bool force, string url = "", string content = "")
        {
            lock (Sync) Versions.Add(new VersionEntry { Version = version, Force = force, UpdateUrl = url, Content = content });
        }

        public void AddRedeemCode(string code, string rewardId, int rewardNum, long expireTime = 0)
        {
            lock (Sync) RedeemCodes[code] = new RedeemCode { Code = code, RewardId = rewardId, RewardNum = rewardNum, ExpireTime = expireTime };
        }

        /// <summary>Runs read under the lock (for tests that look at accounts while the server runs).</summary>
        public T Read<T>(Func<ServerState, T> read)
        {
            lock (Sync) return read(this);
        }
    }
}
