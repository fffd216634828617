/*
 * Drives the real game against a TestServer from a cold start and checks how login ends. Each test
 * queues click, wait and dump commands for a GameProcess, then asserts on the printed output, on
 * keys the game saved in its folder, and on accounts in server.State. Runs inside one test share a
 * save folder and server state, so their order matters: each run sees what the earlier one left.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;
using GameServer;
using Xunit;

namespace Game.Tests
{
    /// <summary>Logging in (guest, channel account, cached account, bind), the save sync and the version check, from the start.</summary>
    public class LoginTests
    {
        /// <summary>
        /// Clicks the confirm button of the shared yes/no dialog, which answers the bind prompt,
        /// the save-conflict notices and the forced update alike.
        /// </summary>
        const string Sure = "click TipsForSureAndCancleActionGameGameObject(Clone)/_uiTools/PlayButton";
        /// <summary>
        /// Clicks the back button of the same dialog; the version test dismisses the optional
        /// update with it so the notice can come next.
        /// </summary>
        const string Cancel = "click TipsForSureAndCancleActionGameGameObject(Clone)/_uiTools/BackButton";
        /// <summary>
        /// Channel sign-in from a cold start: reach the login screen, press start, press the
        /// channel button, then wait for the login to finish. The bind test takes only the first
        /// four commands so it can dump the prompt before confirming.
        /// </summary>
        static readonly string[] ChannelLogin = { "wait 12", "click LoginAndStart", "wait 1", "click _channelLoginButton", "wait 20" };

        /// <summary>
        /// A null channelUser leaves GAME_CHANNEL_USER unset, so the game must go on from whatever
        /// login is cached in the folder. Any "[Exception]" in the output fails the test before the
        /// caller checks anything.
        /// </summary>
        static string Play(TestServer server, string folder, string channelUser, params string[] commands)
        {
            GameProcess game = server.Game(folder);
            if (channelUser != null) game.Settings["GAME_CHANNEL_USER"] = channelUser;
            string output = game.Play(commands);
            Assert.DoesNotContain("[Exception]", output);
            return output;
        }

        /// <summary>
        /// Keeps only the last full dump, which starts at the "ResourcesInit (0,0)" line, so
        /// screens shown earlier cannot satisfy a check. With no full dump, LastIndexOf gives -1
        /// and Substring throws.
        /// </summary>
        static string LastDump(string output)
        {
            return output.Substring(output.LastIndexOf("ResourcesInit (0,0)", StringComparison.Ordinal));
        }

        [Fact]
        public void A_guest_reaches_the_map_stays_there_and_gets_the_save_back_on_a_fresh_save_folder()
        {
            using var server = new TestServer();
            GameProcess first = server.Game();
            string output = first.Play(GameProcess.ToMapAsGuest.Concat(new[] { "wait 20", "dump" }).ToArray());
            Assert.Contains("MapUiManager", LastDump(output));
            // The expired-login message is searched in the whole run, not just the last dump.
            Assert.DoesNotContain("登录已失效", output);
            string device = File.ReadAllText(Path.Combine(first.SaveFolder, "device-id.txt"));
            Account guest = server.State.Read(s => s.FindByIdentity(device, 0));
            Assert.True(guest.HasData);
            // Guest names are the prefix plus the device id's last six characters: an id ending in
            // "a1b2c3" gives the prefix followed by "a1b2c3".
            Assert.Equal("游客" + device.Substring(device.Length - 6), guest.RoleName);

            // The same phone with the game installed again: the server's save comes back.
            server.State.Read(s => guest.Diamond = 777);
            GameProcess again = server.Game(Directory.CreateTempSubdirectory("game-save-").FullName);
            // Copying the old device id into the fresh folder is what makes this run log in as the
            // same guest.
            File.WriteAllText(Path.Combine(again.SaveFolder, "device-id.txt"), device);
            output = again.Play(GameProcess.ToMapAsGuest.Concat(new[] { "dump" }).ToArray());
            Assert.Contains("_jewelText (0,0) text=\"777\"", LastDump(output));
            Assert.Equal(guest.RoleName, new GameProcess(again.SaveFolder).Saved("UserName"));
            Assert.Single(server.State.Accounts);
        }

        [Fact]
        public void A_channel_account_logs_in_is_continued_by_itself_and_can_be_switched()
        {
            using var server = new TestServer();
            string folder = Directory.CreateTempSubdirectory("game-save-").FullName;
            Assert.Contains("MapUiManager", LastDump(Play(server, folder, "alice", ChannelLogin.Append("dump").ToArray())));
            // The saved OpenId is the account type (3, as the server confirms for bob below), a
            // comma, then the channel user.
            Assert.Equal("3,alice", new GameProcess(folder).Saved("OpenId"));

            // Next start: "continue" with the cached account starts by itself after 5 seconds.
            string output = Play(server, folder, null, "wait 7", "dump LoginManager", "wait 20", "dump");
            Assert.Contains("LoginAndStartText (0,0) text=\"继续游戏\"", output);
            Assert.Contains("MapUiManager", LastDump(output));

            // "Switch account" logs the channel out and signs in with another user.
            Play(server, folder, "bob", "wait 7", "click TourstAndChange", "wait 1", "click _channelLoginButton", "wait 20");
            Assert.Equal("3,bob", new GameProcess(folder).Saved("OpenId"));
            Assert.Equal(3, server.State.Read(s => s.FindByIdentity("bob", 1).AccountType));
        }

        [Fact]
        public void Guest_progress_is_bound_to_a_channel_account()
        {
            using var server = new TestServer();
            string folder = Directory.CreateTempSubdirectory("game-save-").FullName;
            File.WriteAllText(Path.Combine(folder, "device-id.txt"), "device-bind-1");
            server.State.Read(s =>
            {
                Account g = s.LoginAccount("device-bind-1", 0);
                g.HasData = true;
                g.DataVersion = 1;
                g.MaxMainLineIndex = 2;
                g.Maps.Add(new MapRecord { MapId = "1", Star = 3, Score = 900, Lock = 1 });
                g.Maps.Add(new MapRecord { MapId = "2", Star = 2, Score = 800, Lock = 1 });
                return g;
            });
            Play(server, folder, null, GameProcess.ToMapAsGuest);

            // Drops the sequence's final wait, dumps the bind prompt, confirms it, then gives the
            // bound login time to reach the map.
            string output = Play(server, folder, "carol", ChannelLogin.Take(4).Concat(new[] { "wait 20", "dump Canvas", Sure, "wait 30", "dump" }).ToArray());
            Assert.Contains("text=\"绑定后账号进度为第0关，游客进度为第2关", output);
            Assert.Contains("MapUiManager", LastDump(output));
            Account carol = server.State.Read(s => s.FindByIdentity("carol", 1));
            Assert.True(carol.IsBind);
            // The bind moved the guest's level records to carol: map 1 keeps the 900 seeded on the
            // guest.
            Assert.Equal(900, carol.FindMap("1").Score);
            Assert.Equal("3,carol", new GameProcess(folder).Saved("OpenId"));
        }

        [Fact]
        public void Save_conflicts_on_login_restore_the_servers_save_or_start_this_device_over()
        {
            using var server = new TestServer();
            GameProcess game = server.Game();
            game.Play(GameProcess.ToMapAsGuest.Append("wait 20").ToArray());
            Account guest = server.State.Read(s => s.Accounts.Values.Single());

            // Another device uploaded meanwhile: the server's save is taken.
            server.State.Read(s => { guest.DataVersion += 3; guest.ClientKey = 1; return guest.Diamond = 55; });
            string output = Play(server, game.SaveFolder, null, "wait 12", "click TourstAndChange", "wait 20", "dump Canvas", Sure, "wait 20", "dump");
            Assert.Contains("本地存档和服务器存档不一致，将使用服务器上的存档", output);
            Assert.Contains("_jewelText (0,0) text=\"55\"", LastDump(output));

            // The server's save was reset: this device starts over from the account and uploads again.
            server.State.Read(s => { guest.DataVersion = 0; guest.ClientKey = 2; return guest.HasData = false; });
            output = Play(server, game.SaveFolder, null, "wait 12", "click TourstAndChange", "wait 20", "dump Canvas", Sure, "wait 30");
            Assert.Contains("服务器存档已重置，将使用本地存档上传", output);
            Assert.True(server.State.Read(s => guest.HasData && guest.DataVersion == 1));
        }

        [Fact]
        public void A_refused_login_plays_offline_and_the_map_logs_in_again_and_uploads()
        {
            using var server = new TestServer();
            // The login at start is refused; the map must still load and, within the 30-second
            // wait, a later login has to upload the save.
            server.State.RefuseLogins = 1;
            string output = server.Game().Play(GameProcess.ToMapAsGuest.Concat(new[] { "wait 30", "dump" }).ToArray());
            Assert.Contains("MapUiManager", LastDump(output));
            Account guest = server.State.Read(s => s.Accounts.Values.Single());
            Assert.True(guest.HasData);
        }

        [Fact]
        public void The_version_check_offers_or_forces_an_update_and_the_days_notice_follows()
        {
            using var server = new TestServer();
            server.State.AddVersion("9.9.9", false, "http://update.invalid/game", "新版本");
            server.State.AddNotice("公告", "今天有活动");
            string output = server.Game().Play("wait 30", "dump Canvas", Cancel, "wait 20", "dump Canvas");
            Assert.Contains("TaskDescriptionText (0,0) text=\"新版本\"", output);
            Assert.Contains("_descriptionText (0,0) text=\"今天有活动\"", output);

            // 9.9.10 is newer than 9.9.9: version parts compare as numbers
            server.State.AddVersion("9.9.10", true, "http://update.invalid/game/9.9.10", "必须更新");
            // The forced update blocks the guest path: Sure opens the newer URL, the game stays on
            // the login screen and no account is ever created.
            output = server.Game().Play(GameProcess.ToMapAsGuest.Concat(new[] { "wait 20", Sure, "wait 20", "dump" }).ToArray());
            Assert.Contains("Application.OpenURL: http://update.invalid/game/9.9.10", output);
            Assert.Contains("LoginManager", LastDump(output));
            Assert.Empty(server.State.Accounts);
        }
    }
}
