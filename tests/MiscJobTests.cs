using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace Tests
{
    // Level-pass red envelope, share from the win screen, resync when the network returns and after another copy played.
    public class MiscJobTests
    {
        const string Force = "UICamera/Tutorial/TutorialPanel/TutorialForcePart(Clone)";
        const string ShareGo = "UICamera/UICanvas/WinClearPanel/normalPart/shareGo";
        const string Share = "UICamera/ShareWinPanel/ShareRoleInfoPanel";

        // LevelJobTests.WinFirstLevel split where the level-pass red envelope is opened (its tutorial is up on the win screen).
        static readonly int Open = Array.IndexOf(LevelJobTests.WinFirstLevel, "tap " + Force + "/goalParent/openBtn");

        [Fact]
        public void WinScreenSharePaysOncePerDay()
        {
            using var server = new GameServer();
            var lines = LevelJobTests.WinFirstLevel.Take(Open).Concat(new[]
            {
                "show " + ShareGo, "tap " + ShareGo + "/shareBtn", "wait 1", "show " + Share + "/bg",
                "tap " + Share + "/btns/weiboBtn", "wait 1.5", "show UICamera/ShareWinPanel/OpenRewardPanel", "show " + ShareGo,
                "tap UICamera/ShareWinPanel/OpenRewardPanel/closeBtn", "tap " + ShareGo + "/shareBtn", "wait 1", "show " + Share + "/bg",
            }).ToArray();
            string output = GameRun.Play(GameRun.NewDataDir(), server, lines);
            // The reward hint (50 diamonds) on the win screen and on the share card, before the share.
            const string hint = "rewardDes\n    icon [icon_diamond]\n    count \"50\"";
            int shared = output.IndexOf("(ShareRequest)");
            Assert.True(shared > 0, output);
            Assert.Equal(2, output.Substring(0, shared).Split(hint).Length - 1);
            Assert.Contains("icon [item_10]\n        countBg\n          count \"50\"", output.Substring(shared));
            // Shared today: the hint is gone from the win screen and from the share card.
            string after = output.Substring(shared);
            Assert.Contains("shareGo\n  shareBtn\n", after);
            Assert.Contains("\nbg\n  des", after);
            Assert.DoesNotContain("rewardDes", after);
        }

        [Fact]
        public void LevelPassRedEnvelopeShowsTheServersAmountAndBalance()
        {
            using var server = new GameServer();
            string dir = GameRun.NewDataDir();
            var w = LevelJobTests.WinFirstLevel;
            string level = GameRun.Play(dir, server, w.Take(Open + 1).Concat(new[] { "wait 1.5", "show UICamera/UICanvas/HongBaoPanel/root/open",
                "show UICamera/UICanvas/GamePlayPanel/UILayer/TopPanel/redBagBtn" }).Concat(w.Skip(Open + 1)).ToArray());
            Assert.Contains("(HongBaoGetRequest)", level);
            Assert.Contains("moneyText \"0.1元\"\n  yuEText \"余额：0.1元\"", level);
            Assert.Contains("count \"0.1<size=24>元</size>\"", level);
            // In the hall the balance comes from the server (HongBaoGetYuERequest): 10 cents being processed.
            string hall = GameRun.Play(dir, server, "wait 6", "show UICamera/UICanvas/MainPanel/buttomPanel/hbBtn");
            Assert.Contains("OnHongBaoGetYuE() 0 yuE:0 shenHe:10", hall);
            Assert.Contains("hbBtn\n  money \"0.1元\"", hall);
        }

        [Fact]
        public void HallEnteredOfflineLoadsItsDataWhenTheNetworkReturns()
        {
            using var server = new GameServer();
            string dir = GameRun.KnownUser(server);
            const string acts = "show UICamera/UICanvas/MainPanel/HomePanel/activityBtns2";
            string output = GameRun.Play(dir, server, "net off", "wait 7", acts, "net on", "wait 38", acts);
            int back = output.IndexOf("activityBtns2\n");
            Assert.Contains("go notfirst login  notNet", output);
            Assert.DoesNotContain("已发送 http", output.Substring(0, back));
            string after = output.Substring(back);
            Assert.DoesNotContain("cakeTowerBtn", after.Substring(0, after.IndexOf("OnSDKLoginSuccess")));
            int login = after.IndexOf("(LoginRequest)");
            Assert.True(login > 0 && after.IndexOf("(PingRequest)") > login && after.IndexOf("(ZJBTaskRequest,") > login, after);
            Assert.Contains("activityBtns2\n  cakeTowerBtn", after);
        }

        [Fact]
        public void AnAccountPlayedOnInAnotherCopyAsksToReloadItsData()
        {
            using var server = new GameServer();
            string dir = GameRun.KnownUser(server), copy = GameRun.NewDataDir();
            File.Copy(Path.Combine(dir, "native_sdk_user.txt"), Path.Combine(copy, "native_sdk_user.txt"));
            const string prepare = "UICamera/MainUITop/PreparePlayPanel/bg0/bgMiddle/Item1", panel = "UICamera/UICanvas/SwitchBagVersionPanel";
            // While the first copy waits in the hall, the second (new data folder, same SDK user) wins level 1 on the account.
            // Then it takes two ads of the ad hub (2 x 50 diamonds) and buys a booster for 100 diamonds.
            string ad = "tap UICamera/MainUI/ADHubPanel/bg/play/playBtn/playBtn", close = "tap UICamera/MainUITop/OpenRewardPanel/closeBtn";
            var first = Task.Run(() => GameRun.Play(dir, server, "wait 60", "tap UICamera/UICanvas/MainPanel/HomePanel/activityBtns/adHubBtn", "wait 1",
                ad, "wait 2", close, "wait 1", ad, "wait 2", close, "wait 1", "tap UICamera/MainUI/ADHubPanel/closedBtn", "wait 1",
                "tap UICamera/UICanvas/MainPanel/HomePanel/LevelButton/levelBtn/levelBtn",
                "wait 2", "tap " + prepare, "wait 1", "tap UICamera/MainUI/BuyGoodPanel/buyBtn", "wait 8", "show " + panel,
                "tap " + panel + "/Button", "wait 3", "show " + panel));
            Thread.Sleep(3000);
            GameRun.Play(copy, server, LevelJobTests.WinFirstLevel);
            string output = first.Result;
            // The first copy's booster purchase is numbered where the other copy's level already is: answered 4.
            Assert.Contains("数据不同步", output);
            Assert.Contains("SwitchBagVersionPanel\n  Text \"BAG_VERSION_NOT_MATCH_RELOGIN\"", output);
            int synced = output.IndexOf("SynAllResponse handlesuccess");
            Assert.True(synced > 0, output);
            Assert.Contains("show: no active object at " + panel, output.Substring(synced));
        }
    }
}
