using Xunit;

namespace Game.Tests
{
    /// <summary>From the start: the logo scene goes on to the login screen by itself.</summary>
    public class BootTests
    {
        [Fact]
        public void The_logo_scene_leads_to_the_login_screen()
        {
            string output = new GameProcess().Play("wait 12", "dump");
            Assert.DoesNotContain("[Exception]", output);
            Assert.Contains("LoginManager", output);
            Assert.Contains("TourstAndChangeText (0,0) text=\"游客登录\"", output);
            Assert.Contains("LoginAndStartText (0,0) text=\"账号登录\"", output);
            Assert.DoesNotContain("LoadingManager", output);
        }
    }
}
