using System.Threading.Tasks;
using Xunit;

namespace Tests
{
    // J11-J14: guild (union) over HTTP and the guild WebSocket, guild skills, guild battle, team gift box.
    public class GuildJobTests
    {
        const string TeamBtn = "tap UICamera/UICanvas/MainPanel/buttomPanel/teamBtn/icon";
        const string Panel = "UICamera/MainUI/TeamPanel/TeamPanel_Open(Clone)/middle";

        [Fact]
        public void TeamButtonShowsTheLockedGuildBelowItsOpenLevel()
        {
            using var server = new GameServer();
            var dir = GameRun.NewDataDir();
            GameRun.Play(dir, server, LevelJobTests.WinFirstLevel);
            var output = GameRun.Play(dir, server, "wait 6", TeamBtn, "wait 1", "show UICamera/MainUI/TeamPanel");
            Assert.Contains("TeamPanel_NoOpen(Clone)", output);
            Assert.DoesNotContain("OpenUnionRequest", output);
        }

        // A player at UNION_OPEN_LEVEL creates a guild; a second player joins it from the list while the
        // first is online, and the first sees the join in the guild chat (HTTP 1217/1205/1013/1244, WS 1242/1246/1203/1231/1237).
        [Fact(Skip = "needs two players at UNION_OPEN_LEVEL (5) with UNION_CREATE_COINS (1000): wins of levels 1-4, waiting for scripts that win levels 2-4")]
        public void TwoPlayersCreateJoinAndSeeTheJoinInGuildChat()
        {
            using var server = new GameServer();
            string a = GameRun.NewDataDir(), b = GameRun.NewDataDir();
            GameRun.Play(a, server, LevelJobTests.WinFirstLevel);
            GameRun.Play(b, server, LevelJobTests.WinFirstLevel);
            var created = GameRun.Play(a, server, "wait 5", TeamBtn, "wait 1", "tap " + Panel + "/noJoin/toggleGroup/createBtn",
                "type " + Panel + "/noJoin/CreatePart/teamDes/InputField Bees", "type " + Panel + "/noJoin/CreatePart/desDes/desInputField hello",
                "tap " + Panel + "/noJoin/CreatePart/createBtn", "wait 2");
            Assert.Contains("CtsUnionInfo", created);
            var leader = Task.Run(() => GameRun.Play(a, server, "wait 5", TeamBtn, "wait 12", "show " + Panel + "/join/ChatPart"));
            System.Threading.Thread.Sleep(6000);
            var joined = GameRun.Play(b, server, "wait 5", TeamBtn, "wait 1",
                "tap " + Panel + "/noJoin/TeamPart/ScrollView/Viewport/Content/GuildInfoRecord(Clone)/joinBtn", "wait 1",
                "tap UICamera/MainUI/GuildDetailInfoPanel/bg1/bgMiddle/joinBtn", "wait 2", "show UICamera/MainUI");
            Assert.Contains("GuildSkillTipPanel", joined);
            Assert.Matches("Player\\d+加入了公会", leader.Result);
        }
    }
}
