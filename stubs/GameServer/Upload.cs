// Plain stand-in for the game's server (which is not rebuilt): one save upload (500) read into
// plain fields, then stored on the account. The hero, item, mission and extend strings are the
// client's compressed text: kept as sent and given back as sent.
using System.Collections.Generic;
using System.IO;

namespace GameServer
{
    /// <summary>
    /// TryRead parses one upload in a fixed order: the identity only when asked for, then time,
    /// energy and key, then each section whose mask bit is set, from bit 1 up to the four extend
    /// bits. An InvalidDataException from the reader, or any bytes left over, gives null. ApplyTo
    /// copies onto the account only the sections the mask names, and merges map records by MapId: a
    /// record with a known id replaces the old one and a new id is appended.
    /// </summary>
    public sealed class Upload
    {
        public short Mask;
        public string Identity;   // null when the client left it out
        public long ClientTime;
        public short Energy;
        public int NewClientKey;

        public string UserName;
        public short RoleIcon, RoleLevel;                        // bit 1
        public short TotalStars, HighLevel, ButterflyLock;       // bit 2
        public string LastMap;
        public List<MapRecord> Maps = new List<MapRecord>();
        public List<KeyValuePair<long, MapRecord>> ActiveMaps = new List<KeyValuePair<long, MapRecord>>();
        public string HeroData;                                  // bit 4
        public string ItemData;                                  // bit 8
        public int AllCup; public string TaskData;               // bit 16
        public int Jewel, Cup;                                   // bit 32
        public string[] Extend = new string[4];                  // bits 64, 128, 256, 512

        private bool Has(int bit) { return (Mask & bit) == bit; }

        /// <summary>Reads from just after the user id; null unless the body is used up exactly.</summary>
        public static Upload TryRead(PacketReader r, short mask, bool withIdentity)
        {
            try
            {
                Upload u = new Upload { Mask = mask };
                if (withIdentity) u.Identity = r.String();
                u.ClientTime = r.Long();
                u.Energy = r.Short();
                u.NewClientKey = r.Int();
                if (mask != 0) u.ReadSections(r);
                return r.Remaining == 0 ? u : null;
            }
            catch (InvalidDataException)
            {
                return null;
            }
        }

        private void ReadSections(PacketReader r)
        {
            if (Has(1))
            {
                UserName = r.String();
                RoleIcon = r.Short();
                RoleLevel = r.Short();
            }
            if (Has(2))
            {
                TotalStars = r.Short();
                HighLevel = r.Short();
                ButterflyLock = r.Short();
                LastMap = r.String();
                int n = r.Short();
                for (int i = 0; i < n; i++)
                {
                    MapRecord m = new MapRecord { MapId = r.String(), Score = r.Int(), Star = r.Short() };
                    m.Lock = r.Byte();
                    m.Time = r.Long();
                    Maps.Add(m);
                }
                int k = r.Short();
                for (int i = 0; i < k; i++)
                {
                    long activeId = r.Long();
                    MapRecord m = new MapRecord { MapId = r.String(), Score = r.Int(), Star = r.Short(), Time = r.Long() };
                    ActiveMaps.Add(new KeyValuePair<long, MapRecord>(activeId, m));
                }
            }
            if (Has(4)) HeroData = r.String();
            if (Has(8)) ItemData = r.String();
            if (Has(16))
            {
                AllCup = r.Int();
                TaskData = r.String();
            }
            if (Has(32))
            {
                Jewel = r.Int();
                Cup = r.Int();
            }
            for (int i = 0; i < 4; i++)
                if (Has(64 << i)) Extend[i] = r.String();
        }

        public void ApplyTo(Account a)
        {
            a.ClientKey = NewClientKey;
            a.ClientTime = ClientTime;
            a.Power = Energy;
            if (Has(1))
            {
                a.RoleName = UserName;
                a.Icon = (sbyte)RoleIcon;
                a.Level = (sbyte)RoleLevel;
            }
            if (Has(2))
            {
                a.Star = TotalStars;
                a.MaxMainLineIndex = HighLevel;
                a.SceneMark = ButterflyLock;
                a.LastMap = LastMap;
                foreach (MapRecord m in Maps) Put(a.Maps, m);
                foreach (var am in ActiveMaps)
                {
                    List<MapRecord> list;
                    if (!a.ActiveMaps.TryGetValue(am.Key, out list)) a.ActiveMaps[am.Key] = list = new List<MapRecord>();
                    Put(list, am.Value);
                }
            }
            if (Has(4)) a.HeroData = HeroData;
            if (Has(8)) a.ItemData = ItemData;
            if (Has(16))
            {
                a.TotalCup = AllCup;
                a.TaskData = TaskData;
            }
            if (Has(32))
            {
                a.Diamond = Jewel;
                a.CurrentCup = Cup;
            }
            for (int i = 0; i < 4; i++)
                if (Has(64 << i)) a.ExtendData[i] = Extend[i];
        }

        private static void Put(List<MapRecord> list, MapRecord m)
        {
            int i = list.FindIndex(x => x.MapId == m.MapId);
            if (i < 0) list.Add(m);
            else list[i] = m;
        }
    }
}
