/*
 * Drives the game's purchase, month card, piggy bank, cash-out and ad-reward flows from the main
 * hall and checks the Player's printed output. Each test feeds input lines (tap a scene path, wait
 * seconds, show a subtree) to a Player process talking to its own game server, then searches the
 * returned text. InHall makes a new server and a user who has won level 1 for every call, so tests
 * share no state. The piggy-bank test instead keeps one server and data folder across two runs, so
 * the second start sees what the first one saved.
 */
using Xunit;

namespace Tests
{
    // Shop, month card, piggy bank, cash out, ad rewards: from the main hall.
    public class CommerceJobTests
    {
        /// <summary>
        /// The trailing slash lets the panel paths below be appended directly.
        /// </summary>
        const string Hall = "UICamera/UICanvas/MainPanel/";

        [Fact]
        public void ShopPurchaseFailsVisiblyAndGrantsNothing()
        {
            // The purchase result is shown under MainUI before the one-yuan panel is opened, so
            // both end up in the same output.
            string output = GameRun.InHall("tap " + Hall + "buttomPanel/shopBtn", "wait 1", "show UICamera/MainUI/ShopPanel",
                "tap UICamera/MainUI/ShopPanel/root/Scroll View/Viewport/Content/TopGrid/ShopItemBig(Clone)[1]/buyBtn", "wait 1.5",
                "show UICamera/MainUI", "tap " + Hall + "HomePanel/activityBtns/yiyuanBtn", "wait 1", "show UICamera/MainUI/YiYuanPanel");
            Assert.Contains("\"6元\"", output);
            Assert.Contains("(ShopBuyRequest)", output);
            // The server made the order (Result 0): the native billing was asked to pay it and answered unpaid.
            Assert.Contains("OnShopBuyResponse => ErrorCode:0", output);
            Assert.Contains("\"pay_fail\"", output);
            // With no charge-success callback in the output, nothing was granted for the failed
            // payment.
            Assert.DoesNotContain("OnChargSuccess", output);
            Assert.Contains("ItemPrefab(Clone)", output);
        }

        [Fact]
        public void MonthCardBuyFailsVisibly()
        {
            // The description is shown before buying, so the server's month-card info has to have
            // arrived by then.
            string output = GameRun.InHall("tap " + Hall + "HomePanel/activityBtns2/monthCardBtn", "wait 1", "show UICamera/MainUI/MonthCardPanel/des",
                "tap UICamera/MainUI/MonthCardPanel/btns/discountBuyBtn", "wait 1.5", "show UICamera/MainUI");
            Assert.Contains("Active_MonthCardGetInfo_Request", output);
            Assert.Contains("\"MonthCardDes_1_1\"", output);
            Assert.Contains("OnShopBuyResponse => ErrorCode:0", output);
            Assert.Contains("\"pay_fail\"", output);
        }

        [Fact]
        public void PiggyBankFilledInLevelTwoIsWithdrawnAndItsCashOutRefused()
        {
            // The piggy-bank panel is reached from inside level 2 and from the hall alike, so both
            // runs share this prefix.
            const string pig = "UICamera/UICanvas/ChuXuHongBaoPanel/root/";
            // A server and data folder of its own, not InHall, because the hall run has to find
            // what the level run saved.
            using var server = new GameServer();
            string dir = GameRun.KnownUser(server);
            // Level 2's item envelope (its tutorial cell) goes into the piggy bank; the game is closed in the level, whose
            // settings keep their exit off below level 5 (SettingItem), and started again in the hall.
            string level = GameRun.Play(dir, server, "wait 8", "tap " + Hall + "HomePanel/LevelButton/levelBtn/levelBtn", "wait 2",
                "tap UICamera/MainUITop/PreparePlayPanel/playBtnEffect/playBtn", "wait 9",
                "tap UICamera/UICanvas/GamePlayPanel/GamePlay/Cells/CellItem(Clone)[25]/Render", "wait 2",
                "tap " + pig + "GameContainer/GetContainer/GetBtn", "wait 2", "tap " + pig + "GameContainer/BackContainer/BackBtn", "wait 1");
            string output = GameRun.Play(dir, server, "wait 8", "show " + Hall + "TopBasicPanel/PiggyBank",
                "tap " + Hall + "TopBasicPanel/PiggyBank/Img", "wait 1", "show " + pig + "MainContainer",
                "tap " + pig + "MainContainer/GetBtn", "wait 1.5", "show UICamera/UICanvas/SimpleTipPanel", "tap " + pig + "Close", "wait 1",
                "tap " + Hall + "buttomPanel/hbBtn", "wait 1", "show UICamera/MainUI/CashOutPanel/cash/balance",
                "tap UICamera/MainUI/CashOutPanel/task/taskInfo", "tap UICamera/MainUI/CashOutPanel/cash/cashBtn", "wait 1",
                "show UICamera/UICanvas/SimpleTipPanel");
            // Both runs are searched together, so a "tap: " line in either one fails the test.
            Assert.DoesNotContain("tap: ", level + output);
            // The envelope's grant is only logged during the level run; later checks read the hall
            // run.
            Assert.Contains("OnHongBaoGet() 0 Money:100", level);
            // Newlines and two-space indents pin the tree: Text under Img, and RedPoint as Img's
            // sibling under PiggyBank.
            Assert.Contains("PiggyBank\n  Img\n    Text \"1元\"\n  RedPoint", output);
            Assert.Contains("GetBtn [base_btn_lv01]", output);
            Assert.Contains("Text \"Cash_Get_Success\"", output);
            // The cash-out balance shows the same amount the piggy bank button showed before it
            // was withdrawn.
            Assert.Contains("balance\n  value \"1元\"", output);
            // The 0.3元 tier is judged by the server and refused by the native cash-out.
            Assert.Contains("(Active_CashOutJudge_Request)", output);
            Assert.Contains("Text \"Cash_CashOutEvent_2\"", output);
        }

        [Fact]
        public void CashOutWithoutBalanceIsRefused()
        {
            // The task info is tapped first so the 0.3元 tier is selected before the cash button.
            string output = GameRun.InHall("tap " + Hall + "buttomPanel/hbBtn", "wait 1", "show UICamera/MainUI/CashOutPanel/task",
                "tap UICamera/MainUI/CashOutPanel/task/taskInfo", "tap UICamera/MainUI/CashOutPanel/cash/cashBtn", "wait 0.3", "show UICamera/UICanvas/SimpleTipPanel");
            Assert.Contains("\"0.3元\"", output);
            Assert.Contains("\"Cash_NotHaveEnoughMoney\"", output);
            // The refusal comes before any judge request reaches the server, unlike the piggy-bank
            // case with a balance.
            Assert.DoesNotContain("(Active_CashOutJudge_Request)", output);
        }

        [Fact]
        public void AdHubAdRewardsTheCurrentGear()
        {
            string output = GameRun.InHall("tap " + Hall + "HomePanel/activityBtns/adHubBtn", "wait 1",
                "tap UICamera/MainUI/ADHubPanel/bg/play/playBtn/playBtn", "wait 2", "show UICamera/MainUITop/OpenRewardPanel",
                "show UICamera/MainUI/ADHubPanel", "tap UICamera/MainUITop/OpenRewardPanel/closeBtn", "wait 0.7",
                "show UICamera/UICanvas/MainPanel/CollectParent", "wait 2");
            Assert.Contains("OnLookAD Ok", output);
            // Watching the ad and claiming its reward go to the server together, in this order.
            Assert.Contains("(LookADRequest,ADRewardGetRequest)", output);
            Assert.Contains("广告合集当前奖励档位:2", output);
            Assert.Contains("icon [item_10]", output);
            Assert.Contains("unlocked", output);
            // Closed, the reward's diamonds fly to the top bar under a "+50" text.
            Assert.Contains("CollectDiamondPrefab(Clone)", output);
            Assert.Contains("text \"+50\"", output);
            // Checked over the whole run, including the fly-in after the reward panel is closed.
            Assert.DoesNotContain("Exception", output);
        }
    }
}
