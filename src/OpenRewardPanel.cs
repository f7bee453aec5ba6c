/*
 * Shows a popup listing granted rewards and, on close, hands the earned coins and diamonds to the
 * main panel's collect animation. A static ShowOpenRewardPanel packs the items into a
 * RewardPanelArg and opens the panel through the stage UI manager. OnShow then runs
 * PrepareRewards, which saves the items to the bag unless the arg says they were already added. It
 * also runs ShowReward, which pops the background and after one second fills pooled OpenRewardItem
 * cells. Static fields carry the stage id and the regression flag from the static opener to
 * OnCloseClicked.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using System.Collections;
using Google.Protobuf;
using Google.Protobuf.Collections;
using PDef;
using DG.Tweening;

namespace IxroLia
{
    public class OpenRewardPanel : BaseUIPanel
    {
        public System.Action OnClosed;

        private Text closeTxt;
        private Image closeBtn;
        private Transform bg;
        private RectTransform containerBg;
        private AnimationCurve MoveCurve;
        private AnimationCurve ScaleCurve;
        private static string changeReason;
        /// <summary>
        /// Holds the item cells created so far, reused by index on later shows. When a later show
        /// has fewer rewards, the extra cells stay hidden.
        /// </summary>
        private List<OpenRewardItem> pool;
        private GameObject rewardItemPrefab;

        private RectTransform container;//前五个
        private RectTransform container2;//后三个

        private List<EItemType> itemTypeList;
        private List<int> itemNumList;

        /// <summary>
        /// Number of rewards in the current show. WaitEffect fills this many cells, and ShowReward
        /// uses it to pick the background offset.
        /// </summary>
        int num;
        /// <summary>
        /// These static values are set by the static opener and read on close. isRegression is
        /// cleared again once the close handler raises its tip event.
        /// </summary>
        private static bool isRegression = false;
        private static short stageId = 3;

        /// <summary>
        /// Opens the panel for a batch of item updates. The parent layer depends on the current
        /// stage: MainUITop in LEVEL2_STAGE and UIShare in GAMEPLAY. In any other stage no ShowUI
        /// call is made here.
        /// </summary>
        public static void ShowOpenRewardPanel(RepeatedField<DItem> updates, string reason, System.Action closedCallback = null)
        {
            // Only this one literal reason string sets the static isRegression flag.
            if (reason == "回归礼包")
            {
                isRegression = true;
            }
            RewardPanelArg arg = new RewardPanelArg(updates.Count);
            foreach (var update in updates)
            {
                // A negative count is only logged, and the entry is still added.
                if (update.ItemNum < 0)
                {
                    Debug.LogError(update.Pid + " 道具数量为减少，还打开奖励面板了！");
                }
                arg.AddReward(update.Id, update.Pid, update.ItemNum,reason);
            }
            OpenRewardPanel rewardPanel = null;
            // Stored statically so the close handler knows whether to play the collect animations.
            stageId = StageManager.getInstance().GetCurrentStage().stageId;
            if (stageId == StageManager.LEVEL2_STAGE)
            {
                rewardPanel = (OpenRewardPanel)StageManager.getInstance().CurrentStage.UIManager.ShowUI((short)UIConst.StagePanelId.OpenRewardPanel, arg, UICollection.EUIParentType.MainUITop);
            }
            else if (stageId == StageManager.GAMEPLAY)
            {
                rewardPanel = (OpenRewardPanel)StageManager.getInstance().CurrentStage.UIManager.ShowUI((short)UIConst.StagePanelId.OpenRewardPanel, arg, UICollection.EUIParentType.UIShare);
            }


            changeReason = reason;
            // The callback is attached after ShowUI rather than before, because OnShow sets
            // OnClosed to null.
            if (closedCallback != null)
            {
                rewardPanel.OnClosed = closedCallback;
            }
        }
        /// <summary>
        /// Single-item variant that always uses the MainUITop layer and leaves stageId and
        /// changeReason unchanged. Setting hasAdd to true stops PrepareRewards from saving the item
        /// a second time.
        /// </summary>
        public static void ShowOpenRewardPanel(DItem rewardItem, string reason,bool hasAdd, System.Action closedCallback = null)
        {
            RewardPanelArg arg = new RewardPanelArg(1);
            arg.HasAdded = hasAdd;
            arg.AddReward(rewardItem.Id, rewardItem.Pid, rewardItem.ItemNum, reason);
            OpenRewardPanel rewardPanel = (OpenRewardPanel)StageManager.getInstance().CurrentStage.UIManager.ShowUI((short)UIConst.StagePanelId.OpenRewardPanel, arg, UICollection.EUIParentType.MainUITop);
            if (closedCallback != null)
            {
                rewardPanel.OnClosed = closedCallback;
            }
        }

        /// <summary>
        /// The close hint text fades between opaque and transparent forever, one second each way in
        /// a yoyo loop. bg and containerBg both point at the same Bg object: one is a Transform
        /// used for scaling, the other a RectTransform used for positioning.
        /// </summary>
        protected override void OnInit()
        {
            closeTxt = GetUIComponentByPath<Text>("Text");
            closeTxt.DOFade(0f, 1f).SetLoops(-1, LoopType.Yoyo);
            closeBtn = GetUIComponentByPath<Image>("closeBtn");

            bg = GetUIComponentByPath<Transform>("Bg");
            containerBg = GetUIComponentByPath<RectTransform>("Bg");
            container = GetUIComponentByPath<RectTransform>("Bg/container");
            container2 = GetUIComponentByPath<RectTransform>("Bg/container2");

            MoveCurve = AnimationCurve.EaseInOut(0, 0, 1, 1);
            ScaleCurve = AnimationCurve.EaseInOut(0, 0, 1, 1);
            itemTypeList = new List<EItemType>();
            itemNumList = new List<int>();

            pool = new List<OpenRewardItem>();
            rewardItemPrefab = AssetBundleManager.GetInstance().LoadAsset("OpenRewardPrefab.prefab") as GameObject;
            EventTriggerListener.BindClicked(closeBtn.gameObject, OnCloseClicked);
        }

        bool IsRewDiamond = false;
        private int rewDiamondCount;

        /// <summary>
        /// Resets the diamond tally and sends IsUpdateShowDiamond false, which is matched by true
        /// at the end of OnCloseClicked. A missing or wrongly typed arg leaves the panel empty.
        /// </summary>
        protected override void OnShow(object param = null)
        {
            IsRewDiamond = false;
            Singleton.Instance.TriggerHandler(UIEventDefine.IsUpdateShowDiamond, false);
            rewDiamondCount = 0;

            RewardPanelArg arg = param as RewardPanelArg;

            if (arg == null)
            {
                return;
            }

            // Callbacks from a previous show are dropped, so OnClosed and SetCallback only take
            // effect when set after the panel is shown.
            OnClosed = null;
            callBack = null;
            PrepareRewards(arg);
            ShowReward();
        }

        /// <summary>
        /// Order matters here. OnClosed runs first, then the coin and diamond collect animations in
        /// LEVEL2_STAGE, then the panel is hidden, then the SetCallback callback runs. Only after
        /// that are the regression tip event and the diamond display event raised.
        /// </summary>
        private void OnCloseClicked(GameObject go)
        {
            if (OnClosed != null)
            {
                OnClosed();
            }

            if (stageId == StageManager.LEVEL2_STAGE)
            {
                PlayCoinAnimation();
                PlayDiamondAnimation(rewDiamondCount);
            }

            mUIManager.HideUI((short)UIConst.StagePanelId.OpenRewardPanel, UICollection.EUIParentType.UICanvas);

            if (callBack != null)
            {
                callBack();
            }

            if (isRegression)
            {
                Singleton.Instance.TriggerHandler(UIEventDefine.CloseRegressionTip);
                isRegression = false;
            }

            Singleton.Instance.TriggerHandler(UIEventDefine.IsUpdateShowDiamond, true);
        }

        /// <summary>
        /// Plays the flying-coin effect for the coins that PrepareRewards added to DelayedCoins.
        /// More than 2 coins use half as many particles, capped at 15: 40 coins give min(20, 15) =
        /// 15, and 6 coins give 3. One or two coins give one particle per coin, and zero or fewer
        /// play nothing.
        /// </summary>
        public static void PlayCoinAnimation()
        {
            MainPanel mainPanel = (MainPanel)StageManager.getInstance().CurrentStage.UIManager.GetUIPanel((short)UIConst.StagePanelId.MainPanel, UICollection.EUIParentType.UICanvas);
            MainPanelCollectMgr panelCollector = mainPanel.mainPanelAnimMgr;

            if (panelCollector == null)
            {
                return;
            }

            int DelayedCoins = DBCache.Inst.bag.DelayedCoins;


            if (DelayedCoins <= 0)
            {
                return;
            }
            if (DelayedCoins > 2)
            {
                int animationNum = Math.Min(DelayedCoins / 2, 15);
                panelCollector.StartCoinCollectAnimation(DelayedCoins, animationNum, HomePanel.CoinAnimationStartPosition);
            }
            else
            {
                panelCollector.StartCoinCollectAnimation(DelayedCoins, DelayedCoins, HomePanel.CoinAnimationStartPosition);
            }
        }
        /// <summary>
        /// Uses the same particle rule as PlayCoinAnimation, but is driven by the amount passed in,
        /// which is the FakeDiamond total gathered by PrepareRewards.
        /// </summary>
        static void PlayDiamondAnimation(int amount)
        {
            MainPanel mainPanel = (MainPanel)StageManager.getInstance().CurrentStage.UIManager.GetUIPanel((short)UIConst.StagePanelId.MainPanel, UICollection.EUIParentType.UICanvas);
            MainPanelCollectMgr panelCollector = mainPanel.mainPanelAnimMgr;

            if (panelCollector == null)
            {
                return;
            }
            if (amount <= 0)
            {
                return;
            }

            if (amount > 2)
            {
                int animationNum = Math.Min(amount / 2, 15);
                panelCollector.StartDiamondCollectAnimation(amount, animationNum, HomePanel.CoinAnimationStartPosition);
            }
            else
            {
                panelCollector.StartDiamondCollectAnimation(amount, amount, HomePanel.CoinAnimationStartPosition);
            }

        }

        /// <summary>
        /// Rebuilds the type and count lists from the arg's parallel arrays. When HasAdded is
        /// false, each item is saved to the bag with its own reason, and coins are also added to
        /// DelayedCoins for the collect animation. FakeDiamond counts are summed across entries;
        /// for example, two entries of 5 and 10 give a rewDiamondCount of 15.
        /// </summary>
        public virtual void PrepareRewards(RewardPanelArg arg, bool add = false)
        {
            itemTypeList.Clear();
            itemNumList.Clear();
            num = arg.RewardCount;
            bool IsInfinite = false;
            for (int i = 0; i < arg.RewardCount; i++)
            {
                EItemType item = (EItemType)arg.ItemPIds[i];



                if (!arg.HasAdded)
                {
                    if (item == EItemType.Coins)
                    {
                        Bag.Inst.DelayedCoins = Bag.Inst.DelayedCoins + arg.ItemNums[i];
                    }
                    RealBagUtil.SaveItem(item, arg.ItemIds[i], arg.ItemPIds[i], arg.ItemNums[i], arg.ChangeReasons[i]);
                }

                if (item == EItemType.FakeDiamond)
                {
                    IsRewDiamond = true;
                    rewDiamondCount += arg.ItemNums[i];
                }
                itemTypeList.Add(item);
                itemNumList.Add(arg.ItemNums[i]);
                if (item == EItemType.CD_InfiniteLife)
                {
                    IsInfinite = true;
                }
            }

            // Logs are sent once per show if any entry is CD_InfiniteLife, no matter how many such
            // entries there are.
            if (IsInfinite)
            {
                DBGameLogManager.Instance.SendLogs(true);
            }
        }

        void ShowReward()
        {
            PlaySoundAs();

            bg.localScale = Vector3.zero;
            bg.DOScale(Vector3.one, 0.2f);
            // Pooled cells are hidden here and only shown again by WaitEffect, so cells from an
            // earlier, larger show do not linger.
            for (int i = 0; i < pool.Count; i++)
            {
                UITool.SetGoActive(false, pool[i].gameObject);
            }


            // Fewer than five rewards move the background down by 63 units. For example, 3 rewards
            // sit at y -63, while 7 rewards stay at 0 with five cells in container and two in
            // container2.
            containerBg.transform.localPosition = num < 5 ? new Vector3(0, -63, 0) : new Vector3(0, 0, 0);


            TaskManager.Instance.CreateTask(WaitEffect());
        }

        IEnumerator WaitEffect()
        {
            yield return TaskManager.Instance.GetWaitForSecond(1.0f);

            // The panel may have been closed during the one-second wait, and in that case filling
            // the cells is skipped.
            if (!UITool.Validity(this.mRoot)) yield break;

            for (int i = 0; i < num; i++)
            {
                if (i < 5)
                {
                    ShowOneItem(i, container);
                }
                else
                {
                    ShowOneItem(i, container2);
                }
            }
        }

        /// <summary>
        /// Reuses the pooled cell at index i when one exists, refilling and activating it.
        /// Otherwise it instantiates the prefab under parent and adds the new cell to the pool. A
        /// reused cell keeps the parent it was created under, so parent only matters for new cells.
        /// </summary>
        void ShowOneItem(int i, Transform parent)
        {
            if (i < pool.Count)
            {
                pool[i].SetImgAndCount(itemTypeList[i], itemNumList[i]);
                UITool.SetGoActive(true, pool[i].gameObject);
            }
            else
            {
                var item = UITool.CreateAndSetParent(rewardItemPrefab, parent);
                var itemCom = this.Make<OpenRewardItem>(item);
                itemCom.SetImgAndCount(itemTypeList[i], itemNumList[i]);
                pool.Add(itemCom);
            }
        }

        /// <summary>
        /// Plays the open sound through a callback at time zero of a new DOTween sequence.
        /// </summary>
        void PlaySoundAs()
        {
            Sequence seq = DOTween.Sequence();
            seq.InsertCallback(0.0f, () =>
            {
                SoundManager.Instance.Play(SoundType.Main_OpenRewordPanel, PlayMode.OnceIfDifferent, null, 1f);
            });
        }

        /// <summary>
        /// The stored callback runs on close, after the panel is hidden. Because OnShow clears it,
        /// set it after the panel has been shown.
        /// </summary>
        public void SetCallback(Action callBack)
        {
            this.callBack = callBack;
        }

        private Action callBack;
    }
}
