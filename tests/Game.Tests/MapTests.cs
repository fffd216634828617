/*
 * Plays the world map and the screens it opens, end to end. Every run starts with the guest path
 * to the map, then taps, clicks, drags and dumps; checks read the printed dumps and the keys the
 * game saved. Seasoned seeds the guest account on the server before the game starts, so the guest
 * login brings down that progress, items, heroes, energy and lock state. Tests that need more
 * server state lock server.State.Sync after Seasoned and change the same account through
 * LoginAccount. Each test makes its own server, because seeding only adds to the one fixed
 * device's account.
 */
using System.IO;
using System.Linq;
using GameServer;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The world map (scene "1") and the screens it opens, played from the start as a guest. A player
    /// with progress is one whose save the server holds: the guest login downloads it (a new phone).
    /// </summary>
    public class MapTests
    {
        /// <summary>
        /// A run whose guest account already has the given levels won (3 stars each) on the server, with the
        /// server's copy of its items ("key,count#...") and heroes ("chosen|owned|...", each "id,level").
        /// Given an energy, the last upload is now, so none has come back since. The butterfly locks opened are the
        /// server's scene mark (-1: none yet, 1: the lock after level 8 too).
        /// </summary>
        static GameProcess Seasoned(TestServer server, int levelsWon, int jewels = 0, string items = null, string heroes = null, short energy = -1,
            short sceneMark = -1)
        {
            // The fixed device id lets a test reach this same account again later through
            // LoginAccount.
            GameProcess game = server.Game();
            string device = "map-test-device";
            game.DeviceId = device;
            // The seeding runs under the state's Sync lock, the same lock tests take when they add
            // helpers or remove maps afterwards.
            lock (server.State.Sync)
            {
                Account a = server.State.LoginAccount(device, 0);
                a.HasData = true;
                a.DataVersion = 1;
                a.ClientKey = 7;
                // The default of -1 means five energy with a client time of 0; a given energy is
                // stamped with the server's current time instead.
                a.Power = energy < 0 ? (short)5 : energy;
                a.ClientTime = energy < 0 ? 0 : server.State.NowMs;
                // A null list becomes an empty string; given lists get the "<3>" or "<2>" prefix
                // before their entries.
                a.ItemData = items == null ? string.Empty : "<3>" + items;
                a.HeroData = heroes == null ? string.Empty : "<2>" + heroes;
                a.SceneMark = sceneMark;
                a.Diamond = jewels;
                // Map ids run from "1" to levelsWon, so 4 seeds levels 1 to 4 won with 3 stars and
                // score 1000; 0 seeds none.
                for (int i = 1; i <= levelsWon; i++)
                {
                    a.Maps.Add(new MapRecord { MapId = i.ToString(), Star = 3, Score = 1000 });
                }
            }
            return game;
        }

        /// <summary>The first map box already taken: the level-9 guide, which leads to it, stays away.</summary>
        const string BoxZeroTaken = "GiftBoxHadGotten_0,1";

        /// <summary>
        /// Some saved keys hold Base64 UTF-8 text; this turns one back into text and throws
        /// FormatException on anything that is not Base64.
        /// </summary>
        static string Decoded(string base64)
        {
            return System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(base64));
        }

        static string Play(GameProcess game, params string[] commands)
        {
            // The guest path to the map always comes first. Unlike the login tests, any
            // "Exception" anywhere in the output fails the test.
            string output = game.Play(GameProcess.ToMapAsGuest.Concat(commands).ToArray());
            Assert.DoesNotContain("Exception", output);
            return output;
        }

        [Fact]
        public void A_new_player_is_led_from_the_welcome_gift_to_the_ready_screen_of_level_1()
        {
            using var server = new TestServer();
            // A fresh server: the welcome gift is claimed, the guide is stepped on, and level 1's
            // ready screen shows a target of 100.
            string output = Play(server.Game(), "click GetBtn", "wait 2", "dump Canvas", "click _nextButton", "wait 2", "dump Canvas");
            Assert.Contains("text=\"欢迎！点击第一关开始游戏吧。\"", output);
            Assert.Contains("TipsNameText (0,0) text=\"第1关\"", output);
            Assert.Contains("TaskTargetText (0,0) text=\"目标分数： 100\"", output);
        }

        [Fact]
        public void Tapping_an_open_level_opens_its_ready_screen_and_a_locked_one_opens_nothing()
        {
            using var server = new TestServer();
            string output = Play(Seasoned(server, 4), "tap Level_6", "wait 2", "dump Canvas", "tap Level_3", "wait 2", "dump Canvas");
            // Splitting on the Canvas root leaves the Level_6 dump second to last and the Level_3
            // dump last; with levels 1 to 4 won, Level_6 stays closed.
            string[] dumps = output.Split("Canvas (0,0)");
            Assert.DoesNotContain("GoToFightUIManagerGameObject", dumps[dumps.Length - 2]);
            Assert.Contains("TipsNameText (0,0) text=\"第3关\"", dumps[dumps.Length - 1]);
            Assert.Contains("TaskTargetText (0,0) text=\"目标分数： 300\"", dumps[dumps.Length - 1]);
        }

        [Fact]
        public void A_free_lock_shows_its_area_once_the_level_before_it_is_won()
        {
            using var server = new TestServer();
            string output = Play(Seasoned(server, 4), "dump ButterflyForFirst_0");
            Assert.Contains("Level_8", output);
            // A second server, because seeding the same device again would add levels to the
            // account the first server already has.
            using var other = new TestServer();
            output = Play(Seasoned(other, 3), "dump ButterflyForFirst_0");
            Assert.DoesNotContain("Level_5", output);
        }

        [Fact]
        public void After_level_2_the_map_lock_lesson_tells_how_the_sealed_areas_open()
        {
            using var server = new TestServer();
            // Two steps of the guide after level 2 lead to the lesson on sealed areas.
            string output = Play(Seasoned(server, 2), "click _nextButton", "wait 1", "click _nextButton", "wait 3", "dump TaskDescriptionText");
            Assert.Contains("TaskDescriptionText (0,0) text=\"后面的区域已被封印，通关前面的关卡即可解封\"", output);
        }

        [Fact]
        public void Play_on_the_ready_screen_spends_energy_and_loads_the_level()
        {
            using var server = new TestServer();
            GameProcess game = Seasoned(server, 4);
            string output = Play(game, "tap Level_3", "wait 2", "click PlayButton", "wait 4", "dump");
            Assert.Contains("GameUiManager", output);
            Assert.DoesNotContain("MapUiManager", output);
            // The default five energy minus the one spent on the level leaves "4".
            Assert.Equal("4", game.Saved("EnegryInformationKey_"));
        }

        [Fact]
        public void The_first_gift_box_gives_hero_material_and_leads_to_levelling_the_hero_up()
        {
            using var server = new TestServer();
            GameProcess game = Seasoned(server, 8);
            // Eight levels won, so the first map box is still there: it gives one hero material,
            // enough for the 1/1 level-up shown on the hero screen.
            string output = Play(game, "click _nextButton", "wait 1", "tap Box_0", "wait 3", "dump Canvas",
                "click PlayButton", "wait 2", "click ItemOfRoleInformationForChose(Clone)", "wait 2", "dump Canvas",
                "click _upButton", "wait 3", "dump ClectUiForSuccessUpTheHeroLevel_UIManagerGameObject(Clone)",
                "click _sureButton", "wait 2", "click _backButton", "wait 2", "tap Level_8", "wait 2", "dump Canvas");
            Assert.Contains("TaskDescriptionText (0,0) text=\"获得角色材料×1\"", output);
            Assert.Contains("_materialNumText (0,0) text=\"1/1\"", output);
            Assert.Contains("_nextLevelImage (0,0) sprite=Lv_2_2", output);
            // pressed: the material is spent and the hero is saved at level 2
            Assert.Contains("_tipsNameText (0,0) text=\"月之少女 Lv_2\"", output);
            Assert.Equal("0", game.Saved("CollectionKey_Material"));
            // The hero record decodes to hero 0 at level 2.
            Assert.Equal("0,2", Decoded(game.Saved("RoleHadGottenInfo_")));
            // the guide ends with the level-up: the closed screens keep nothing on show, a level opens
            string last = output.Substring(output.LastIndexOf("Canvas (0,0)"));
            Assert.DoesNotContain("Lv_2\"", last);
            Assert.Contains("TipsNameText (0,0) text=\"第8关\"", last);
        }

        [Fact]
        public void The_shop_guide_after_level_7_gives_two_boosts_and_lets_the_player_on()
        {
            using var server = new TestServer();
            GameProcess game = Seasoned(server, 7);
            string output = Play(game, "click _nextButton", "wait 1", "dump _talkText", "click _nextButton", "wait 2",
                "dump TaskDescriptionText", "click PlayButton", "wait 2", "tap Level_8", "wait 2", "dump TipsNameText");
            Assert.Contains("_talkText (0,0) text=\"点击这里可以购买道具，先送你两个试试吧。\"", output);
            Assert.Contains("TaskDescriptionText (0,0) text=\"获得P方块,横竖炸弹×1\"", output);
            Assert.Contains("TipsNameText (0,0) text=\"第8关\"", output);
            // Only the third tool counter is read back from the save; the dialog text names the
            // two boosts given.
            Assert.Equal("1", game.Saved("toolsNum3"));
        }

        [Fact]
        public void A_box_won_in_a_level_shows_its_reward_once_back_on_the_map()
        {
            using var server = new TestServer();
            const string drop = "BoxInLevel_476_3_1"; // level 4's drop box, taken in the level on the player's other phone
            // Both the box item and its no-animation flag come from the server, as if taken on
            // another phone.
            GameProcess game = Seasoned(server, 4, items: drop + ",1#" + drop + "_NotShowGetAnimation,1");
            string output = Play(game, "wait 2", "dump TaskDescriptionText", "click PlayButton", "wait 2", "tap Level_4", "wait 2", "dump TipsNameText");
            Assert.Contains("TaskDescriptionText (0,0) text=\"获得横竖炸弹×1\"", output);
            Assert.Contains("TipsNameText (0,0) text=\"第4关\"", output);
            // Once the reward has shown, the flag key is gone from the save.
            Assert.Null(game.Saved(drop + "_NotShowGetAnimation"));
        }

        [Fact]
        public void The_collection_lists_the_collectibles_and_opens_one()
        {
            using var server = new TestServer();
            // Two of the wallpaper's pieces, 0 and 3, are seeded, so the count reads 2/9.
            string output = Play(Seasoned(server, 4, items: "wallpaper001_complete_0,1#wallpaper001_complete_3,1"),
                "click CollectionButton", "wait 2", "click CollectionText0", "wait 2", "dump Canvas",
                "click ItemForCollectionTextureInformation(Clone)", "wait 2", "dump _textureInformationGameObject", "dump _textureNumText");
            Assert.Contains("CollectionText0 (0,0) text=\"爱心碎片\"", output);
            Assert.Contains("_descriptionText (0,0) text=\"用来提升角色等级\"", output);
            // the wallpaper with two of its nine pieces shows those two
            Assert.Contains("_textureNumText (0,0) text=\"2/9\"", output);
            Assert.Contains("Piece_0 (0,0) sprite=wallpaper001_complete_0", output);
            Assert.Contains("Piece_3 (0,0) sprite=wallpaper001_complete_3", output);
            // The trailing space matches only the element named Piece_1, not a longer name that
            // starts with it.
            Assert.DoesNotContain("Piece_1 ", output);
        }

        [Fact]
        public void The_settings_switch_music_sound_and_notices_off_and_pick_the_avatar()
        {
            using var server = new TestServer();
            // Hero 1 is chosen, and heroes 0 and 1 are owned, both at level 1.
            GameProcess game = Seasoned(server, 4, heroes: "1,1|0,1|1,1");
            string output = Play(game, "click SettingButton", "wait 2", "click _musicButton", "click _soundButton", "click _noticeButton",
                "wait 1", "dump Canvas", "click _heroButton", "wait 2", "click ItemOfRoleInformationForChose(Clone)", "wait 2",
                "dump _heroIconImage");
            Assert.Contains("_tipsNameText (0,0) text=\"设置\"", output);
            Assert.Contains("_musicButton (0,0) sprite=button_music_OFF [button]", output);
            Assert.Contains("_soundButton (0,0) sprite=button_sound_OFF [button]", output);
            Assert.Contains("_noticeButton (0,0) sprite=button_notice_OFF [button]", output);
            Assert.Equal("0", game.Saved("KeyOfIsShowNotice"));
            // the first avatar is "the hero I play with": the current hero (1) becomes the icon
            Assert.Contains("_heroIconImage (0,0) sprite=icon_chara_unknown", output);
            Assert.Equal("1", game.Saved("KeyForRoleIconHadChosenForLastHero"));
            Assert.Equal("1", game.Saved("KeyForRoleIconUseNow"));
        }

        [Fact]
        public void The_butterfly_lock_counts_the_friends_who_helped_and_opens_for_gems_once_confirmed()
        {
            using var server = new TestServer();
            // Eight levels won with 100 gems and the first box taken, so its guide does not cover
            // the lock.
            GameProcess game = Seasoned(server, 8, 100, BoxZeroTaken);
            lock (server.State.Sync)
            {
                // Two helpers recorded for level 8 show as 2 of the 3 friends needed.
                server.State.LoginAccount("map-test-device", 0).MapHelpers["8"] = new System.Collections.Generic.List<long> { 901, 902 };
            }
            // The unlock dialog is cancelled once and then confirmed, with the gem count dumped
            // after each.
            string output = Play(game, "tap Butterfly_1", "wait 3", "dump ChapterUnlock(Clone)",
                "click DiamondUnlock", "wait 2", "dump TipsForSureAndCancleActionGameGameObject(Clone)",
                "click TipsForSureAndCancleActionGameGameObject(Clone)/_uiTools/BackButton", "wait 2", "dump _jewelText",
                "click DiamondUnlock", "wait 2", "click TipsForSureAndCancleActionGameGameObject(Clone)/_uiTools/PlayButton", "wait 4",
                "dump Butterfly_1", "dump _jewelText");
            Assert.Contains("_keyNumText (0,0) text=\"0/1\"", output);
            Assert.Contains("_friendNumText (0,0) text=\"2/3\"", output);
            Assert.Contains("TaskDescriptionText (0,0) text=\"使用30宝石解锁？\"", output);
            // cancelled first: nothing spent; then confirmed: 30 gems, the area is open and the butterfly gone
            Assert.Contains("_jewelText (0,0) text=\"100\"", output);
            // 100 gems less the 30 asked leaves 70.
            Assert.Contains("_jewelText (0,0) text=\"70\"", output);
            Assert.Equal("1", game.Saved("ButterflyForLevelLock_"));
            Assert.DoesNotContain("myLockGameObject", output.Substring(output.LastIndexOf("Butterfly_1 (")));
        }

        [Fact]
        public void Each_kind_of_map_box_gives_its_reward_and_the_key_opens_the_butterfly_lock()
        {
            using var server = new TestServer();
            // the hero of level 3 (1) already owned, so the role box has another to give
            GameProcess game = Seasoned(server, 8, 0, BoxZeroTaken + "#CollectionKey_HeartPiece,18", "0,1|0,1|1,1");
            // Box 1 fills the hearts from 18 to 24/24, so it gave 6, and the count resets to 0.
            // Box 5, box 4 and box 2 follow, then the key from box 2 opens the lock in front of
            // box 6.
            string output = Play(game,
                "tap Box_1", "wait 3", "dump _progressText", "click _sureButton", "wait 2", "dump TipsNameText",
                "click PlayButton", "wait 2",                         // 24 hearts made one energy; the map goes on
                "tap Box_5", "wait 3", "dump _progressText", "click _sureButton", "wait 2",
                "tap Box_4", "wait 3", "dump TaskDescriptionText", "click PlayButton", "wait 2",
                "tap Box_2", "wait 3", "dump TaskDescriptionText", "click PlayButton", "wait 2",
                "tap Butterfly_1", "wait 3", "dump _keyNumText", "click KeyUnlock", "wait 4",
                "tap Box_6", "wait 3", "dump _roleNameText", "click _sureButton", "wait 2", "dump Box_6");
            Assert.Contains("_progressText (0,0) text=\"24/24\"", output);
            Assert.Contains("TipsNameText (0,0) text=\"体力加1\"", output);
            Assert.Contains("_progressText (0,0) text=\"3/24\"", output);
            Assert.Contains("TaskDescriptionText (0,0) text=\"获得彩虹球×2\"", output);
            Assert.Contains("TaskDescriptionText (0,0) text=\"获得钥匙×1\"", output);
            Assert.Contains("_keyNumText (0,0) text=\"1/1\"", output);
            Assert.Contains("_roleNameText (0,0) text=\"木之少女\"", output);
            Assert.Equal("0", game.Saved("CollectionKey_HeartPiece"));
            Assert.Equal("3", game.Saved("CollectionKey_LevelUpPiece"));
            Assert.Equal("1", game.Saved("ButterflyForLevelLock_"));
            // The butterfly key was spent on the lock.
            Assert.Equal("0", game.Saved("CollectionKey_ButterflyKey"));
            Assert.Equal("1", game.Saved("GottenKeyForFirstGetRole_04_SailorJupiter"));
            // an opened box leaves the map
            Assert.DoesNotContain("BoxObjectOnMapUiManagerGamebject", output.Substring(output.LastIndexOf("Box_6 (")));
        }

        [Fact]
        public void A_lock_opened_with_its_key_stays_open_through_trips_into_levels()
        {
            using var server = new TestServer();
            // levels 1-4 and 8 won: the first lock opens on this map load, the key opens the next
            GameProcess game = Seasoned(server, 8, 0, BoxZeroTaken + "#CollectionKey_ButterflyKey,1");
            lock (server.State.Sync)
            {
                // Without levels 5 to 7, the lock after level 8 has to be opened with the key, not
                // by progress.
                server.State.LoginAccount("map-test-device", 0).Maps.RemoveAll(m => m.MapId is "5" or "6" or "7");
            }
            // One trip enters level 1, stops it, leaves through the stop screen and retries
            // through the energy prompt; each trip costs one energy.
            string[] trip = { "tap Level_1", "wait 2", "click PlayButton", "wait 8", "click _stopButton", "wait 1",
                "click StopGameUIManagerGameObject(Clone)/_uiTools/PlayButton", "wait 1",
                "click SureToChangeTheEnegryGameObject(Clone)/_uiTools/RetryButton", "wait 8" };
            string output = Play(game, new[] { "tap Butterfly_1", "wait 3", "click KeyUnlock", "wait 4" }
                .Concat(trip).Concat(trip).Append("dump Butterfly_1").ToArray());
            // Two trips from the default five leave "3", and the lock is still recorded as open.
            Assert.Equal("3", game.Saved("EnegryInformationKey_"));
            Assert.Equal("1", game.Saved("ButterflyForLevelLock_"));
            Assert.DoesNotContain("myLockGameObject", output.Substring(output.LastIndexOf("Butterfly_1 (")));
        }

        [Fact]
        public void Level_4_won_shows_and_credits_its_star_box_and_its_one_drop_box()
        {
            using var server = new TestServer();
            // Box 0 is taken, and the tool counts of five and two match the five DROPBOX and two
            // REMOVEONEKIND uses below.
            GameProcess game = Seasoned(server, 8, 0, BoxZeroTaken + "#toolsNum1,5#toolsNum2,2");
            string[] uses = { "DROPBOX box_tools", "DROPBOX drop_2", "DROPBOX drop_3", "DROPBOX drop_1", "DROPBOX drop_1",
                "REMOVEONEKIND tile_a", "REMOVEONEKIND tile_b" };
            string output = Play(game, new[] { "tap Level_4", "wait 2", "click PlayButton", "wait 8", "dump SpawnPool" }
                .Concat(uses.SelectMany(u => new[] { "click PropsButton_" + u.Split(' ')[0], "wait 1", "tap " + u.Split(' ')[1] + "(Clone)", "wait 8" }))
                .Concat(new[] { "wait 8", "dump Canvas", "click PlayButton", "wait 8", "dump TaskDescriptionText", "click PlayButton", "wait 3", "dump TaskDescriptionText" }).ToArray());
            // The SpawnPool dump of level 4 has no key box; the level holds the star box and one
            // drop box.
            Assert.DoesNotContain("box_key", output);
            Assert.Contains("TaskImages0 (0,0) sprite=icon_tool_p", output);
            Assert.Contains("TaskImages1 (0,0) sprite=icon_tool_hvpopping", output);
            // back on the map each box shows what it gave, which was credited once
            Assert.Contains("TaskDescriptionText (0,0) text=\"获得P方块×1\"", output);
            Assert.Contains("TaskDescriptionText (0,0) text=\"获得横竖炸弹×1\"", output);
            // Each box credited exactly one tool, so neither counter went past 1.
            Assert.Equal("1", game.Saved("toolsNum4"));
            Assert.Equal("1", game.Saved("toolsNum3"));
        }

        [Fact]
        public void The_ready_screen_changes_the_hero_sells_a_missing_tool_and_refills_energy_for_gems()
        {
            using var server = new TestServer();
            // Zero energy stamped with the current time shows the full 30:00 refill timer, and 100
            // gems pay for the refill.
            GameProcess game = Seasoned(server, 8, 100, BoxZeroTaken, heroes: "1,1|0,1|1,1", energy: 0);
            string output = Play(game, "dump _enegryTimeText", "tap Level_2", "wait 2", "dump TaskImages1",
                "click HeartButton", "wait 2", "click ItemOfRoleInformationForChose(Clone)", "wait 2", "dump TaskImages1",
                "click Tool_HVPOPPING", "wait 3", "dump PurchseToolsUIManagerGameObject(Clone)",
                "click PurchseToolsUIManagerGameObject(Clone)/_uiTools/BackButton", "wait 3",
                "click GoToFightUIManagerGameObject(Clone)/_uitools/PlayButton", "wait 2", "dump Purchse_EnegryUIManagerGameObject(Clone)",
                "click Purchse_EnegryUIManagerGameObject(Clone)/_uiTools/PlayButton", "wait 5", "dump");
            Assert.Contains("_enegryTimeText (0,0) text=\"30:00\"", output);
            Assert.Contains("TaskImages1 (0,0) sprite=icon_chara01", output);
            // Picking the first hero in the list swaps the level's hero icon from chara01 to
            // chara00 and saves hero 0 as chosen.
            Assert.Contains("TaskImages1 (0,0) sprite=icon_chara00", output);
            Assert.Equal("0", game.Saved("RoleInfoHadChosenName_"));
            Assert.Contains("TipsNameText (0,0) text=\"横竖炸弹\"", output);
            Assert.Contains("TaskDescriptionText (0,0) text=\"体力不足了，要用10颗宝石把体力补满吗？\"", output);
            // bought: five energy for 10 gems, one spent on the level that loads
            Assert.Equal("90", game.Saved("JewelInformationKey_"));
            Assert.Equal("4", game.Saved("EnegryInformationKey_"));
            Assert.Contains("GameUiManager", output);
        }

        [Fact]
        public void After_level_15_the_map_guide_ends_with_its_talk_and_level_16_opens()
        {
            using var server = new TestServer();
            // Scene mark 1 means the lock after level 8 is already open, so levels past it can be
            // reached.
            GameProcess game = Seasoned(server, 15, sceneMark: 1);
            string output = Play(game, "dump _talkText", "click _nextButton", "wait 1", "click _nextButton", "wait 1", "tap Level_16", "wait 2", "dump TipsNameText");
            Assert.Contains("_talkText (0,0) text=\"完成任务可以获得奖杯。\"", output);
            Assert.Contains("TipsNameText (0,0) text=\"第16关\"", output);
        }

        [Fact]
        public void Level_20_behind_the_butterfly_lock_is_won_for_a_wallpaper_piece_and_opens_level_21()
        {
            using var server = new TestServer();
            GameProcess game = Seasoned(server, 19, sceneMark: 1); // the lock after level 8 opened
            // The drag moves cell (4,2) up so three reds line up and win level 20; the first
            // PlayButton after the wait closes the result.
            string output = Play(game, "tap Level_20", "wait 2", "click PlayButton", "wait 8",
                "drag 1.05,-2.6 up", "wait 30", "click PlayButton", "wait 8", // cell (4,2) up: three red at y=3 win it
                "dump TaskDescriptionText", "click PlayButton", "wait 2",
                "click CollectionButton", "wait 2", "click ItemForCollectionTextureInformation(Clone)", "wait 2", "dump Piece_0",
                "click _backButton", "wait 2", "tap Level_21", "wait 2", "dump GuideUiManager");
            Assert.Contains("TaskDescriptionText (0,0) text=\"获得一张壁纸碎片\"", output);
            Assert.Contains("Piece_0 (0,0) sprite=wallpaper001_complete_0", output);
            Assert.Contains("text=\"新的篇章开始了，大家一起出发吧！\"", output);
        }

        [Fact]
        public void Winning_level_1_tells_its_story_on_the_way_back_to_the_map()
        {
            using var server = new TestServer();
            // The welcome gift is closed instead of claimed. Level 1 is then played with one
            // vertical and one horizontal drag, and the story talk is dumped back on the map.
            string output = Play(server.Game(), "click CloseBtn", "wait 1", "click _nextButton", "wait 1", "tap Level_1", "wait 2",
                "click _nextButton", "wait 1", "click PlayButton", "wait 8", "click screenBtn", "wait 1", "click screenBtn", "wait 1",
                "drag -0.7,-2.25 up", "wait 4", "drag 1.4,-0.85 right", "wait 8", "click PlayButton", "wait 8", "dump _talkText");
            Assert.Contains("_talkText (0,0) text=\"前面的路还很长，继续加油！\"", output);
        }
    }
}
