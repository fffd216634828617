// Plain stand-in for the game's server (which is not rebuilt): its settings, from arguments and
// environment variables.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public sealed class ServerSettings
    {
        public string Host = "127.0.0.1";
        public int Port = 10000;

        // Newest client version on offer (160 -> 161). Empty: no update is offered.
        public string LatestVersion = string.Empty;
        public bool ForceUpdate;
        public string UpdateUrl = string.Empty;
        public string UpdateContent = string.Empty;

        public List<Notice> Notices = new List<Notice>();
        public List<Activity> Activities = new List<Activity>();
        public List<RedeemCode> RedeemCodes = new List<RedeemCode>();

        /// <summary>
        /// GAME_SERVER_HOST, GAME_SERVER_PORT,
        /// GAME_SERVER_VERSION (e.g. "1.0.5"), GAME_SERVER_VERSION_FORCE ("1"), GAME_SERVER_VERSION_URL,
        /// GAME_SERVER_VERSION_CONTENT, GAME_SERVER_NOTICE ("title|content"),
        /// GAME_SERVER_ACTIVITIES ("AC_0:1,AC_1:1,4:2" = configId:activeType, running from a day ago for 30 days),
        /// GAME_SERVER_REDEEM_CODES ("CODE:rewardId:num,...").
        /// </summary>
        public static ServerSettings FromEnvironment()
        {
            ServerSettings s = new ServerSettings();
            s.Host = Env("GAME_SERVER_HOST", s.Host);
            int port;
            if (int.TryParse(Env("GAME_SERVER_PORT", string.Empty), out port)) s.Port = port;

            s.LatestVersion = Env("GAME_SERVER_VERSION", string.Empty);
            s.ForceUpdate = Env("GAME_SERVER_VERSION_FORCE", "0") == "1";
            s.UpdateUrl = Env("GAME_SERVER_VERSION_URL", string.Empty);
            s.UpdateContent = Env("GAME_SERVER_VERSION_CONTENT", string.Empty);

            string notice = Env("GAME_SERVER_NOTICE", string.Empty);
            if (notice.Length > 0)
            {
                int bar = notice.IndexOf('|');
                s.Notices.Add(bar < 0
                    ? new Notice { Title = notice, Content = string.Empty }
                    : new Notice { Title = notice.Substring(0, bar), Content = notice.Substring(bar + 1) });
            }

            long now = ServerState.ToClientMs(DateTime.Now);
            const long day = 24L * 3600 * 1000;
            foreach (string item in Split(Env("GAME_SERVER_ACTIVITIES", string.Empty)))
            {
                string[] p = item.Split(':');
                int type;
                s.Activities.Add(new Activity
                {
                    ConfigId = p[0],
                    ActiveType = p.Length > 1 && int.TryParse(p[1], out type) ? type : Activity.LevelType,
                    StartTime = now - day,
                    EndTime = now + 30 * day,
                });
            }

            foreach (string item in Split(Env("GAME_SERVER_REDEEM_CODES", string.Empty)))
            {
                string[] p = item.Split(':');
                int num;
                if (p.Length < 3 || !int.TryParse(p[2], out num)) continue;
                s.RedeemCodes.Add(new RedeemCode { Code = p[0], RewardId = p[1], RewardNum = num });
            }
            return s;
        }

        /// <summary>Arguments override the environment: "host port", "host:port", or --host H --port P.</summary>
        public void ApplyArgs(string[] args)
        {
            List<string> positional = new List<string>();
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--host" && i + 1 < args.Length) Host = args[++i];
                else if (args[i] == "--port" && i + 1 < args.Length) Port = int.Parse(args[++i]);
                else if (!args[i].StartsWith("--")) positional.Add(args[i]);
            }
            if (positional.Count > 0)
            {
                string first = positional[0];
                int colon = first.LastIndexOf(':');
                if (colon > 0 && int.TryParse(first.Substring(colon + 1), out int p))
                {
                    Host = first.Substring(0, colon);
                    Port = p;
                }
                else Host = first;
            }
            if (positional.Count > 1) Port = int.Parse(positional[1]);
        }

        private static string Env(string name, string def)
        {
            string v = Environment.GetEnvironmentVariable(name);
            return string.IsNullOrEmpty(v) ? def : v;
        }

        private static IEnumerable<string> Split(string list)
        {
            foreach (string item in list.Split(','))
                if (item.Trim().Length > 0) yield return item.Trim();
        }
    }
}
