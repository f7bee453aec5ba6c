/*
 * Sets up the stage that shows the main menu. On entry it registers panels, request/response
 * message pairs and SDK login handlers, then starts a task that asks ActivityManager to load its
 * data, shows MainPanel with the tutorial attached and hides the loading screen. If the network
 * was unreachable at entry, or a MAINPANEL_SYNCDATA game event arrives, needLoadData is set.
 * DoFrameUpdate then polls every half second of accumulated frame time until it can send a ping
 * and the activity data request again. The event handler is registered in OnEnterStage and removed
 * in OnLeaveStage, so the two must stay paired.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using IxroLia.UIComponent;

namespace IxroLia
{
    public class Level2Stage : SubStage
    {

        static Action<string> primaryHandler;
        static Action<string> secondaryHandler;
        /// <summary>
        /// Set when activity data must be requested again. DoFrameUpdate polls only while it is
        /// true, and it is cleared when the resync coroutine starts.
        /// </summary>
        private bool needLoadData = false;
        /// <summary>
        /// Frame time summed since the last poll. It is reset to 0 each time it reaches 0.5, so the
        /// checks run at most about twice a second.
        /// </summary>
        private float reloadDataTime = 0;
        /// <summary>
        /// When true, the next poll starts the resync even if the network is unreachable or DBCache
        /// reports no login. Only ForceSynData sets it, and it is cleared together with
        /// needLoadData.
        /// </summary>
        private bool forcceSyn = false;
        public Level2Stage(short stageId) : base(stageId) { }

        public override void InitProcessList()
        {
            base.InitProcessList();

        }

        /// <summary>
        /// Order matters here. Panels and message types are registered before the TryShowMainPanel
        /// task is created, because that task shows MainPanel, TutorialPanel and MarqueePanel by
        /// their registered ids and triggers ActivityManager loading.
        /// </summary>
        public override void OnEnterStage()
        {
            base.OnEnterStage();

            Logger.Log("Level2Stage OnEnterStage......");

            MarqueeData.Instance.Init();
            RegistPanel();
            RegistProto();

            // SDK login results arrive as string payloads through client events and are routed to
            // SDKUtil's static handlers.
            Singleton.Instance.AddClientHandler<string>(UIEventDefine.SDKLoginSuccess, SDKUtil.OnSDKLoginSuccess);
            Singleton.Instance.AddClientHandler<string>(UIEventDefine.SDKLoginFail, SDKUtil.OnSDKLoginFail);

            LogOnSoundManage.instance.SetLogOnSound(false);

            // Runs as a task so TryShowMainPanel can yield on its delay instead of finishing
            // inside OnEnterStage. RedGiftManager is reset and the sync event is hooked after the
            // task is created.
            TaskManager.Instance.CreateTask(TryShowMainPanel());
            RedGiftManager.Instance.ResetData();
            // Paired with the UnRegisterEvent in OnLeaveStage, which must pass the same
            // ForceSynData method group for the removal to match.
            GameEventManager.Instance.RegitsterEvent(GameEvent.MAINPANEL_SYNCDATA, ForceSynData);
        }

        /// <summary>
        /// Maps each panel class to its prefab name and StagePanelId, so later ShowUI and
        /// PreLoadPanel calls by id can resolve. GuildManager registers the guild panels first.
        /// ZJBGameTaskPanel is registered under the prefab name LimitedGameTaskPanel, which matches
        /// its id rather than its class name.
        /// </summary>
        private void RegistPanel()
        {
            GuildManager.RegistPanels();

            uiManager.RegisterUIPanel<MainPanel>("MainPanel", (int)UIConst.StagePanelId.MainPanel, true);
            uiManager.RegisterUIPanel<EmailPanel>("EmailPanel", (int)UIConst.StagePanelId.EmailPanel, true);
            uiManager.RegisterUIPanel<EmailOpenPanel>("EmailOpenPanel", (int)UIConst.StagePanelId.EmailOpenPanel, true);
            uiManager.RegisterUIPanel<SettingPanel>("SettingPanel", (int)UIConst.StagePanelId.SettingPanel, true);
            uiManager.RegisterUIPanel<SelfInfoPanel>("SelfInfoPanel", (int)UIConst.StagePanelId.SelfInfoPanel, true);
            uiManager.RegisterUIPanel<PreparePlayPanel>("PreparePlayPanel", (int)UIConst.StagePanelId.PreparePlayPanel, false);
            uiManager.RegisterUIPanel<BuyGoodPanel>("BuyGoodPanel", (int)UIConst.StagePanelId.BuyGoodPanel, true);
            uiManager.RegisterUIPanel<BodyStrengthPanel>("BodyStrengthPanel", (int)UIConst.StagePanelId.BodyStrengthPanel, true);
            uiManager.RegisterUIPanel<ChangeNamePanel>("ChangeNamePanel", (int)UIConst.StagePanelId.ChangeNamePanel, true);
            uiManager.RegisterUIPanel<CakeTowerPanel>("CakeTowerPanel", (int)UIConst.StagePanelId.CakeTowerPanel, true);           
            UIManager.RegisterUIPanel<StarTournamentPanel>("StarTournamentPanel", (int)UIConst.StagePanelId.StarTournamentPanel, true);
            UIManager.RegisterUIPanel<StarTournamentNoOpenPanel>("StarTournamentNoOpenPanel", (int)UIConst.StagePanelId.StarTournamentNoOpenPanel, true);
            uiManager.RegisterUIPanel<EndPlayPanel>("EndPlayPanel", (int)UIConst.StagePanelId.EndPlayPanel, true);
            uiManager.RegisterUIPanel<LoseHeartPanel>("LoseHeartPanel", (int)UIConst.StagePanelId.LoseHeartPanel, true);
            uiManager.RegisterUIPanel<NoStepNumberPanel>("NoStepNumberPanel", (int)UIConst.StagePanelId.NoStepNumberPanel, true);
            uiManager.RegisterUIPanel<ConfirmChangeNamePanel>("ConfirmChangeNamePanel", (int)UIConst.StagePanelId.ConfirmChangeNamePanel, true);
            uiManager.RegisterUIPanel<GMAddCoinsPanel>("GMAddCoinsPanel", (int)UIConst.StagePanelId.GMAddCoinsPanel, true);
            uiManager.RegisterUIPanel<BulletinPanel>("BulletinPanel", (int)UIConst.StagePanelId.BulletinPanel, true);
            UIManager.RegisterUIPanel<OpenRewardPanel>("OpenRewardPanel", (int)UIConst.StagePanelId.OpenRewardPanel, true);         
            uiManager.RegisterUIPanel<ConfirmQuitPanel>("ConfirmQuitPanel", (int)UIConst.StagePanelId.ConfirmQuitPanel, true);           
            uiManager.RegisterUIPanel<TutorialPanel>("TutorialPanel", (int)UIConst.StagePanelId.TutorialPanel, true);
            uiManager.RegisterUIPanel<ZJBGameTaskPanel>("LimitedGameTaskPanel", (int)UIConst.StagePanelId.LimitedGameTaskPanel, true);
            uiManager.RegisterUIPanel<SwitchBagVersionPanel>("SwitchBagVersionPanel", (int)UIConst.StagePanelId.SwitchBagVersionPanel, true);           
            uiManager.RegisterUIPanel<TurntablePanel>("TurntablePanel", (int)UIConst.StagePanelId.TurntablePanel, true);           
            uiManager.RegisterUIPanel<Sign7Panel>("Sign7Panel", (int)UIConst.StagePanelId.Sign7Panel, true);
            uiManager.RegisterUIPanel<MarqueePanel>("MarqueePanel", (int)UIConst.StagePanelId.MarqueePanel, true);
            uiManager.RegisterUIPanel<ActivityPopPanel>("ActivityPopPanel", (int)UIConst.StagePanelId.ActivityPopPanel, false);           
            uiManager.RegisterUIPanel<CollectStarsPanel>("CollectStarsPanel", (int)UIConst.StagePanelId.CollectStarsPanel, true);
            uiManager.RegisterUIPanel<StarBoxesPanel>("StarBoxesPanel", (int)UIConst.StagePanelId.StarBoxesPanel, true);
            uiManager.RegisterUIPanel<StarChangllgeInfoPanel>("StarChangllgeInfoPanel", (int)UIConst.StagePanelId.StarChangllgeInfoPanel, true);
            uiManager.RegisterUIPanel<CollectGetRewardPanel>("CollectGetRewardPanel", (int)UIConst.StagePanelId.CollectGetRewardPanel, true);
            UIManager.RegisterUIPanel<WelfareGiftPanel>("WelfareGiftPanel", (int)UIConst.StagePanelId.WelfareGiftPanel, true);
            UIManager.RegisterUIPanel<ChineseValentinePanel>("ChineseValentinePanel", (int)UIConst.StagePanelId.ChineseValentinePanel, true);
            UIManager.RegisterUIPanel<PlayInfoPanel>("PlayInfoPanel", (int)UIConst.StagePanelId.PlayInfoPanel, true);
            UIManager.RegisterUIPanel<BadNetPanel>("BadNetPanel", (int)UIConst.StagePanelId.BadNetPanel, false);
            UIManager.RegisterUIPanel<FruitPartyPanel>("FruitPartyPanel", (int)UIConst.StagePanelId.FruitPartyPanel, true);                     
            uiManager.RegisterUIPanel<TeamGiftBoxPanel>("TeamGiftBoxPanel", (int)UIConst.StagePanelId.TeamGiftBoxPanel, true);
            UIManager.RegisterUIPanel<GuildBattlePanel>("GuildBattlePanel", (int)UIConst.StagePanelId.GuildBattlePanel, true);
            UIManager.RegisterUIPanel<GuildBattlePreparePanel>("GuildBattlePreparePanel", (int)UIConst.StagePanelId.GuildBattlePreparePanel, true);
            UIManager.RegisterUIPanel<ActivityRulePanel>("ActivityRulePanel", (int)UIConst.StagePanelId.ActivityRulePanel, true);
            UIManager.RegisterUIPanel<WeekSignPanel>("WeekSignPanel", (int)UIConst.StagePanelId.WeekSignPanel, true);
            UIManager.RegisterUIPanel<ShopPanel>("ShopPanel", (int)UIConst.StagePanelId.ShopPanel, true);
            UIManager.RegisterUIPanel<ShopBottlePanel>("ShopBottlePanel", (int)UIConst.StagePanelId.ShopBottlePanel, true);
            UIManager.RegisterUIPanel<YiYuanPanel>("YiYuanPanel", (int)UIConst.StagePanelId.YiYuanPanel, true);
            UIManager.RegisterUIPanel<ShareRoleInfoPanel>("ShareRoleInfoPanel", (int)UIConst.StagePanelId.ShareRoleInfoPanel, true);
            UIManager.RegisterUIPanel<GuildSkillTipPanel>("GuildSkillTipPanel", (int)UIConst.StagePanelId.GuildSkillTipPanel, false);
            UIManager.RegisterUIPanel<RegressionGiftPanel>("RegressionGiftPanel", (int)UIConst.StagePanelId.RegressionGiftPanel, true);
            UIManager.RegisterUIPanel<RegressionTipPanel>("RegressionTipPanel", (int)UIConst.StagePanelId.RegressionTipPanel, true);                       
            uiManager.RegisterUIPanel<RentTipPanel>("RentTipPanel", (int)UIConst.StagePanelId.RentTipPanel, true);
            UIManager.RegisterUIPanel<MonthCardPanel>("MonthCardPanel", (int)UIConst.StagePanelId.MonthCardPanel, true);
            UIManager.RegisterUIPanel<CashOutPanel>("CashOutPanel", (int)UIConst.StagePanelId.CashOutPanel, true);
            UIManager.RegisterUIPanel<ADAddCoinsPanel>("ADAddCoinsPanel", (int)UIConst.StagePanelId.ADAddCoinsPanel, true);
            UIManager.RegisterUIPanel<ChuXuHongBaoPanel>("ChuXuHongBaoPanel", (int)UIConst.StagePanelId.ChuXuHongBaoPanel, true);
            UIManager.RegisterUIPanel<ADHubPanel>("ADHubPanel", (int)UIConst.StagePanelId.ADHubPanel, true);
        }

        /// <summary>
        /// Each RegMsg pairs a client-to-server request type with its server-to-client response
        /// type and their P.Id codes. These pairs must be registered before any of these requests
        /// is sent or its response handled.
        /// </summary>
        private void RegistProto()
        {
            Support.RegMsg<PFeatures.CTS_Turntable_MSG, PFeatures.STC_Turntable_MSG>(P.Id.CtsTurntable, P.Id.StcTurntable);
            Support.RegMsg<PFeatures.CTS_Lottery_MSG, PFeatures.STC_Lottery_MSG>(P.Id.CtsLottery, P.Id.StcLottery);
            Support.RegMsg<PFeatures.CTS_TurntableReward_MSG, PFeatures.STC_TurntableReward_MSG>(P.Id.CtsTurntableReward, P.Id.StcTurntableReward);
            Support.RegMsg<PActivity.CTS_ActivityList_MSG, PActivity.STC_ActivityList_MSG>(P.Id.CtsActivityList, P.Id.StcActivityList);
            Support.RegMsg<PActivity.CTS_StarTourRank_MSG, PActivity.STC_StarTourRank_MSG>(P.Id.CtsStarTourRank, P.Id.StcStarTourRank);
            Support.RegMsg<PFeatures.CTS_BuffActivity_MSG, PFeatures.STC_BuffActivity_MSG>(P.Id.CtsBuffActivity, P.Id.StcBuffActivity);
            Support.RegMsg<PFeatures.CTS_Crown_MSG, PFeatures.STC_Crown_MSG>(P.Id.CtsCrown, P.Id.StcCrown);
            Support.RegMsg<PFeatures.CTS_CrownV2_MSG, PFeatures.STC_CrownV2_MSG>(P.Id.CtsCrownV2, P.Id.StcCrownV2);
            Support.RegMsg<PAccount.CTS_ChangeName_Cost_MSG, PAccount.STC_ChangeName_Cost_MSG>(P.Id.CtsChangeNameCost, P.Id.StcChangeNameCost);
            Support.RegMsg<PAccount.CTS_ChangeName_MSG, PAccount.STC_ChangeName_MSG>(P.Id.CtsChangeName, P.Id.StcChangeName);
            Support.RegMsg<PItem.CTS_Bulletin_MSG, PItem.STC_Bulletin_MSG>(P.Id.CtsBulletin, P.Id.StcBulletin);
            Support.RegMsg<PQuest.CTS_QuestUI_MSG, PQuest.STC_QuestUI_MSG>(P.Id.CtsQuestUi, P.Id.StcQuestUi);
            Support.RegMsg<PQuest.CTS_QuestReward_MSG, PQuest.STC_QuestReward_MSG>(P.Id.CtsQuestReward, P.Id.StcQuestReward);
            Support.RegMsg<PMail.CTS_MailList_MSG, PMail.STC_MailList_MSG>(P.Id.CtsMailList, P.Id.StcMailList);           
            Support.RegMsg<PMail.CTS_Mail_Read_MSG, PMail.STC_Mail_Read_MSG>(P.Id.CtsMailRead, P.Id.StcMailRead);
            Support.RegMsg<PMail.CTS_Mail_Pick_MSG, PMail.STC_Mail_Pick_MSG>(P.Id.CtsMailPick, P.Id.StcMailPick);
            Support.RegMsg<PMail.CTS_Mail_Remove_MSG, PMail.STC_Mail_Remove_MSG>(P.Id.CtsMailRemove, P.Id.StcMailRemove);
            Support.RegMsg<PMail.CTS_Mail_Onekey_MSG, PMail.STC_Mail_Onekey_MSG>(P.Id.CtsMailOnekey, P.Id.StcMailOnekey);
            Support.RegMsg<PShop.CTS_YUEKA_GET_MSG, PShop.STC_YUEKA_GET_MSG>(P.Id.CtsYuekaGet, P.Id.StcYuekaGet);
            Support.RegMsg<PShop.CTS_YUEKA_GET_INFO_MSG, PShop.STC_YUEKA_GET_INFO_MSG>(P.Id.CtsYuekaGetInfo, P.Id.StcYuekaGetInfo);

            GuildManager.RegistMsgs();

            Support.RegMsg<PUnion.CTS_UnionBox_Get_Conf_MSG, PUnion.STC_UnionBox_Get_Conf_MSG>(P.Id.CtsUnionBoxGetConf, P.Id.StcUnionBoxGetConf);
            Support.RegMsg<PUnion.CTS_UnionBox_Open_UI_MSG, PUnion.STC_UnionBox_Open_UI_MSG>(P.Id.CtsUnionBoxOpenUi, P.Id.StcUnionBoxOpenUi);
            Support.RegMsg<PUnion.CTS_UnionBattle_MSG, PUnion.STC_UnionBattle_MSG>(P.Id.CtsUnionBattle, P.Id.StcUnionBattle);
            Support.RegMsg<PUnion.CTS_UnionBattleURank_MSG, PUnion.STC_UnionBattleURank_MSG>(P.Id.CtsUnionBattleUrank, P.Id.StcUnionBattleUrank);
            Support.RegMsg<PUnion.CTS_UnionBattleWRank_MSG, PUnion.STC_UnionBattleWRank_MSG>(P.Id.CtsUnionBattleWrank, P.Id.StcUnionBattleWrank);
            // Registered on its own, with no paired request type, so this server message has no
            // client request counterpart.
            Support.RegStcMsg<PUnion.STC_UnionBattleChange_MSG>(P.Id.StcUnionBattleChange);
            Support.RegMsg<PFeatures.CTS_NoviceSign_MSG, PFeatures.STC_NoviceSign_MSG>(P.Id.CtsNoviceSign, P.Id.StcNoviceSign);
            Support.RegMsg<PFeatures.CTS_DoNoviceSign_MSG, PFeatures.STC_DoNoviceSign_MSG>(P.Id.CtsDoNoviceSign, P.Id.StcDoNoviceSign);
            Support.RegMsg<PFeatures.CTS_WeekLeiJiSign_Get_Info_MSG, PFeatures.STC_WeekLeiJiSign_Get_Info_MSG>(P.Id.CtsWeekLeiJiSignGetInfo, P.Id.StcWeekLeiJiSignGetInfo);
            Support.RegMsg<PFeatures.CTS_WeekLeiJiSign_Get_Award_MSG, PFeatures.STC_WeekLeiJiSign_Get_Award_MSG>(P.Id.CtsWeekLeiJiSignGetAward, P.Id.StcWeekLeiJiSignGetAward);
            Support.RegMsg<PShop.CTS_OpenShopPanel_MSG, PShop.STC_OpenShopPanel_MSG>(P.Id.CtsOpenShopPanel, P.Id.StcOpenShopPanel);
            Support.RegMsg<PShop.CTS_ShopBuy_MSG, PShop.STC_ShopBuy_MSG>(P.Id.CtsShopBuy, P.Id.StcShopBuy);
            Support.RegMsg<PItem.CTS_Get_All_Bag_MSG, PItem.STC_Get_All_Bag_MSG>(P.Id.CtsGetAllBag, P.Id.StcGetAllBag);
            Support.RegMsg<PAccount.CTS_Get_All_Data_MSG, PAccount.STC_Get_All_Data_MSG>(P.Id.CtsGetAllData, P.Id.StcGetAllData);
            Support.RegMsg<PAccount.CTS_GM_MSG, PAccount.STC_GM_MSG>(P.Id.CtsGm, P.Id.StcGm);
            Support.RegMsg<POthers.CTS_Shared_Data_MSG, POthers.STC_Shared_Data_MSG>(P.Id.CtsSharedData, P.Id.StcSharedData);
            Support.RegMsg<POthers.CTS_Shared_MSG, POthers.STC_Shared_MSG>(P.Id.CtsShared, P.Id.StcShared);
            Support.RegMsg<POthers.CTS_Ad_UI_MSG, POthers.STC_Ad_UI_MSG>(P.Id.CtsAdUi, P.Id.StcAdUi);
            Support.RegMsg<POthers.CTS_Ad_Reward_MSG, POthers.STC_Ad_Reward_MSG>(P.Id.CtsAdReward, P.Id.StcAdReward);
            Support.RegMsg<POthers.CTS_AD_GOLD_UI_MSG, POthers.STC_AD_GOLD_UI_MSG>(P.Id.CtsAdGoldUi, P.Id.StcAdGoldUi);
            Support.RegMsg<POthers.CTS_AD_GOLD_REWARD_MSG, POthers.STC_AD_GOLD_REWARD_MSG>(P.Id.CtsAdGoldReward, P.Id.StcAdGoldReward);
            Support.RegMsg<POthers.CTS_AD_TILI_INFO_MSG, POthers.STC_AD_TILI_INFO_RESULT_MSG>(P.Id.CtsAdTiliInfo, P.Id.StcAdTiliInfoResult);
            Support.RegMsg<POthers.CTS_AdItemInfo_MSG, POthers.STC_AdItemInfo_MSG>(P.Id.CtsAdItemInfo, P.Id.StcAdItemInfo);
            Support.RegMsg<POthers.CTS_ADItemReward_MSG, POthers.STC_ADItemReward_MSG>(P.Id.CtsAditemReward, P.Id.StcAditemReward);
            Support.RegMsg<PQuest.CTS_ZJQuestData_MSG, PQuest.STC_ZJQuestData_MSG>(P.Id.CtsZjquestData, P.Id.StcZjquestData);
            Support.RegMsg<PQuest.CTS_DailyQuestReward_MSG, PQuest.STC_DailyQuestReward_MSG>(P.Id.CtsDailyQuestReward, P.Id.StcDailyQuestReward);
            Support.RegMsg<PQuest.CTS_GameQuestReward_MSG, PQuest.STC_GameQuestReward_MSG>(P.Id.CtsGameQuestReward, P.Id.StcGameQuestReward);

            Support.RegMsg<PHongBao.CTS_HongBao_Ti_Xian_MSG, PHongBao.STC_HongBao_Ti_Xian_MSG>(P.Id.CtsHongBaoTiXian, P.Id.StcHongBaoTiXian);
            Support.RegMsg<PHongBao.CTS_HongBao_Get_DangWei_MSG, PHongBao.STC_HongBao_Get_DangWei_MSG>(P.Id.CtsHongBaoGetDangWei, P.Id.StcHongBaoGetDangWei);
            Support.RegMsg<PHongBao.CTS_HongBao_Get_CunQianGuan_MSG, PHongBao.STC_HongBao_Get_CunQianGuan_MSG>(P.Id.CtsHongBaoGetCunQianGuan, P.Id.StcHongBaoGetCunQianGuan);
        }

        private IEnumerator TryShowMainPanel()
        {
            // 需要等待活动数据返回
            ActivityManager actMgr = ActivityManager.Instance;
            // needLoadData is true when offline. LoadData is called in both cases, but offline the
            // wait below is skipped and DoFrameUpdate retries once the network and login are back.
            needLoadData = !NetworkState.IsNetReachable();
            actMgr.LoadData();

            // Only when online does the stage yield on TaskManager.PointFiveSeconds before
            // building the UI; offline it proceeds at once.
            if (!needLoadData)
                yield return TaskManager.PointFiveSeconds;
            // 3. 进入界面
            InitLevel2Stage();
            // 5. 隐藏loading界面
            Singleton.Instance.TriggerConstHandler(UIEventDefine.Leave2StageLoadingOut);
            // MarqueePanel opens after the loading-out trigger, and SDKUtil.LoadAD is called with
            // false after it.
            MarqueePanel panel = uiManager.ShowUI((int)UIConst.StagePanelId.MarqueePanel) as MarqueePanel;

            SDKUtil.LoadAD(false);

        }

        /// <summary>
        /// MainPanel must be shown before TutorialPanel, because the tutorial is reparented under
        /// mp.tutorialParent. TutorialPanel is fetched through the current stage's UIManager. Guild
        /// UI is then initialised and PreparePlayPanel is preloaded last.
        /// </summary>
        private void InitLevel2Stage()
        {

            MainPanel mp = uiManager.ShowUI((int)UIConst.StagePanelId.MainPanel) as MainPanel;

            TutorialPanel tp = StageManager.getInstance().CurrentStage.UIManager.ShowUI((int)UIConst.StagePanelId.TutorialPanel) as TutorialPanel;
            tp.GetSelf().transform.SetParent(mp.tutorialParent.transform);       
            GuildManager.InitAndOpen();
            InitPPP();
        }

        /// <summary>
        /// Preloads PreparePlayPanel under the MainUITop parent type, ahead of the level button
        /// opening it later.
        /// </summary>
        private void InitPPP()
        {
            //预加载PPP
            uiManager.PreLoadPanel((int)UIConst.StagePanelId.PreparePlayPanel, UICollection.EUIParentType.MainUITop);

        }

        /// <summary>
        /// The sync event is unregistered before the base teardown, so a MAINPANEL_SYNCDATA event
        /// raised during teardown no longer reaches ForceSynData. GuildManager is closed last.
        /// </summary>
        public override void OnLeaveStage()
        {
            GameEventManager.Instance.UnRegisterEvent(GameEvent.MAINPANEL_SYNCDATA, ForceSynData);

            base.OnLeaveStage();
            GuildManager.Close();
        }

        /// <summary>
        /// Resync polling loop: it adds Time.deltaTime each frame while needLoadData is set, and
        /// checks each time the sum reaches 0.5. Example: frames of 0.2s give sums of 0.2, 0.4 and
        /// 0.6, so the check runs on the third frame and the timer goes back to 0. Any excess over
        /// 0.5 is dropped.
        /// </summary>
        public override void DoFrameUpdate(float delta)
        {
            base.DoFrameUpdate(delta);
            if (needLoadData)
            {
                reloadDataTime += Time.deltaTime;
                if (reloadDataTime >= 0.5f)
                {
                    reloadDataTime = 0;
                    // An automatic resync needs both network reachability and a logged-in DBCache;
                    // forcceSyn bypasses both conditions.
                    bool syn = NetworkState.IsNetReachable() && DBCache.Inst.IsLogin;
                    if (syn || forcceSyn)
                    {
                        // Both flags are cleared before the coroutine starts, so polling stops and
                        // a later event can arm it again.
                        needLoadData = false;
                        forcceSyn = false;
                        TaskManager.Instance.StartNormalCoroutine(TrySynData());
                    }
                }
            }
        }

        /// <summary>
        /// Handler for MAINPANEL_SYNCDATA that only arms the two flags. The request itself is sent
        /// from DoFrameUpdate after at least 0.5s of frame time has accumulated, not inside this
        /// call.
        /// </summary>
        public void ForceSynData(int param)
        {
            forcceSyn = true;
            needLoadData = true;
        }

        /// <summary>
        /// Sends a heartbeat ping, waits TaskManager.PointFiveSeconds, then asks ActivityManager to
        /// send its load request, so the request always follows the ping.
        /// </summary>
        private IEnumerator TrySynData()
        {
            HeartPing.Instance.SendPing();
            yield return TaskManager.PointFiveSeconds;
            ActivityManager.Instance.SendLoadDtataMsg();
        }
    }
}
