/*
 * Tests that drive the game with scripted commands (wait, click, tap, drag, key, dump), mostly
 * against a TestServer made for that one test. They then check the dumped UI text, the values the
 * game saved (through `game.Saved`) and the pay records the server holds. `Play` and `Paid` are
 * the shared helpers. Tests that need an existing player seed its account on the server before the
 * run and tie it to the game's device id, so the login finds that account. The collection runs
 * alone because the in-process test changes process-wide state: environment variables,
 * `EngineHost.PrefsFolder` and `ChannelSdk.Paid`.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;
using GameServer;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Runs alone: one test plays in this process and sets its settings (the channel user, the server) for the whole test process.</summary>
    [CollectionDefinition("Shop, alone", DisableParallelization = true)]
    public class ShopCollection { }

    /// <summary>Shops (gems, limited gift), the welcome gift, missions, a hero picked on the ready screen, the share after a win, the back key, the nickname and the debug gates, from the start.</summary>
    [Collection("Shop, alone")]
    public class ShopTests
    {
        /// <summary>
        /// Presses the confirm button of the yes/cancel tip dialog, for the command lists that need
        /// to accept it.
        /// </summary>
        const string Sure = "click TipsForSureAndCancleActionGameGameObject(Clone)/_uiTools/PlayButton";
        /// <summary>
        /// Waits for the start screen, logs in through the channel login button, then waits eight
        /// seconds for the login to finish; tests that pass a channel user to `Play` put this
        /// first.
        /// </summary>
        static readonly string[] ChannelLogin = { "wait 12", "click LoginAndStart", "wait 1", "click _channelLoginButton", "wait 8" };

        /// <summary>
        /// Sets `GAME_CHANNEL_USER` only when `channelUser` is not null, so a null leaves the
        /// game's settings as they were. Any "[Exception]" in the run's output fails the test,
        /// whatever it asserts afterwards.
        /// </summary>
        static string Play(GameProcess game, string channelUser, params string[] commands)
        {
            if (channelUser != null) game.Settings["GAME_CHANNEL_USER"] = channelUser;
            string output = game.Play(commands);
            Assert.DoesNotContain("[Exception]", output);
            return output;
        }

        /// <summary>
        /// Flattens the pay records of every account on the server, read through `State.Read`. The
        /// tests treat Kind 1 as the welcome gift's record and Kind 0 as a shop purchase, so "no
        /// Kind 0" means nothing was bought.
        /// </summary>
        static PayRecord[] Paid(TestServer server)
        {
            return server.State.Read(s => s.Accounts.Values.SelectMany(a => a.PayRecords).ToArray());
        }

        [Fact]
        public void The_gem_shop_asks_the_billing_which_answers_unpaid_and_nothing_is_given()
        {
            // The `using` stops the server when the test ends, on success or failure.
            using var server = new TestServer();
            GameProcess game = server.Game();
            string output = Play(game, "gina", ChannelLogin.Concat(new[] { "click GetBtn", "wait 3", "click _jewelButton", "wait 2", "click BuyBtn", "wait 3", "dump" }).ToArray());
            // A result of "1" is the unpaid answer: the buy fails and no gems are added.
            Assert.Contains("PayResult={\"result\":\"1\"", output);
            Assert.Contains("TaskDescriptionText (0,0) text=\"购买失败\"", output);
            Assert.Contains("_jewelText (0,0) text=\"88\"", output);      // the welcome gift's, no more
            // No first-purchase key is written when the buy fails.
            Assert.Null(game.Saved("IsFirstAddition"));
            Assert.DoesNotContain(Paid(server), r => r.Kind == 0);
        }

        [Fact]
        public void The_double_cash_sign_on_the_map_opens_the_gem_shop()
        {
            // Needs no TestServer, since only the shop's listed gem packs are checked, first and
            // last.
            string output = Play(new GameProcess(), null, GameProcess.ToMapAsGuest.Concat(new[] { "click GetBtn", "wait 3", "tap DoubleCash", "wait 2", "dump Addition(Clone)" }).ToArray());
            Assert.Contains("ItemDescription (0,0) text=\"20颗宝石\"", output);
            Assert.Contains("ItemDescription (0,0) text=\"1280颗宝石\"", output);
        }

        [Fact]
        public void The_gift_button_shows_the_running_limited_gift_and_an_unpaid_buy_gives_nothing()
        {
            using var server = new TestServer();
            long now = server.State.NowMs;
            // The activity started an hour (3600000 ms) ago and ends an hour from now, so it is
            // running whenever the game asks during the test.
            server.State.AddActivity(new Activity { ConfigId = "1", ActiveType = Activity.ShopType, StartTime = now - 3600000, EndTime = now + 3600000 });
            GameProcess game = server.Game();
            string output = Play(game, "tina", ChannelLogin.Concat(new[] { "click GetBtn", "wait 3", "click GiftButton", "wait 3", "dump TimeShopManager(Clone)", "click Buy", "wait 3", "dump Canvas" }).ToArray());
            Assert.Contains("TitleText (0,0) text=\"限时道具礼包\"", output);
            Assert.Contains("PayResult={\"result\":\"1\"", output);
            Assert.Contains("TaskDescriptionText (0,0) text=\"购买失败\"", output);
            // The gift would add to tool 3's stock, as the paid test shows, so an unset key means
            // no tools were given.
            Assert.Null(game.Saved("toolsNum3"));
            Assert.DoesNotContain(Paid(server), r => r.Kind == 0);
        }

        [Fact]
        public void The_limited_hero_gift_shows_its_gem_count()
        {
            using var server = new TestServer();
            long now = server.State.NowMs;
            // Config "2" is the gift whose grid shows a gem icon followed by the number sprite
            // checked below.
            server.State.AddActivity(new Activity { ConfigId = "2", ActiveType = Activity.ShopType, StartTime = now - 3600000, EndTime = now + 3600000 });
            string output = Play(server.Game(), null, GameProcess.ToMapAsGuest.Concat(new[] { "click GetBtn", "wait 3", "click GiftButton", "wait 3", "dump TimeShopManager(Clone)/Grid" }).ToArray());
            // Removes carriage returns so the expected line break matches whatever newline the
            // dump uses.
            Assert.Contains("sprite=icon_currency_jem\n    Num (0,0) sprite=num60", output.Replace("\r", ""));
        }

        [Fact]
        public void The_welcome_gift_gives_88_jewels_and_endless_energy_once_and_is_recorded()
        {
            using var server = new TestServer();
            GameProcess game = server.Game();
            string output = Play(game, null, GameProcess.ToMapAsGuest.Concat(new[] { "click GetBtn", "wait 5", "dump MapUiManager" }).ToArray());
            Assert.Contains("_jewelText (0,0) text=\"88\"", output);
            // The energy timer reads 30:00 right after the gift, the endless energy it grants.
            Assert.Contains("_enegryTimeText (0,0) text=\"30:00\"", output);
            PayRecord gift = Assert.Single(Paid(server));
            Assert.Equal((1, 88), (gift.Kind, gift.Amount));

            // A second run on the same save folder and server: the gift's button is gone and no
            // second record appears, so the gift is given only once.
            output = Play(server.Game(game.SaveFolder), null, GameProcess.ToMapAsGuest.Append("dump Canvas").ToArray());
            Assert.DoesNotContain("NewGift", output);
            Assert.Single(Paid(server));
        }

        [Fact]
        public void Missions_pay_cups_that_buy_a_tool_until_the_cups_run_short()
        {
            using var server = new TestServer();
            GameProcess game = server.Game();
            // The device-id file in the save folder ties this game run to the account seeded
            // below.
            File.WriteAllText(Path.Combine(game.SaveFolder, "device-id.txt"), "device-missions");
            // `Read` runs the lambda on the state, used here to change the account; the returned
            // account is not used.
            server.State.Read(s =>
            {
                Account a = s.LoginAccount("device-missions", 0);
                a.HasData = true;
                a.DataVersion = 1;
                a.MaxMainLineIndex = 5;
                // Five won levels with five cups, the starting count the asserts below build on.
                a.CurrentCup = a.TotalCup = 5;
                for (int i = 1; i <= 5; i++) a.Maps.Add(new MapRecord { MapId = i.ToString(), Star = 1, Score = 200, Lock = 1 });
                return a;
            });
            string output = Play(game, null, GameProcess.ToMapAsGuest.Concat(new[]
            {
                "click _nextButton", "wait 2", "click _cupButton", "wait 3", "click NoOverItem17/AcquisitionBtn", "wait 2", "dump MissionManager",
                "click _changeTabButton", "click ChangeThingItem1/BuyBtn", "click ChangeThingItem2/BuyBtn", "wait 2", "dump Canvas",
                "click ChangeThingItem1/Detailed", "dump Canvas",
            }).ToArray());
            // 5 + 10 from mission 17's reward = 15. The first exchange row then costs 10, leaving
            // the 5 saved below.
            Assert.Contains("_cupText (0,0) text=\"15\"", output);
            Assert.Contains("TaskDescriptionText (0,0) text=\"获得横竖炸弹\"", output);
            // The detail text of the first row, shown now that only 5 cups remain against its
            // price of 10.
            Assert.Contains("text=\"兑换一个横竖炸弹\\n奖杯不足，需要10个奖杯\"", output);
            // the second row's button, still lit, buys nothing with 5 cups left, and says nothing
            Assert.DoesNotContain("获得P方块", output);
            Assert.Equal("1", game.Saved("toolsNum3"));
            Assert.Equal("5", game.Saved("CupInformationKey_"));
            // the lifetime total grows by the 10 won, not by the new count of 15
            Assert.Equal("15", game.Saved("CupAllHadGetInformationKey_"));
        }

        [Fact]
        public void The_back_key_asks_before_quitting_outside_a_level()
        {
            // No server and no login: after 12 seconds on the start screen, Escape opens the quit
            // dialog and `Sure` confirms it.
            string output = Play(new GameProcess(), null, "wait 12", "key Escape", "wait 1", "dump Canvas", Sure, "wait 1");
            Assert.Contains("TaskDescriptionText (0,0) text=\"确定要退出游戏吗？\"", output);
            Assert.Contains("Application.Quit", output);
        }

        [Fact]
        public void A_channel_name_with_a_listed_word_is_masked_when_the_account_is_new()
        {
            using var server = new TestServer();
            // The listed word's two letters are one character apart, near enough to count as the
            // word, so all three characters, the punctuation included, become "***". Compare the
            // nickname test, where letters too far apart are left alone.
            string output = Play(server.Game(), "你是笨。蛋吗", ChannelLogin.Concat(new[] { "click GetBtn", "wait 3", "click SettingButton", "wait 2", "dump Canvas" }).ToArray());
            Assert.Contains("_playerNameText (0,0) text=\"你是***吗\"", output);
        }

        [Fact]
        public void The_debug_helpers_stay_off_outside_the_editor()
        {
            // J and D are pressed after the gift is taken; the jewels must still read 88 and no
            // key trace may appear.
            string output = Play(new GameProcess(), null, GameProcess.ToMapAsGuest.Concat(new[] { "click GetBtn", "wait 3", "key J", "key D", "wait 1", "dump" }).ToArray());
            Assert.DoesNotContain("Current Key is", output);
            Assert.Contains("_jewelText (0,0) text=\"88\"", output);
            // The debug holder object is present, but its button must not be.
            Assert.Contains("ActiveMyselfForDebugApk (0,0)", output);
            Assert.DoesNotContain("buttonForDebuGameObject", output);
        }

        [Fact]
        public void The_ready_screen_takes_the_second_hero_named_by_its_place()
        {
            using var server = new TestServer();
            GameProcess game = server.Game();
            // Sets the device id directly instead of writing the device-id file.
            game.DeviceId = "hero-device";
            lock (server.State.Sync)
            {
                Account a = server.State.LoginAccount("hero-device", 0);
                (a.HasData, a.DataVersion, a.ClientKey, a.Power, a.SceneMark) = (true, 1, 7, 5, -1);
                a.ItemData = "<3>GiftBoxHadGotten_0,1";
                a.HeroData = "<2>0,1|0,1|1,1";   // hero 0 chosen, heroes 0 and 1 owned
                for (int i = 1; i <= 8; i++) a.Maps.Add(new MapRecord { MapId = i.ToString(), Star = 3, Score = 1000 });
            }
            // "#2" picks the second hero item on the ready screen. The saved choice "1" and the
            // `icon_chara01` sprite both point to hero 1, the second hero the account owns.
            string output = Play(game, null, GameProcess.ToMapAsGuest.Concat(new[]
                { "tap Level_2", "wait 2", "click HeartButton", "wait 2", "click ItemOfRoleInformationForChose(Clone)#2", "wait 2", "dump TaskImages1" }).ToArray());
            Assert.Contains("TaskImages1 (0,0) sprite=icon_chara01", output);
            Assert.Equal("1", game.Saved("RoleInfoHadChosenName_"));
        }

        /// <summary>
        /// Level 21, the first past level 20, for a player whose levels 1-20 are won: its tutorial's two hints, then three
        /// swaps that each clear the prism's colour break it (10 hits) and win with 3 stars (1200 points or more). Then the
        /// share button on the screen that opens, with the share SDK answering shareResult (unset: it fails).
        /// </summary>
        static string ShareAfterWinningLevel21(GameProcess game, TestServer server, string shareResult, params string[] then)
        {
            // A null leaves `GAME_SHARE_RESULT` unset, and the share then fails.
            if (shareResult != null) game.Settings["GAME_SHARE_RESULT"] = shareResult;
            game.DeviceId = "share-device";
            lock (server.State.Sync)
            {
                Account a = server.State.LoginAccount("share-device", 0);
                a.HasData = true;
                a.DataVersion = 1;
                a.ClientKey = 7;
                a.Power = 5;
                a.SceneMark = -1;
                // All twenty levels are won with 3 stars, so level 21 is the next open level and
                // its tutorial runs.
                for (int i = 1; i <= 20; i++) a.Maps.Add(new MapRecord { MapId = i.ToString(), Star = 3, Score = 1000 });
            }
            // The `then` commands run after the share click and before the final dump of the
            // Canvas.
            return Play(game, null, GameProcess.ToMapAsGuest.Concat(new[]
            {
                // level 21 tells its story first (StoryAnimationsOnUiManager)
                "tap Level_21", "wait 2", "dump GuideUiManager", "click _nextButton", "wait 2", "click PlayButton", "wait 8", "click screenBtn", "wait 1", "click screenBtn", "wait 1",
                // the prism takes red, then blue, then green: cell (6,6) up makes four red in row 6, (2,6) right three
                // blue in column 3, (6,6) right three green in column 6; the prism breaks and the moves left add the stars
                "drag 1.75,-0.15 up", "wait 5", "drag -1.05,-0.15 right", "wait 5", "drag 1.75,-0.15 right", "wait 40", "dump ShowShareUiManager",
                "click _shareButton", "wait 3",
            }).Concat(then).Append("dump Canvas").ToArray());
        }

        [Fact]
        public void A_three_star_win_past_level_20_offers_the_share_and_only_a_shared_one_gives_the_days_jewels()
        {
            using var server = new TestServer();
            GameProcess game = server.Game();
            string output = ShareAfterWinningLevel21(game, server, "success");
            Assert.Contains("text=\"新的篇章开始了，大家一起出发吧！\"", output);
            Assert.Contains("_descriptionText (0,0) text=\"三星通关！分享给好友，可以领取10颗宝石哦~\"", output);
            Assert.Contains("TaskDescriptionText (0,0) text=\"获得宝石10颗\"", output);
            Assert.Contains("SuccessUIManagerGameObject(Clone)", output);
            // This run never clicks `GetBtn`, so the 10 jewels from the share are the only jewels
            // saved.
            Assert.Equal("10", game.Saved("JewelInformationKey_"));
            Assert.Equal("0", game.Saved("SharePackageNum"));

            // A second server and a fresh game, so neither the saves nor the records of the first
            // run carry over.
            using var other = new TestServer();
            game = other.Game();
            // With no share result the share fails. Closing its screen still leads on to the
            // success screen, but gives no jewels.
            output = ShareAfterWinningLevel21(game, other, null, "click _closeButton", "wait 1");
            Assert.Contains("SuccessUIManagerGameObject(Clone)", output);
            Assert.DoesNotContain("获得宝石", output);
            Assert.Equal("1", game.Saved("SharePackageNum"));
        }

        /// <summary>
        /// Paid answers, which only this process's own call to the billing stand-in can give: so this one plays in
        /// the test's process (the only test that does).
        /// </summary>
        [Fact]
        public void A_paid_answer_gives_the_gems_with_the_first_bonus_once_a_second_pack_too_and_the_gift_adds_to_the_tools()
        {
            using var server = new TestServer();
            long now = server.State.NowMs;
            server.State.AddActivity(new Activity { ConfigId = "1", ActiveType = Activity.ShopType, StartTime = now - 3600000, EndTime = now + 3600000 });
            // The game runs in this process, so it gets a fresh temporary prefs folder, and
            // environment variables point it at this test's server.
            EngineHost.PrefsFolder = Directory.CreateTempSubdirectory("game-save-").FullName;
            Environment.SetEnvironmentVariable("GAME_SERVER_HOST", "127.0.0.1");
            Environment.SetEnvironmentVariable("GAME_SERVER_PORT", server.Server.Port.ToString());
            Environment.SetEnvironmentVariable("GAME_CHANNEL_USER", "paula");
            var output = new StringWriter();
            try
            {
                // Makes the billing answer "paid" for this process; it is reset in `finally` so a
                // failing run does not leave it set for later tests.
                ChannelSdk.Paid = true;
                // Starts the game in the test's own process; each `Command` line then writes its
                // output into `output`.
                Program.Boot();
                foreach (string line in ChannelLogin.Concat(new[]
                {
                    "click GetBtn", "wait 3", "click _jewelButton", "wait 2", "click BuyBtn", "wait 3", "click ItemPrefab(Clone)#2/BuyBtn", "wait 3",
                    "dump MapUiManager", "click Close", "wait 2",
                    "click GiftButton", "wait 3", "click Buy", "wait 3", "click Buy", "wait 3", "click Buy", "wait 3", "dump Canvas",
                }))
                {
                    Program.Command(line, output);
                }
                // The records go up one at a time, five seconds apart on the clock.
                for (int i = 0; i < 120 && Paid(server).Length < 5; i++)
                {
                    // Each round moves the game on half a second and lets real time pass. Up to
                    // 120 rounds wait for five records: the welcome gift, two gem packs and two
                    // gifts.
                    Program.Command("wait 0.5", output);
                    System.Threading.Thread.Sleep(250);
                }
            }
            finally
            {
                ChannelSdk.Paid = false;
                // Only the channel user is cleared; the host and port variables stay set.
                Environment.SetEnvironmentVariable("GAME_CHANNEL_USER", null);
            }
            string text = output.ToString();
            Assert.Contains("_jewelText (0,0) text=\"193\"", text);               // 88 + (20 + 20 first bonus) + 65 (the second pack: 60, 5 more)
            Assert.Contains("text=\"已经达到了购买数量上限了", text);                 // the gift sells twice
            // Read through the game's own `CommonTools`, since the game ran in this process.
            Assert.Equal(6, CommonTools.GetTheToolsNumInformation(3));              // 3 + 3: each gift adds to the stock
            // Amount and extra of each purchase, in order: two gem packs, then the two gifts. The
            // third gift buy was refused and left no record.
            Assert.Equal(new[] { "40!2", "65!6", "120!12", "120!12" },
                Paid(server).Where(r => r.Kind == 0).Select(r => r.Amount + "!" + r.Extra).ToArray());
        }
    }
}
