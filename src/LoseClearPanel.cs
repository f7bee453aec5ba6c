/*
 * Drives the popup shown when a level is failed. Refresh is the entry point for each failure. It
 * logs a mission-failed record, clears the pre-selected items and event streaks, shows the level
 * number and badges, and then calls RefreshView. RefreshView decides whether retrying costs a
 * heart or is free. It picks between an activity buff, whose countdown runs in a coroutine, and
 * infinite lives, whose countdown runs in OnFrameUpdate through needUpdate and lastSecond. The
 * retry and close handlers share the hasClicked flag, so only one press acts until OnShow or the
 * out-of-lives path clears it. The event handlers registered in InitLayout are removed in
 * OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;
using System.Text;
using System.Collections;
using System.Collections.Generic;

namespace IxroLia
{
    public class LoseClearPanel : BaseUIPanel
    {
        /// <summary>
        /// Number of digit images for the level number. SetLevel fills them from the right, so
        /// levels with more than four digits cannot be shown in full.
        /// </summary>
        const int MAX_LEVEL_COUNT = 4;
        const int ITEM_COUNT = 4;

        #region variables
        Image levelDi;
        Image levelGuan;
        Image[] levelImgs;
        Image chineseLevelStage;
        RectTransform bgRect;
        Vector2 bgPosition;

        GameObject blockImgGo;

        GameObject failDes;
        GameObject fullHeart;

        Text retryCostHeart;
        Text infiniteDes;
        Text infinteTime;
        Image heartG;
        Image heartBuff;

        GameObject infiniteIcon;
        GameObject buffHeart;
        Text buffDes;
        Text buffLeftTime;

        /// <summary>
        /// True while the infinite-life countdown is on screen. UpdateInfiniteTime does nothing
        /// unless it is set.
        /// </summary>
        bool needUpdate;
        /// <summary>
        /// The last second count written to infinteTime. It is compared each frame so the text
        /// changes at most once per elapsed second.
        /// </summary>
        int lastSecond;
        Coroutine lifeBuffCoroutine;

        Button closedBtn;
        Button retryBtn;
        Image retryBtnImage;

        GameObject isBoss;
        GameObject isHard;
        /// <summary>
        /// Set by giveHeartType-style flows elsewhere; in this class giveHeartType chooses between
        /// the fail text (0) and the full-heart text (any other value).
        /// </summary>
        Coroutine timeCoroutine;
        Action callBack;

        LimitedTaskShow limitedShow;
        GameObject limitGo;
        GameObject cakeTowerGo;
        CakeTowerCommonPart cakeTowerPart;
        GameObject fruitPartyGo;
        FruitPartyCommonPart fruitPartyPart;

        Tween btnPingPongTween;

        bool isSetting = false;
        int giveHeartType;
        /// <summary>
        /// Guards both buttons against repeated presses. It stays true after a successful retry or
        /// close until OnShow resets it.
        /// </summary>
        bool hasClicked = false;

        List<PrepareItem> prepareItems;
        #endregion

        protected override void OnInit()
        {
            InitLayout();

        }

        public override UIConst.UIType GetUIType()
        {
            return UIConst.UIType.PopUp;
        }

        #region panel init
        protected void InitLayout()
        {
            levelImgs = new Image[MAX_LEVEL_COUNT];
            levelDi = GetUIComponentByPath<Image>("bg/levelBg/di");
            levelGuan = GetUIComponentByPath<Image>("bg/levelBg/guan");
            // The literal 4 has to match MAX_LEVEL_COUNT, which sized levelImgs on the line above.
            for (int i = 0; i < 4; i++)
            {
                levelImgs[i] = GetUIComponentByPath<Image>("bg/levelBg/num" + (i + 1));
            }


            failDes = GetGameObjectByPath("bg/bgMiddle/failDes");
            fullHeart = GetGameObjectByPath("bg/bgMiddle/fullDes");
            infiniteIcon = GetGameObjectByPath("bg/bgMiddle/InfiniteIcon");
            infiniteDes = GetUIComponentByPath<Text>("bg/bgMiddle/InfiniteIcon/des");
            infiniteDes.text = PackagedLanguage.Prop_Life_Lose_Des_toString();
            infinteTime = GetUIComponentByPath<Text>("bg/bgMiddle/InfiniteIcon/Text");

            closedBtn = GetUIComponentByPath<Button>("bg/normalClosedBtn");
            retryBtn = GetUIComponentByPath<Button>("bg/sureBtn");
            retryBtnImage = GetUIComponentByPath<Image>("bg/sureBtn");
            heartG = GetUIComponentByPath<Image>("bg/sureBtn/heartG");
            retryCostHeart = GetUIComponentByPath<Text>("bg/sureBtn/heartG/count");
            heartBuff = GetUIComponentByPath<Image>("bg/sureBtn/heartG/HeartBuff");

            isBoss = GetGameObjectByPath("bg/IsBoss");
            isHard = GetGameObjectByPath("bg/IsHard");

            buffHeart = GetGameObjectByPath("bg/bgMiddle/Buff");
            buffDes = GetUIComponentByPath<Text>("bg/bgMiddle/Buff/Bg/des");
            buffLeftTime = GetUIComponentByPath<Text>("bg/bgMiddle/Buff/Bg/Time");

            // 限时任务
            bgRect = GetUIComponentByPath<RectTransform>("bg");
            bgPosition = bgRect.anchoredPosition;

            limitGo = GetGameObjectByPath("bg1");
            limitedShow = Make<LimitedTaskShow>("bg1/Task");


            // 甜品塔
            cakeTowerGo = GetGameObjectByPath("CakeTowerCommonPart");
            cakeTowerGo.SetActive(false);

            cakeTowerPart = Make<CakeTowerCommonPart>(cakeTowerGo);

            // 水果派对
            fruitPartyGo = GetGameObjectByPath("FruitPartyCommonPart");
            fruitPartyGo.SetActive(false);
            fruitPartyPart = Make<FruitPartyCommonPart>(fruitPartyGo);

            

            // 引导相关
            blockImgGo = GetGameObjectByPath("blockImg");

            chineseLevelStage = GetUIComponentByPath<Image>("bg/Valentine/titleBg/num");

            prepareItems = new List<PrepareItem>();
            // Loop indexes run 1 to 4 to match the Item1–Item4 child names. The SetItemType calls
            // below assume this list order.
            for (int i = 1; i < ITEM_COUNT + 1; i++)
            {
                prepareItems.Add(Make<PrepareItem>(string.Format("bgMiddle/Item{0}", i)));
            }
            prepareItems[0].SetItemType(EItemType.Rocket);
            prepareItems[1].SetItemType(EItemType.Bomb);
            prepareItems[2].SetItemType(EItemType.DiscoBall);
            prepareItems[3].SetItemType(EItemType.BeforePlayThreeStep);

            EventTriggerListener.BindClicked(closedBtn.gameObject, OnClosedBtnClicked);
            EventTriggerListener.BindClicked(retryBtn.gameObject, OnRetryBtnClicked);

            // Both handlers are removed in OnDestroy. Adding a handler here without removing it
            // there would leave the panel subscribed after it is destroyed.
            Singleton.Instance.AddClientHandler(UIEventDefine.RefreshLoseClear, RefreshView);
            Singleton.Instance.AddClientHandler<EItemType>(UIEventDefine.PurchaseProps, OnPurchasePropsEvent);
        }

        void SetPanelBg()
        {
            // The boss badge takes precedence and returns early. The hard badge and the difficulty
            // config are not consulted for boss levels.
            if (LevelManager.Instance.IsBossLevel())
            {
                isBoss.SetActive(true);
                isHard.SetActive(false);
                return;
            }

            isBoss.SetActive(false);
            ConfLevelShow confLevel = ConfLevelShow.Get(LevelManager.Instance.CurLevel);
            // A missing config logs and returns, which leaves the hard badge in whatever state it
            // was last set to.
            if (confLevel == null)
            {
                Logger.Log("devtag", string.Format("没有找到关卡{0}的配置信息！", LevelManager.Instance.CurLevel));
                return;
            }
            bool hasEp = confLevel.diff == LEVEL_DIFFICULT.HARD;
            isHard.SetActive(hasEp);

            closedBtn.gameObject.SetActive(true);
        }

        void DoPlayBtnAnim()
        {
            retryBtn.transform.localScale = Vector2.one;
            // DOKill stops the previous loop on this transform, so calling Refresh again restarts
            // the pulse instead of stacking a second infinite tween.
            retryBtn.transform.DOKill();
            // Loops forever between scale 1 and 1.03, one second each way. It is killed when retry
            // is pressed.
            btnPingPongTween = retryBtn.transform.DOScale(1.03f, 1f).SetLoops(-1, LoopType.Yoyo);
        }

        #endregion
        #region panel lysis

        protected override void OnDestroy()
        {
            base.OnDestroy();
            limitedShow.Destory();
            if (lifeBuffCoroutine != null)
            {
                TaskManager.Instance.StopCoroutine(lifeBuffCoroutine);
            }

            Singleton.Instance.RemoveClientHandler(UIEventDefine.RefreshLoseClear, RefreshView);
            Singleton.Instance.RemoveClientHandler<EItemType>(UIEventDefine.PurchaseProps, OnPurchasePropsEvent);
        }

        public void Refresh(int level, bool quit = false)
        {
            DoPlayBtnAnim();
            long curTimeStamp = TimeUtil.GetServerTime();
            int[] goalCounts = LevelManager.Instance.goalCounts;
            StringBuilder goalInfo = new StringBuilder();
            // Builds one "type:count;" entry per goal. For goals [A, B] with counts [3, 0], the
            // string is "A:3;B:0;" and the total below is 3. This relies on goalCounts being at
            // least as long as goals.
            for (int i = 0; i < LevelManager.Instance.goals.Length; i++)
            {
                goalInfo.Append(((ItemType)LevelManager.Instance.goals[i]).ToString());
                goalInfo.Append(":").Append(goalCounts[i].ToString()).Append(";");
            }
            int leftTotalGoalNum = 0;
            for (int i = 0; i < LevelManager.Instance.goals.Length; i++)
            {
                leftTotalGoalNum += goalCounts[i];
            }
            SDKLogUtil.MissionFailedRecord record = new SDKLogUtil.MissionFailedRecord();
            record.start_time = GamePlayStage.missionStartTime.ToString();
            record.leftGoal = goalInfo.ToString();
            record.allLeftGoal = leftTotalGoalNum.ToString();
            record.level = LevelManager.Instance.CurLevel.ToString();
            record.statu = "Failed";
            record.enterType = LevelManager.Instance.LevelEnterType.ToString();
            record.end_time = curTimeStamp.ToString();
            // Records paid extra steps as curBuyStep minus one. For example, curBuyStep 1 logs 0.
            record.addstatus_pay = (LevelManager.Instance.curBuyStep - 1).ToString();
            record.leftLifeCount = Bag.Inst.GetItemCount(EItemType.Life).ToString();
            // The stored infinite-life end time is parsed as a number. long.Parse throws if that
            // item data is not numeric. A past end time gives a negative difference, which is
            // clamped to 0 below.
            long sTime = long.Parse(Bag.Inst.GetItemData(EItemType.CD_InfiniteLife));
            long cTime = TimeUtil.GetSyncEndServerTime();
            long leftSecond = sTime - cTime;
            if (leftSecond < 0)
            {
                leftSecond = 0;
            }
            record.leftInfiniteLifeTime = leftSecond.ToString();
            record.client_version = SDKUtil.cliVersion;
            record.account_id = DBCache.Inst.userMsg;
            SDKLogUtil.getInstance().LogMissionFailed(record);
            // Pre-selected items and event streaks are reset here, before the view is drawn, so
            // the panel reflects the state after the loss.
            LevelManager.Instance.ClearPrepareItems(); // 还原预选道具
            UpdateEventData();
            isSetting = quit;

            SoundManager.Instance.PlayAcco(SoundType.Game_OpenLoseClear, false);
            if (LevelManager.Instance.LevelEnterType != LevelEnterType.ChineseValentine)
            {
                SetLevel(level);
            }
            else
            {
                SetChineseLevel(level);
            }
            CheckLimitTask();
            // Resetting to 0 before RefreshView makes RefreshNormalView show the fail text rather
            // than the full-heart text.
            giveHeartType = 0;
            RefreshView();

            if (TutorialDataManager.NeedTutorialOnce(ETutorialOnceType.RetryBtn))
            {
                // The tutorial runs only the first time it is needed. ExcuteTutorialRetryBtn
                // briefly blocks input before pointing at the retry button.
                var task = TaskManager.Instance.CreateTask(ExcuteTutorialRetryBtn(), null, true, true);
            }
        }

        /// <summary>
        /// Shows the cake tower part with this panel as its entry type only while that activity is
        /// in play. Otherwise the part is hidden.
        /// </summary>
        void ShowCakeTower()
        {
            CakeTowerActData data = ActivityManager.Instance.GetData<CakeTowerActData>();
            if (data.DuringPlayActFunction())
            {
                cakeTowerGo.SetActive(true);
                cakeTowerPart.Show(CakeTowerCommonPart.EEnterType.LoseClearPanel);
            }
            else
            {
                cakeTowerGo.SetActive(false);
            }
        }

        void ShowFruitPartyPart()
        {
            FruitPartyActData data = ActivityManager.Instance.GetData<FruitPartyActData>();
            if (data.DuringPlayActFunction())
            {
                fruitPartyGo.SetActive(true);
                fruitPartyPart.Show(FruitPartyCommonPart.EEnterType.LoseClearPanel);
            }
            else
            {
                fruitPartyGo.SetActive(false);
            }
        }

        void SetLevel(int level)
        {
            SetPanelBg();
            string levelStr = StrTools.GetNumStr(level);
            // Fills digits right to left. For level 57 with a two-character string, i=3 gets 7
            // ("lever_txt_07"), i=2 gets 5, and i=1 and i=0 are hidden. The check uses the
            // string's length while the digits come from level itself, so both must describe the
            // same number.
            for (int i = MAX_LEVEL_COUNT - 1; i >= 0; i--)
            {
                if (i >= MAX_LEVEL_COUNT - levelStr.Length)
                {
                    int result = level % 10;
                    level = level / 10;
                    string path = "";
                    path = string.Format("lever_txt_0{0}", result);
                    UITool.ChangeImage(levelImgs[i], path);
                    UITool.SetGoActive(true, levelImgs[i].gameObject);
                }
                else
                {
                    UITool.SetGoActive(false, levelImgs[i].gameObject);
                }
            }
        }

        void SetChineseLevel(int level)
        {
            // Only the stage within a block of 20 is shown. Level 45 gives stage 5 and image
            // "Lever_bt_txt_5-1"; level 40 gives stage 0.
            int stage = level % 20;

            UITool.ChangeImage(chineseLevelStage, string.Format("Lever_bt_txt_{0}-1", stage));
        }

        /// <summary>
        /// Losing breaks any win streak, so both activities clear theirs, but only while they are
        /// in play.
        /// </summary>
        void UpdateEventData()
        {
            CakeTowerActData data = ActData.Get<CakeTowerActData>();
            if (data.DuringPlayActFunction())
            {
                data.ClearStreak();
            }

            FruitPartyActData fruitPartyActData = ActivityManager.Instance.GetData<FruitPartyActData>();
            if (fruitPartyActData.DuringPlayActFunction())
            {
                fruitPartyActData.ClearStreak();
            }
        }

        public void SetCloseCallback(Action callBack)
        {
            this.callBack = callBack;
        }

        void OnClosedBtnClicked(GameObject go)
        {
            if (hasClicked)
            {
                return;
            }
            hasClicked = true;
            // The close callback runs before the panel hides, so it still sees the panel open.
            if (callBack != null)
                callBack();
            giveHeartType = 0;
            mUIManager.HideUI((int)UIConst.StagePanelId.LoseClearPanel, UICollection.EUIParentType.UI2);
        }
        void OnRetryBtnClicked(GameObject go)
        {
            if (hasClicked)
            {
                return;
            }
            hasClicked = true;
            // Turns off raycasts on the retry button for the press animation. OnShow,
            // PlayPopupInAnimation and the out-of-lives path turn them back on.
            retryBtnImage.raycastTarget = false;
            // Stops the idle pulse so it does not fight the press scale animation below.
            if (btnPingPongTween != null)
            {
                btnPingPongTween.Kill();
                btnPingPongTween = null;
            }

            DBGameLogManager.Instance.SendLogs(false);
            // A 0.1-second shrink to 0.8 and back to 1. The retry decision is made only after the
            // animation completes. The sound, enter-stage and task messages further down run
            // immediately on click.
            retryBtn.transform.DOScale(0.8f, 0.1f).OnComplete(() =>
            {
                retryBtn.transform.DOScale(1, 0.1f).OnComplete(() =>
                {
                    // A retry is free under the activity buff or infinite lives. Both checks need
                    // the network. Otherwise the player needs at least LifeLevelCost lives, and
                    // without them the panel stays open.
                    if (!CheckIsInBuff() && !CheckIsInInfiniteLife() && Bag.Inst.GetItemCount(EItemType.Life) < PackagedParam.LifeLevelCost())
                    {
                        // Clears the flag and turns raycasts back on because the panel stays open.
                        // Otherwise the player could never press retry again after buying lives.
                        hasClicked = false;
                        retryBtnImage.raycastTarget = true;
                        if (LevelManager.Instance.LevelEnterType == LevelEnterType.Normal)
                        {
                            // On normal levels, the first out-of-lives retry starts the
                            // infinite-life tutorial instead of the shop.
                            if (TutorialDataManager.NeedTutorialOnce(ETutorialOnceType.Send_InfiniteLifeTutorial))
                            {
                                TutorialDataManager.GetTutorialForOnce(ETutorialOnceType.Send_InfiniteLifeTutorial, ESendFromType.RetryPanel);
                                TutorialDataManager.currentTutorial.Next();
                                return;
                            }
                        }

                        mUIManager.ShowUI((int)UIConst.StagePanelId.ShopPanel, null, UICollection.EUIParentType.UI2);
                        return;
                    }

                    string curLevel = "等级_" + Bag.Inst.GetItemCount(EItemType.Level);
                    // Order matters: the guild skill and the selected pre-game items are applied
                    // before the level restarts, and the life is taken after Retry.
                    GuildManager.Instance.TryUseSelfSkill();
                    TryUseItem();
                    mUIManager.HideUI((int)UIConst.StagePanelId.LoseClearPanel, UICollection.EUIParentType.UI2);
                    LevelManager.Instance.Retry();
                    LifeHelper.Instance.UseLife();
                    // Advances the retry-button tutorial only if that tutorial is the one
                    // currently running.
                    if (TutorialDataManager.currentTutorial is TutorialOnceRetryBtn)
                        TutorialDataManager.currentTutorial.Next();
                });
            });

            SoundManager.Instance.Play(SoundType.Play_Click);
            RedGiftManager.Instance.OnRequestEnterStage();

            MsgSender.Instance.Send(DBGameTaskMgr.Inst.GetNormalTaskData());

        }

        bool CheckIsInBuff()
        {
            return NetworkState.IsNetReachable() && BuffManager.Instance.GetBuffFinishTime(PFeatures.ActivityBuffId.TiliUnlimited, -1) > 0;
        }

        bool CheckIsInInfiniteLife()
        {
            return NetworkState.IsNetReachable() && LifeHelper.Instance.GetInfiniteLeftSeconds() > 0;
        }

        public override void PlayPopupInAnimation()
        {
            base.PlayPopupInAnimation();
            retryBtnImage.raycastTarget = true;
        }
        /// <summary>
        /// Reopening a reused panel clears hasClicked and re-enables raycasts. Without this, a
        /// previous retry or close would leave the buttons dead.
        /// </summary>
        protected override void OnShow(object param = null)
        {
            retryBtnImage.raycastTarget = true;
            hasClicked = false;
            RefreshView();
            RefreshItems();
        }


        IEnumerator ExcuteTutorialRetryBtn()
        {
            blockImgGo.SetActive(true);
            // The block image swallows touches for 0.2 seconds so the player cannot press anything
            // before the tutorial appears.
            yield return TaskManager.Instance.GetWaitForSecond(0.2f);
            blockImgGo.SetActive(false);
            TutorialPanel.Instance.tutorialForcePart.ShowLevelTutorial(retryBtn.transform, ETutorialOnceType.RetryBtn);
        }

        protected override void OnHide()
        {
            limitedShow.Hide();
        }

        /// <summary>
        /// Drives the infinite-life countdown every frame. UpdateInfiniteTime returns at once when
        /// needUpdate is false.
        /// </summary>
        public override void OnFrameUpdate(float delta)
        {
            base.OnFrameUpdate(delta);
            UpdateInfiniteTime();
        }

        #endregion

        #region 限时任务显示

        void CheckLimitTask()
        {
            if (limitedShow.HasTask())
            {
                UITool.SetGoActive(true, limitGo);
                // With a limited task shown, the background returns to the position captured in
                // InitLayout. Without one, it moves to a fixed offset of (0, 71).
                bgRect.anchoredPosition = bgPosition;
                limitedShow.Show();
            }
            else
            {
                UITool.SetGoActive(false, limitGo);
                bgRect.anchoredPosition = new Vector2(0, 71);
            }
        }

        #endregion

        #region time or infinte
        /// <summary>
        /// Used when no free-retry state is active. giveHeartType 0 shows the fail text, and any
        /// other value shows the full-heart text.
        /// </summary>
        void RefreshNormalView()
        {
            infiniteIcon.SetActive(false);
            if (giveHeartType == 0)
            {
                failDes.SetActive(true);
                fullHeart.SetActive(false);
            }
            else
            {
                fullHeart.SetActive(true);
                failDes.SetActive(false);
            }
        }

        void RefreshView()
        {
            bool isFree = true;
            long stamp = BuffManager.Instance.GetBuffFinishTime(PFeatures.ActivityBuffId.TiliUnlimited, -1);
            // The buff branch is taken only with network play and a non-negative buff finish time.
            // In every other case, the infinite-life timer decides the view.
            if (BuffManager.Instance.PlayHaveNet == false || stamp < 0)
            {
                int leftSecond = LifeHelper.Instance.GetInfiniteLeftSeconds();
                // A left time of exactly 0 still enters the countdown branch. UpdateInfiniteTime
                // then sees time <= 0 on the next frame and switches to the normal view.
                if (leftSecond < 0)
                {
                    needUpdate = false;
                    RefreshNormalView();
                }
                else
                {
                    infiniteIcon.SetActive(true);
                    fullHeart.SetActive(false);
                    failDes.SetActive(false);

                    lastSecond = leftSecond;
                    needUpdate = true;
                    UpdateTimeInfo(leftSecond);
                }
                buffHeart.SetActive(false);
            }
            else
            {
                isFree = false;
                buffHeart.SetActive(true);
                fullHeart.SetActive(false);
                failDes.SetActive(false);

                infiniteIcon.SetActive(false);
                needUpdate = false;

                // Stops any earlier buff countdown before starting a new one, so repeated
                // refreshes leave one coroutine writing the buff text.
                if (lifeBuffCoroutine != null)
                {
                    TaskManager.Instance.StopCoroutine(lifeBuffCoroutine);
                }
                lifeBuffCoroutine = TaskManager.Instance.StartNormalCoroutine(ShowBuffTime());
            }

            bool[] judgeDiffAndBoss = LevelManager.GetJudgeDiffAndBoss();

            // Either flag selects the purple variants. For example, the text colour becomes
            // (222,76,141) instead of the green (61,204,145).
            bool isEp = judgeDiffAndBoss[0] || judgeDiffAndBoss[1];
            UITool.ChangeImage(retryBtnImage, isEp ? "base_btn_zz00" : "base_btn_lv00");
            UITool.ChangeImage(heartG, isEp ? "lever_btn_zixin" : "lever_btn_xin");
            // When paid, the heart cost text is shown. When free under the buff, it is replaced by
            // the buff heart icon.
            if (isFree)
            {
                retryCostHeart.gameObject.SetActive(true);
                heartBuff.gameObject.SetActive(false);
                retryCostHeart.color = isEp ? new Color32(222, 76, 141, 255) : new Color32(61, 204, 145, 255);
            }
            else
            {
                retryCostHeart.gameObject.SetActive(false);
                heartBuff.gameObject.SetActive(true);
                UITool.ChangeImage(heartBuff, isEp ? "lever_btn_zixin_wx" : "lever_btn_xin_wx");
            }
        }

        void UpdateTimeInfo(int time)
        {
            infinteTime.text = UITool.FormatTimeLeft(time);
        }

        void UpdateInfiniteTime()
        {
            if (needUpdate)
            {
                int time = LifeHelper.Instance.GetInfiniteLeftSeconds();
                // Countdown over: the panel switches back to the normal view and stops polling.
                if (time <= 0)
                {
                    RefreshNormalView();
                    needUpdate = false;
                }
                else if (lastSecond - time >= 1)
                {
                    lastSecond = time;
                    UpdateTimeInfo(time);
                }
            }
        }

        IEnumerator ShowBuffTime()
        {
            long now = TimeUtil.GetServerTime();
            long buffTime = BuffManager.Instance.GetBuffFinishTime(PFeatures.ActivityBuffId.TiliUnlimited, -1);
            // The remaining time is read once and then counted down locally each second, so it is
            // not re-synced with the server. A finish time 3 seconds ahead shows 3, 2, 1 and 0.
            int leftTime = (int)(buffTime - now);
            while (leftTime >= 0)
            {
                buffDes.text = PackagedLanguage.Buff_Life_Lose_Des_toString();
                buffLeftTime.text = UITool.FormatTimeLeft(leftTime);
                leftTime--;
                yield return TaskManager.Instance.GetWaitForSecond(1f);
            }

            // After the countdown, RefreshView re-evaluates the buff and infinite-life state and
            // may restart this coroutine.
            RefreshView();
        }
        #endregion

        #region item

        void RefreshItems(EItemType selected = EItemType.None)
        {
            foreach (PrepareItem item in prepareItems)
            {
                // With no selection, every item gets OnShow(true). After a purchase, all get
                // OnShow(false) and only the item of the bought type is then selected.
                item.OnShow(selected == EItemType.None);

                if(item.m_ItemType == selected)
                {
                    item.OnSelectClick();
                }
            }
        }

        private void TryUseItem()
        {
            foreach (PrepareItem item in prepareItems)
            {
                // Each prepared item decides for itself whether it has anything to put into the
                // restarted level.
                item.TryThorwItemInGame();
            }
        }

        private void OnPurchasePropsEvent(EItemType type)
        {
            RefreshItems(type);
        }
        #endregion
    }
}
