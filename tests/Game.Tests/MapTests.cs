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
        /// <summary>A run whose guest account already has the given levels won (3 stars each) on the server.</summary>
        static GameProcess Seasoned(TestServer server, int levelsWon, int jewels = 0)
        {
            GameProcess game = server.Game();
            string device = "map-test-device";
            File.WriteAllText(Path.Combine(game.SaveFolder, "device-id.txt"), device);
            lock (server.State.Sync)
            {
                Account a = server.State.LoginAccount(device, 0);
                a.HasData = true;
                a.DataVersion = 1;
                a.ClientKey = 7;
                a.Power = 5;
                a.SceneMark = -1; // no butterfly lock opened yet
                a.Diamond = jewels;
                for (int i = 1; i <= levelsWon; i++)
                {
                    a.Maps.Add(new MapRecord { MapId = i.ToString(), Star = 3, Score = 1000 });
                }
            }
            return game;
        }

        /// <summary>A value of the save (a record is Base64 of "owner\u001Fvalue").</summary>
        static string Saved(GameProcess game, string key)
        {
            using var json = System.Text.Json.JsonDocument.Parse(File.ReadAllText(Path.Combine(game.SaveFolder, "playerprefs.json")));
            string record = System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(json.RootElement.GetProperty(key).GetProperty("v").GetString()));
            return record.Substring(record.IndexOf('\u001F') + 1);
        }

        static string Play(GameProcess game, params string[] commands)
        {
            string output = game.Play(GameProcess.ToMapAsGuest.Concat(commands).ToArray());
            Assert.DoesNotContain("Exception", output);
            return output;
        }

        [Fact]
        public void A_new_player_is_led_from_the_welcome_gift_to_the_ready_screen_of_level_1()
        {
            using var server = new TestServer();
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
            string[] dumps = output.Split("Canvas (0,0)");
            Assert.DoesNotContain("GoToFightUIManagerGameObject", dumps[dumps.Length - 2]);
            Assert.Contains("TipsNameText (0,0) text=\"第3关\"", dumps[dumps.Length - 1]);
            Assert.Contains("TaskTargetText (0,0) text=\"目标分数： 300\"", dumps[dumps.Length - 1]);
        }

        [Fact]
        public void Winning_the_last_level_before_a_free_lock_opens_its_area()
        {
            using var server = new TestServer();
            string output = Play(Seasoned(server, 4), "dump ButterflyForFirst_0");
            Assert.Contains("Level_8", output);
            using var other = new TestServer();
            output = Play(Seasoned(other, 3), "dump ButterflyForFirst_0");
            Assert.DoesNotContain("Level_5", output);
        }

        [Fact]
        public void Play_on_the_ready_screen_spends_energy_and_loads_the_level()
        {
            using var server = new TestServer();
            GameProcess game = Seasoned(server, 4);
            string output = Play(game, "tap Level_3", "wait 2", "click PlayButton", "wait 4", "dump");
            Assert.Contains("GameUiManager", output);
            Assert.DoesNotContain("MapUiManager", output);
            Assert.Equal("4", Saved(game, "EnegryInformationKey_"));
        }

        [Fact]
        public void The_first_gift_box_gives_hero_material_and_leads_to_levelling_the_hero_up()
        {
            using var server = new TestServer();
            string output = Play(Seasoned(server, 8), "click _nextButton", "wait 1", "tap Box_0", "wait 3", "dump Canvas",
                "click PlayButton", "wait 2", "click ItemOfRoleInformationForChose(Clone)", "wait 2", "dump Canvas");
            Assert.Contains("TaskDescriptionText (0,0) text=\"获得角色材料×1\"", output);
            Assert.Contains("_materialNumText (0,0) text=\"1/1\"", output);
            Assert.Contains("_nextLevelImage (0,0) sprite=Lv_2_2", output);
        }

        [Fact]
        public void The_collection_lists_the_collectibles_and_opens_one()
        {
            using var server = new TestServer();
            string output = Play(Seasoned(server, 4), "click CollectionButton", "wait 2", "click CollectionText0", "wait 2", "dump Canvas");
            Assert.Contains("CollectionText0 (0,0) text=\"爱心碎片\"", output);
            Assert.Contains("_descriptionText (0,0) text=\"用来提升角色等级\"", output);
        }

        [Fact]
        public void The_settings_switch_the_music_off()
        {
            using var server = new TestServer();
            string output = Play(Seasoned(server, 4), "click SettingButton", "wait 2", "click _musicButton", "wait 1", "dump Canvas");
            Assert.Contains("_musicButton (0,0) sprite=button_music_OFF [button]", output);
        }
    }
}
