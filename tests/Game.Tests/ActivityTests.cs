/*
 * Each test seeds a TestServer's guest account with running events and won event levels, then
 * plays the game from its start as a guest into the event list, and checks the printed dumps and
 * the save folder. Player fills the server state before the game process is started. Play adds the
 * common path to the event list. Stars and SavedList read stars, scores and level lists back out
 * of the output and the save.
 */
using System;
using System.Linq;
using GameServer;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Event levels (scene "ActivityLevel"), played from the start as a guest: the map's activity
    /// button, the list of running events, an event's maps. The server holds the running events and
    /// the scores the guest already has in them (610/611).
    /// </summary>
    public class ActivityTests
    {
        /// <summary>
        /// Path of the first entry in the event list's grid. Item.Replace("/0", "/1") gives the
        /// second entry, since the other path segments begin with "/_" and only the trailing "/0"
        /// matches.
        /// </summary>
        const string Item = "ScelectTheMapUiManager/_myGameObject/_gridTransform/0";

        /// <summary>A run whose guest account has these events running and these event levels won (stars).</summary>
        static GameProcess Player(TestServer server, string[] events, params (string level, short stars)[] won)
        {
            GameProcess game = server.Game();
            // The same id is written to the run's save folder and passed to LoginAccount below, so
            // the game run and the seeded account share one device.
            string device = "activity-test-device";
            game.DeviceId = device;
            // The account and its events are written under State.Sync, and before the caller
            // starts the game, so they are in place when the game's first request comes in.
            lock (server.State.Sync)
            {
                // Each event runs from an hour before this moment to an hour after it (3,600,000
                // ms either side), so it is running for the whole test.
                long now = server.State.NowMs;
                Account a = server.State.LoginAccount(device, 0);
                foreach (string configId in events)
                {
                    Activity e = server.State.AddActivity(new Activity
                    {
                        ConfigId = configId, ActiveType = Activity.LevelType, StartTime = now - 3600000, EndTime = now + 3600000,
                    });
                    // Each event gets a new list of the same won levels, keyed by the id
                    // AddActivity returned. Score is 100 per star, so a level won with 2 stars is
                    // stored with score 200.
                    a.ActiveMaps[e.Id] = won.Select(w => new MapRecord { MapId = w.level, Star = w.stars, Score = 100 * w.stars }).ToList();
                }
            }
            return game;
        }

        /// <summary>A list of the save: its items are Base64 too.</summary>
        static string[] SavedList(GameProcess game, string key)
        {
            // The save value is a comma-separated list whose items are each Base64 of UTF-8 text,
            // decoded here one by one. A missing key makes Saved return null, and Split then
            // throws.
            return game.Saved(key).Split(',').Select(i => System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(i))).ToArray();
        }

        static string Play(GameProcess game, params string[] commands)
        {
            // Every run goes from the logo through the guest login to the map, opens the event
            // list and waits for it before the test's own commands.
            string output = game.Play(GameProcess.ToMapAsGuest.Concat(new[] { "click ActivityButton", "wait 15" }).Concat(commands).ToArray());
            // This fails on any line that mentions Exception, not only on lines tagged
            // "[Exception]".
            Assert.DoesNotContain("Exception", output);
            return output;
        }

        /// <summary>The stars x/27 of the last event map HUD dumped, as its digit images show them ("s" is the slash).</summary>
        static string Stars(string output)
        {
            // Only the text from the last "_textInImages (0,0)" onward is searched, so earlier HUD
            // dumps are ignored. With no such dump, LastIndexOf gives -1 and Substring throws.
            string hud = output.Substring(output.LastIndexOf("_textInImages (0,0)"));
            // The character after btn_stage_num0 on each NumN line is kept in order: 2, s, 2, 7
            // give "2s27", which is 2 stars of 27. The optional \r lets CRLF output match.
            return string.Concat(System.Text.RegularExpressions.Regex.Matches(hud, @"^\s+Num\d \(0,0\) sprite=btn_stage_num0(.)\r?$",
                System.Text.RegularExpressions.RegexOptions.Multiline).Select(m => m.Groups[1].Value));
        }

        [Fact]
        public void Picking_an_event_from_the_list_fetches_its_scores_and_opens_its_map()
        {
            using var server = new TestServer();
            // One running event in which ac_1_1_1 is won with 2 stars, so its seeded score is 100
            // * 2 = 200.
            GameProcess game = Player(server, new[] { "AC_0" }, ("ac_1_1_1", 2));
            string output = Play(game, "dump ScelectTheMapUiManager", "click " + Item, "wait 15", "dump UiForActivityLevelManage");
            Assert.Contains("_tipsNameText (0,0) text=\"活动关卡\"", output);
            Assert.Equal("2s27", Stars(output));
            // LevelNumber_ and LevelInfo_ are parallel lists. The level's index in one finds its
            // stars@score@open entry in the other, here "2@200@1".
            int index = Array.IndexOf(SavedList(game, "LevelNumber_"), "ac_1_1_1");
            Assert.Equal("2@200@1", SavedList(game, "LevelInfo_")[index]);
        }

        [Fact]
        public void Only_events_with_a_map_are_listed_each_with_a_level_and_with_none_the_map_says_so()
        {
            using var server = new TestServer();
            // Two events are seeded, but exactly one map image may appear in the list. The second
            // grid entry (/1) is then clicked and ActiveMaps_1 is dumped.
            string output = Play(Player(server, new[] { "AC_9", "AC_1" }), "dump ScelectTheMapUiManager", "click " + Item.Replace("/0", "/1"), "wait 15", "dump ActiveMaps_1");
            Assert.Single(output.Split('\n'), l => l.Contains("_myMapImage"));
            Assert.Contains("StarLock2", output);
            Assert.Contains("LevelButtonObjsForActive(Clone) (-1.2,-4.5)", output); // level 1 of its first map
            // A second server with no events gives an account with nothing to list. The run is
            // expected to show a message and stay on the main map.
            using var none = new TestServer();
            output = Play(Player(none, new string[0]), "dump");
            Assert.Contains("text=\"该功能暂未开放，敬请期待\"", output);
            Assert.Contains("MapUiManager", output);
            Assert.DoesNotContain("ScelectTheMapUiManager", output);
        }

        [Fact]
        public void The_event_map_shows_its_stars_energy_and_teaching_and_leads_back_to_the_list()
        {
            using var server = new TestServer();
            // Two levels won with 3 stars each make "6s27". The run then opens the teaching
            // screen, leaves it and goes back to the list.
            string output = Play(Player(server, new[] { "AC_0" }, ("ac_1_1_1", 3), ("ac_1_1_2", 3)), "click " + Item, "wait 15",
                "dump UiForActivityLevelManage", "click TeachButton", "wait 2", "dump ShowTheActiveTeachManager",
                "click ShowTheActiveTeachManager/_uitools/BackButton", "wait 1", "click BackToListButton", "wait 1", "dump ScelectTheMapUiManager");
            Assert.Equal("6s27", Stars(output));
            Assert.Contains("_enegryText (0,0) text=\"5\"", output);
            Assert.DoesNotContain("NextMapButton", output);
            Assert.DoesNotContain("UpMapButton", output);
            Assert.Contains("text=\"收集钥匙可以打开星星锁\"", output);
            // Carriage returns are dropped so that the check for entry 0 directly under
            // _gridTransform also holds on CRLF output.
            Assert.Contains("_gridTransform (0,0)\n      0 (0,0)", output.Replace("\r", ""));
        }

        [Fact]
        public void A_map_whose_levels_are_all_won_gives_its_gift_and_opens_the_next_map()
        {
            using var server = new TestServer();
            // Levels ac_1_1_1 to ac_1_1_9 (Range(1, 9)) are each won with 1 star, so the first map
            // has all its levels won.
            GameProcess game = Player(server, new[] { "AC_0" }, Enumerable.Range(1, 9).Select(i => ("ac_1_1_" + i, (short)1)).ToArray());
            string output = Play(game, "click " + Item, "wait 15", "dump Canvas", "click _sureButton", "wait 2",
                "click Active_TipsForOpenNextLineLevel(Clone)/_uiTools/PlayButton", "wait 2", "dump Canvas",
                "click Active_TipsForOpenNextLineLevel(Clone)/_uiTools/PlayButton", "wait 2", "dump UiForActivityLevelManage");
            Assert.Contains("_progressText (0,0) text=\"3/24\"", output);
            Assert.Contains("TaskDescriptionText (0,0) text=\"下一张地图已经开启\"", output);
            Assert.Equal("1", game.Saved("ActiveGiftAfterThrow_1_1"));
            Assert.Contains("UpMapButton (0,0) [button]", output);
            Assert.Contains("Course1 (0,0) sprite=course01", output);
        }

        /// <summary>Plays event level i of the first map: its button, the ready screen, one swap, the success screen.</summary>
        static string[] PlayLevel(int level, string swap)
        {
            // Taps the first map's level button, starts the level from the ready screen, drags
            // swap (a world position and a direction, as in the board tests), waits for the level
            // to end, then confirms the success screen.
            return new[] { "tap ActiveMaps_0/0_Map/" + level, "wait 3", "click GoToFightUIManagerGameObject(Clone)/_uitools/PlayButton", "wait 8",
                "drag " + swap, "wait 40", "click SuccessUIManagerGameObject(Clone)/_uiTools/PlayButton", "wait 8" };
        }

        [Fact]
        public void An_event_level_is_played_from_its_button_and_its_result_is_kept_on_the_event_map()
        {
            using var server = new TestServer();
            GameProcess game = Player(server, new[] { "AC_0" });
            // No event level is won yet, so the task tip screen comes first, and its PlayButton is
            // clicked before level 1's button.
            string output = Play(game, new[] { "click " + Item, "wait 15", "click Active_TipsForTheTaskThisMapmode(Clone)/_uiTools/PlayButton", "wait 2" }
                .Concat(PlayLevel(1, "-0.7,-2.25 up")).Concat(new[] { "dump UiForActivityLevelManage" }).ToArray());
            int index = Array.IndexOf(SavedList(game, "LevelNumber_"), "ac_1_1_1");
            // The first @ field, the stars, must no longer be "0".
            Assert.NotEqual("0", SavedList(game, "LevelInfo_")[index].Split('@')[0]);
            // No entry of LevelNumber_ may equal "2", so the event win opened no main-map level.
            Assert.DoesNotContain("2", SavedList(game, "LevelNumber_")); // no main-map level opened by it
            // Any result from 1 to 3 stars of 27 is accepted, however many stars the swap earned.
            Assert.Matches("^[123]s27$", Stars(output));
        }

        [Fact]
        public void The_key_won_in_a_level_opens_its_star_lock_and_the_box_behind_it()
        {
            using var server = new TestServer();
            // Level 1 is already won with 3 stars, so level 2 can be played.
            GameProcess game = Player(server, new[] { "AC_0" }, ("ac_1_1_1", 3));
            string output = Play(game, new[] { "click " + Item, "wait 15", "dump ActiveMaps_0/0_Map/StarLock1" }
                .Concat(PlayLevel(2, "-0.7,-2.95 down"))
                .Concat(new[] { "dump ActiveMaps_0/0_Map/StarLock1", "dump ActiveMaps_0/0_Map/2_Box", "tap ActiveMaps_0/0_Map/2_Box/Active_BoxObjectOnMapUiManagerGamebject(Clone)", "wait 3", "dump Canvas" }).ToArray());
            // Splitting on "StarLock1 (" puts the dump from before the level in locks[1] and the
            // dump from after it in locks[2].
            string[] locks = output.Split("StarLock1 (");
            Assert.Contains("_mapGameObject", locks[1]);
            Assert.DoesNotContain("_mapGameObject", locks[2]);
            Assert.Equal("3", game.Saved("ActiveKeyForStarHadLock_ac11StarLock1"));
            Assert.Equal("1", game.Saved("GiftBoxHadGotten_3"));
            Assert.Contains("_progressText (0,0) text=\"3/24\"", output); // the box's three level-up pieces
        }
    }
}
