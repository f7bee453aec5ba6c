/*
 * Drives the seven-day sign-in popup. On first show it reads Sign7ActData, binds one Sign7Reward
 * card per data entry to the scroll content's children, writes the end date and picks the bottom
 * state. Later changes arrive through the two Singleton.Instance events, which refresh every card
 * and re-run RefreshBottomText. The bottom area is a finished text, a force-get button with its
 * tip, or a countdown ticked from OnFrameUpdate while needShowNextTime is set. Callbacks given to
 * SetAnimCallback run once when the panel hides, unless a tutorial step takes over.
 */
using System;
using System.Collections.Generic;
using IxroLia.UIComponent;
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
    public class Sign7Panel : BaseUIPanel
    {
        private Sign7ActData data;

        //关闭按钮
        private Button btnClose;

        // 活动剩余时间
        private Text txtExpire;

        // 如果当日可以领取进度就显示这个文本
        private Text txtTime;

        // 如果当日能领取进度并没有领取 那么就显示提示语
        private Text txtTip;

        // 强制领取的按钮
        private Image imgForceGet;

        // 左右滚动的组件
        private ScrollRect scrollRect;

        // 七日签到数据，当天签到、未签到、明天可以签到的 UI 显示
        private Sign7Reward[] sign7Rewards;

        // 常量文本
        private const string STR_END = "已完成";
        private const string STR_TIME_SUFFIX = "   后可领取";

        protected override void OnInit()
        {
            InitLayout();
            RegistUIEvent();
        }

        public override UIConst.UIType GetUIType ()
        {
            return UIConst.UIType.PopUp;
        }

        protected void InitLayout ()
        {
            btnClose = GetUIComponentByPath<Button>("Comp/Mask/Continter/Bg/btnClose");
            txtExpire = GetUIComponentByPath<Text>("Comp/Mask/Continter/rewardPart/txtExpire");
            txtTip = GetUIComponentByPath<Text>("Comp/Time/txtTip");
            txtTime = GetUIComponentByPath<Text>("Comp/Time/txtTime");
            GameObject rewardPart = GetGameObjectByPath("Comp/Mask/Continter/rewardPart");
            scrollRect = GetUIComponentByPath<ScrollRect>("Comp/Mask/Continter/rewardPart/Scroll View");
            imgForceGet = GetUIComponentByPath<Image>("imgForceGet");
        }

        protected void RegistUIEvent ()
        {
            EventTriggerListener.BindClicked(btnClose.gameObject, OnCloseClicked);
            EventTriggerListener.BindClicked(imgForceGet.gameObject, OnForceGetClicked);

            // Both handlers are removed in OnDestroy; Sign7Reward raises these two events after a
            // successful sign.
            Singleton.Instance.AddClientHandler(UIEventDefine.CheckSign7ShowNextTime, OnCheckShowNextTime);
            Singleton.Instance.AddClientHandler(UIEventDefine.RefreshSign7Rewards, OnRefreshSign7Rewards);
        }

        protected override void OnDestroy ()
        {
            base.OnDestroy();
            Singleton.Instance.RemoveClientHandler(UIEventDefine.CheckSign7ShowNextTime, OnCheckShowNextTime);
            Singleton.Instance.RemoveClientHandler(UIEventDefine.RefreshSign7Rewards, OnRefreshSign7Rewards);
        }

        private bool Inited
        {
            // True once DoInitReward has built at least one card, so OnShow builds the layout only
            // on the first show, or again if the data had no entries.
            get { return sign7Rewards != null && sign7Rewards.Length > 0; }
        }

        /// <summary>
        /// Set only by the countdown branch of RefreshBottomText; it gates the per-second tick in
        /// OnFrameUpdate.
        /// </summary>
        private bool needShowNextTime = false;
        protected override void OnShow (object param = null)
        {
            if (!Inited)
            {
                InitData();
                // 初始化 UI 数据
                DoInitReward();
                // 初始化超时时间
                InitExpire();
                // 刷新下面的文本
                RefreshBottomText();
            }

            // 新手引导临时使用,会卡死（初始化完sign7Rewards后）
            if (TutorialDataManager.NeedTutorialOnce(ETutorialOnceType.Sign7))
            {
                // On the tutorial path the method returns here, so the scroll reset and the open
                // log below are skipped.
                TutorialDataManager.GetTutorialForOnce(ETutorialOnceType.Sign7);
                TutorialDataManager.currentTutorial.Next();
                return;
            }
            

            // 1 is the top of a vertical ScrollRect, so each show starts at the first day.
            scrollRect.verticalNormalizedPosition = 1.0f;

            Sign7Util.LogOpenPanel();

        }

        private void InitData ()
        {
            data = ActData.Get<Sign7ActData>();
        }

        /// <summary>
        /// 处理各天的签到显示
        /// </summary>
        private void DoInitReward ()
        {
            List<Sign7Data> datas = data.GetData();
            // The Content node needs at least as many children as there are data entries; card i
            // is bound to child i.
            sign7Rewards = new Sign7Reward[datas.Count];
            Transform rewardTransform = GetUIComponentByPath<Transform>("Comp/Mask/Continter/rewardPart/Scroll View/Viewport/Content");
            for (int i=0; i<sign7Rewards.Length; i++)
            {
                GameObject go = rewardTransform.GetChild(i).gameObject;
                sign7Rewards[i] = Make<Sign7Reward>(go);
                sign7Rewards[i].Refresh(datas[i]);
            }
        }

        /// <summary>
        /// 注意：判断活动结束在别的地方
        /// 初始化活动超时的时间
        /// </summary>
        private void InitExpire ()
        {
            // Only month and day are shown; the year of the client-side DateTime is dropped.
            long expireStamp = data.ExpireStamp;
            System.DateTime dateTime = TimeUtil.GetClientDateTime(expireStamp);
            int month = dateTime.Month;
            int day = dateTime.Day;
            txtExpire.text = string.Format("活动日期：即日起至{0}月{1}日", month, day);
        }

        /// <summary>
        /// 活动结束对应 未到 不可以签到等
        /// 1. 如果有可以签到的奖励，并且没签到了，显示强制领取按钮
        /// 2. 如果当天领取了今天的礼物，并且还没结束，显示 N天后可领取 活动最后一天领取后显示已完成
        /// 3. 如果活动结束了，显示已完成
        /// </summary>
        private void RefreshBottomText ()
        {
            // 活动结束，显示已完成
            if (data.IsEndOrNotOpen())
            {
                ShowTime(true, STR_END);
                ShowForceTip(false);
                return;
            }
            // 结束没结束都没领取礼物，则可以强制领取了
            if (data.HasReward)
            {
                ShowTime(false);
                ShowForceTip(true);
                needShowNextTime = false;
                return;
            }

            // Reached only when no day is signable; if IsOver holds, the countdown is stopped both
            // here and through the data's ShowCD flag.
            if(data.IsOver())
            {
                ShowTime(true, STR_END);
                ShowForceTip(false);
                needShowNextTime = false;
                data.ShowCD = false;
                return;
            }

            // 否则显示多少天后可以领取 
            ShowTime(true);
            // ShowTime(true) without a value keeps whatever txtTime last showed until OnOneSecond
            // writes the countdown.
            ShowForceTip(false);
            needShowNextTime = true;
        }

        private void OnForceGetClicked (GameObject go)
        {
            // Only the first signable card is signed per click. The bottom text is refreshed right
            // after the request is sent, and the reply refreshes it again through the panel
            // events.
            foreach (var item in sign7Rewards)
            {
                if (item.CanDoSign())
                {
                    item.OnSign7Click();
                    break;
                }
            }
            RefreshBottomText();
        }

        private void OnRefreshSign7Rewards ()
        {
            List<Sign7Data> datas = data.GetData();
            // Indexes datas by the card count, so the data list must not be shorter than it was in
            // DoInitReward.
            for (int i = 0; i < sign7Rewards.Length; i++)
            {
                sign7Rewards[i].Refresh(datas[i]);
            }
            RefreshBottomText();
        }

        private void OnCloseClicked (UnityEngine.GameObject go)
        {
            mUIManager.HideUI(mUIId, UICollection.EUIParentType.UICanvas);
        }

        private Action animCallback;

        public void SetAnimCallback (Action action)
        {
            // Callbacks accumulate with +=, so each one added before a hide runs at that hide.
            animCallback += action;
        }

        private void InvokeCallback ()
        {
            if (animCallback != null)
            {
                animCallback();
                // Cleared after invoking so the stored callbacks fire only once.
                animCallback = null;
            }
        }

        protected override void OnHide ()
        {
            base.OnHide();
            // 如果没有引导了，就调用动画
            bool tryTriggered = TutorialUtil.TryNext<TutorialOnceSign7>(1);
            // When TryNext reports that the tutorial went on, the callbacks stay stored and run at
            // a later hide.
            if (!tryTriggered)
            {
                // 处理动画完成的回调
                InvokeCallback();
            }

            Sign7Util.LogHidePanel();
        }

        // 事件处理，展示另外无其他相关的关闭
        private void OnCheckShowNextTime ()
        {
            RefreshBottomText();
        }

        // -------------------------- 可以在 Panel scope 的事件处理 --------------------------
        // 管理赚到和时间展示
        private void ShowTime (bool active, string value = null)
        {
            // A null value leaves the previous text in place and only toggles visibility.
            if (value != null)
            {
                txtTime.text = value;
            }
            UITool.SetGoActive(active, txtTime.gameObject);
        }

        private void ShowForceTip (bool active)
        {
            // The force-get image and the tip text are always shown or hidden together.
            UITool.SetGoActive(active, imgForceGet.gameObject);
            UITool.SetGoActive(active, txtTip.gameObject);
        }

        /// <summary>
        /// Starts at 1, so the first frame with needShowNextTime set ticks at once (1 + delta &gt;
        /// 1). After that it ticks whenever more than a second has added up since the last reset.
        /// </summary>
        private float timer = 1.0f;

        public override void OnFrameUpdate (float delta)
        {
            base.OnFrameUpdate(delta);

            // 先检查该 UI 是否展示，然后有定时器计数
            if (!mRoot.activeSelf) {
                return;
            }
            if (!needShowNextTime)
            {
                return;
            }
            timer += delta;
            if (timer > 1.0f)
            {
                OnOneSecond();
                timer = 0;
            }
        }

        private void OnOneSecond ()
        {
            int countDown = data.CountDown;
            // When CountDown reaches 0 the tick stops and RefreshBottomText picks the new state,
            // for example force-get if data.HasReward is now true.
            if (countDown <= 0)
            {
                needShowNextTime = false;
                RefreshBottomText();
            }
            else
            {
                ShowTime(true, UITool.FormatTimeLeft(countDown, ":") + STR_TIME_SUFFIX);
            }
        }
    }
}
