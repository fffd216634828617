using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using GameServer;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Level play from the start: map, level button, ready screen, Play, the board of scene "2".
    /// Tiles are dragged at their world positions (mapInfo/map_mode: start + 0.7 per cell).
    /// </summary>
    public class LevelTests
    {
        /// <summary>Level 1: the tutorial's two swaps make rows of red tiles, which win the level.</summary>
        static readonly string[] WinLevel1 =
        {
            "click CloseBtn", "wait 1", "click _nextButton", "wait 1", "tap Level_1", "wait 2",
            "click _nextButton", "wait 1", "click PlayButton", "wait 8",
            // the tutorial's first two hints go on by a tap on the screen
            "click screenBtn", "wait 1", "click screenBtn", "wait 1",
            "drag -0.7,-2.25 up", "wait 4",          // cell (2,2) up: red row x=1..3 at y=3
            "drag 1.4,-0.85 right", "wait 8",        // cell (5,4) right: red column x=5, y=2..4
        };

        /// <summary>Level 2 (45 s): its tutorial's two swaps, then the time runs out with ice left.</summary>
        static readonly string[] LoseLevel2 =
        {
            "click PlayButton", "wait 8",
            "click _nextButton", "wait 2", "click _nextButton", "wait 2", "click _nextButton", "wait 2",
            "tap Level_2", "wait 2", "click _nextButton", "wait 2",
            "click GoToFightUIManagerGameObject(Clone)/_uitools/PlayButton", "wait 8",
            "click screenBtn", "wait 1",
            "drag 0,-1.9 up", "wait 4",               // cell (3,3) up: four in a row, a v special
            "drag 0,-1.9 up", "wait 4",               // again: the special fires down its column
            "click screenBtn", "wait 1",
            "dump GameUiManager",
            "wait 38", "dump Canvas",
        };

        static string[] FromTheStart(params string[][] parts)
        {
            return GameProcess.ToMapAsGuest.Concat(parts.SelectMany(p => p)).ToArray();
        }

        [Fact]
        public void Level_1_is_won_with_the_tutorial_swaps_and_opens_level_2()
        {
            using var server = new TestServer();
            string output = server.Game().Play(FromTheStart(WinLevel1.Take(16).ToArray(), new[] { "dump scoreTextInImages" },
                WinLevel1.Skip(16).ToArray(), new[] { "dump Canvas", "click PlayButton", "wait 8", "dump LevelManager" }));

            Assert.DoesNotContain("[Exception]", output);
            // the level's score reads left to right: 60 after the first swap
            Assert.Contains("scoreTextInImages (0,0)\n  Num0 (0,0) sprite=btn_stage_num06\n  Num1 (0,0) sprite=btn_stage_num00\n", output);
            // the success screen, with the score that reached the first star (100)
            Assert.Contains("SuccessUIManagerGameObject(Clone)", output);
            Assert.Contains("TipsNameText (0,0) text=\"第1关\"", output);
            int score = int.Parse(Regex.Match(output, "  score \\(0,0\\) text=\"(\\d+)\"").Groups[1].Value);
            Assert.True(score >= 100, "score " + score);
            // back on the map the next level is lit as the newly opened one
            string level2 = output.Substring(output.LastIndexOf("    Level_2 "));
            Assert.Contains("eff-guanka-baixing(Clone)", level2.Substring(0, level2.IndexOf("    Level_3 ")));
        }

        [Fact]
        public void A_swap_that_matches_nothing_swaps_back_and_costs_no_move()
        {
            using var server = new TestServer();
            string output = server.Game().Play(FromTheStart(WinLevel1.Take(10).ToArray(), new[]
            {
                "click skipBtn", "wait 1",
                "drag -2.1,-3.65 up", "wait 3",         // cell (0,0) e with (0,1) d: no row, no column
                "dump SpawnPool", "dump GameUiManager",
            }));

            Assert.DoesNotContain("[Exception]", output);
            Assert.Contains("  tile_e(Clone) (-2.1,-3.65)", output);
            Assert.Contains("  tile_d(Clone) (-2.1,-2.95)", output);
            Assert.Contains("_limitText (0,0) text=\"20\"", output);
            Assert.Contains("targetNumText (0,0) text=\"6\"", output);
        }

        [Fact]
        public void Pause_toggles_sound_resumes_and_quits_to_the_map_for_one_energy()
        {
            using var server = new TestServer();
            const string pause = "StopGameUIManagerGameObject(Clone)/_uiTools/";
            string output = server.Game().Play(FromTheStart(WinLevel1.Take(10).ToArray(), new[]
            {
                "click _stopButton", "wait 1", "click " + pause + "RankButton", "click " + pause + "HeartButton", "dump Canvas",
                "click " + pause + "BackButton", "wait 2", "dump Canvas",
                "click _stopButton", "wait 1", "click " + pause + "PlayButton", "wait 1", "dump Canvas",
                "click SureToChangeTheEnegryGameObject(Clone)/_uiTools/RetryButton", "wait 8", "dump MapUiManager",
            }));

            Assert.DoesNotContain("[Exception]", output);
            Assert.DoesNotContain("nothing to click", output.Substring(output.IndexOf("M = 7")));
            string[] dumps = output.Split("\nCanvas (0,0)\n");
            Assert.Contains("TipsNameText (0,0) text=\"设置\"", dumps[1]);
            Assert.Contains("HeartButton (0,0) sprite=button_sound_OFF", dumps[1]);
            Assert.Contains("RankButton (0,0) sprite=button_music_OFF", dumps[1]);
            Assert.DoesNotContain("设置", dumps[2]);
            Assert.Contains("TextListUse0 (0,0) text=\"退出将会消耗1点体力\"", dumps[3]);
            // on the map again, with the energy the level took (5 - 1)
            Assert.Contains("_enegryText (0,0) text=\"4\"", dumps[3].Substring(dumps[3].IndexOf("MapUiManager (0,0)")));
        }

        [Fact]
        public void Level_2_runs_out_of_time_offers_to_continue_then_shows_the_lose_screen()
        {
            using var server = new TestServer();
            string output = server.Game().Play(FromTheStart(WinLevel1, LoseLevel2, new[]
            {
                "click BeforeLoseUIManagerGameObject(Clone)/_uiTools/PlayButton", "wait 2", "dump Canvas",
                "click BeforeLoseUIManagerGameObject(Clone)/_uiTools/BackButton", "wait 2", "dump Canvas",
                "click LoseUIManagerGameObject(Clone)/_uiTools/RetryButton", "wait 3", "dump Canvas",
            }));

            Assert.DoesNotContain("[Exception]", output);
            string[] dumps = output.Split("\nCanvas (0,0)\n");
            // the tutorial's swaps broke ice (6 to break) and started the clock (45 s)
            Assert.Matches("_limitText \\(0,0\\) text=\"3\\d\"", output);
            Assert.Matches("targetNumText \\(0,0\\) text=\"[1-5]\"", output);
            // the continue offer: 15 more seconds for 6 jewels; the player has none
            string offer = dumps[dumps.Length - 4];
            Assert.Contains("BeforeLoseUIManagerGameObject(Clone)", offer);
            Assert.Contains("TaskTargetText (0,0) text=\"+15\"", offer);
            Assert.Contains("TextListUse1 (0,0) text=\"6\"", offer);
            Assert.Contains("TaskDescriptionText (0,0) text=\"宝石不足，是否前往购买？\"", dumps[dumps.Length - 3]);
            // giving up: the lose screen, whose retry opens level 2's ready screen again
            Assert.Contains("TaskDescriptionText (0,0) text=\"很遗憾，挑战失败\"", dumps[dumps.Length - 2]);
            Assert.Contains("GoToFightUIManagerGameObject(Clone)", dumps[dumps.Length - 1]);
            Assert.Contains("TipsNameText (0,0) text=\"第2关\"", dumps[dumps.Length - 1]);
        }
    
        /// <summary>A run whose guest account has the levels up to won (9 unless told) won, five of each tool and the heroine at level 2.</summary>
        static GameProcess Seasoned(TestServer server, int won = 9, short sceneMark = -1)
        {
            GameProcess game = server.Game();
            File.WriteAllText(Path.Combine(game.SaveFolder, "device-id.txt"), "level-test-device");
            lock (server.State.Sync)
            {
                Account a = server.State.LoginAccount("level-test-device", 0);
                a.HasData = true;
                a.DataVersion = 1;
                a.ClientKey = 7;
                a.Power = 5;
                a.Diamond = 40;
                a.SceneMark = sceneMark;
                a.ItemData = "5|5|5|5|5|5|5|5";
                a.HeroData = "0,2|1,0|2,0|3,0|4,0|0,2";
                for (int i = 1; i <= won; i++)
                {
                    a.Maps.Add(new MapRecord { MapId = i.ToString(), Star = 3, Score = 1000 });
                }
            }
            return game;
        }

        static string PlayLevel(string level, params string[] commands)
        {
            return PlayLevel(level, 9, commands);
        }

        static string PlayLevel(string level, int won, params string[] commands)
        {
            return PlayLevel(level, won, -1, commands);
        }

        /// <summary>sceneMark 1: the butterfly lock after level 8 already opened, so levels 9-20 show on the map.</summary>
        static string PlayLevel(string level, int won, short sceneMark, params string[] commands)
        {
            using var server = new TestServer();
            string output = Seasoned(server, won, sceneMark).Play(GameProcess.ToMapAsGuest.Concat(new[] { "tap Level_" + level, "wait 2" }).Concat(commands).ToArray());
            Assert.DoesNotContain("[Exception]", output);
            Assert.DoesNotContain("nothing to", output);
            return output;
        }

        /// <summary>The top objects of each board dump (SpawnPool) with their places.</summary>
        static string[] Boards(string output)
        {
            return output.Split("\nSpawnPool (0,0)\n").Skip(1)
                .Select(d => string.Join("\n", d.Split('\n').TakeWhile(l => l.StartsWith(" ")).Where(l => !l.StartsWith("   ")))).ToArray();
        }

        [Fact]
        public void Level_3_a_held_tile_stays_plain_a_hint_shows_and_a_popping_is_made_and_fired_next_to_crystal_and_snow()
        {
            string[] boards = Boards(PlayLevel("3", "click PlayButton", "wait 8",
                "tap -2.45,-1.9 1", "wait 6", "dump SpawnPool",   // a long press (no long tap in the released game), then idle
                "drag 0.35,0.2 down", "wait 4", "dump SpawnPool", // cell (4,6) down: a T of five c tiles
                "drag 0.35,-1.9 right", "wait 6", "dump SpawnPool")); // the popping into a row of c
            Assert.Contains("  tile_e(Clone) (-2.45,-1.9)", boards[0]);
            Assert.Contains("  eff-pipei(Clone)", boards[0]);
            Assert.Contains("  tile_c_bomb(Clone) (0.35,-1.9)", boards[1]);
            Assert.Contains("  snow_2(Clone) (1.75,-3.3)", boards[1]);
            // the popping blows twice and melts the snow next to it
            Assert.DoesNotContain("_bomb(Clone)", boards[2]);
            Assert.DoesNotContain("snow_2(Clone)", boards[2]);
        }

        [Fact]
        public void Each_obstacle_level_builds_and_its_obstacles_react_to_a_hit()
        {
            const string start = "click PlayButton";
            // Level 3: three d tiles in a row over fog and crystal: the fog goes, the crystal steps down.
            string[] boards = Boards(PlayLevel("3", start, "wait 8", "dump SpawnPool", "drag 0.35,-3.3 up", "wait 4", "dump SpawnPool"));
            Assert.Contains("  fog(Clone) (-0.35,-4)", boards[0]);
            Assert.DoesNotContain("fog(Clone) (-0.35,-4)", boards[1]);
            Assert.Contains("  crystal_2(Clone) (1.05,-4)", boards[1]);
            // Level 4: a match under the drop item lets it fall a row on its way to the exits.
            boards = Boards(PlayLevel("4", start, "wait 8", "dump SpawnPool", "drag 1.05,-1.55 up", "wait 4", "dump SpawnPool"));
            Assert.Contains("  drop_3(Clone) (1.75,-0.15)", boards[0]);
            Assert.Contains("  box_tools(Clone)", boards[0]);
            Assert.Contains("  dropPoint(Clone)", boards[0]);
            Assert.Contains("  drop_3(Clone) (1.75,-0.85)", boards[1]);
            // Level 5: a row of a tiles on ice (cell (7,3) up) breaks it; the monsters take their turn and move.
            boards = Boards(PlayLevel("5", start, "wait 8", "dump SpawnPool", "drag 2.1,-2.25 up", "wait 4", "dump SpawnPool"));
            Assert.Contains("  ice_1(Clone) (0.7,-1.55)", boards[0]);
            Assert.DoesNotContain("ice_1(Clone) (0.7,-1.55)", boards[1]);
            Assert.Contains("  monster_2(Clone) (-0.7,-3.65)", boards[0]);
            Assert.DoesNotContain("  monster_2(Clone) (-0.7,-3.65)", boards[1]);
            // Levels 6-8: the tool that clears every red tile hurts the boss (red is one of its colours) until it falls.
            foreach (string level in new[] { "6", "7", "8" })
            {
                string output = PlayLevel(level, start, "wait 8", "dump SpawnPool",
                    "click PropsButton_REMOVEONEKIND", "wait 1", "tap tile_a(Clone)", "wait 8", "dump SpawnPool", "dump PropsManager", "dump GameUiManager");
                Assert.Contains(level == "6" ? "text=\"12/12\"" : "text=\"15/15\"", output);
                Assert.Contains("NumText (0,0) text=\"4\"", output);
                string max = level == "6" ? "12" : "15";
                MatchCollection hp = Regex.Matches(output, "hp \\(.*\\) text=\"(\\d+)/" + max + "\"");
                Assert.True(output.Contains("bossdied(Clone)") || int.Parse(hp[hp.Count - 1].Groups[1].Value) < int.Parse(max), "level " + level);
                if (level != "8") continue;
                // On level 8 red is also the prism's first colour: its count (10 hits) goes down.
                Match prism = Regex.Match(output, "sprite=prism\n\\s+targetNumText \\(0,0\\) text=\"(\\d+)\"");
                Assert.True(int.Parse(prism.Groups[1].Value) < 10, prism.Value);
            }
        }

        /// <summary>Level 6's fixed rows (y 0-4) hold specials side by side, shapes for special matches, a P tile and ice as marks.</summary>
        [Fact]
        public void Level_6_two_specials_swapped_fire_together_and_a_tapped_P_tile_clears_its_ring()
        {
            // h (2,0) with v (3,0): a cross through (3,0) melts the ice at the row's end and up the column
            string[] boards = Boards(PlayLevel("6", "click PlayButton", "wait 8", "drag -0.7,-4 right", "wait 5", "dump SpawnPool"));
            Assert.Contains("  eff-hengxiaoF(Clone) (-0,-4)", boards[0]);
            Assert.Contains("  eff-shuxiaoF(Clone) (-0,-4)", boards[0]);
            Assert.DoesNotContain("ice_1(Clone) (2.1,-4)", boards[0]);
            Assert.DoesNotContain("ice_1(Clone) (-0,-1.9)", boards[0]);
            Assert.Contains("  ice_1(Clone) (-1.4,-1.9)", boards[0]);
            // the P tile (0,4) clears its ring (ice at (1,3)); then popping (5,4) onto popping (5,3): a 5x5 blast reaches (3,1)
            boards = Boards(PlayLevel("6", "click PlayButton", "wait 8", "tap -2.1,-1.2", "wait 5", "dump SpawnPool",
                "drag 1.4,-1.2 down", "wait 1", "dump SpawnPool"));
            Assert.DoesNotContain("tile_p(Clone)", boards[0]);
            Assert.DoesNotContain("ice_1(Clone) (-1.4,-1.9)", boards[0]);
            Assert.Contains("  ice_1(Clone) (-0,-3.3)", boards[0]);
            Assert.Contains("  eff-sifangxiaochuD(Clone)", boards[1]);
            Assert.DoesNotContain("ice_1(Clone) (-0,-3.3)", boards[1]);
            Assert.Contains("  ice_1(Clone) (2.1,-4)", boards[1]);
        }

        [Fact]
        public void Level_6_matches_of_four_five_and_six_make_h_rainbow_and_paint_and_the_back_key_pauses()
        {
            string output = PlayLevel("6", "click PlayButton", "wait 8",
                "drag 1.4,-3.3 right", "wait 4", "dump SpawnPool",   // e into (6,1): four e in column 6
                "drag 1.4,-2.6 left", "wait 4", "dump SpawnPool",    // a into (4,2): five a in column 4
                "drag -2.1,-2.6 right", "wait 4", "dump SpawnPool",  // d into (1,2): column 1 y1-4 and row 2 x1-3, bent
                "key Escape", "wait 1", "dump Canvas");
            string[] boards = Boards(output);
            Assert.Contains("  tile_e_h(Clone) (2.1,-4)", boards[0]);
            Assert.Contains("  tile_rainbow(Clone) (0.7,-4)", boards[1]);
            Assert.Contains("  tile_d_paint(Clone)", boards[2]);
            Assert.Contains("TipsNameText (0,0) text=\"设置\"", output.Substring(output.LastIndexOf("\nCanvas (0,0)\n")));
        }

        [Fact]
        public void Boosts_from_the_ready_screen_a_tapped_P_tile_and_the_heroines_skill_clear_tiles()
        {
            // level 5's ready screen first lends its trial heroine (level 1); level 7's shows and plays the chosen one (level 2)
            string output = PlayLevel("5", "click GoToFightUIManagerGameObject(Clone)/_uitools/BackButton", "wait 2", "tap Level_7", "wait 2",
                "click Tool_P", "click Tool_POWER", "wait 1", "click PlayButton", "wait 12", "dump SpawnPool",
                "tap tile_p(Clone)", "wait 8", "dump SpawnPool", "dump GameUiManager",
                "tap tile_skill(Clone)", "wait 1", "dump Canvas",
                "click TipsOfButtonOnUiManager(Clone)/_uiTools/PlayButton", "wait 8", "dump SpawnPool");
            string[] boards = Boards(output);
            // two P tiles from the boost; the tapped one clears its ring of tiles
            Assert.Equal(2, Regex.Matches(boards[0], "  tile_p\\(Clone\\)").Count);
            Assert.Single(Regex.Matches(boards[1], "  tile_p\\(Clone\\)"));
            // the power boost filled the skill: a skill tile, its tip, and a tap on "use" spends it
            Assert.Contains("  tile_skill(Clone)", boards[1]);
            Assert.Contains("TaskDescriptionText (0,210) text=\"技能：消除周围一片方块\"", output);
            Assert.DoesNotContain("tile_skill(Clone)", boards[2]);
            Assert.Contains("remove name === 01_SailorMoon , lvl = 2", output);
            // no move was spent
            Assert.Contains("_limitText (0,0) text=\"30\"", output);
        }

        /// <summary>
        /// Level 8 won for the first time (levels 1-7 won) with its 35 moves left: the tool on red breaks the prism, on green
        /// it fells the boss. The bonus turns the moves into specials (moves down, score up), then the success screen; the level is
        /// kept with its stars and score, level 9 is opened and on the map the lock past level 8 now asks to be tapped.
        /// </summary>
        [Fact]
        public void A_level_won_with_moves_left_spends_them_in_the_bonus_then_is_saved_and_opens_the_next()
        {
            using var server = new TestServer();
            GameProcess game = Seasoned(server, 7);
            string output = game.Play(FromTheStart(new[]
            {
                "click _nextButton", "wait 1", "click _nextButton", "wait 1", "dump LevelManager", // the map's words on the shop
                "tap Level_8", "wait 2", "click PlayButton", "wait 8", "click screenBtn", "wait 2", // the tutorial's one hint
                "click PropsButton_REMOVEONEKIND", "wait 1", "tap tile_a(Clone)", "wait 15",
                "click PropsButton_REMOVEONEKIND", "wait 1", "tap tile_c(Clone)",
            }, Enumerable.Repeat(new[] { "wait 15", "dump SettlementInfo" }, 5).SelectMany(c => c).ToArray(),
                new[] { "wait 15", "dump Canvas", "click PlayButton", "wait 8", "dump LevelManager" }));

            Assert.DoesNotContain("[Exception]", output);
            Assert.DoesNotContain("nothing to", output);
            var panels = output.Split("\nSettlementInfo (0,0)\n").Skip(1)
                .Select(d => (moves: int.Parse(Regex.Match(d, "limitNum \\(0,0\\) text=\"(\\d+)\"").Groups[1].Value),
                              score: int.Parse(Regex.Match(d, "score \\(0,0\\) text=\"(\\d+)\"").Groups[1].Value))).ToArray();
            // won (1000 points) on the tools alone, every move still there; then the bonus spends them all as the score grows
            Assert.Equal(35, panels[0].moves);
            Assert.True(panels[0].score >= 1000);
            Assert.InRange(panels[1].moves, 1, 34);
            Assert.Equal(0, panels.Last().moves);
            Assert.All(panels.Zip(panels.Skip(1)), p => Assert.True(p.Second.score > p.First.score && p.Second.moves <= p.First.moves));
            Assert.Contains("SuccessUIManagerGameObject(Clone)", output);
            Assert.Contains("TipsNameText (0,0) text=\"第8关\"", output);
            // the save: level 8 with 3 stars and the final score, level 9 open (stars@score@open, one Base64 entry a level)
            string[] levels = game.Saved("LevelInfo_").Split(',').Select(e => Encoding.UTF8.GetString(Convert.FromBase64String(e))).ToArray();
            Assert.Equal("3@" + panels.Last().score + "@1", levels[7]);
            Assert.Equal("0@0@1", levels[8]);
            // the success screen shows every digit of that score
            string shown = output.Substring(output.IndexOf("ImageForTextNums", output.IndexOf("SuccessUIManagerGameObject(Clone) (")));
            Assert.Equal(panels.Last().score.ToString(), string.Concat(Regex.Matches(shown.Remove(shown.IndexOf("GridLayoutGroup")), "num0(\\d)").Select(m => m.Groups[1].Value)));
            string[] maps = output.Split("\nLevelManager (0,0)\n").Skip(1).Select(d => d.Substring(d.IndexOf("Butterfly_1 ")))
                .Select(d => d.Substring(0, d.IndexOf("Level_1 "))).ToArray();
            Assert.DoesNotContain("_tapMeAnimation", maps[0]);
            Assert.Contains("_tapMeAnimation", maps[1]);
        }

        [Fact]
        public void Level_4_tiles_fall_through_the_portal_and_the_drop_tool_takes_the_drop_box()
        {
            string output = PlayLevel("4", "click PlayButton", "wait 8", "dump SpawnPool",
                "drag 2.45,-3.65 left", "wait 5", "dump SpawnPool",   // cell (7,1) left: three d in column 7, under the portal's exit (7,3)
                "click PropsButton_DROPBOX", "wait 1", "tap box_tools(Clone)", "wait 6", "dump SpawnPool", "dump GameUiManager", "dump PropsManager");
            string[] boards = Boards(output);
            // c, b, d stand above the entrance (7,5); after the match they stand under the exit, the hole (7,4) between stays empty
            Assert.Contains("  tile_c(Clone) (2.45,0.55)", boards[0]);
            Assert.Contains("  tile_b(Clone) (2.45,-0.15)", boards[0]);
            Assert.Contains("  tile_d(Clone) (2.45,-0.85)", boards[0]);
            Assert.Contains("  tile_c(Clone) (2.45,-2.25)", boards[1]);
            Assert.Contains("  tile_b(Clone) (2.45,-2.95)", boards[1]);
            Assert.Contains("  tile_d(Clone) (2.45,-3.65)", boards[1]);
            Assert.DoesNotContain("(2.45,-1.55)", boards[1]);
            // the drop tool takes the drop box off the board into the box bar; one of five tools used, no move
            Assert.Contains("  box_tools(Clone)", boards[1]);
            Assert.DoesNotContain("box_tools(Clone)", boards[2]);
            Assert.Contains("_boxImage (0,0) sprite=presentbox1", output);
            Assert.Contains("PropsButton_DROPBOX (0,0) sprite=icon_tool_dropbox [button]\n      NumText (0,0) text=\"4\"", output);
            Assert.Contains("_limitText (0,0) text=\"29\"", output);
        }

        [Fact]
        public void A_vine_freed_of_its_ice_is_collected_and_level_7s_boss_sets_demons_that_move_each_turn()
        {
            // Level 5: clearing every e tile melts the ice over the single vine (0,0): it goes, 2 vines of 3 are left.
            string output = PlayLevel("5", "click PlayButton", "wait 8", "dump SpawnPool",
                "click PropsButton_REMOVEONEKIND", "wait 1", "tap tile_e(Clone)", "wait 10", "dump SpawnPool", "dump GameUiManager");
            string[] boards = Boards(output);
            Assert.Contains("  vine_1(Clone) (-2.8,-4.35)", boards[0]);
            Assert.DoesNotContain("vine_1(Clone)", boards[1]);
            Assert.Contains("sprite=vine_1\n      targetNumText (0,0) text=\"2\"", output);
            // Level 7: the tutorial's two swaps and a third; on the third move the boss puts two demons on the board,
            // and on the next each takes another tile's place
            boards = Boards(PlayLevel("7", "click PlayButton", "wait 8", "drag 0,-1.55 up", "wait 5", "drag 0,-2.25 up", "wait 6",
                "drag -1.4,-3.65 up", "wait 8", "dump SpawnPool", "wait 12", "drag -1.4,-0.85 up", "wait 8", "dump SpawnPool"));
            Assert.Contains("  small_ghost(Clone) (0.7,-2.25)", boards[0]);
            Assert.Contains("  small_ghost(Clone) (2.1,-1.55)", boards[0]);
            Assert.Equal(2, Regex.Matches(boards[1], "  small_ghost\\(Clone\\)").Count);
            Assert.Contains("  small_ghost(Clone) (0,-4.35)", boards[1]);
            Assert.Contains("  small_ghost(Clone) (-0.7,-0.85)", boards[1]);
        }

        /// <summary>Level 5's lesson for a new player (levels 1-4 won), each step's shown swap taken: five in a row make a
        /// rainbow, the rainbow is swapped, six in a shape make a dye tile, the dye tile is swapped; then it is kept as seen.</summary>
        [Fact]
        public void Level_5s_lesson_is_followed_swap_by_swap_to_its_end()
        {
            using var server = new TestServer();
            GameProcess game = Seasoned(server, 4);
            string output = game.Play(GameProcess.ToMapAsGuest.Concat(new[]
            {
                "tap Level_5", "wait 2", "click PlayButton", "wait 8", "click screenBtn", "wait 1",
                "drag -1.4,0.55 down", "wait 5",    // cell (2,7) down: five d in row 6
                "drag -1.4,-0.15 down", "wait 5",   // the rainbow (2,6) with (2,5)
                "drag 0,-1.55 down", "wait 5",      // cell (4,4) down: six a, a row and a column meeting at (4,4)
                "dump SpawnPool", "drag 0,-1.55 down", "wait 5", "dump LeaderPlayer", "dump GameUiManager",
            }).ToArray());
            Assert.Contains("  tile_a_paint(Clone) (0,-1.55)", Boards(output)[0]);
            Assert.DoesNotContain("explianText", output.Substring(output.LastIndexOf("\nLeaderPlayer (0,0)\n")));
            Assert.Contains("_limitText (0,0) text=\"26\"", output);
            Assert.Contains("\"leader5\"", File.ReadAllText(Path.Combine(game.SaveFolder, "playerprefs.json")));
        }

        /// <summary>Level 5 with its lesson skipped (seed 119): the 13th swap kills the mask (monster_guard), and the tile it
        /// shrank, given back, completes a line without moving.</summary>
        [Fact]
        public void Level_5_a_tile_given_back_by_a_dying_mask_completes_its_line_and_play_goes_on()
        {
            string[] swaps =
            {
                "1.4,-2.25 right", "1.4,-4.35 right", "0.7,-2.95 right", "-1.4,-0.15 right", "0.7,0.55 right",
                "-2.8,-1.55 right", "-2.1,-1.55 up", "2.1,-2.25 right", "1.4,-0.15 right", "2.8,-0.85 up",
                "0,-2.25 up", "2.1,-0.15 right", "2.1,-0.85 up",
            };
            using var server = new TestServer();
            GameProcess game = Seasoned(server, 4);
            game.Settings["GAME_RANDOM_SEED"] = "119";
            string output = game.Play(GameProcess.ToMapAsGuest.Concat(new[] { "tap Level_5", "wait 2", "click PlayButton", "wait 8", "click skipBtn", "wait 2" })
                .Concat(swaps.SelectMany(s => new[] { "drag " + s, "wait 5" }))
                .Concat(new[] { "dump SpawnPool", "drag -1.4,-2.25 up", "wait 5", "dump GameUiManager" }).ToArray()); // cell (2,3) up: b in row 3
            Assert.DoesNotContain("monster_guard", Boards(output)[0]);
            // the line is cleared, so the next swap is taken: 17 moves left become 16
            Assert.Contains("_limitText (0,0) text=\"16\"", output);
        }

        [Fact]
        public void Level_8_cleared_f_tiles_send_their_charge_to_the_skill_button()
        {
            string[] boards = Boards(PlayLevel("8", "click PlayButton", "wait 8", "click PropsButton_REMOVEONEKIND", "wait 1", "tap tile_f(Clone)",
                "wait 4", "dump SpawnPool", "wait 0.25", "dump SpawnPool", "wait 0.25", "dump SpawnPool", "wait 0.25", "dump SpawnPool",
                "wait 3", "dump SpawnPool"));
            // the charge flies from the cleared f tiles to the skill button (0,0) and is taken in there
            float[][] orbs = boards.Select(b => Regex.Matches(b, "  eff-fentuowei\\(Clone\\) \\((-?[\\d.]+),(-?[\\d.]+)\\)")
                .Select(m => Math.Abs(float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture)) + Math.Abs(float.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture))).ToArray()).ToArray();
            Assert.Contains(orbs.SelectMany(o => o), d => d > 0.5f);
            Assert.Contains(orbs.SelectMany(o => o), d => d < 0.05f);
            Assert.Empty(orbs.Last());
        }

        /// <summary>Level 12's board (mapInfo/map_mode element12) holds no move: the game shows its banner and reshuffles it.</summary>
        [Fact]
        public void Level_12_a_board_with_no_move_is_reshuffled_into_one_that_has_a_move()
        {
            const string board = "LeveSceneMainControlGameobject(Clone)";
            string output = PlayLevel("12", 22, 1, "click PlayButton", "wait 5", "dump " + board, "wait 10", "dump " + board, "dump SpawnPool", "dump GameUiManager");
            string[] dumps = output.Split("\n" + board);
            Assert.Contains("refreshTran (0,-50)", dumps[1]);
            Assert.DoesNotContain("refreshTran", dumps[2]);
            // the same 42 tiles, now with a move: after a while the hint marks it; no move spent
            string tiles = Boards(output)[0];
            Assert.Equal(42, Regex.Matches(tiles, "  tile_[a-e]\\(Clone\\)").Count);
            Assert.Contains("  eff-pipei(Clone)", tiles);
            Assert.Contains("_limitText (0,0) text=\"20\"", output);
        }

        [Fact]
        public void Tools_bought_for_jewels_smash_a_tile_and_reshuffle_the_board()
        {
            const string buy = "click PurchseToolsUIManagerGameObject(Clone)/_uiTools/PlayButton", got = "click PurchseToolsShowGetUIManagerGameObject(Clone)/_uiTools/PlayButton";
            string output = PlayLevel("6", "click PlayButton", "wait 8", "dump SpawnPool",
                "click PropsButton_DESTORYELE", "wait 1", buy, "wait 1", got, "wait 1", "tap tile_a(Clone)", "wait 6", "dump SpawnPool",
                "click PropsButton_REFRESH", "wait 1", buy, "wait 1", "dump Canvas", got, "wait 1", "tap tile_a(Clone)", "wait 10", "dump SpawnPool");
            string[] boards = Boards(output);
            // the smash (20 jewels) takes the tapped tile
            Assert.Contains("  tile_a(Clone) (0.7,-3.3)", boards[0]);
            Assert.Contains("  eff_zhuanyin(Clone) (0.7,-3.3)", boards[1]);
            Assert.DoesNotContain("tile_a(Clone) (0.7,-3.3)", boards[1]);
            // the reshuffle (the last 20 jewels) puts the same tiles in other places
            Assert.Contains("PurchseToolsShowGetUIManagerGameObject(Clone) (0,0)\n    _uiTools (0,0)\n      TipsNameText (0,0) text=\"重新排列\"", output);
            Assert.Contains("TextListUse1 (0,0) text=\"0\"", output);
            string[][] tiles = boards.Skip(1).Select(b => b.Split('\n').Where(l => l.StartsWith("  tile_")).OrderBy(l => l).ToArray()).ToArray();
            Assert.Equal(tiles[0].Select(l => l.Remove(l.IndexOf(' ', 2))), tiles[1].Select(l => l.Remove(l.IndexOf(' ', 2))));
            Assert.NotEqual(tiles[0], tiles[1]);
        }
    }
}
