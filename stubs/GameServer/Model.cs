// Plain stand-in for the game's server (which is not rebuilt): the plain records it keeps in memory.
using System;
using System.Collections.Generic;

namespace GameServer
{
    /// <summary>One player: a guest (device id) or a channel account (open id), and its last uploaded save.</summary>
    public sealed class Account
    {
        public long RoleId;
        public long UserAccount;          // the number the player sees and friends search for
        public string Identity;           // device id (guest) or channel open id
        public short AccountType;         // 0 guest, else the channel's user type
        public bool IsBind;
        public long LastLoginTime;

        // Kept from the last accepted upload (500) and echoed in the login reply (209).
        public int ClientKey;
        public int DataVersion;
        public bool HasData;

        public sbyte Icon;
        public sbyte Level;
        public string RoleName = string.Empty;
        public short Power;
        public int Diamond;
        public int Star;
        public string HeroData = string.Empty;
        public string ItemData = string.Empty;
        public string TaskData = string.Empty;
        public long ClientTime;
        public short MaxMainLineIndex;
        public short SceneMark;
        public string LastMap = string.Empty;
        public int TotalCup;
        public int CurrentCup;
        public string[] ExtendData = { string.Empty, string.Empty, string.Empty, string.Empty };
        public List<MapRecord> Maps = new List<MapRecord>();
        public Dictionary<long, List<MapRecord>> ActiveMaps = new Dictionary<long, List<MapRecord>>();

        // Social.
        public HashSet<long> Friends = new HashSet<long>();
        public List<FriendRequest> Requests = new List<FriendRequest>();       // requests sent TO this account
        public Dictionary<long, int> EnergyFrom = new Dictionary<long, int>(); // gifts waiting to be taken, by giver
        public Dictionary<long, DateTime> GaveOn = new Dictionary<long, DateTime>(); // last day this account gave to a friend
        public Dictionary<string, List<long>> MapHelpers = new Dictionary<string, List<long>>(); // who agreed to unlock a map

        public SortedSet<DateTime> CheckIns = new SortedSet<DateTime>();
        public List<PayRecord> PayRecords = new List<PayRecord>();

        public string DisplayName
        {
            get { return string.IsNullOrEmpty(RoleName) ? "玩家" + UserAccount : RoleName; }
        }

        public MapRecord FindMap(string mapId)
        {
            return Maps.Find(m => m.MapId == mapId);
        }
    }

    public sealed class MapRecord
    {
        public string MapId;
        public int Score;
        public short Star;
        public sbyte Lock;
        public long Time;
    }

    public sealed class FriendRequest
    {
        public const byte Friend = 1;   // applyType 1: wants to be friends
        public const byte MapHelp = 2;  // applyType 2: asks to help unlock a map
        public long FromId;
        public byte Type;
        public string MapId = string.Empty;
    }

    public sealed class Notice
    {
        public string Title;
        public string Content;
    }

    public sealed class VersionEntry
    {
        public string Version;
        public string Content;
        public string UpdateUrl;
        public bool Force;
    }

    public sealed class Activity
    {
        public const int LevelType = 1; // activity levels (configId AC_0, AC_1 ...)
        public const int ShopType = 2;  // limited-time gift (configId = TimeShopMsg ID)
        public long Id;
        public string ConfigId;
        public string Details = string.Empty;
        public long StartTime;
        public long EndTime;
        public int ActiveType;
    }

    public sealed class Mail
    {
        public long MailId;
        public long FromId;             // 0 = the administrator
        public string FromName = string.Empty;
        public sbyte FromIcon;
        public long ToId;               // 0 = every player
        public string Title = string.Empty;
        public string Context = string.Empty;
        public string AttachmentId = string.Empty;
        public int AttachmentNum;
        public long ExpireTime;         // 0 = never
        public HashSet<long> ClaimedBy = new HashSet<long>();
    }

    public sealed class RedeemCode
    {
        public string Code;
        public string RewardId;
        public int RewardNum;
        public long ExpireTime;         // 0 = never
        public HashSet<long> UsedBy = new HashSet<long>();
    }

    /// <summary>One purchase record from 600 (the client's "0!..." / "1!..." / "2" strings, as sent).</summary>
    public sealed class PayRecord
    {
        public long RoleId;
        public int Kind;                // 0 paid package, 1 gems given in game, 2 nothing else sent
        public int Amount;
        public short Extra;
        public long Time;
        public string Info = string.Empty;
        public long ReceivedAt;
    }
}
