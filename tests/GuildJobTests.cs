using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace Tests
{
    // Guild (union) over HTTP and the guild WebSocket, guild skills, guild battle, team gift box.
    public class GuildJobTests
    {
        const string TeamBtn = "tap UICamera/UICanvas/MainPanel/buttomPanel/teamBtn/icon";
        const string Panel = "UICamera/MainUI/TeamPanel/TeamPanel_Open(Clone)/middle";
        const string Acts = "UICamera/UICanvas/MainPanel/HomePanel/activityBtns2";

        /// <summary>Input lines that take a new user out of level 1 unwon (settings, quit, close): the hall at level 1.</summary>
        static readonly string[] QuitFirstLevel =
        {
            "wait 8", "tap UICamera/UICanvas/GamePlayPanel/GamePlay/Cells/CellItem(Clone)[44]/Render", "wait 2",
            "tap UICamera/Tutorial/TutorialPanel/TutorialForcePart(Clone)/receiveImage", "wait 1",
            "tap UICamera/UICanvas/GamePlayPanel/UILayer/BottomPanel/settingPanel/setting", "wait 1",
            "tap UICamera/UICanvas/GamePlayPanel/UI2/settingPanel/items/Setting3", "wait 1",
            "tap UICamera/UICanvas/GamePlayPanel/UI2/settingPanel/exit/bgMiddle/sureBtn", "wait 6",
            "tap UICamera/UI2/LoseClearPanel/bg/normalClosedBtn", "wait 6",
        };

        /// <summary>Lines that, in the hall, create a guild of this name from the team panel, which then shows the guild.</summary>
        static string[] Create(string name) => new[]
        {
            "wait 5", TeamBtn, "wait 1", "tap " + Panel + "/noJoin/toggleGroup/createBtn",
            "type " + Panel + "/noJoin/CreatePart/teamDes/InputField " + name, "type " + Panel + "/noJoin/CreatePart/desDes/desInputField hello",
            "tap " + Panel + "/noJoin/CreatePart/createBtn", "wait 2",
        };

        static string LeaderPlays(string name, params string[] lines)
        {
            using var server = new GameServer();
            string dir = GameRun.KnownUser(server);
            return GameRun.Play(dir, server, Create(name).Concat(lines).ToArray());
        }

        // Below its open level the team button shows the locked guild; at level 20 a one-time tip points at it.
        [Fact]
        public void TeamButtonShowsTheLockedGuildBelowItsOpenLevel()
        {
            using var server = new GameServer();
            string dir = GameRun.NewDataDir();
            var output = GameRun.Play(dir, server, QuitFirstLevel.Concat(new[] { TeamBtn, "wait 1", "show UICamera/MainUI/TeamPanel" }).ToArray());
            Assert.Contains("Level2Stage OnEnterStage", output);
            Assert.Contains("TeamPanel_NoOpen(Clone)", output);
            Assert.DoesNotContain("OpenUnionRequest", output);
            // At level 20 the hall, once its bulletin and weekly sign-in are closed, points at the team button; a tap closes
            // the tip, the button opens the guild, and the tip does not come again.
            HallJobTests.SetLevel(dir, 20);
            const string layer = "UICamera/UICanvas/MainPanel/TutorialLayer";
            var tutorial = GameRun.Play(dir, server, "wait 6", "tap UICamera/MainUI/BulletinPanel/closedBtn", "wait 3",
                "tap UICamera/MainUI/WeekSignPanel/Bg/btnClose", "wait 2", "show " + layer, "tap " + layer + "/TutorialPanel/TutorialForcePart(Clone)/receiveImage",
                "wait 1", "show " + layer, TeamBtn, "wait 1", "show UICamera/MainUI/TeamPanel");
            Assert.DoesNotContain("tap: ", tutorial);
            Assert.Contains("TutorialBlackMaskGoal(Clone) [icon_team]", tutorial);
            Assert.Contains("Tutorial_Unlock_Guild", tutorial);
            Assert.Contains("TeamPanel_Open(Clone)", tutorial);
            Assert.DoesNotContain("TutorialForcePart", tutorial.Substring(tutorial.LastIndexOf("\nTutorialLayer\n")));
            Assert.DoesNotContain("Tutorial_Unlock_Guild", GameRun.Play(dir, server, "wait 6", "show " + layer));
        }

        // A player who has just won level 1 creates a guild; a second joins it from the list while the
        // first is online, and the first sees the join in the guild chat (HTTP 1217/1205/1013/1244, WS 1242/1246/1203/1231/1237).
        [Fact]
        public void TwoPlayersCreateJoinAndSeeTheJoinInGuildChat()
        {
            using var server = new GameServer();
            string a = GameRun.NewDataDir(), b = GameRun.NewDataDir();
            Task.WaitAll(Task.Run(() => GameRun.Play(a, server, LevelJobTests.WinFirstLevel)), Task.Run(() => GameRun.Play(b, server, LevelJobTests.WinFirstLevel)));
            // The level raised on the create tab goes back to the opening level when the tab is opened again, so a level-2 player can join.
            var create = Create("Bees").ToList();
            create.InsertRange(create.IndexOf("tap " + Panel + "/noJoin/toggleGroup/createBtn") + 1, new[] { "tap " + Panel + "/noJoin/CreatePart/levelDes/rightBtn",
                "tap " + Panel + "/noJoin/toggleGroup/searchBtn", "wait 1", "tap " + Panel + "/noJoin/toggleGroup/createBtn" });
            var created = GameRun.Play(a, server, create.ToArray());
            Assert.Contains("CtsUnionInfo", created);
            var leader = Task.Run(() => GameRun.Play(a, server, "wait 5", TeamBtn, "wait 12", "show " + Panel + "/join/ChatPart",
                "tap " + Panel + "/join/toggleGroup/rankBtn", "wait 1.5", "show " + Panel + "/join/RankPart"));
            System.Threading.Thread.Sleep(6000);
            var joined = GameRun.Play(b, server, "wait 5", TeamBtn, "wait 1",
                "tap " + Panel + "/noJoin/TeamPart/ScrollView/Viewport/Content/GuildInfoRecord(Clone)/joinBtn", "wait 1",
                "tap UICamera/MainUI/GuildDetailInfoPanel/bg1/bgMiddle/joinBtn", "wait 2", "show UICamera/MainUI", "wait 3",
                "show UICamera/UICanvas/MainPanel/TopBasicPanel/coin");
            // A plain join asks for no skill, so none is said to be received.
            Assert.DoesNotContain("GuildSkillTipPanel", joined);
            // The first join's 100 coins fly into the top bar, all of them (200 + 100).
            Assert.Contains("\"300\"", joined.Substring(joined.LastIndexOf("\ncoin\n")));
            Assert.Matches("Player\\d+加入了公会", leader.Result);
            // The rank tab lists the guilds the server ranks (HTTP 1266).
            Assert.Matches("row0\\s+bg\\s+rank\\s+name \"Bees\"", leader.Result);
        }

        // Guild lives (WS 1220, 1214): the leader asks in the chat, which then counts down the cooldown, and the mail
        // panel's lives tab offers no ask meanwhile; a member helps once for 10 coins, a second help is refused; the
        // asker's lives tab lists the helper, and a collect at full lives is refused.
        [Fact]
        public void AMemberAsksTheGuildForLivesAndAnotherHelps()
        {
            using var server = new GameServer();
            string a = GameRun.NewDataDir(), b = GameRun.NewDataDir();
            Task.WaitAll(Task.Run(() => GameRun.Play(a, server, LevelJobTests.WinFirstLevel)), Task.Run(() => GameRun.Play(b, server, LevelJobTests.WinFirstLevel)));
            string chat = Panel + "/join/ChatPart", lives = "UICamera/MainUI/EmailPanel/lifePart";
            string[] livesTab = { "wait 1", "tap UICamera/UICanvas/MainPanel/buttomPanel/emailBtn", "wait 2", "tap UICamera/MainUI/EmailPanel/frame/lifeBtn", "wait 1", "show " + lives };
            var asked = GameRun.Play(a, server, Create("Bees").Concat(new[] { "tap " + chat + "/askLives", "wait 2", "show " + chat + "/askLives",
                "tap UICamera/MainUI/TeamPanel/TeamPanel_Open(Clone)/closeBtn" }).Concat(livesTab).ToArray());
            Assert.Contains("time \"59分钟 \"", asked);
            Assert.Contains("lifePart\n  noHave", asked);
            Assert.DoesNotContain("askBtn", asked);
            string help = "tap " + chat + "/ScrollView/Viewport/Content/ChatMemberRecord(Clone)[0]/helpGo/helpBtn";
            var helped = GameRun.Play(b, server, "wait 5", TeamBtn, "wait 1",
                "tap " + Panel + "/noJoin/TeamPart/ScrollView/Viewport/Content/GuildInfoRecord(Clone)/joinBtn", "wait 1",
                "tap UICamera/MainUI/GuildDetailInfoPanel/bg1/bgMiddle/joinBtn", "wait 4", help, "wait 3", "show " + chat,
                "show UICamera/UICanvas/MainPanel/TopBasicPanel/coin", help, "wait 0.5", "show UICamera/UICanvas/SimpleTipPanel");
            Assert.DoesNotContain("tap: ", helped);
            Assert.Matches("name \"Player\\d+\"\\s+helpBtn\\s+progressBg\\s+progress\\s+value \"1/5\"", helped);
            // 200 + the first join's 100 + the help's 10.
            Assert.Contains("count \"310\"", helped);
            Assert.Contains("Text \"UNION_HELP_MAX\"", helped);
            var collected = GameRun.Play(a, server, livesTab.Concat(new[] { "tap " + lives + "/have/getAllBtn", "wait 0.5", "show UICamera/UICanvas/SimpleTipPanel" }).Prepend("wait 5").ToArray());
            Assert.Matches("CoinRecord1\\(Clone\\)\\s+nameTxt \"Player\\d+\"", collected);
            Assert.Contains("Text \"LIVE_FULL\"", collected);
        }

        // The skill tab shows the server's skill (duration, cooldown); receiving it starts the cooldown the
        // claim button counts down, and a second claim is refused by the server (UNION_SKILL_CD_ERROR 1229).
        // Started again, the hall loads the player's skills (HTTP 1264): the countdown goes on and the skill's
        // rocket is thrown into level 2.
        [Fact]
        public void GuildSkillIsReceivedOnceAndThenCoolsDown()
        {
            using var server = new GameServer();
            string dir = GameRun.KnownUser(server);
            string skill = Panel + "/join/SkillPart", skillTab = "tap " + Panel + "/join/toggleGroup/skillBtn";
            var output = GameRun.Play(dir, server, Create("Bees").Concat(new[] { skillTab, "wait 1", "show " + skill + "/ScrollView",
                "tap " + skill + "/btnGet", "wait 1", "show UICamera/MainUI/GuildSkillTipPanel", "tap UICamera/MainUI/GuildSkillTipPanel/closeBtn", "wait 1",
                TeamBtn, "wait 1", skillTab, "wait 1.5", "show " + skill + "/btnGet",
                "tap " + skill + "/btnGet", "wait 0.5", "show UICamera/UICanvas/SimpleTipPanel" }).ToArray());
            Assert.Contains("txtValue \"1小时\"", output);
            Assert.Contains("txtValue \"4小时\"", output);
            Assert.Contains("tip1 \"GuildSkill_Get_1 Rocket 60 Rocket\"", output);
            Assert.Matches("btnGet \\[base_btn_hui01\\]\\s+Image\\s+Text \"0?3:59:", output);
            Assert.Contains("Text \"UNION_SKILL_CD_ERROR\"", output);
            var again = GameRun.Play(dir, server, "wait 8", TeamBtn, "wait 1", skillTab, "wait 1.5", "show " + skill + "/btnGet",
                "tap UICamera/MainUI/TeamPanel/TeamPanel_Open(Clone)/closeBtn", "wait 1", "tap UICamera/UICanvas/MainPanel/HomePanel/LevelButton/levelBtn/levelBtn", "wait 2",
                "tap UICamera/MainUITop/PreparePlayPanel/playBtnEffect/playBtn", "wait 9",
                // Level 2's item-envelope tutorial: the highlighted cell, then the piggy-bank panel is closed.
                "tap UICamera/UICanvas/GamePlayPanel/GamePlay/Cells/CellItem(Clone)[25]/Render", "wait 2", "tap UICamera/UICanvas/ChuXuHongBaoPanel/root/Close", "wait 1.8",
                "show UICamera/UICanvas/GamePlayPanel/GamePlay");
            Assert.Contains("UserUnionSkillRequest", again);
            Assert.Matches("btnGet \\[base_btn_hui01\\]\\s+Image\\s+Text \"0?3:5\\d:", again);
            Assert.Contains("RocketItem(Clone)", again);
        }

        // The weekly guild battle button opens the ranking of unions with members, the own union with its rank reward.
        [Fact]
        public void GuildBattleButtonShowsTheUnionsRankAndReward()
        {
            const string setting = "UICamera/MainUI/SettingPanel";
            var output = LeaderPlays("Bees", "tap UICamera/MainUI/TeamPanel/TeamPanel_Open(Clone)/closeBtn", "wait 1",
                "tap " + Acts + "/guildBattleBtn", "wait 1", "show UICamera/MainUI/GuildBattlePanel/WScrollView",
                // After a switch of account the ranking is loaded again into the emptied lists.
                "tap UICamera/MainUI/GuildBattlePanel/btnClose", "wait 0.5", "tap UICamera/UICanvas/MainPanel/TopBasicPanel/setting", "wait 0.5",
                "tap " + setting + "/swichAccountBg", "wait 0.3", "tap " + setting + "/remindTip/bgMiddle/confirmBtn", "wait 6",
                "tap " + Acts + "/guildBattleBtn", "wait 1", "show UICamera/MainUI/GuildBattlePanel/WScrollView");
            Assert.Contains("UnionBattleWRankRequest", output);
            Assert.Matches("row0\\s+rank\\s+rankImage1 \\[txt_rank_01\\]\\s+name \"Bees\"", output);
            Assert.Matches("reward\\s+bg \\[item_10\\]\\s+Number\\s+value \"500\"", output);
            string again = output.Substring(output.IndexOf("DataBase Closed"));
            Assert.DoesNotContain("Exception", again);
            Assert.Matches("row0\\s+rank\\s+rankImage1 \\[txt_rank_01\\]\\s+name \"Bees\"", again);
        }

        // The daily team gift box button opens the union's box: its name, the stars collected of the target, the time left.
        // With stars won today the member has a rank, and the box opens on its ranked members (TeamGiftBoxRankPanel).
        [Fact]
        public void TeamGiftBoxButtonShowsTheUnionsBox()
        {
            using var server = new GameServer();
            string dir = GameRun.KnownUser(server);
            var output = GameRun.Play(dir, server, Create("Bees").Concat(new[] { "tap UICamera/MainUI/TeamPanel/TeamPanel_Open(Clone)/closeBtn", "wait 1",
                "tap " + Acts + "/teamGiftBoxBtn", "wait 1", "show UICamera/MainUI/TeamGiftBoxPanel/hasTeam/TeamPart/bg" }).ToArray());
            Assert.Contains("CtsUnionBoxOpenUi", output);
            Assert.Contains("teamName \"Bees\"", output);
            Assert.Contains("Text \"0/10\"", output);
            // The box ends at midnight; its last hour drops the hours (UITool.FormatTimeLeft).
            Assert.Matches("timeDes\\s+value \"(\\d\\d:)?\\d\\d:\\d\\d\"", output);
            // Level 2 won by taps with 3 stars in the guild: back in the hall (its bulletin closed) the button shows the rank, and the box ranks the player first.
            const string cells = "UICamera/UICanvas/GamePlayPanel/GamePlay/Cells/CellItem(Clone)";
            var won = GameRun.Play(dir, server, new[] { "wait 6", "tap UICamera/UICanvas/MainPanel/HomePanel/LevelButton/levelBtn/levelBtn", "wait 2",
                "tap UICamera/MainUITop/PreparePlayPanel/playBtnEffect/playBtn", "wait 9", "tap " + cells + "[25]/Render", "wait 2", "tap UICamera/UICanvas/ChuXuHongBaoPanel/root/Close", "wait 1" }
                .Concat(new[] { 3, 0, 35, 0, 30, 0, 1, 19, 33, 26, 12 }.SelectMany(n => new[] { "tap " + cells + "[" + n + "]/Render", "wait 1" }))
                .Concat(new[] { "wait 2", "tap UICamera/UICanvas/GamePlayPanel/UILayer/SkipPanel", "wait 8", "tap UICamera/UICanvas/WinClearPanel/normalPart/bg/GameOver/sureBtn",
                "wait 8", "tap UICamera/MainUI/BulletinPanel/closedBtn", "wait 3", "show " + Acts + "/teamGiftBoxBtn" }).ToArray());
            Assert.DoesNotContain("tap: ", won);
            Assert.Contains("icon [icon_gift03]\n        nums\n          GameObject [txt_icon_01]", won);
            var ranked = GameRun.Play(dir, server, "wait 8", "tap " + Acts + "/teamGiftBoxBtn", "wait 1", "show UICamera/MainUI/TeamGiftBoxPanel/hasTeam/TeamPart");
            Assert.DoesNotContain("tap: ", ranked);
            Assert.Contains("Text \"3/10\"", ranked);
            Assert.Matches("GuildMemberRecord\\(Clone\\)\\s+bg \\[base_item_02\\]\\s+rank\\s+rankImage1 \\[guide_icon_1\\]\\s+name \"Player\\d+\"\\s+star\\s+Number\\s+value \"3\"", ranked);
        }
    }
}
