/*
 * These tests drive a game process against a TestServer and check both what its screens show and
 * what the server records. Most tests seed accounts inside State.Read, then play a command script
 * (clicks, waits, key presses, dumps) that begins with GameProcess.ToMapAsGuest. They then match
 * the dumped text and read the server's accounts again. The helpers Player, Befriend, Type and
 * PlayOnMap build that setup and script. The last test calls ConnectServer directly in this
 * process, pumping engine frames until replies arrive, then stops the server to reach the fail
 * handlers; because it changes process-wide settings, it puts them back in finally.
 */
using System;
using System.IO;
using System.Linq;
using GameServer;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

namespace Game.Tests
{
    /// <summary>The map's server jobs (check-in, friends, rankings), from the start as a guest.</summary>
    public class ServerJobTests
    {
        [Fact]
        public void Daily_check_in_then_a_make_up_day_shown_in_the_week_a_second_refused_and_the_gems_are_recorded()
        {
            using var server = new TestServer();
            // The clock moves today to the 15th of the real month: on the 3rd, AddDays(12) gives
            // the 15th, and on the 28th, AddDays(-13) does. The month never changes, so the
            // month-based expectations below still hold.
            server.State.Clock = () => DateTime.Now.AddDays(15 - DateTime.Now.Day); // mid-month: yesterday can be made up
            string output = server.Game().Play(GameProcess.ToMapAsGuest.Concat(new[]
            {
                "wait 20", "click ClockInButton", "wait 20", "click ClockIn", "wait 20", "dump ClockinManager(Clone)",
                "click PatchBtn", "wait 20", "dump ClockinManager(Clone)", "click PatchBtn", "wait 20",
            }).ToArray());
            Assert.DoesNotContain("[Exception]", output);
            Assert.Contains("DayText (0,0) text=\"第7天\"", output);
            // The output is split at each dump header of the manager, and Skip(1) drops the text
            // before the first dump. Each remaining piece counts its HadClockIn marks as the split
            // length minus one: 1 after the check-in and 2 after the first make-up. The refused
            // second make-up is checked through CheckIns instead.
            Assert.Equal(new[] { 1, 2 }, output.Split("ClockinManager(Clone) (0,0)").Skip(1).Select(d => d.Split("HadClockIn").Length - 1)); // days claimed
            Assert.Contains("ClockInText (0,0) text=\"关闭\"", output);              // done today: the button only closes
            // The day count comes from the real current month, which the shifted clock keeps: a
            // 31-day month expects "29天后清空签到信息".
            Assert.Contains("TsMsg (0,0) text=\"" + (DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month) - 2) + "天后清空签到信息\"", output);
            // Single also asserts that the guest login created exactly one account.
            Account guest = server.State.Read(s => s.Accounts.Values.Single());
            Assert.Equal(2, guest.CheckIns.Count);                                   // the second make-up: no day missed (ClockInCount 0), not asked
            // Single also asserts that the one check-in and the make-up left exactly one pay
            // record between them.
            PayRecord gems = server.State.Read(s => guest.PayRecords.Single());     // day 1: 10 gems, sent as "1!10!time"
            Assert.Equal(1, gems.Kind);
            Assert.Equal(10, gems.Amount);
        }
    
        [Fact]
        public void The_friend_list_shows_friends_and_gives_one_energy_and_back_closes_the_screen()
        {
            using var server = new TestServer();
            GameProcess game = server.Game();
            // The device id file is written into the save folder before the game starts, with the
            // same id the account below is seeded with, so this run's login is tied to the seeded
            // account; the other tests set DeviceId instead.
            File.WriteAllText(Path.Combine(game.SaveFolder, "device-id.txt"), "device-friends");
            server.State.Read(s =>
            {
                Account me = s.LoginAccount("device-friends", 0), mei = s.LoginAccount("device-mei", 0);
                mei.RoleName = "小美";
                me.Friends.Add(mei.RoleId);
                mei.Friends.Add(me.RoleId);
                // This gives me one energy waiting from mei, so her row has something to take; the
                // test then gives rather than takes.
                me.EnergyFrom[mei.RoleId] = 1;
                return me;
            });
            string output = game.Play(GameProcess.ToMapAsGuest.Concat(new[]
            {
                "wait 20", "click FriendButton", "wait 20", "click FriendListItem(Clone)/LeftButton", "wait 20", "dump FriendUIManager(Clone)",
                "click _backButton", "wait 2", "dump Canvas",
            }).ToArray());
            Assert.DoesNotContain("[Exception]", output);
            Assert.Contains("PlayerName (0,0) text=\"小美\"", output);
            Assert.Contains("_givePowerNumText (0,0) text=\"4\"", output);
            // Only the text after the last Canvas dump is searched, the one taken after pressing
            // back, so the friend tab button's absence there means the screen closed.
            Assert.DoesNotContain("_friendListTabButton", output.Substring(output.LastIndexOf("Canvas (0,0)")));
            // Giving energy with the row's LeftButton is recorded on the receiving friend: mei's
            // EnergyFrom holds exactly one entry.
            Assert.Equal(1, server.State.Read(s => s.FindByIdentity("device-mei", 0).EnergyFrom.Count));
        }

        // ---- friends and rankings (second part) ----

        const string Row = "FriendListItem(Clone)/";

        /// <summary>A player of the server: a guest account with that name (its save on the server when given an energy).</summary>
        static Account Player(ServerState s, string device, string name, short energy = -1)
        {
            // LoginAccount returns the account for this device, so calling Player again with the
            // same device renames that same account.
            Account a = s.LoginAccount(device, 0);
            a.RoleName = name;
            // A non-negative energy gives the account a server save (data flag, version, key,
            // energy and a save time of now). The default -1 leaves it without saved data, as a
            // player who never uploaded.
            if (energy >= 0)
            {
                a.HasData = true;
                a.DataVersion = 1;
                a.ClientKey = 7;
                a.Power = energy;
                a.ClientTime = s.NowMs;
            }
            return a;
        }

        static void Befriend(Account a, Account b)
        {
            a.Friends.Add(b.RoleId);
            b.Friends.Add(a.RoleId);
        }

        /// <summary>The keys a player presses to type a number.</summary>
        static string[] Type(long number)
        {
            // Each digit of the number becomes one key press: 305 gives "key Alpha3", "key
            // Alpha0", "key Alpha5".
            return number.ToString().Select(c => "key Alpha" + c).ToArray();
        }

        static string PlayOnMap(GameProcess game, params string[] commands)
        {
            // The map preamble and a "wait 20" come before the test's own commands, and any
            // exception in the output fails the test before the caller's checks run.
            string output = game.Play(GameProcess.ToMapAsGuest.Concat(new[] { "wait 20" }).Concat(commands).ToArray());
            Assert.DoesNotContain("[Exception]", output);
            return output;
        }

        [Fact]
        public void Friends_energy_is_taken_from_one_then_from_all_and_a_friend_is_deleted()
        {
            using var server = new TestServer();
            GameProcess game = server.Game();
            game.DeviceId = "device-me";
            Account me = null, mei = null;
            server.State.Read(s =>
            {
                me = Player(s, "device-me", "我", energy: 2);
                mei = Player(s, "device-mei", "小美");
                foreach (Account f in new[] { mei, Player(s, "device-lan", "小兰"), Player(s, "device-zhu", "小竹") })
                {
                    Befriend(me, f);
                    me.EnergyFrom[f.RoleId] = 1;
                }
                return me;
            });
            string output = PlayOnMap(game, "click FriendButton", "wait 20", "click " + Row + "RightButton", "wait 20", "dump FriendUIManager(Clone)",
                "click _takeAllButton", "wait 20", "dump FriendUIManager(Clone)",
                "click _removeModeButton", "click " + Row + "CenterButton", "click " + Row + "RightButton", "wait 20", "dump FriendUIManager(Clone)", "dump MapUiManager");
            Assert.Contains("_takePowerNumText (0,0) text=\"4\"", output);
            // The 2 energy at the start, plus one from the single take and two from take-all, give
            // the 5 saved under this key.
            Assert.Equal("5", game.Saved("EnegryInformationKey_"));
            Assert.Equal("2", game.Saved("TakePowerNum"));
            // Take-all left nothing waiting. Remove mode with the row buttons deleted mei, so 2 of
            // the 3 friends remain.
            Assert.True(server.State.Read(s => me.EnergyFrom.Count == 0 && !me.Friends.Contains(mei.RoleId) && me.Friends.Count == 2));
        }

        [Fact]
        public void Friend_requests_are_accepted_ignored_helped_then_accepted_and_ignored_all_at_once()
        {
            using var server = new TestServer();
            GameProcess game = server.Game();
            game.DeviceId = "device-me";
            Account me = null;
            Account[] from = null;
            server.State.Read(s =>
            {
                me = Player(s, "device-me", "我");
                from = new[] { "小A", "小B", "小C", "小D", "小E" }.Select((n, i) => Player(s, "device-" + i, n)).ToArray();
                Befriend(me, from[2]);
                Befriend(me, from[4]);
                // Requests from index 2 and 4 (both already friends) ask for map help; those from
                // 0, 1 and 3 are friend requests. All of them carry map 8.
                for (int i = 0; i < from.Length; i++)
                    me.Requests.Add(new FriendRequest { FromId = from[i].RoleId, Type = i % 2 == 0 && i > 0 ? FriendRequest.MapHelp : FriendRequest.Friend, MapId = "8" });
                return me;
            });
            string output = PlayOnMap(game, "click FriendButton", "wait 20", "click _applyTabButton", "wait 20", "dump FriendUIManager(Clone)",
                "click " + Row + "RightButton", "wait 20", "click " + Row + "LeftButton", "wait 20", "click " + Row + "RightButton", "wait 20", "dump FriendUIManager(Clone)",
                "click _acceptAllButton", "wait 20", "click _ignoreAllButton", "wait 20", "dump FriendUIManager(Clone)");
            Assert.Contains("_applyNumText (0,0) text=\"5\"", output);
            Assert.Contains("ApplyType (0,0) text=\"求助解锁\"", output);
            Assert.Contains("_applyNumText (0,0) text=\"0\"", output);
            // The list is empty after accept-all and ignore-all. Of the five requesters, only
            // from[1] is missing from my friends, because its friend request was ignored; 2 and 4
            // were friends before.
            Assert.True(server.State.Read(s => me.Requests.Count == 0 && me.Friends.SetEquals(new[] { from[0].RoleId, from[2].RoleId, from[3].RoleId, from[4].RoleId })));
            // Helping from[2] on map 8 is stored in that player's MapHelpers under "8". ToArray
            // copies the list while the state is read.
            Assert.Equal(new[] { me.RoleId }, server.State.Read(s => from[2].MapHelpers["8"].ToArray()));
        }

        [Fact]
        public void Players_are_recommended_and_asked_at_once_one_found_by_id_is_asked_and_a_friend_cannot_be_asked_again()
        {
            using var server = new TestServer();
            GameProcess game = server.Game();
            game.DeviceId = "device-me";
            Account me = null, mei = null, found = null;
            Account[] others = null;
            server.State.Read(s =>
            {
                me = Player(s, "device-me", "我");
                mei = Player(s, "device-mei", "小美");
                Befriend(me, mei);
                others = new[] { "小兰", "小竹", "小菊" }.Select((n, i) => Player(s, "device-" + i, n)).ToArray();
                // The lambda stores the third player in found and also returns it as Read's
                // result.
                return found = others[2];
            });
            // Mei's id is looked up first, and asking her fails because she is already a friend.
            // Seven backspaces then clear the field, which holds only as long as that id has at
            // most seven digits. Found is asked next, and after a refresh apply-all asks the rest.
            string output = PlayOnMap(game, new[] { "click FriendButton", "wait 20", "click _addFriendTabButton", "wait 20", "dump _recommendGrid", "click _findInputField" }
                .Concat(Type(mei.UserAccount)).Concat(new[] { "click _findButton", "wait 20", "click " + Row + "CenterButton", "wait 20", "dump FriendUIManager(Clone)" })
                .Concat(Enumerable.Repeat("key Backspace", 7)).Concat(Type(found.UserAccount))
                .Concat(new[] { "click _findButton", "wait 20", "click " + Row + "CenterButton", "wait 20", "dump _recommendGrid",
                    "click _refreshRecommendButton", "wait 20", "click _applyAllButton", "wait 1", "dump _toastText", "wait 20" }).ToArray());
            Assert.Contains("PlayerName (0,0) text=\"小菊\"", output);
            Assert.Contains("_toastText (0,0) text=\"申请失败！\"", output);          // already a friend: told, nothing changes
            Assert.Contains("CenterButtonText (0,0) text=\"已发送\"", output);
            Assert.Contains("_toastText (0,0) text=\"已经发送2个好友申请\"", output);
            // Apply-all reported two requests, and each of the three others holds exactly one
            // request from me, so found was not asked twice. Mei got none and my friends stay at
            // one.
            Assert.True(server.State.Read(s => others.All(o => o.Requests.Count(r => r.FromId == me.RoleId) == 1) && mei.Requests.Count == 0 && me.Friends.Count == 1));
        }

        [Fact]
        public void Friends_are_asked_to_help_open_the_butterfly_lock()
        {
            using var server = new TestServer();
            GameProcess game = server.Game();
            game.DeviceId = "device-me";
            Account me = null, mei = null;
            server.State.Read(s =>
            {
                me = Player(s, "device-me", "我", energy: 5);
                me.ItemData = "<3>GiftBoxHadGotten_0,1";
                me.SceneMark = -1;
                // Maps 1 to 8 are recorded with three stars and a score of 1000; the help request
                // checked below carries map 8.
                for (int i = 1; i <= 8; i++) me.Maps.Add(new MapRecord { MapId = i.ToString(), Star = 3, Score = 1000 });
                mei = Player(s, "device-mei", "小美");
                Befriend(me, mei);
                Account lan = Player(s, "device-lan", "小兰");
                Befriend(me, lan);
                // Lan has already helped on map 8, which is the 1 in the "1/3" count.
                me.MapHelpers["8"] = new System.Collections.Generic.List<long> { lan.RoleId };
                return me;
            });
            string output = PlayOnMap(game, "tap Butterfly_1", "wait 3", "click FriendUnlock", "wait 20", "dump UnlockChapterUIManager(Clone)",
                "click " + Row + "RightButton", "wait 20", "dump Canvas");
            Assert.Contains("_friendNumText (0,0) text=\"1/3\"", output);
            Assert.Contains("PlayerName (0,0) text=\"小美\"", output);
            Assert.DoesNotContain("PlayerName", output.Substring(output.LastIndexOf("Canvas (0,0)")));  // asked: the dialog closed
            // The request mei receives names map 8.
            Assert.True(server.State.Read(s => mei.Requests.Single(r => r.FromId == me.RoleId).MapId == "8"));
        }

        [Fact]
        public void The_level_ranking_shows_friends_scores_on_the_success_and_ready_screens()
        {
            using var server = new TestServer();
            // Two games share one server: one as a new player who plays map 1, and one whose
            // account already has its maps recorded.
            GameProcess game = server.Game(), seasoned = server.Game();
            game.DeviceId = "device-me";
            seasoned.DeviceId = "device-old";
            server.State.Read(s =>
            {
                Account me = Player(s, "device-me", "我"), old = Player(s, "device-old", "老玩家", energy: 5);
                old.ItemData = "<3>GiftBoxHadGotten_0,1";
                for (int i = 1; i <= 8; i++) old.Maps.Add(new MapRecord { MapId = i.ToString(), Star = 3, Score = 1000 });
                Account mei = Player(s, "device-mei", "小美"), lan = Player(s, "device-lan", "小兰");
                foreach (Account a in new[] { me, old }) { Befriend(a, mei); Befriend(a, lan); }
                mei.Maps.Add(new MapRecord { MapId = "1", Star = 1, Score = 120 });
                lan.Maps.Add(new MapRecord { MapId = "1", Star = 3, Score = 99999 });
                lan.Maps.Add(new MapRecord { MapId = "2", Star = 3, Score = 5000 });
                return me;
            });
            string output = game.Play(GameProcess.ToMapAsGuest.Concat(new[]
            {
                "click CloseBtn", "wait 1", "click _nextButton", "wait 1", "tap Level_1", "wait 2",
                "click _nextButton", "wait 1", "click PlayButton", "wait 8",
                "click screenBtn", "wait 1", "click screenBtn", "wait 1",
                "drag -0.7,-2.25 up", "wait 4", "drag 1.4,-0.85 right", "wait 13", "dump SuccessUIManagerGameObject(Clone)",
            }).ToArray());
            Assert.DoesNotContain("[Exception]", output);
            // my row comes with the score just made (the server has none yet), in its place
            Assert.Matches("name \\(0,0\\) text=\"小兰\"\\s+score \\(0,0\\) text=\"99999\"[\\s\\S]*name \\(0,0\\) text=\"游客ice-me\"[\\s\\S]*text=\"小美\"\\s+score \\(0,0\\) text=\"120\"", output);
            // The seasoned player's ready screen for map 2 lists lan's 5000 above its own 1000.
            // Mei has no record for map 2, so she is absent.
            output = seasoned.Play(GameProcess.ToMapAsGuest.Concat(new[] { "wait 5", "tap Level_2", "wait 5", "dump GoToFightUIManagerGameObject(Clone)" }).ToArray());
            Assert.DoesNotContain("[Exception]", output);
            Assert.Matches("name \\(0,0\\) text=\"小兰\"\\s+score \\(0,0\\) text=\"5000\"\\s+[\\s\\S]*name \\(0,0\\) text=\"老玩家\"\\s+score \\(0,0\\) text=\"1000\"", output);
            Assert.DoesNotContain("小美", output);
        }

        /// <summary>
        /// The server calls no screen reaches (mail, taking a mail, redeem code, the overall ranking), and the activity list
        /// and map help which screens reach, here for their refused connections. No player can start them, so they are called
        /// through the game's own ConnectServer in this process. Only the engine's frame loop runs, not the game (ShopTests
        /// boots the game in this process once; statics persist): a one-object scene holds ConnectServer, whose Update hands
        /// each reply to its caller. Should ShopTests' hub be alive, this one leaves (its singleton rule) and that one hands
        /// them on. ConnectServer's one address is the process's GAME_SERVER_* setting: set here, and put back after.
        /// </summary>
        [Fact]
        public void Server_calls_no_screen_reaches_answer_their_callers_and_a_refused_connection_reaches_the_fail_handlers()
        {
            using var server = new TestServer();
            Account me = server.State.Read(s =>
            {
                Account a = Player(s, "device-me", "我"), lan = Player(s, "device-lan", "小兰");
                // With 24 stars, lan ranks above me in the overall ranking checked below.
                lan.Star = 24;
                Befriend(a, lan);
                return a;
            });
            Mail mail = server.State.AddMail(new Mail { Title = "补偿", AttachmentId = "jewel", AttachmentNum = 20 });
            server.State.AddRedeemCode("GIFT1", "jewel", 50);
            // The host and port settings are saved first so the finally block can restore them,
            // including when they were not set.
            string[] saved = { Environment.GetEnvironmentVariable("GAME_SERVER_HOST"), Environment.GetEnvironmentVariable("GAME_SERVER_PORT") };
            bool wasLogin = PlayerDataUtil.isLogin;
            // Each call's name maps to its reply data on success or to the short code given to its
            // fail handler.
            var answers = new System.Collections.Generic.Dictionary<string, object>();
            void CallAll()
            {
                answers.Clear();
                // The Ok and Fail closures store under the same name, so whichever handler runs
                // last for a call decides its entry.
                UnityAction<ConnectEventData> Ok(string name) => data => answers[name] = data;
                UnityAction<short> Fail(string name) => code => answers[name] = code;
                ConnectServer.RequestAllMail(Ok("mail"), Fail("mail"));
                ConnectServer.RequestSecretKey(Ok("code"), Fail("code"), "GIFT1");
                ConnectServer.GetFriendRanking(Ok("ranking"), Fail("ranking"), MessageSend.SetAllBillboard());
                ConnectServer.RequestAllActive(Ok("active"), Fail("active"), 0);
                ConnectServer.CheckMapInfo(Ok("help"), Fail("help"), MessageSend.setHelperList(me.RoleId, "8"));
                bool taking = false;
                // There are five calls plus the take, so six answers end the loop early. Otherwise
                // it stops after 500 frames, each followed by a 10 ms sleep, and the lookups below
                // then fail on missing keys.
                for (int i = 0; i < 500 && answers.Count < 6; i++)
                {
                    // The take is sent only after the mail list has arrived and only once; this
                    // keeps take the sixth answer and gives it a listed mail to claim.
                    if (!taking && answers.ContainsKey("mail"))   // the mail is taken once the list has come
                    {
                        taking = true;
                        ConnectServer.RequestChangeMail(Ok("take"), Fail("take"), mail.MailId);
                    }
                    // Each frame runs ConnectServer's Update, which hands finished replies to the
                    // handlers above.
                    EngineHost.Frame();
                    System.Threading.Thread.Sleep(10);
                }
            }
            try
            {
                Environment.SetEnvironmentVariable("GAME_SERVER_HOST", "127.0.0.1");
                Environment.SetEnvironmentVariable("GAME_SERVER_PORT", server.Server.Port.ToString());
                // A fresh temporary prefs folder keeps this engine run's saved values apart from
                // the others.
                EngineHost.PrefsFolder = Directory.CreateTempSubdirectory("game-save-").FullName;
                EngineHost.RegisterScene("ServerCalls", () => new GameObject("ConnectServer").AddComponent<ConnectServer>());
                EngineHost.LoadScene("ServerCalls");
                // One frame runs before any call, so the scene's ConnectServer object is live.
                EngineHost.Frame();
                PlayerDataUtil.SetUserId(me.RoleId);   // as a login leaves it
                PlayerDataUtil.isLogin = true;          // the overall ranking is asked only when logged in
                CallAll();
                Assert.Equal("补偿", ((NetAllMailInfo)answers["mail"]).mails.Single().title);
                Assert.Equal(0, ((NetChangeMailInfo)answers["take"]).status);
                Assert.Equal(("jewel", 50), (((NetSecretKeyInfo)answers["code"]).rewardId, ((NetSecretKeyInfo)answers["code"]).rewardNum));
                Assert.Equal(new[] { "小兰", "我" }, ((NetAllRankingInfo)answers["ranking"]).items.Select(r => r.roleName).ToArray());
                Assert.Equal(0, ((NetAllActiveInfo)answers["active"]).activeNum);
                Assert.Equal("8", ((NetHelperList)answers["help"]).mapId);
                // Taking the mail is recorded on the server's mail as claimed by me.
                Assert.Contains(me.RoleId, server.State.Read(s => mail.ClaimedBy.ToArray()));

                server.Server.Stop();                   // nobody listens: each call's fail handler hears its request opcode
                CallAll();
                // The codes are read in a fixed key order (mail, take, code, ranking, active,
                // help) and must match the listed opcodes one by one.
                Assert.Equal(new object[] { (short)710, (short)720, (short)700, (short)560, (short)602, (short)436 },
                    new[] { "mail", "take", "code", "ranking", "active", "help" }.Select(k => answers[k]).ToArray());
            }
            finally
            {
                // The login flag and both settings are restored even when an assertion failed,
                // since these statics and process settings outlive this test.
                PlayerDataUtil.isLogin = wasLogin;
                Environment.SetEnvironmentVariable("GAME_SERVER_HOST", saved[0]);
                Environment.SetEnvironmentVariable("GAME_SERVER_PORT", saved[1]);
            }
        }
    }
}
