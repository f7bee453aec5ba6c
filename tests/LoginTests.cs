using Xunit;

namespace Tests
{
    // J1: log in. The game starts through GameFrame, loads, and enters the login stage.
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
            string output = GameRun.Play(GameRun.NewDataDir(), server, "wait 6");
            Assert.Contains("OnSDKLoginSuccess", output);
            Assert.Contains("(LoginRequest)", output);
            Assert.Contains("LoginResponse handlesuccess", output);
        }
    }
}
