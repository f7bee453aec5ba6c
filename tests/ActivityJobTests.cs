using System.Linq;
using Xunit;

namespace Tests
{
    // Activities, mail and tasks, reached from the main hall after level 1 is won.
    public class ActivityJobTests
    {
        const string Home = "UICamera/UICanvas/MainPanel/HomePanel/";
        const string Acts = Home + "activityBtns2/";

        const string CloseBulletin = "tap UICamera/MainUI/BulletinPanel/closedBtn"; // from level 3, once a day
        internal const string CloseSign7 = "tap UICamera/MainUI/Sign7Panel/Comp/Mask/Continter/Bg/btnClose"; // from level 3 while it has a reward, once a day

        [Fact]
        public void Sign7OpensAtLevel3AndItsFirstDayIsSignedAndPaidAndItsTutorialEntersLevel3()
        {
            const string rows = "UICamera/MainUI/Sign7Panel/Comp/Mask/Continter/rewardPart/Scroll View/Viewport/Content/";
            const string diamond = "show UICamera/UICanvas/MainPanel/TopBasicPanel/diamond";
            using var server = new GameServer();
            string dir = GameRun.KnownUser(server);
            // At level 2 the server refuses the 7-day sign-in (open at 3) and the turntable (open at 4): neither button shows.
            string low = GameRun.Play(dir, server, "wait 8", "show " + Acts.TrimEnd('/'));
            Assert.Contains("ErrorCode : 1131", low);
            string buttons = low.Substring(low.IndexOf("activityBtns2\n"));
            Assert.Contains("cakeTowerBtn", buttons);
            Assert.DoesNotContain("sign7", buttons);
            Assert.DoesNotContain("turntableBtn", buttons);
            // At level 3 the sign-in opens by itself on the day's first hall entry, and its one-time tutorial takes the player into the level once the reward is closed.
            GameRun.WonLevelsBelow(dir, 3);
            string output = GameRun.Play(dir, server, "wait 8", CloseBulletin, "wait 1", diamond,
                "wait 2", "show " + rows.TrimEnd('/'), "tap " + rows + "row0/btnSign", "wait 2",
                "show " + rows.TrimEnd('/'), "tap UICamera/MainUITop/OpenRewardPanel/closeBtn", "wait 12");
            output += GameRun.Play(dir, server, "wait 6", diamond, "show UICamera/MainUI");
            Assert.DoesNotContain("Sign7Panel", output.Substring(output.LastIndexOf("\nMainUI\n")));
            Assert.DoesNotContain("tap: ", output);
            Assert.Contains("(DoSign7Request)", output);
            // Each day's row shows its reward: day 2 a booster (item 2), day 7 two of item 7.
            Assert.Contains("row1\n    parent\n      item0\n        iconBg\n          icon [item_2]\n        countBg\n          count \"1\"", output);
            Assert.Contains("icon [item_7]\n        countBg\n          count \"2\"\n    bg [xinshou_bg_list02]\n    txtTitleSh \"第7天\"", output);
            Assert.Matches("txtTitleSh \"第1天\"\\s+btnSigned", output.Substring(output.LastIndexOf("Content\n")));
            Assert.Contains("name=3, life=", output);
            Assert.DoesNotContain("Exception", output);
            // The first day pays 100 diamonds.
            var counts = System.Text.RegularExpressions.Regex.Matches(output, "diamond\n  Icon\n  num\n    count \"(\\d+)\"");
            Assert.Equal(100, int.Parse(counts[counts.Count - 1].Groups[1].Value) - int.Parse(counts[0].Groups[1].Value));
        }

        [Fact]
        public void WeekSignShowsWhenTheSign7PeriodIsOverAndPaysDayOneOnce()
        {
            const string week = "UICamera/MainUI/WeekSignPanel";
            // The operator's 7-day sign-in period set to 0 days: it is over at once and the weekly sign-in opens (level 4).
            using var server = new GameServer(("GAME_SERVER_SIGN7_DAYS", "0"));
            string dir = GameRun.KnownUser(server);
            GameRun.WonLevelsBelow(dir, 4);
            string[] open = { "tap " + Acts + "signWeek", "wait 1", "show " + week + "/Bg" };
            // It opens by itself on the day's first hall entry, after the welfare gift.
            string output = GameRun.Play(dir, server, "wait 8", CloseBulletin, "wait 1", "tap UICamera/MainUITop/WelfareGiftPanel/closeBlackBg", "wait 3", "show " + week + "/Bg",
                "tap " + week + "/Bg/btnState/canGet", "wait 2", "show UICamera/MainUITop");
            Assert.DoesNotContain("tap: ", output);
            // Day 1 of ConfWeekLeiJiSign (50 coins) is the one to claim, and is paid.
            Assert.Contains("SignItem1\n      MainAwardItem\n        icon [item_1]\n        count \"50\"\n      CanGet", output);
            Assert.Contains("(WeekSignAwardRequest)", output);
            Assert.Contains("icon [item_1]\n          countBg\n            count \"50\"", output.Substring(output.LastIndexOf("MainUITop\n")));
            // Started again the same day: day 1 is taken and there is nothing to claim.
            string again = GameRun.Play(dir, server, new[] { "wait 8" }.Concat(open).ToArray());
            string panel = again.Substring(again.IndexOf("\nBg\n"));
            Assert.Contains("count \"50\"\n      AlreadyGet", panel);
            Assert.Contains("btnState\n  btnState2\n  btnClose\n  AlreadyGet", panel);
        }

        [Fact]
        public void MailIsOpenedAndItsGiftPicked()
        {
            const string mail = "UICamera/MainUI/EmailPanel/mailPart/have/Scroll View/Viewport/Content/EmailRecord1(Clone)/";
            string output = GameRun.InHall("tap UICamera/UICanvas/MainPanel/buttomPanel/emailBtn", "wait 2", "show UICamera/MainUI/EmailPanel",
                "tap " + mail + "bg", "wait 1", "tap UICamera/MainUITop/EmailOpenPanel/getBtn", "wait 2", "show UICamera/MainUITop",
                "tap UICamera/MainUITop/OpenRewardPanel/closeBtn", "tap UICamera/MainUITop/EmailOpenPanel/Mail/Email/mask/page/closeBtn", "wait 1",
                // The one-key claim finds nothing left to pick; then the picked mail is opened and deleted.
                "tap UICamera/MainUI/EmailPanel/mailPart/have/getAllBtn", "wait 2", "tap " + mail + "bg", "wait 1",
                "tap UICamera/MainUITop/EmailOpenPanel/getBtn", "wait 2", "show UICamera/MainUI/EmailPanel/mailPart");
            Assert.DoesNotContain("tap: ", output);
            Assert.Contains("titleTxt \"Welcome\"", output);
            Assert.Matches("剩余(29|30)天", output);
            Assert.Contains("contentTxt \"Welcome to the game! Here is a small gift.\"", output);
            Assert.Contains("(MailPickRequest)", output);
            Assert.Contains("txt [base_btn_txt_sc]", output);
            Assert.Contains("OpenRewardPanel", output);
            Assert.Contains("(MailOneKeyRequest)", output);
            Assert.Contains("(MailRemoveRequest)", output);
            // Deleted, the mail leaves the list.
            Assert.StartsWith("\nmailPart\n  noHave\n", output.Substring(output.LastIndexOf("\nmailPart\n")));
        }

        [Fact]
        public void TurntableSpinsOnceAndCoolsDown()
        {
            using var server = new GameServer();
            string dir = GameRun.KnownUser(server);
            GameRun.WonLevelsBelow(dir, 4);
            string output = GameRun.Play(dir, server, "wait 8", CloseBulletin, "wait 1", "tap UICamera/MainUITop/WelfareGiftPanel/closeBlackBg", "wait 3", CloseSign7, "wait 1", "tap " + Acts + "turntableBtn", "wait 1", "show UICamera/MainUI/TurntablePanel/bg0/turnTable",
                "tap UICamera/MainUI/TurntablePanel/lotteryBtn/btn", "wait 8", "show UICamera/MainUI/TurntablePanel", "show UICamera/MainUITop",
                "tap UICamera/MainUITop/OpenRewardPanel/closeBtn", "wait 1", "tap UICamera/MainUI/TurntablePanel/adLotteryBtn", "wait 3");
            int wheel = output.IndexOf("turnTable\n"), spin = output.IndexOf("(TurnTableLotteryRequest)");
            Assert.True(wheel >= 0 && spin > wheel, output);
            Assert.Equal(8, System.Text.RegularExpressions.Regex.Matches(output.Substring(wheel, spin - wheel), "icon \\[item_").Count);
            Assert.Contains("value \"1/10\"", output);
            Assert.Matches("cdDes \"剩余 00:[0-5]\\d\"", output);
            Assert.Contains("OpenRewardPanel", output);
            // In the cooldown the ad button takes no tap, and no second spin is asked.
            Assert.Contains("tap: nothing handles a tap on UICamera/MainUI/TurntablePanel/adLotteryBtn", output);
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(output, "\\(TurnTableLotteryRequest\\)"));
        }

        [Fact]
        public void TaskPanelListsTheDailyTasksAndAFinishedTaskIsClaimed()
        {
            const string game = "UICamera/MainUI/LimitedGameTaskPanel/bg/gameShowGo";
            using var server = new GameServer();
            string dir = GameRun.KnownUser(server);
            GameRun.WonLevelsBelow(dir, 3);
            // The day's first hall entry opens the 7-day sign-in, whose tutorial takes the player into level 3; the next is the hall's.
            GameRun.Play(dir, server, "wait 8", CloseBulletin, "wait 3", CloseSign7, "wait 8");
            string output = GameRun.Play(dir, server, "wait 8", "tap UICamera/UICanvas/MainPanel/buttomPanel/taskBtn", "wait 2",
                "show UICamera/MainUI", "tap UICamera/MainUI/LimitedGameTaskPanel/bg/frame/gameBtn", "wait 1", "show " + game,
                "tap " + game + "/ScrollView/ViewPort/Content/GameTaskOneRecord(Clone)[0]/claimBtn", "wait 2", "show UICamera/MainUITop", "show " + game);
            Assert.DoesNotContain("tap: ", output);
            Assert.Contains("LimitedGameTaskPanel", output);
            Assert.Contains("des \"Clear 100 pieces\"", output);
            Assert.Contains("des \"Use 2 boosters before levels\"", output);
            // Level 3 reached: its task is finished, claimed and paid 500 diamonds.
            Assert.Contains("claimBtn\n          des \"Reach level 3\"", output);
            Assert.Contains("(ZBJGameTaskGetRewardRequest)", output);
            Assert.Contains("icon [item_10]\n          countBg\n            count \"500\"", output);
            Assert.Contains("claimedImage\n          des \"Reach level 3\"", output.Substring(output.LastIndexOf("\ngameShowGo\n")));
        }

        [Fact]
        public void StarTournamentButtonOpensItsPanelAndItsHelpWithTheRankRewards()
        {
            // Two players win level 1 before this one: with the same stars it ranks third (the server ranks ties by account).
            using var server = new GameServer();
            System.Threading.Tasks.Parallel.For(0, 2, i => GameRun.KnownUser(server));
            string output = GameRun.Play(GameRun.KnownUser(server), server, "wait 8", "tap " + Acts + "starTournament", "wait 2", "show UICamera/MainUI",
                "tap UICamera/MainUI/StarTournamentPanel/bg2/help", "wait 1", "show UICamera/MainUI/StarChangllgeInfoPanel",
                "tap UICamera/MainUI/StarChangllgeInfoPanel/bg/closeBtn", "wait 1", "show UICamera/MainUI");
            Assert.Contains("Activity_List_Request", output);
            Assert.DoesNotContain("tap: ", output);
            // The list shows the player's own row, third; the help lists the rewards by rank (ConfActReward).
            Assert.Contains("rankImage1 [guide_icon_1]\n              name \"Player", output);
            Assert.Matches("rankImage1 \\[guide_icon_3\\]\\s+name \"Player\\d+\"[^\\[]+\\[p_diamod\\][^\\[]+\\[base_item_02\\]", output);
            Assert.Contains("Rank \"第 1 名\"\n                Reward\n                  Image [p_diamod]\n                  Bg\n                    value \"300\"", output);
            Assert.Contains("Rank \"第 4 - 10 名\"", output);
            Assert.DoesNotContain("StarChangllgeInfoPanel", output.Substring(output.LastIndexOf("\nMainUI\n")));
        }

        [Fact]
        public void CollectStarsAndStarBoxesShowTheStarCountsAndABoxIsPaidItsItems()
        {
            const string box = "UICamera/MainUI/StarBoxesPanel/Content/top/yellowBtnRoot/";
            string output = GameRun.InHall("tap " + Home + "activityBtns/collectStarsBtn", "wait 1", "show UICamera/MainUI", "key escape", "wait 1",
                "tap " + Home + "activityBtns/starBoxesBtn", "wait 1", "show UICamera/MainUI", "tap " + box + "btnState/canGet/canGet", "wait 2",
                "show UICamera/MainUI/CollectGetRewardPanel/RewardList", "tap UICamera/MainUI/CollectGetRewardPanel/closeBtn", "wait 1",
                "tap " + box + "stars/star1/btn", "wait 0.5", "show UICamera/MainUI/StarBoxesPanel");
            Assert.DoesNotContain("tap: ", output);
            Assert.Contains("CollectStarsPanel", output);
            Assert.Contains("Text \"1-6关\"", output);
            Assert.Contains("StarBoxesPanel", output);
            Assert.Contains("(StageStarAwardOpenRequest)", output);
            // Level 1 won with 3 stars: 1 yellow and 2 purple, each filling its first box (ConfStageStarAward).
            Assert.Contains("Text \"1/1\"", output);
            Assert.Contains("Text \"2/2\"", output);
            // The yellow box pays its items, and the meter moves on to the next box (3 yellow stars).
            Assert.Contains("(StageStarAwardGetRequest)", output);
            string paid = output.Substring(output.IndexOf("\nRewardList\n"));
            Assert.Contains("icon [item_1]\n    countBg\n      count \"50\"", paid);
            Assert.Contains("icon [item_5]\n    countBg\n      count \"1\"", paid);
            string after = output.Substring(output.LastIndexOf("\nStarBoxesPanel\n"));
            Assert.Contains("canNotGet\n        Slider\n          Text \"0/2\"", after);
            // The star's preview shows the next box (3 yellow stars): 2 stars to go, and its items.
            Assert.Contains("Text \"StarBoxesYellowRewardText 2\"\n      content\n        Item1\n          icon [item_1]\n          count \"100\"\n        Item2\n          icon [item_6]\n          count \"1\"", after);
        }

        /// <summary>Sets a streak of 1 in the cake tower and the fruit party in the local database.</summary>
        internal static void SetStreaks(string dir)
        {
            foreach (string db in System.IO.Directory.GetFiles(dir, "privenia_tap_db_*.db"))
                using (var c = new SQLite.SQLiteConnection(db))
                    c.Execute("update tb_bag set Amount = 1 where Id in (?, ?)", (int)IxroLia.EItemType.Streak, (int)IxroLia.EItemType.FruitPartyStreak);
        }

        [Fact]
        public void CakeTowerAndFruitPartyStreaksGrowWithAWinAndPayAtTheNextStart()
        {
            using var server = new GameServer();
            string dir = GameRun.KnownUser(server);
            // A first win at level 2 (the events run from there) left a streak of 1 in both; level 3 is next.
            HallJobTests.SetLevel(dir, 3);
            const string prepare = "UICamera/MainUITop/PreparePlayPanel";
            var lines = new System.Collections.Generic.List<string> { "wait 6", "tap UICamera/MainUI/BulletinPanel/closedBtn", "wait 1",
                "tap " + Home + "LevelButton/levelBtn/levelBtn", "wait 2", "show " + prepare, "tap " + prepare + "/playBtnEffect/playBtn", "wait 6" };
            for (int i = 0; i < 10; i++)
                lines.AddRange(new[] { "show UICamera/UICanvas/GamePlayPanel/GamePlay/Items2", "show UICamera/UICanvas/GamePlayPanel/UILayer/BottomPanel/stepParent", "wait 0.4" });
            // Level 3 starts with two rows of crates under rows of colour pairs: the three pairs over the crates first, then
            // the two crate rows from the bottom up (a group there touches a crate while one is left beside or below it).
            var crateRows = System.Linq.Enumerable.Range(0, 14);
            foreach (int n in new[] { 14, 16, 18 }.Concat(System.Linq.Enumerable.Repeat(crateRows, 8).SelectMany(c => c)))
                lines.AddRange(new[] { "tap UICamera/UICanvas/GamePlayPanel/GamePlay/Cells/CellItem(Clone)[" + n + "]/Render", "wait 0.5" });
            lines.AddRange(new[] { "wait 2", "tap UICamera/UICanvas/GamePlayPanel/UILayer/SkipPanel", "wait 8", "show UICamera/UICanvas/WinClearPanel" });
            // The refills and the fruit party's rocket fall on random cells, so a try can be lost: it is played again with the streaks set again.
            string output = "";
            for (int i = 0; i < 3 && !output.Contains("statu=Completed"); i++)
            {
                SetStreaks(dir);
                output = GameRun.Play(dir, server, lines.ToArray());
            }
            // The hall's opening flow gives level 4's welfare gift, then opens the 7-day sign-in, which is closed first.
            string hall = GameRun.Play(dir, server, "wait 8", "tap UICamera/MainUI/Sign7Panel/Comp/Mask/Continter/Bg/btnClose", "wait 1", "tap " + Acts + "cakeTowerBtn", "wait 1", "show UICamera/MainUI", "tap UICamera/MainUI/CakeTowerPanel/btnClose", "wait 1", "tap " + Acts + "fruitPartyBtn", "wait 1", "show UICamera/MainUI");
            Assert.DoesNotContain("tap: ", hall);
            // The prepare panel shows the streak; the level starts with its reward: one extra move (cake tower) and a rocket (fruit party).
            Assert.Contains("icon [caketower_cake1]", output);
            Assert.Contains("icon [fruit_cake1]", output);
            Assert.Contains("Items2\n  RocketItem(Clone)", output);
            Assert.Contains("cakeSendStep\n    icon [cake_tower_1]", output);
            // The win raises both to 2: on the win panel and in the events' panels in the hall.
            Assert.Contains("statu=Completed", output);
            string win = output.Substring(output.LastIndexOf("WinClearPanel\n"));
            Assert.Contains("CakeTowerCommonPart\n    CakeTowerItem\n      icon [caketower_cake2]", win);
            Assert.Contains("FruitPartyCommonPart\n    CakeTowerItem\n      icon [fruit_cake2]", win);
            // The hall's panels: the cake tower's time left and the fruit party's reward tiers, both with the streak of 2.
            Assert.Contains("CakeTowerPanel", hall);
            Assert.Matches("leftTime \"\\S+\"", hall);
            Assert.Contains("FruitPartyPanel", hall);
            Assert.Contains("des \"连胜1关\"", hall);
            Assert.Contains("des \"连胜3关\"", hall);
            Assert.Contains("des \"连胜5关\"", hall);
            Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(hall, "\"连胜2关\"").Count);
        }
    }
}
