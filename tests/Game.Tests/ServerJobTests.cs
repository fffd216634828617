using System;
using System.IO;
using System.Linq;
using GameServer;
using Xunit;

namespace Game.Tests
{
    /// <summary>The map's server jobs (check-in, friends, rankings), from the start as a guest.</summary>
    public class ServerJobTests
    {
        [Fact]
        public void Daily_check_in_then_a_make_up_day_and_the_gems_are_recorded()
        {
            using var server = new TestServer();
            server.State.Clock = () => DateTime.Now.AddDays(15 - DateTime.Now.Day); // mid-month: yesterday can be made up
            string output = server.Game().Play(GameProcess.ToMapAsGuest.Concat(new[]
            {
                "wait 20", "click ClockInButton", "wait 20", "click ClockIn", "wait 20", "dump ClockinManager(Clone)",
                "click PatchBtn", "wait 20", "dump ClockinManager(Clone)", "wait 20",
            }).ToArray());
            Assert.DoesNotContain("[Exception]", output);
            Assert.Contains("ClockInText (0,0) text=\"关闭\"", output);              // done today: the button only closes
            Assert.Contains("TsMsg (0,0) text=\"" + (DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month) - 2) + "天后清空签到信息\"", output);
            Account guest = server.State.Read(s => s.Accounts.Values.Single());
            Assert.Equal(2, guest.CheckIns.Count);
            PayRecord gems = server.State.Read(s => guest.PayRecords.Single());     // day 1: 10 gems, sent as "1!10!time"
            Assert.Equal(1, gems.Kind);
            Assert.Equal(10, gems.Amount);
        }
    
        [Fact]
        public void The_friend_list_shows_friends_and_gives_one_energy()
        {
            using var server = new TestServer();
            GameProcess game = server.Game();
            File.WriteAllText(Path.Combine(game.SaveFolder, "device-id.txt"), "device-friends");
            server.State.Read(s =>
            {
                Account me = s.LoginAccount("device-friends", 0), mei = s.LoginAccount("device-mei", 0);
                mei.RoleName = "小美";
                me.Friends.Add(mei.RoleId);
                mei.Friends.Add(me.RoleId);
                me.EnergyFrom[mei.RoleId] = 1;
                return me;
            });
            string output = game.Play(GameProcess.ToMapAsGuest.Concat(new[]
            {
                "wait 20", "click FriendButton", "wait 20", "click FriendListItem(Clone)/LeftButton", "wait 20", "dump FriendUIManager(Clone)",
            }).ToArray());
            Assert.DoesNotContain("[Exception]", output);
            Assert.Contains("PlayerName (0,0) text=\"小美\"", output);
            Assert.Contains("_givePowerNumText (0,0) text=\"4\"", output);
            Assert.Equal(1, server.State.Read(s => s.FindByIdentity("device-mei", 0).EnergyFrom.Count));
        }
    }
}
