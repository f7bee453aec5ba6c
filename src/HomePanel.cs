/*
 * Builds the home screen: it creates the level button, activity buttons and buff buttons from
 * child paths, and sets the map background from the player's level. Twelve activity buttons go
 * into activityBtns, which OnUpdate passes to ActivityManager once per second together with a buff
 * refresh. Client events refresh single buttons through the same manager. The level button's
 * position is also published as the static coin animation start point.
 */
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
    public class HomePanel : UIComponent.GameUIComponent
    {
        public Sign7ActBtn sign7ActBtn;
        public ShopBottleBtn bottleBtn;
        public YiYuanBtn yiyuanBtn;
        public MonthCardActBtn monthCardBtn;
        public CakeTowerActBtn cakeTowerActBtn;
        public TurntableActBtn turntbaleActBtn;
        public CollectStarsBtn collectStarsBtn;
        public StarBoxesBtn starBoxesBtn;
        public StarActBtn starActBtn;
        public ChineseValentineBtn chineseValentineBtn;
        public FruitPartyActBtn fruitPartyActBtn;
        public TeamGiftBoxBtn teamGiftBoxBtn;
        public GuildBattleActBtn guildBattleActBtn;
        public WeekSignBtn weekSignBtn;
        public RegressionGiftActBtn RegressionGiftBtn;
        public BuffBtn lifeBuffBtn;
        public BuffBtn moneyBuffBtn;
        public BuffBtn guildSkillBuffBtn;
        public ShareBuildingBtn shareBuildingBtn;
        public ADHubActBtn adHubBtn;
        /// <summary>
        /// The buttons of registered activities, refreshed each second; the others refresh only
        /// through their own events.
        /// </summary>
        private ActivityBtn[] activityBtns;

        public LevelButton levelBtn;

        Image bgImg;

        float timeInterval = 0;

        /// <summary>
        /// levelBtn is null until OnInit creates it, so early calls do nothing; LogicHandler must
        /// be a MainPanel or the cast throws.
        /// </summary>
        public void RefreshLevel()
        {
            if (levelBtn != null)
            {
                levelBtn.PrepareButton(Bag.Inst.GetItemCount(EItemType.Level), (MainPanel)LogicHandler);
            }
        }

        protected override void OnInit()
        {
            base.OnInit();

            levelBtn = Make<LevelButton>("LevelButton");
            // Called right after the level button is made, so the button shows the level from the
            // start.
            RefreshLevel();

            sign7ActBtn = Make<Sign7ActBtn>("activityBtns2/sign7");
            cakeTowerActBtn = Make<CakeTowerActBtn>("activityBtns2/cakeTowerBtn");
            starActBtn = Make<StarActBtn>("activityBtns2/starTournament");
            turntbaleActBtn = Make<TurntableActBtn>("activityBtns2/turntableBtn");
            collectStarsBtn = Make<CollectStarsBtn>("activityBtns/collectStarsBtn");
            starBoxesBtn = Make<StarBoxesBtn>("activityBtns/starBoxesBtn");
            fruitPartyActBtn = Make<FruitPartyActBtn>("activityBtns2/fruitPartyBtn");
            teamGiftBoxBtn = Make<TeamGiftBoxBtn>("activityBtns2/teamGiftBoxBtn");
            chineseValentineBtn = Make<ChineseValentineBtn>("activityBtns2/chineseValentineBtn");
            guildBattleActBtn = Make<GuildBattleActBtn>("activityBtns2/guildBattleBtn");
            weekSignBtn = Make<WeekSignBtn>("activityBtns2/signWeek");
            RegressionGiftBtn = Make<RegressionGiftActBtn>("activityBtns2/regressiongGiftBtn");

            lifeBuffBtn = Make<BuffBtn>("activityBtns3/LifeBuffBtn");
            moneyBuffBtn = Make<BuffBtn>("activityBtns3/StateMoneyBuffBtn");
            guildSkillBuffBtn = Make<BuffBtn>("activityBtns3/GuildSkillBtn");

            string fmtLife = PackagedLanguage.BuffInfo_Life_toString() + "{0}";
            string fmtMoney = PackagedLanguage.BuffInfo_Money_toString() + "{0}";
            string fmGuildSkill = PackagedLanguage.BuffInfo_GuildSkill_toString() + "{0}";
            // Each buff button gets a format with a {0} slot and the no-network text from the
            // language tables.
            lifeBuffBtn.SetData(fmtLife, PackagedLanguage.BuffInfo_NoNet_toString());
            moneyBuffBtn.SetData(fmtMoney, PackagedLanguage.BuffInfo_NoNet_toString());
            guildSkillBuffBtn.SetData(fmGuildSkill, PackagedLanguage.BuffInfo_NoNet_toString());
            // The guild skill button sets its icon only when it is first shown, through the
            // handler below.
            guildSkillBuffBtn.onFirstShowEvent += GuildSkillBuffBtn_onFirstShowEvent;
            shareBuildingBtn = Make<ShareBuildingBtn>("activityBtns/shareBuildingBtn");
            OnRefershShareBuildingBtnEvent();

            adHubBtn = Make<ADHubActBtn>("activityBtns/adHubBtn");
            bottleBtn = Make<ShopBottleBtn>("activityBtns/bottleBtn");
            yiyuanBtn = Make<YiYuanBtn>("activityBtns/yiyuanBtn");
            monthCardBtn = Make<MonthCardActBtn>("activityBtns2/monthCardBtn");

            // Of the buttons above, chineseValentineBtn and RegressionGiftBtn are left out and
            // refresh only through their events. bottleBtn and yiyuanBtn get neither the timed nor
            // the event refresh here. guildBattleActBtn is in the array but has no event of its
            // own.
            activityBtns = new ActivityBtn[]
            {
                sign7ActBtn, cakeTowerActBtn, starActBtn, turntbaleActBtn, collectStarsBtn, starBoxesBtn,
                fruitPartyActBtn, teamGiftBoxBtn, guildBattleActBtn, weekSignBtn, adHubBtn, monthCardBtn
            };

            // Needs levelBtn, which is created at the top of OnInit.
            CoinAnimationStartPosition = levelBtn.gameObject.transform.position;

            var bgGo = GetGameObjectByPath("bg");
            StoryManager.Instance.SetStoryParent(bgGo.transform);

            bgImg = GetUIComponentByPath<Image>("bg/img");
            // bgImg must be fetched before this call, since SetMapBg changes its sprite.
            SetMapBg();

            Singleton.Instance.AddClientHandler(UIEventDefine.RefreshSign7Btn, () => { OnRefreshActBtn(sign7ActBtn); });
            Singleton.Instance.AddClientHandler(UIEventDefine.RefreshCakeTowerBtn, () => { OnRefreshActBtn(cakeTowerActBtn); });
            Singleton.Instance.AddClientHandler(UIEventDefine.RefreshStarBtn, () => { OnRefreshActBtn(starActBtn); });
            Singleton.Instance.AddClientHandler(UIEventDefine.RefreshChineseValentineBtn, () => { OnRefreshActBtn(chineseValentineBtn); });
            Singleton.Instance.AddClientHandler(UIEventDefine.RefreshCollectStarsBtn, () => { OnRefreshActBtn(collectStarsBtn); });
            Singleton.Instance.AddClientHandler(UIEventDefine.RefreshStarBoxesBtn, () => { OnRefreshActBtn(starBoxesBtn); });
            Singleton.Instance.AddClientHandler(UIEventDefine.RefreshTurntableBtn, () => { OnRefreshActBtn(turntbaleActBtn); });
            Singleton.Instance.AddClientHandler(UIEventDefine.RefreshFruitPartyBtn, () => { OnRefreshActBtn(fruitPartyActBtn); });
            Singleton.Instance.AddClientHandler(UIEventDefine.RefreshWeekSignBtn, () => { OnRefreshActBtn(weekSignBtn); });
            Singleton.Instance.AddClientHandler(UIEventDefine.RedreshTeamGiftBoxBtn, () => { OnRefreshActBtn(teamGiftBoxBtn); });
            Singleton.Instance.AddClientHandler(UIEventDefine.RefreshADHubBtn, () => { OnRefreshActBtn(adHubBtn); });
            Singleton.Instance.AddClientHandler(UIEventDefine.RefreshRegressionGiftBtn, () => { OnRefreshActBtn(RegressionGiftBtn); });
            Singleton.Instance.AddClientHandler(UIEventDefine.RefreshMonthCardBtn, () => { OnRefreshActBtn(monthCardBtn); });
        }

        private void SetMapBg()
        {
            int level = Bag.Inst.GetItemCount(EItemType.Level);
            var bgArray = ConfUnlockBg.array;
            int length = bgArray.Count;
            ConfUnlockBg maxUnLockBg = null;
            // The loop expects ConfUnlockBg rows in ascending level order and stops at the first
            // row above the player's level. With rows at levels 1, 20 and 50 and player level 30,
            // it keeps the level-20 row and stops at 50. If the first row is already above the
            // player's level, nothing is chosen and the background stays as it is.
            for (int i = 0; i < length; i++)
            {
                var data = bgArray[i];
                if (data.level <= level)
                {
                    maxUnLockBg = data;
                }
                else
                {
                    break;
                }
            }
            if(maxUnLockBg != null)
            {
                UITool.ChangeJPGImage(bgImg, maxUnLockBg.Bg);
            }
        }

        public override void OnUpdate(float delta)
        {
            base.OnUpdate(delta);
            // timeInterval starts at 0, so the first update refreshes at once. After a refresh at
            // Time.time 10.3 the next comes on the first frame past 11.3.
            if (Time.time > timeInterval)
            {
                RefreshActBtns();
                RefreshBuffBtns();
                timeInterval = Time.time + 1;
            }
        }

        void RefreshActBtns()
        {
            ActivityManager.Instance.Refresh(activityBtns);
        }

        void OnRefreshActBtn(ActivityBtn btn)
        {
            ActivityManager.Instance.Refresh(btn);
        }

        void RefreshBuffBtns()
        {
            // The finish times come from the buff manager with -1 passed as the second argument,
            // and from the guild manager for skill 0; SetStatus decides what each button shows.
            lifeBuffBtn.SetStatus(BuffManager.Instance.GetBuffFinishTime(PFeatures.ActivityBuffId.TiliUnlimited, -1));
            moneyBuffBtn.SetStatus(BuffManager.Instance.GetBuffFinishTime(PFeatures.ActivityBuffId.GoldDouble, -1));
            guildSkillBuffBtn.SetStatus(GuildManager.Instance.GetSelfSkillEndTime(0));
        }

        private void GuildSkillBuffBtn_onFirstShowEvent()
        {
            // The icon comes from the same skill 0 whose end time RefreshBuffBtns shows.
            var sData = GuildManager.Instance.GetSelfSkill(0);
            var img = sData.icon;
            guildSkillBuffBtn.SetImage(img);
        }

        void OnRefershShareBuildingBtnEvent()
        {
        }

        /// <summary>
        /// Static, so coin animations elsewhere can read the start point without holding this
        /// panel; OnInit sets it to the level button's world position.
        /// </summary>
        public static Vector3 CoinAnimationStartPosition;
        
        private void PrepareCoinStartAnimationPosition()
        {
            CoinAnimationStartPosition = levelBtn.gameObject.transform.position;
            // Lifts the start point 2.5 world units above the level button.
            CoinAnimationStartPosition.y += 2.5f;
        }
    }
}
