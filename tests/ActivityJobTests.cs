using Xunit;

namespace Tests
{
    // J8, J10, J15, J19-J23: activities, mail and tasks, reached from the main hall after level 1 is won.
    public class ActivityJobTests
    {
        const string Home = "UICamera/UICanvas/MainPanel/HomePanel/";
        const string Acts = Home + "activityBtns2/";

        [Fact]
        public void Sign7FirstDayIsSignedAndPaid()
        {
            const string rows = "UICamera/MainUI/Sign7Panel/Comp/Mask/Continter/rewardPart/Scroll View/Viewport/Content/";
            string output = GameRun.InHall("show UICamera/UICanvas/MainPanel/TopBasicPanel/diamond", "tap " + Acts + "sign7", "wait 1", "show " + rows + "GameObject[0]",
                "tap " + rows + "GameObject[0]/btnSign", "wait 2", "show " + rows.TrimEnd('/'),
                "tap UICamera/MainUITop/OpenRewardPanel/closeBtn", "wait 3", "show UICamera/UICanvas/MainPanel/TopBasicPanel/diamond");
            Assert.Contains("(DoSign7Request)", output);
            int after = output.LastIndexOf("Content\n");
            Assert.Matches("txtTitleSh \"第1天\"\\s+btnSigned", output.Substring(after));
            // The first day pays 100 diamonds.
            var counts = System.Text.RegularExpressions.Regex.Matches(output, "diamond\n  Icon\n  num\n    count \"(\\d+)\"");
            Assert.Equal(100, int.Parse(counts[counts.Count - 1].Groups[1].Value) - int.Parse(counts[0].Groups[1].Value));
        }

        [Fact]
        public void MailIsOpenedAndItsGiftPicked()
        {
            const string mail = "UICamera/MainUI/EmailPanel/mailPart/have/Scroll View/Viewport/Content/EmailRecord1(Clone)/";
            string output = GameRun.InHall("tap UICamera/UICanvas/MainPanel/buttomPanel/emailBtn", "wait 2", "show UICamera/MainUI/EmailPanel",
                "tap " + mail + "bg", "wait 1", "tap UICamera/MainUITop/EmailOpenPanel/getBtn", "wait 2", "show UICamera/MainUITop");
            Assert.Contains("titleTxt \"Welcome\"", output);
            Assert.Matches("剩余(29|30)天", output);
            Assert.Contains("contentTxt \"Welcome to the game! Here is a small gift.\"", output);
            Assert.Contains("(MailPickRequest)", output);
            Assert.Contains("txt [base_btn_txt_sc]", output);
            Assert.Contains("OpenRewardPanel", output);
        }

        [Fact]
        public void TurntableSpinsOnceAndCoolsDown()
        {
            string output = GameRun.InHall("tap " + Acts + "turntableBtn", "wait 1", "show UICamera/MainUI/TurntablePanel/bg0/turnTable",
                "tap UICamera/MainUI/TurntablePanel/lotteryBtn/btn", "wait 8", "show UICamera/MainUI/TurntablePanel", "show UICamera/MainUITop");
            int wheel = output.IndexOf("turnTable\n"), spin = output.IndexOf("(TurnTableLotteryRequest)");
            Assert.True(wheel >= 0 && spin > wheel, output);
            Assert.Equal(8, System.Text.RegularExpressions.Regex.Matches(output.Substring(wheel, spin - wheel), "icon \\[item_").Count);
            Assert.Contains("value \"1/10\"", output);
            Assert.Matches("cdDes \"剩余 00:[0-5]\\d\"", output);
            Assert.Contains("OpenRewardPanel", output);
        }

        [Fact]
        public void TaskPanelListsTheDailyTasks()
        {
            string output = GameRun.InHall("tap UICamera/UICanvas/MainPanel/buttomPanel/taskBtn", "wait 2", "show UICamera/MainUI");
            Assert.Contains("LimitedGameTaskPanel", output);
            Assert.Contains("des \"Clear 100 pieces\"", output);
            Assert.Contains("des \"Use 2 boosters before levels\"", output);
        }

        [Fact]
        public void StarTournamentButtonOpensItsPanelAndItsHelpWithTheRankRewards()
        {
            string output = GameRun.InHall("tap " + Acts + "starTournament", "wait 2", "show UICamera/MainUI", "tap UICamera/MainUI/StarTournamentPanel/bg2/help",
                "wait 1", "show UICamera/MainUI/StarChangllgeInfoPanel", "tap UICamera/MainUI/StarChangllgeInfoPanel/bg/closeBtn", "wait 1", "show UICamera/MainUI");
            Assert.Contains("Activity_List_Request", output);
            Assert.DoesNotContain("tap: ", output);
            // The known user is first with level 1's stars; the help lists the rewards by rank (ConfActReward).
            Assert.Contains("rankImage1 [guide_icon_1]\n              name \"Player", output);
            Assert.Contains("Rank \"第 1 名\"\n                Reward\n                  Image [p_diamod]\n                  Bg\n                    value \"300\"", output);
            Assert.Contains("Rank \"第 3 名\"", output);
            Assert.DoesNotContain("StarChangllgeInfoPanel", output.Substring(output.LastIndexOf("\nMainUI\n")));
        }

        [Fact]
        public void CollectStarsAndStarBoxesShowTheStarCounts()
        {
            string output = GameRun.InHall("tap " + Home + "activityBtns/collectStarsBtn", "wait 1", "show UICamera/MainUI", "key escape", "wait 1",
                "tap " + Home + "activityBtns/starBoxesBtn", "wait 1", "show UICamera/MainUI");
            Assert.Contains("CollectStarsPanel", output);
            Assert.Contains("Text \"1-6关\"", output);
            Assert.Contains("StarBoxesPanel", output);
            Assert.Contains("(StageStarAwardOpenRequest)", output);
        }

        [Fact]
        public void CakeTowerShowsTheWeeksStreakSteps()
        {
            string output = GameRun.InHall("tap " + Acts + "cakeTowerBtn", "wait 1", "show UICamera/MainUI");
            Assert.Contains("CakeTowerPanel", output);
            Assert.Matches("leftTime \"\\S+\"", output);
            Assert.Contains("des \"连胜", output);
        }

        [Fact]
        public void FruitPartyShowsTheServersRewardTiers()
        {
            string output = GameRun.InHall("tap " + Acts + "fruitPartyBtn", "wait 1", "show UICamera/MainUI");
            Assert.Contains("FruitPartyPanel", output);
            Assert.Contains("des \"连胜1关\"", output);
            Assert.Contains("des \"连胜3关\"", output);
            Assert.Contains("des \"连胜5关\"", output);
        }
    }
}
