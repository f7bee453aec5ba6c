using System.IO;
using Xunit;

namespace Tests
{
    // Second start, main hall, welfare gift, settings, profile, bulletin and marquee.
    public class HallJobTests
    {
        const string Hall = "UICamera/UICanvas/MainPanel";

        /// <summary>Sets the player's level in the local database (features gated by level).</summary>
        internal static void SetLevel(string dir, int level)
        {
            foreach (string db in Directory.GetFiles(dir, "privenia_tap_db_*.db"))
                using (var c = new SQLite.SQLiteConnection(db))
                    c.Execute("update tb_bag set Amount = ? where Id = 17", level);
        }

        [Fact]
        public void KnownUserSignsInAgainOnlineAndPlaysOnLocalDataOffline()
        {
            using var server = new GameServer();
            string dir = GameRun.KnownUser(server);
            // A rocket bought offline (DBGameLogManager operation 0, unsent): the online start sends it, then takes the server's bag.
            foreach (string db in Directory.GetFiles(dir, "privenia_tap_db_*.db"))
                using (var c = new SQLite.SQLiteConnection(db))
                    c.Execute("insert into tb_gameLog (Id, OpType, Param1, Param2, Param3, Param4) values (100000, 0, 5, 1, 0, 0)");
            string online = GameRun.Play(dir, server, "wait 6", "show " + Hall + "/TopBasicPanel/coin");
            Assert.Contains("OnSDKLoginSuccess", online);
            Assert.Contains("LoginResponse handlesuccess", online);
            Assert.Contains("(SynBagRequest)", online);
            Assert.Contains("Get_All_Bag_Response success", online);
            Assert.DoesNotContain("no active object", online);

            string offline = GameRun.Play(dir, null, "wait 6", "show " + Hall + "/TopBasicPanel/coin",
                "tap " + Hall + "/HomePanel/LevelButton/levelBtn/levelBtn", "wait 2", "show UICamera/MainUITop/PreparePlayPanel/bg0/bgMiddle/Item1");
            Assert.Contains("LoginResponse HandleFailure", offline);
            // The synced bag was written: the rocket and the coins are still there.
            Assert.Contains("Item1\n  imgItem [item_5]\n  Count\n    Num \"1\"", offline);
            Assert.Contains("count \"200\"", offline);
            Assert.Contains("Level2Stage OnEnterStage", offline);
            Assert.DoesNotContain("no active object", offline);
        }

        [Fact]
        public void NewUserReachesTheMainHallAndEscapeAsksToQuit()
        {
            using var server = new GameServer();
            string dir = GameRun.KnownUser(server);
            // Past the last level (MAX_ENTER_LEVEL) the hall's level button says there is none.
            SetLevel(dir, 22);
            // The hall opens the bulletin, then the weekly sign-in (the server keeps the 7-day one shut): both are closed.
            string hall = GameRun.Play(dir, server, "wait 6", "tap UICamera/MainUI/BulletinPanel/closedBtn", "wait 3",
                "tap UICamera/MainUI/WeekSignPanel/Bg/btnClose", "wait 1", "show " + Hall,
                "tap " + Hall + "/HomePanel/LevelButton/levelBtn/levelBtn", "wait 0.5", "show UICamera/UICanvas/SimpleTipPanel");
            Assert.Contains("HomePanel", hall);
            Assert.Contains("TopBasicPanel", hall);
            Assert.Contains("buttomPanel", hall);
            Assert.Contains("Text \"NO_HAVE_LEVEL\"", hall);

            // Back is ignored up to level 4; from level 5 it closes the top dialog (the bulletin), then asks to quit.
            SetLevel(dir, 5);
            string quit = GameRun.Play(dir, server, "wait 6", "key escape", "wait 0.3", "key escape", "wait 0.3",
                "show UICamera/MainUI", "tap UICamera/MainUI/ConfirmQuitPanel/yes", "wait 60");
            Assert.Contains("ConfirmQuitPanel", quit);
            Assert.DoesNotContain("BulletinPanel", quit.Substring(quit.IndexOf("ConfirmQuitPanel")));
        }

        [Fact]
        public void SettingsToggleSoundAndSpeedAndSwitchAccountSignsInAgain()
        {
            using var server = new GameServer();
            string dir = GameRun.KnownUser(server);
            const string s = "UICamera/MainUI/SettingPanel";
            string output = GameRun.Play(dir, server, "wait 6", "tap " + Hall + "/TopBasicPanel/setting", "wait 0.5",
                "tap " + s + "/voiceBtnBg/togBg", "tap " + s + "/musicBtnBg/togBg", "tap " + s + "/SpeedBtnBg/togBg", "wait 0.3",
                "show " + s, "tap " + s + "/swichAccountBg", "wait 0.3", "tap " + s + "/remindTip/bgMiddle/confirmBtn", "wait 3");
            string panel = output.Substring(output.IndexOf("SettingPanel\n"));
            Assert.Contains("voiceBtnBg\n    togBg\n      open\n", panel);
            Assert.Contains("musicBtnBg\n    togBg\n      open\n", panel);
            Assert.Contains("\"SettingSpeedTip 2\"", panel);
            // Logged off: the login stage signs in anew (the SDK's account) and enters the hall again.
            string after = output.Substring(output.IndexOf("DataBase Closed"));
            Assert.Contains("loginstage start", after);
            Assert.Contains("go first login", after);
            Assert.Contains("LoginResponse handlesuccess", after);
            Assert.Contains("Level2Stage OnEnterStage", after);
        }

        [Fact]
        public void ProfileShowsTheNameAndChangeNameRefusesATakenOne()
        {
            using var server = new GameServer();
            const string b = Hall + "/buttomPanel", change = "UICamera/MainUI/ChangeNamePanel";
            string[] rename = { "wait 6", "tap " + b + "/funcsBtn", "tap " + b + "/exFuns/selfInfoBtn", "wait 0.5",
                "show UICamera/MainUI/SelfInfoPanel", "tap UICamera/MainUI/SelfInfoPanel/bg/nameBg/btn", "wait 1",
                "show " + change, "type " + change + "/input Ann", "tap " + change + "/okBtn", "wait 1", "show UICamera/UICanvas/SimpleTipPanel" };
            string first = GameRun.Play(GameRun.KnownUser(server), server, rename);
            Assert.Contains("name \"Player", first);
            Assert.Contains("(ChangeNameCostRequest)", first);
            Assert.Contains("ChangeNamePanel\n  okBtn", first);
            Assert.Contains("Text \"CHANGE_NAME_SUCC\"", first);
            // Another player asks for the name the first one holds now.
            string second = GameRun.Play(GameRun.KnownUser(server), server, rename);
            Assert.Contains("(ChangeNameRequest)", second);
            Assert.Contains("Text \"CHANGE_NAME_REPEAT\"", second);
        }

        [Fact]
        public void BulletinOpensFromLevel3AndTheMarqueeScrolls()
        {
            using var server = new GameServer();
            string dir = GameRun.KnownUser(server);
            SetLevel(dir, 3);
            string output = GameRun.Play(dir, server, "wait 6", "show UICamera/MainUI", "wait 40");
            Assert.Contains("(BulletinRequest)", output);
            Assert.Contains("text \"Welcome,", output);
            // Every 10 to 20 seconds a masked phone number cashes out an amount of ConfCash (1 or 5).
            Assert.True(System.Text.RegularExpressions.Regex.Matches(output, @"AddMsg => msg:ti_xian_str 1[35678]\d\*{4}\d{4} [15] ").Count >= 2, output);
            Assert.Contains("mo.loopCount = 1", output);
        }

        [Fact]
        public void WelfareGiftAtLevel4GivesInfiniteLives()
        {
            using var server = new GameServer();
            string dir = GameRun.KnownUser(server);
            SetLevel(dir, 4);
            string output = GameRun.Play(dir, server, "wait 6", "tap UICamera/MainUI/BulletinPanel/closedBtn", "wait 1",
                "show UICamera/MainUITop", "tap UICamera/MainUITop/WelfareGiftPanel/closeBlackBg", "wait 3",
                "show " + Hall + "/TopBasicPanel/heart");
            Assert.Contains("WelfareGiftPanel", output);
            // 30 minutes of them (Tutorial_First_Send_inifiniteLife), as the panel's own line says.
            Assert.Matches("InfiniteIcon\n  time \"29:\\d\\d\"", output.Substring(output.LastIndexOf("heart\n")));
        }
    }
}
