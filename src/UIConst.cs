/*
 * Holds UI-wide constants and helpers. These are the reference resolution with a height ratio from
 * it, show/hide shortcuts for the confirm, waiting and ad-waiting panels, and enums for depths,
 * dialog buttons, panel kinds and panel ids. The helpers fetch the UI manager from StageManager's
 * current stage on every call, so they act on whichever stage is current. Callers cast the panel
 * ids to short for UICollection.
 */
using DG.Tweening;
using UnityEngine;

namespace IxroLia
{
    public class UIConst
    {
        /// <summary>
        /// UI層的深度爲10,UI內部可用深度爲500，如果超過500則需清零
        /// </summary>
        public static int NormalUIMaxDepth = 10;
        /// <summary>
        /// Reference size in pixels; both are mutable statics, so changing referenceHieght changes
        /// RatioHeight everywhere.
        /// </summary>
        public static float referenceWidth = 1920;
        public static float referenceHieght = 1080;
        /// <summary>
        /// Screen height over the reference height, read fresh on each access: a 720-pixel-high
        /// screen gives about 0.667 and 2160 gives 2.
        /// </summary>
        public static float RatioHeight { get { return Screen.height / referenceHieght; } }

        public static Vector3 uiScaleValue = new Vector3(0.9f, 0.9f, 1);
        public static float uiScaleTime = 0.2f;
        public static void ShowConfirmPanel(bool visible, ConfirmPanel.ConfirmPanelParam param = null)
        {
            // The panel is shown on the default UICanvas parent; param goes to the panel's Show or
            // to the DialogManager, and hiding does not use it.
            var confirmManager = StageManager.getInstance().CurrentStage.UIManager;
            if (visible)
            {
                confirmManager.ShowUI((short)StagePanelId.ConfirmPanel, param);
            }
            else
            {
                confirmManager.HideUI((short)StagePanelId.ConfirmPanel);
            }

        }

        /// <summary>
        /// Holds the last value passed to ShowWaitingPanel; it is set even when ShowUI finds or
        /// creates no panel.
        /// </summary>
        public static bool IsWaiting=false;

        public static void ShowWaitingPanel(bool visible)
        {
            var subStage = StageManager.getInstance().CurrentStage;
            if (visible)
            {
                // Gameplay puts the waiting panel on UITop2 and other stages on MainUITop; the
                // parent only takes effect when this call first creates the panel.
                UICollection.EUIParentType parent = subStage.stageId == StageManager.GAMEPLAY ? UICollection.EUIParentType.UITop2 : UICollection.EUIParentType.MainUITop;
                subStage.UIManager.ShowUI((short)StagePanelId.WaitingPanel, null, parent);
            }
            else
            {
                subStage.UIManager.HideUI((short)StagePanelId.WaitingPanel);
            }
            IsWaiting = visible;
        }

        /// <summary>
        /// Mirrors ShowWaitingPanel for the ad waiting panel but leaves IsWaiting unchanged.
        /// </summary>
        public static void ShowWaitingADPanel(bool visible)
        {
            var subStage = StageManager.getInstance().CurrentStage;
            if (visible)
            {
                UICollection.EUIParentType parent = subStage.stageId == StageManager.GAMEPLAY ? UICollection.EUIParentType.UITop2 : UICollection.EUIParentType.MainUITop;
                subStage.UIManager.ShowUI((short)StagePanelId.WaitingADPanel, null, parent);
            }
            else
            {
                subStage.UIManager.HideUI((short)StagePanelId.WaitingADPanel);
            }
        }
        /// <summary>
        /// AchievementDepth and DeathDepth share the value 1; C# allows this, but turning 1 back
        /// into a name cannot tell them apart.
        /// </summary>
        public enum BattleStageDepth
        {
            BattleDepth = 3,
            TopInfoDepth = 4,
            ResultDepth = 5,
            AchievementDepth = 1,
            DeathDepth = 1,
        }

        public enum DialogType
        {
            NuLLButton,
            SingleButton,
            DoubleButton
        }

        /// <summary>
        /// PopUp panels are shown and hidden through the DialogManager in UICollection and count
        /// toward IsExistPopPanel; Normal panels call Show and Hide directly.
        /// </summary>
        public enum UIType
        {
            Normal,
            PopUp
        }
        //系统界面
        public enum StagePanelId
        {
            /// <summary>
            /// Values are explicit and callers cast them to short, so they must stay within short
            /// range, and each distinct panel needs a value of its own.
            /// </summary>
            ConfirmPanel = 1,
            WaitingPanel = 2,
            SettingPanel = 3,
            GoodsDetailPanel = 4,
            WaitingADPanel=5,

            /// <summary>
            /// Ids come in blocks by hundreds: 1 to 5, 101 to 104, 201, 302 and 303, 401 to 406,
            /// then 499 onward.
            /// </summary>
            LoadingPanel = 101,
            GameLoadingPanel = 102,
            CarBGPanel = 103,
            BossAppearPanel = 104,

            LoginPanel = 201,

          
            //MainStage
            MainPanel = 302,
            SelectMapPanel = 303,

            //BattleStage
            BattlePanel = 401,
            TopInfoPanel = 402,
            ResultPanel = 403,
            
            //游戏角色死了
            DeathPanel = 405,
            /*游戏界面记录*/
            RecordPanel = 406,
            //武器属性
            WeaponPropertyPanel = 499,
            //游戏内胜利或失败界面
            WinOrFailPanel = 500,
            //游戏内结果面板
            ResultInfoPanel = 501,
            //提示界面
            TipPanel = 502,
            //投诉界面
            ComplaintPanel=503,
            //公告时间
            AnnouncementPanel=504,
            //创建角色界面
            CreateRolePanel=505,
            //武甲面板
            WeaponPanel=506,
            //武甲详细界面
            WeaponDetailPanel=507,
            //活动界面
            ActivityPanel=508,
            //获得武器界面
            WeaponGetPanel=509,
            //武器转仓界面
            WeaponRefromPanel=510,
            //游戏机制说明
            PlayDesPanel=511,
            //武器恢复预览
            RecoverPreViewPanel=512,
            //领取奖励界面
            GetRewardPanel=513,
            //简单提示界面
            SimpleTipPanel=514,
            //抽武器界面
            PackPanel=516,
            //皮肤面板
            SkinPanel=517,
            //皮肤获取提示界面
            SkinGetPanel = 518,
            //个人信息面板
            PersonalInfoPanel=519,
            //武器配件面板
            WeaponAttachmentPanel=520,
            //历史战绩界面
            HistoryBattleRecordPanel=521,
            //武器配件详情界面
            WeaponAttachmentTip=522,
            //武器对比详情界面
            WeaponAttachmentCompareTip=523,
            //士兵面板
            ArmorPanel=524,//士兵面板
            //武器配件批量分解面板
            WeaponAttachmentBatchSell=525,
            //装备奖励面板
            GainArmorPanel=526,
            //主界面基础数据
            TopBasicPanel=527,
            //开蛋界面
            StarChestPanel=529,
            //开局面板
            PreparePlayPanel =530,
            //购买商品面板
            BuyGoodPanel=531,
            //开箱等待面板
            BodyStrengthPanel=534,
            //智珠罗牌界面
            CakeTowerPanel = 535,
            ChangeNamePanel = 536,
            /**********
            战场界面
            **********/
            //普通游戏玩法面板
            GamePlayPanel = 601,
            //公会详细信息面板
            GuildDetailInfoPanel=602,
            //勋章选择面板
            SelectBadgePanel=603,
            //踢公会成员界面
            KickMemberPanel=606,
            //编队信息面板
            TeamInfoPanel=607,
            //编队编辑面板
            TeamEditPanel=608,
            //大奖赛面板
            StarTournamentPanel=609,
            //游戏结束面板
            EndPlayPanel=610,
            //失去一条命面板
            LoseHeartPanel=611,
            //无可走步
            NoStepNumberPanel=612,
            //编队箱子
            TeamChestPanel=613,
            //大奖赛未开始
            StarTournamentNoOpenPanel=614,
            //组队联赛面板
            TeamTournamentPanel=615,
            //开启编队面板
            OpenTeamPanel=617,
            //胜利面板
            WinClearPanel = 618,
            //失败面板
            LoseClearPanel = 619,
            //關卡預解鎖面板
            UnlockLevelPanel = 620,
            //確認改名
            ConfirmChangeNamePanel = 621,
            //gm加货币面板
            GMAddCoinsPanel = 622,
            BulletinPanel = 623,
            //打开宝箱界面
            OpenRewardPanel = 624,
            //胜利界面Logo
            WinLogoPanel = 626,
            //挑战面板
            ExtraFiveStepsPanel = 627,
            //黑色界面
            UIBlackBackPanel=628,
            //挑战面板
            LoseCrownConfirmPanel = 630,
            //击槽效果描述界面
            EffectInfoPanel = 631,
            //退出确认面板
            ConfirmQuitPanel=633,
            //失败无血
            LoseNoLivePanel=634,
            //新手引导界面
            TutorialPanel=635,
            //限时每日任务
            LimitedGameTaskPanel=636,
            //显示购买背包界面
            SwitchBagVersionPanel=637,
            //无限背包
            ShowCrownRushPanel=638,
            //邮箱面板
            EmailPanel = 639,
            //Shop into
            ShopPanel = 642,
            //组队
            TeamPanel = 643,
            //拓展功能
            ExFuncsPanel = 644,
            SelfInfoPanel = 645,
            EmailOpenPanel = 646,
            //首次进入游戏奖励
            FirstLoginPanel = 647,
            NetTipPanel = 648,
            UpdateConfirmPanel = 649,
            //奖杯语界面
            JiangLiYuPanel = 652,
            RealBagPanel=653,//新背包界面
            //转盘界面
            TurntablePanel=654,
            /*7日签到界面*/
            Sign7Panel=655,
            /*跑马灯*/
            MarqueePanel = 657,
            ActivityPopPanel=658,
            RefreshingSummerPanel=659,
            RefreshingSummerRewardPanel = 660,//清凉一夏 开宝箱
            BoxTipPanel=662,
            /*选择区服*/
            SelectServerPanel=663,
            /*搜集贴纸*/
            CollectStarsPanel=664,
            /*星际挑战详情*/
            StarChangllgeInfoPanel=669,
            /*星际宝箱奖励*/
            StarBoxesPanel=670,
            GMSuperLoginPanel=672,
            //广告
            ADHubPanel=699,
            //回归提示
            RegressionTipPanel=700,
            YiYuanPanel=701,
            /// <summary>
            /// The values after this one drop back to 674; order inside the enum has no effect
            /// because every value is explicit.
            /// </summary>
            MonthCardPanel = 702,
            /*宝箱收集可获取的奖励界面*/
            CollectGetRewardPanel=674,
            /*福利礼包*/
            WelfareGiftPanel=675,
            /*新手腳本界面*/
            ComicPanel=676,
            StoryDramaPanel=677,
            /*七夕套牌*/
            ChineseValentinePanel=678,
            PlayInfoPanel=679,
            ChineseValentineGetRewardPanel=680,
            BadNetPanel = 683,
            //水果派对
            FruitPartyPanel = 684,
            // 公会战
            GuildBattlePanel = 685,
            // 队伍礼物盒
            TeamGiftBoxPanel = 686,
            //工会战匹配界面
            GuildBattlePreparePanel = 687,
            //活动规则
            ActivityRulePanel = 688,
            //周签到界面
            WeekSignPanel = 689,
            //分享人物信息
            ShareRoleInfoPanel = 690,
            //分享界面
            ShareWinPanel = 691,
            //首通三星界面
            FirstThreeStarPanel = 692,
            //建筑分享
            ShareBuildingsPanel = 693,
            //工会技能
            GuildSkillTipPanel = 694,
            //商业瓶子
            ShopBottlePanel = 695,
            //租赁提示
            RentTipPanel = 697,
            //战士回归
            RegressionGiftPanel = 698,
            //提现
            CashOutPanel  = 703,
            ///红包
            HongBaoPanel = 704,
            /// <summary>
            /// The last members below reuse existing values as aliases and so name the same id: a
            /// RegisterUIPanel call for an alias after its target is ignored, and either name
            /// reaches one shared panel instance.
            /// </summary>
            ADAddCoinsPanel = 705,
            //续续红包
            ChuXuHongBaoPanel = 706,
            // The win logo, whose end starts the moves-left stage (LevelWinManager).
            AddMovesEffect = WinLogoPanel,
            // The selected booster's description in a level (PropManager).
            TopSelectLayer = EffectInfoPanel,
            // Buying the in-level booster the bag has none of (PropManager).
            ResourceNotEnougth = BuyGoodPanel,
            // The team gift box's ranked member list (TeamGiftBoxActData).
            TeamGiftBoxRankPanel = TeamGiftBoxPanel,

        }
    }

}
