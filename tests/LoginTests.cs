using Xunit;

namespace Tests
{
    // Log in. The game starts through GameFrame, loads, and enters the login stage.
    public class LoginTests
    {
        [Fact]
        public void NewUserWithoutServerSeesTheBadServerTip()
        {
            string output = GameRun.Play(GameRun.NewDataDir(), null, "wait 4", "show UICamera/UICanvas");
            Assert.Contains("loginstage start", output);
            Assert.Contains("NetTipPanel", output);
            Assert.Contains("\"LOGIN_BAD_SERVER\"", output);
        }

        [Fact]
        public void NewUserSignsInAndTheLoginBatchIsAnswered()
        {
            using var server = new GameServer();
            string dir = GameRun.NewDataDir();
            string output = GameRun.Play(dir, server, "wait 6");
            Assert.Contains("OnSDKLoginSuccess", output);
            Assert.Contains("(LoginRequest)", output);
            Assert.Contains("LoginResponse handlesuccess", output);
            // Started again before level 1 is won, the login's bag sync is answered on the way into the level.
            string again = GameRun.Play(dir, server, "wait 6");
            Assert.Contains("Get_All_Bag_Response handlesuccess", again);
            Assert.DoesNotContain("请求异常", again);
        }
    }
}
