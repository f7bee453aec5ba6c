using Xunit;

namespace Tests
{
    // J6 shop, J7 month card, J16 piggy bank, J17 cash out, J18 ad rewards: from the main hall.
    public class CommerceJobTests
    {
        const string Hall = "UICamera/UICanvas/MainPanel/";

        [Fact]
        public void ShopPurchaseFailsVisiblyAndGrantsNothing()
        {
            string output = GameRun.InHall("tap " + Hall + "buttomPanel/shopBtn", "wait 1", "show UICamera/MainUI/ShopPanel",
                "tap UICamera/MainUI/ShopPanel/root/Scroll View/Viewport/Content/TopGrid/ShopItemBig(Clone)[1]/buyBtn", "wait 1.5",
                "show UICamera/MainUI", "tap " + Hall + "HomePanel/activityBtns/yiyuanBtn", "wait 1", "show UICamera/MainUI/YiYuanPanel");
            Assert.Contains("\"6元\"", output);
            Assert.Contains("(ShopBuyRequest)", output);
            Assert.Contains("\"pay_fail\"", output);
            Assert.DoesNotContain("OnChargSuccess", output);
            Assert.Contains("ItemPrefab(Clone)", output);
        }

        [Fact]
        public void MonthCardBuyFailsVisibly()
        {
            string output = GameRun.InHall("tap " + Hall + "HomePanel/activityBtns2/monthCardBtn", "wait 1", "show UICamera/MainUI/MonthCardPanel/des",
                "tap UICamera/MainUI/MonthCardPanel/btns/discountBuyBtn", "wait 1.5", "show UICamera/MainUI");
            Assert.Contains("Active_MonthCardGetInfo_Request", output);
            Assert.Contains("\"MonthCardDes_1_1\"", output);
            Assert.Contains("\"pay_fail\"", output);
        }

        [Fact]
        public void PiggyBankOpensFromTheTopBar()
        {
            string output = GameRun.InHall("tap " + Hall + "TopBasicPanel/PiggyBank/Img", "wait 1", "show UICamera/UICanvas/ChuXuHongBaoPanel");
            Assert.Contains("\"Cash_Remain_Money 0\"", output);
        }

        [Fact]
        public void CashOutWithoutBalanceIsRefused()
        {
            string output = GameRun.InHall("tap " + Hall + "buttomPanel/hbBtn", "wait 1", "show UICamera/MainUI/CashOutPanel/task",
                "tap UICamera/MainUI/CashOutPanel/task/taskInfo", "tap UICamera/MainUI/CashOutPanel/cash/cashBtn", "wait 0.3", "show UICamera/UICanvas/SimpleTipPanel");
            Assert.Contains("\"0.3元\"", output);
            Assert.Contains("\"Cash_NotHaveEnoughMoney\"", output);
            Assert.DoesNotContain("(Active_CashOutJudge_Request)", output);
        }

        [Fact]
        public void AdHubAdRewardsTheCurrentGear()
        {
            string output = GameRun.InHall("tap " + Hall + "HomePanel/activityBtns/adHubBtn", "wait 1",
                "tap UICamera/MainUI/ADHubPanel/bg/play/playBtn/playBtn", "wait 2", "show UICamera/MainUITop/OpenRewardPanel",
                "show UICamera/MainUI/ADHubPanel");
            Assert.Contains("OnLookAD Ok", output);
            Assert.Contains("(LookADRequest,ADRewardGetRequest)", output);
            Assert.Contains("广告合集当前奖励档位:2", output);
            Assert.Contains("icon [item_10]", output);
            Assert.Contains("unlocked", output);
        }
    }
}
