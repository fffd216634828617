// Plain stand-in for the game's server (which is not rebuilt): daily check-in (520), make-up
// check-in (521) -> 522, and the check-in panel's numbers (530 -> 531), by the server's calendar day.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public static class CheckInHandlers
    {
        public const sbyte Done = 1, AlreadyToday = 2, Failed = 3, MakeUpError = 6;

        public static void Register(Dictionary<short, Route> routes)
        {
            Routes.Add(routes, 520, 522, CheckIn);
            Routes.Add(routes, 521, 522, MakeUp);
            Routes.Add(routes, 530, 531, Panel);
        }

        /// <summary>520: L userId -> 522 with status 1 (checked in now), 2 (already today) or 3 (unknown player).</summary>
        private static void CheckIn(ServerState state, PacketReader req, PacketWriter reply)
        {
            long id = req.Long();
            Account a = state.Find(id);
            DateTime today = state.Now.Date;
            sbyte status = a == null ? Failed : a.CheckIns.Add(today) ? Done : AlreadyToday;
            reply.Long(id).Byte(status);
            WriteNumbers(state, a, reply);
        }

        /// <summary>521: L userId -> 522; fills the latest missed day of this month before today (6 when there is none).</summary>
        private static void MakeUp(ServerState state, PacketReader req, PacketWriter reply)
        {
            long id = req.Long();
            Account a = state.Find(id);
            sbyte status = Failed;
            if (a != null)
            {
                DateTime today = state.Now.Date;
                status = MakeUpError;
                for (DateTime d = today.AddDays(-1); d.Month == today.Month; d = d.AddDays(-1))
                {
                    if (a.CheckIns.Add(d))
                    {
                        status = Done;
                        break;
                    }
                }
            }
            reply.Long(id).Byte(status);
            WriteNumbers(state, a, reply);
        }

        /// <summary>530: L userId -> 531, the same numbers without a status.</summary>
        private static void Panel(ServerState state, PacketReader req, PacketWriter reply)
        {
            long id = req.Long();
            reply.Long(id);
            WriteNumbers(state, state.Find(id), reply);
        }

        /// <summary>B isCheckInToday, S monthCheckNum, S dayOfMonth, S continueNum (run of days in this month up to today or yesterday), S totalNum, S currentMonthMaxDay.</summary>
        private static void WriteNumbers(ServerState state, Account a, PacketWriter w)
        {
            DateTime today = state.Now.Date;
            SortedSet<DateTime> days = a == null ? new SortedSet<DateTime>() : a.CheckIns;
            bool doneToday = days.Contains(today);
            int month = days.Count(d => d.Year == today.Year && d.Month == today.Month);
            int run = 0;
            for (DateTime d = doneToday ? today : today.AddDays(-1); d.Month == today.Month && days.Contains(d); d = d.AddDays(-1)) run++;
            w.Bool(doneToday).Short(month).Short(today.Day).Short(run).Short(days.Count)
                .Short(DateTime.DaysInMonth(today.Year, today.Month));
        }
    }
}
