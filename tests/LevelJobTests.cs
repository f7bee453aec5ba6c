using System.Linq;
using IxroLia;
using Xunit;

namespace Tests
{
    // Play a level, prepare and boosters, lives, tutorials.
    public class LevelJobTests
    {
        const string Cells = "UICamera/UICanvas/GamePlayPanel/GamePlay/Cells/CellItem(Clone)";
        const string Force = "UICamera/Tutorial/TutorialPanel/TutorialForcePart(Clone)";
        const string Prepare = "UICamera/MainUITop/PreparePlayPanel";
        const string Heart = "UICamera/UICanvas/MainPanel/TopBasicPanel/heart";
        const string CloseWeekSign = "tap UICamera/MainUI/WeekSignPanel/Bg/btnClose"; // from level 4 once a day, while the server keeps the 7-day sign-in shut (SetLevel)

        /// <summary>From the hall, the level button opens the prepare panel of the bag's level; Play starts it.</summary>
        static readonly string[] OpenPrepare = { "wait 6", "tap UICamera/UICanvas/MainPanel/HomePanel/LevelButton/levelBtn/levelBtn", "wait 2" };
        const string Play = "tap " + Prepare + "/playBtnEffect/playBtn";

        /// <summary>In-game settings, its exit entry and the exit confirmation: the level is lost (LevelManager.ShowFail(true)).</summary>
        static readonly string[] ExitLevel =
        {
            "tap UICamera/UICanvas/GamePlayPanel/UILayer/BottomPanel/settingPanel/setting", "wait 1",
            "tap UICamera/UICanvas/GamePlayPanel/UI2/settingPanel/items/Setting3", "wait 1",
            "tap UICamera/UICanvas/GamePlayPanel/UI2/settingPanel/exit/bgMiddle/sureBtn", "wait 3",
        };

        /// <summary>At level 5 the hall opens the bulletin first; then the welcome mail's gift, a five-step item among it, is picked.</summary>
        static readonly string[] PickWelcomeMail =
        {
            "wait 6", "tap UICamera/MainUI/BulletinPanel/closedBtn", "wait 2", CloseWeekSign, "wait 1", "tap UICamera/UICanvas/MainPanel/buttomPanel/emailBtn", "wait 2",
            "tap UICamera/MainUI/EmailPanel/mailPart/have/Scroll View/Viewport/Content/EmailRecord1(Clone)/bg", "wait 1",
            "tap UICamera/MainUITop/EmailOpenPanel/getBtn", "wait 2", "tap UICamera/MainUITop/OpenRewardPanel/closeBtn",
            "tap UICamera/MainUITop/EmailOpenPanel/Mail/Email/mask/page/closeBtn", "wait 1", "tap UICamera/MainUI/EmailPanel/closeBtn",
        };
        const string Moves = "show UICamera/UICanvas/GamePlayPanel/UILayer/TopPanel/stepBg/count";

        static string[] Lines(params object[] parts) => parts.SelectMany(p => p as string[] ?? new[] { (string)p }).ToArray();

        /// <summary>Input lines that take a new user through level 1 to a win; afterwards the same data dir enters the main hall.</summary>
        // Level 1 (make_data.py) holds one yellow pair a row; cell n is y*7+x. The taps go from the top
        // row down, so the refill never moves a pair still to be tapped. The forced tutorials (level 1,
        // the level-pass red envelope) move the buttons they point at under the tutorial layer.
        public static readonly string[] WinFirstLevel =
        {
            "wait 8", "tap " + Cells + "[44]/Render", "wait 2", "tap " + Force + "/receiveImage",
            "wait 1", "tap " + Cells + "[35]/Render", "wait 1", "tap " + Cells + "[33]/Render",
            "wait 1", "tap " + Cells + "[24]/Render", "wait 1", "tap " + Cells + "[14]/Render",
            "wait 3", "tap UICamera/UICanvas/GamePlayPanel/UILayer/SkipPanel",
            "wait 6", "tap " + Force + "/goalParent/openBtn", "wait 2", "tap " + Force + "/goalParent/closeBtn",
            "wait 1.5", "tap " + Force + "/goalParent/sureBtn", "wait 4",
        };

        [Fact]
        public void ShippedLevelThreeParsesThroughSceneDataIntoItsCellsAndGoals()
        {
            var scene = new SceneData();
            scene.LoadLevel(3, true);
            Assert.Equal((7, 7, 25), (scene.width, scene.height, scene.moveCount));
            Assert.Equal(new[] { 800, 1600, 2400 }, scene.stars);
            var goal = Assert.Single(scene.goalDatas);
            Assert.Equal(((int)ItemType.Crate, 14), (goal.GetInt(0), goal.GetInt(1)));
            // Cells run from the bottom row up: two rows of crates under five rows of colours.
            int[] tiles = scene.cellDatas.Select(c => c.GetXData(0).GetInt(0)).ToArray();
            Assert.Equal(49, tiles.Length);
            Assert.All(tiles.Take(14), t => Assert.Equal(31, t));
            Assert.Equal(new[] { 1, 1, 2, 2, 3, 3, 4 }, tiles.Skip(14).Take(7));
        }

        [Fact]
        public void NewUserWinsLevelOneByTapsAndReturnsToTheHall()
        {
            using var server = new GameServer();
            string dir = GameRun.NewDataDir();
            string output = GameRun.Play(dir, server, WinFirstLevel);
            Assert.Contains("tutorialType=Level", output);
            Assert.Contains("statu=Completed", output);
            Assert.Contains("goal=SolidColor1:10;", output);
            Assert.Contains("Level2Stage OnEnterStage", output);
            Assert.DoesNotContain("tap: ", output);
            // Restarted, the same user enters the main hall, whose level button shows level 2.
            string again = GameRun.Play(dir, server, "wait 7", "show UICamera/UICanvas/MainPanel/HomePanel/LevelButton");
            Assert.Contains("levelBtn [menu_play]", again);
            Assert.Contains("GameObject [hud_txt_02]", again);
        }

        [Fact]
        public void ABoosterBoughtWithDiamondsOnThePreparePanelIsThrownIntoLevelTwo()
        {
            using var server = new GameServer();
            string dir = GameRun.KnownUser(server);
            string buy = "tap UICamera/MainUI/BuyGoodPanel/buyBtn", diamond = "show UICamera/UICanvas/MainPanel/TopBasicPanel/diamond";
            // Two ads of the ad hub add 2 x 50 diamonds to the 30 of level 1's stars.
            string ad = "tap UICamera/MainUI/ADHubPanel/bg/play/playBtn/playBtn", close = "tap UICamera/MainUITop/OpenRewardPanel/closeBtn";
            string output = GameRun.Play(dir, server, Lines("wait 6", "tap UICamera/UICanvas/MainPanel/HomePanel/activityBtns/adHubBtn", "wait 1",
                ad, "wait 2", close, "wait 1", ad, "wait 2", close, "wait 1", "tap UICamera/MainUI/ADHubPanel/closedBtn", OpenPrepare, diamond, "show " + Prepare + "/bg0",
                "tap " + Prepare + "/bg0/bgMiddle/Item4", "wait 1", "show UICamera/MainUI/BuyGoodPanel", buy, "wait 1",
                "tap " + Prepare + "/bg0/bgMiddle/Item1", "wait 1", buy, "wait 0.3", "show UICamera/UICanvas/SimpleTipPanel",
                "tap UICamera/MainUI/BuyGoodPanel/bg/closedBtn", "wait 1", "show " + Prepare + "/bg0/bgMiddle", diamond, Play, "wait 9",
                // Level 2's item-envelope tutorial: the highlighted cell, then the piggy-bank panel is closed.
                "tap " + Cells + "[25]/Render", "wait 2", "tap UICamera/UICanvas/ChuXuHongBaoPanel/root/Close", "wait 0.8",
                "show UICamera/UICanvas/GamePlayPanel/UILayer/BottomPanel/stepParent"));
            Assert.DoesNotContain("tap: ", output);
            // Level 2's goals and four boosters, each priced in diamonds, the last being the three extra moves.
            Assert.Contains("image [T_S_red]", output);
            Assert.Contains("image [T_S_blue]\n        count\n          num \"15\"", output);
            Assert.Equal(4, System.Text.RegularExpressions.Regex.Matches(output, "\n      BuyInfo\n        Text \"100\"").Count);
            Assert.Contains("buyBtn\n    icon [icon_diamond_small]\n      value \"100\"", output);
            // 100 of the 130 diamonds buy the extra moves, chosen; the rocket's buy is refused with 30 left.
            Assert.Contains("count \"130\"", output.Substring(output.IndexOf("\ndiamond\n")));
            Assert.Contains("Text \"钻石不足，无法购买\"", output);
            Assert.Contains("Item1\n    imgItem [item_5]\n    BuyInfo", output);
            Assert.Contains("Item4\n    imgItem [item_52]\n    Select", output);
            Assert.Contains("count \"30\"", output.Substring(output.LastIndexOf("\ndiamond\n")));
            Assert.Contains("name=2, life=", output);
            Assert.Contains("Yuansu:1,Level:2", output);
            Assert.Contains("level=2, step=4, tutorialType=Level", output);
            // After the tutorial the extra moves fly in.
            Assert.Contains("FiveStep\n    icon [p_three]", output);
        }

        [Fact]
        public void TheAdBubbleOfLevelTwoThrowsItsBoosterAndHides()
        {
            using var server = new GameServer();
            string dir = GameRun.KnownUser(server);
            const string bubble = "UICamera/UICanvas/GamePlayPanel/UILayer/BottomPanel/AdRewardsPart";
            string output = GameRun.Play(dir, server, Lines(OpenPrepare, Play, "wait 9",
                "tap " + Cells + "[25]/Render", "wait 2", "tap UICamera/UICanvas/ChuXuHongBaoPanel/root/Close", "wait 0.8",
                "show " + bubble, "tap " + bubble + "/playBtn", "wait 3", "show " + bubble, "show UICamera/UICanvas/GamePlayPanel/GamePlay"));
            Assert.DoesNotContain("tap: ", output);
            // Level 2's ad booster (ConfDifficulty item/itemnum): one rocket, thrown after the ad; the bubble is gone.
            Assert.Matches("GameADRewardItem\\(Clone\\)\\s+icon \\[item_5\\]\\s+count \"1\"", output);
            Assert.Contains("LookADRequest", output);
            Assert.Contains("show: no active object at " + bubble, output);
            Assert.Contains("RocketItem(Clone)", output);
        }

        [Fact]
        public void LevelFiveLeftFromTheSettingsIsLostAndRetried()
        {
            using var server = new GameServer();
            string dir = GameRun.KnownUser(server);
            // Below level 5 the settings keep their exit off (SettingItem); at level 5 the hall opens the bulletin first.
            HallJobTests.SetLevel(dir, 5);
            // A streak of 1 in the cake tower and the fruit party: the exit warns that it is lost.
            ActivityJobTests.SetStreaks(dir);
            string output = GameRun.Play(dir, server, Lines("wait 6", "tap UICamera/MainUI/BulletinPanel/closedBtn", "wait 2", CloseWeekSign, OpenPrepare, Play, "wait 9",
                "show UICamera/UICanvas/GamePlayPanel/UILayer/TopPanel/goalBg", ExitLevel[..4], "show UICamera/UICanvas/GamePlayPanel/UI2/settingPanel/exit", ExitLevel[4..],
                "show UICamera/UI2/LoseClearPanel/bg/levelBg", "tap UICamera/UI2/LoseClearPanel/bg/sureBtn", "wait 4", "show UICamera/UI2"));
            Assert.DoesNotContain("tap: ", output);
            // The goals fly into the top bar after the car's coins.
            Assert.Contains("icon1\n    goal [T_box_1]\n    count \"6\"", output);
            Assert.Contains("leftGoal=Crate:6;SolidColor6:12;, allLeftGoal=18, name=5, statu=Failed", output);
            Assert.Matches("CakeTowerCommonPart\\s+CakeTowerItem\\s+icon \\[caketower_cake1\\]\\s+warning\\s+des \"WarningLoseCake\"\\s+time\\s+leftTime \"\\S+\"", output);
            Assert.Matches("FruitPartyCommonPart\\s+CakeTowerItem\\s+icon \\[fruit_cake1\\]\\s+warning\\s+des \"WarmingLoseFruitParty\"\\s+time\\s+leftTime \"\\S+\"", output);
            Assert.Contains("num4 [lever_txt_05]", output);
            Assert.Contains("name=5, statu=Retry", output);
            Assert.DoesNotContain("LoseClearPanel", output.Substring(output.LastIndexOf("\nUI2\n")));
        }

        [Fact]
        public void LevelFourOpensItsBoardWithTheDiscoBallGuideAndIsWonByTaps()
        {
            // The operator's double coins (ActivityBuffId.GoldDouble) run at every level; level 1 is won before the hall loads them.
            var now = System.DateTimeOffset.UtcNow;
            using var server = new GameServer(("GAME_SERVER_BUFFS", "1," + now.AddHours(-1).ToString("o") + "," + now.AddDays(1).ToString("o") + ",1,9999"));
            string dir = GameRun.KnownUser(server);
            HallJobTests.SetLevel(dir, 4);
            // The hall at level 4 opens the bulletin and the welfare gift first. On the board, cell taps stay
            // off until the guide points at the nine yellows in the middle (make_data.py); their disco ball
            // is made by the first tap, then pairs by the balloons and a yellow pair win it.
            string output = GameRun.Play(dir, server, Lines("wait 6", "tap UICamera/MainUI/BulletinPanel/closedBtn", "wait 1",
                "tap UICamera/MainUITop/WelfareGiftPanel/closeBlackBg", "wait 4", CloseWeekSign, OpenPrepare, Play, "wait 10", "show " + Force + "/fingureGo",
                "tap " + Cells + "[26]/Render", "wait 1.5", "tap " + Cells + "[15]/Render", "wait 1.5", "tap " + Cells + "[4]/Render",
                "wait 1.5", "tap " + Cells + "[21]/Render", "wait 1.5", "tap " + Cells + "[0]/Render", "wait 3",
                "tap UICamera/UICanvas/GamePlayPanel/UILayer/SkipPanel", "wait 8", "show UICamera/UICanvas/WinClearPanel"));
            Assert.DoesNotContain("tap: ", output);
            Assert.Contains("fingureGo\n  hand", output);
            Assert.Contains("level=4, step=3, tutorialType=Level", output);
            Assert.Contains("name=4, statu=Completed", output);
            Assert.Contains("goal=Balloon:7;SolidColor1:10;, realMove=5,", output);
            // Three stars pay 2 x 30 coins under the double marker; the server pays the same (30 + 60 at the next start).
            Assert.Contains("Coin\n            Text \"60\"\n            MoneyBuff\n            double", output);
            Assert.Contains("count \"90\"", GameRun.Play(dir, server, "wait 6", "show UICamera/UICanvas/MainPanel/TopBasicPanel/diamond"));
        }

        [Fact]
        public void LivesRecoveredWhileAwayAreCreditedOnceInTheHall()
        {
            using var server = new GameServer();
            string dir = GameRun.KnownUser(server);
            // One life, its recovery begun two and a half periods (LifeRecoverCD, 1800 s) ago, as the last session sent it (operation 4).
            long start = System.DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 4500;
            foreach (string db in System.IO.Directory.GetFiles(dir, "privenia_tap_db_*.db"))
                using (var c = new SQLite.SQLiteConnection(db))
                {
                    c.Execute("update tb_bag set Amount = 1, Data = ? where Id = ?", start.ToString(), (int)EItemType.Life);
                    c.Execute("insert into tb_gameLog (Id, OpType, Param1, Param2, Param3, Param4) values (100000, 4, 1, ?, 0, 0)", start);
                }
            string output = GameRun.Play(dir, server, "wait 11", "show " + Heart);
            // Two lives for the two whole periods, also after the hall's bag sync; the next runs from the half period left.
            Assert.Matches("count \"3\"\n  time \"1[34]:\\d\\d\"", output);
        }

        [Fact]
        public void ALifeSpentOnLevelFiveIsMissingInTheHallAfterTheLoss()
        {
            using var server = new GameServer();
            string dir = GameRun.KnownUser(server);
            HallJobTests.SetLevel(dir, 5);
            // The welcome mail's five-step item is picked first. Level 5's six moves go on the pairs of colour 5
            // at the top (make_data.py); the item gives five more, spent on the groups of colour 6 and the
            // bottom row; then five more come with an ad.
            const string extra = "UICamera/UI2/ExtraFiveStepsPanel";
            string[] Taps(params int[] cells) => cells.SelectMany(n => new[] { "tap " + Cells + "[" + n + "]/Render", "wait 1.5" }).ToArray();
            string[] wasted = Taps(57, 59, 61, 42, 44, 46), wastedAgain = Taps(21, 12, 9, 16, 31);
            string output = GameRun.Play(dir, server, Lines(PickWelcomeMail, OpenPrepare, "show " + Heart, Play, "wait 9", wasted, "wait 3",
                "show " + extra, "tap " + extra + "/HaveFiveItemShow/playBtn2", "wait 4", Moves, wastedAgain, "wait 3",
                "show " + extra, "tap " + extra + "/NoHaveFiveItemShow/btnGo/adPlayBtn", "wait 4", Moves, ExitLevel,
                "tap UICamera/UI2/LoseClearPanel/bg/normalClosedBtn", "wait 6", "show " + Heart));
            Assert.DoesNotContain("tap: ", output);
            Assert.Contains("count \"5\"\n  time \"已满\"", output);
            Assert.Contains("name=5, life=5,", output);
            int item = output.IndexOf("\n  HaveFiveItemShow\n    playBtn2\n    count\n      countTxt \"1\"");
            int ad = output.IndexOf("ExtraFiveStepsPanel\n  NoHaveFiveItemShow\n    btnGo\n      adPlayBtn");
            Assert.True(item > 0 && ad > item);
            Assert.Contains("count\n  num1 [game_txt_5]", output.Substring(item, ad - item));
            Assert.Contains("LookADRequest", output.Substring(ad));
            Assert.Contains("count\n  num1 [game_txt_5]", output.Substring(ad));
            Assert.Contains("name=5, statu=Failed", output);
            string after = output.Substring(output.LastIndexOf("\nheart\n"));
            Assert.Contains("count \"4\"", after);
            Assert.DoesNotContain("已满", after);
        }

        [Fact]
        public void TheFiveStepBoosterInTheBarAddsFiveMovesOnceFiveAreLeft()
        {
            using var server = new GameServer();
            string dir = GameRun.KnownUser(server);
            HallJobTests.SetLevel(dir, 5);
            // Level 5 has six moves: one tap leaves five, which the bird tells of, and the bar's fifth button
            // (GameBottomPanel.UpdateStep) spends the item.
            string output = GameRun.Play(dir, server, Lines(PickWelcomeMail, OpenPrepare, Play, "wait 9", "tap " + Cells + "[57]/Render", "wait 0.5",
                "show UICamera/UICanvas/GamePlayPanel/UILayer/FiveStep_Bird", "wait 1.5",
                "tap UICamera/UICanvas/GamePlayPanel/UILayer/BottomPanel/Container/button5", "wait 3", Moves));
            Assert.DoesNotContain("tap: ", output);
            Assert.Contains("\nFiveStep_Bird\n", output);
            Assert.Contains("count\n  num1 [game_txt_1]\n  num2 [game_txt_0]", output.Substring(output.LastIndexOf("\ncount\n")));
        }

        [Fact]
        public void AHammerIsUsedOnTheBoardOfLevelNineAndAnotherBought()
        {
            using var server = new GameServer();
            string dir = GameRun.KnownUser(server);
            HallJobTests.SetLevel(dir, 9);
            // The ad hub's two ads give diamonds and a hammer. In the level the hammer's slot (unlocked at 9)
            // selects it, a tap on a yellow uses it; with none left the slot's tap opens the buy panel.
            const string bar = "UICamera/UICanvas/GamePlayPanel/UILayer/BottomPanel/Container", hammer = "tap " + bar + "/button1";
            string ad = "tap UICamera/MainUI/ADHubPanel/bg/play/playBtn/playBtn", close = "tap UICamera/MainUITop/OpenRewardPanel/closeBtn";
            string output = GameRun.Play(dir, server, Lines("wait 6", "tap UICamera/MainUI/BulletinPanel/closedBtn", "wait 2", CloseWeekSign, "wait 1",
                "tap UICamera/UICanvas/MainPanel/HomePanel/activityBtns/adHubBtn", "wait 1", ad, "wait 2", close, "wait 1", ad, "wait 2", close,
                "wait 1", "tap UICamera/MainUI/ADHubPanel/closedBtn", OpenPrepare, Play, "wait 10", "show " + bar, hammer, "wait 1",
                "show UICamera/UI2", "tap " + Cells + "[3]/Render", "wait 3", "show UICamera/UICanvas/GamePlayPanel/UILayer/TopPanel/goalBg",
                "show " + bar + "/button1", hammer, "wait 1", "show UICamera/UI2", "tap UICamera/UI2/BuyGoodPanel/buyBtn", "wait 1",
                "show " + bar + "/button1", "show UICamera/UI2"));
            Assert.DoesNotContain("tap: ", output);
            Assert.Contains("button1\n    prop\n    count\n      txt \"1\"", output);
            Assert.Contains("unlockLevel \"13关\"", output);
            Assert.Contains("EffectInfoPanel\n    icon [item_2]", output);
            // The yellow under the hammer counts to the goal.
            Assert.Matches("goal \\[T_S_yellow\\]\\s+count \"[0-9]\"\\s+Daojushouji_Star\\s+button1\\s+prop\\s+count\\s+plus", output);
            Assert.Contains("BuyGoodPanel\n    bg\n      closedBtn\n    bgMiddle\n      icon [item_2]", output);
            Assert.Contains("count\n    txt \"1\"", output.Substring(output.LastIndexOf("\nbutton1\n")));
            // The hammer bought is selected at once.
            Assert.Contains("EffectInfoPanel\n    icon [item_2]", output.Substring(output.LastIndexOf("\nUI2\n")));
        }

        [Fact]
        public void NoLifeIsSpentOnLevelFiveWhileTheInfiniteLifeBuffRuns()
        {
            // The operator's buff schedule: infinite lives (ActivityBuffId.TiliUnlimited) from an hour ago to tomorrow, at every level.
            var now = System.DateTimeOffset.UtcNow;
            using var server = new GameServer(("GAME_SERVER_BUFFS", "2," + now.AddHours(-1).ToString("o") + "," + now.AddDays(1).ToString("o") + ",1,9999"));
            string dir = GameRun.KnownUser(server);
            GameRun.WonLevelsBelow(dir, 5);
            string output = GameRun.Play(dir, server, Lines("wait 6", "tap UICamera/MainUI/BulletinPanel/closedBtn", "wait 3", ActivityJobTests.CloseSign7, OpenPrepare, "show UICamera/UICanvas/MainPanel/HomePanel/activityBtns3", Play, "wait 9", ExitLevel,
                "tap UICamera/UI2/LoseClearPanel/bg/normalClosedBtn", "wait 6", "show " + Heart));
            Assert.DoesNotContain("tap: ", output);
            Assert.Contains("activityBtns3\n  LifeBuffBtn", output);
            Assert.Contains("name=5, statu=Failed", output);
            Assert.Contains("count \"5\"\n  time \"已满\"", output.Substring(output.LastIndexOf("\nheart\n")));
        }
    }
}
