/*
 * Shows one day's card in the seven-day sign-in list. OnInit caches its widgets, wires the sign
 * button to OnSign7Click and makes one Sign7RewardItem per child of "parent". Refresh styles the
 * card from a Sign7Data: it is highlighted when signable, and exactly one of the sign, locked and
 * signed buttons is visible. Signing sends a DoSign7Request for the card's day. A successful reply
 * updates Sign7ActData, shows the reward panel and raises the events that make Sign7Panel refresh
 * all cards and its bottom text.
 */
using PFeatures;
using IxroLia.UIComponent;
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
    public class Sign7Reward : GameUIComponent
    {
        // 数据
        private Sign7Data data;

        // 背景图
        private Image bg;

        // 左上角的天数提示
        private Text txtTitle;
        private Text txtTitleSh;

        // 装的道具的父节点
        private Sign7RewardItem[] items;

        // 领取奖励
        private Button btnSign;
        // 未到领奖时间
        private Image btnCantSign;
        private Image txtCantSign;
        // 已领取
        private GameObject btnSigned;

        //礼品，第2、4、7天出现
        private Image gift;

        /// <summary>
        /// Prefix for the locked-day image; Refresh appends the card's Day minus the last signed
        /// day.
        /// </summary>
        private string signTimeStr = "xinshou_icon_lingq_";

        /// <summary>
        /// signBg1 is the background for a signable, unsigned card; signBg2 is used for every other
        /// state.
        /// </summary>
        private string signBg1 = "xinshou_bg_list01";
        private string signBg2 = "xinshou_bg_list02";

        protected override void OnInit ()
        {
            base.OnInit();
            bg = GetUIComponentByPath<Image>("bg");
            txtTitle = GetUIComponentByPath<Text>("txtTitle");
            txtTitleSh = GetUIComponentByPath<Text>("txtTitleSh");
            btnSign = GetUIComponentByPath<Button>("btnSign");
            btnSign.onClick.AddListener(OnSign7Click);
            btnCantSign = GetUIComponentByPath<Image>("btnCantSign");
            txtCantSign = GetUIComponentByPath<Image>("btnCantSign/time");
            btnSigned = GetGameObjectByPath("btnSigned");
            gift = GetUIComponentByPath<Image>("gift");
            Transform rewardParent = GetUIComponentByPath<Transform>("parent");
            // The slot count comes from the prefab's children, not from the data; Refresh hides
            // the slots the data doesn't fill.
            int itemsCount = rewardParent.childCount;
            items = new Sign7RewardItem[itemsCount];
            for (int i = 0; i < itemsCount; i++)
            {
                GameObject childGo = rewardParent.GetChild(i).gameObject;
                items[i] = Make<Sign7RewardItem>(childGo);
            }
        }

        public void Refresh (Sign7Data data)
        {
            this.data = data;
            // 设置左上角文本
            if (data.CanSign && !data.Signed)
            {
                txtTitle.gameObject.SetActive(true);
                txtTitleSh.gameObject.SetActive(false);
                UITool.ChangeImage(bg, signBg1);
            }
            else
            {
                txtTitleSh.gameObject.SetActive(true);
                txtTitle.gameObject.SetActive(false);
                UITool.ChangeImage(bg, signBg2);
            }

            // Signed is checked before CanSign, so a signed day always shows the signed marker.
            if (data.Signed)
            {
                btnSign.gameObject.SetActive(false);
                btnCantSign.gameObject.SetActive(false);
                btnSigned.gameObject.SetActive(true);
            }
            else if (data.CanSign)
            {
                btnSign.gameObject.SetActive(true);
                btnCantSign.gameObject.SetActive(false);
                btnSigned.gameObject.SetActive(false);
            }
            else
            {
                btnSign.gameObject.SetActive(false);
                btnCantSign.gameObject.SetActive(true);
                btnSigned.gameObject.SetActive(false);
                // Example: Day 5 with last signed day 3 loads the image xinshou_icon_lingq_2.
                int lastDay = ActData.Get<Sign7ActData>().GetLastSignDay();
                UITool.ChangeImage(txtCantSign, signTimeStr + (data.Day-lastDay));
            }
            txtTitle.text = string.Format("第{0}天", data.Day);
            txtTitleSh.text = txtTitle.text;

            for (int i=0; i<items.Length; i++)
            {
                // Slots past RewardCounts.Count are hidden, so 3 slots with 2 rewards hide the
                // third. RewardIds must be at least as long as RewardCounts.
                if (i < data.RewardCounts.Count)
                {
                    if (data.Day == 2 || data.Day == 4 || data.Day == 7)
                    {
                        gift.gameObject.SetActive(true);
                    }
                    else
                    {
                        gift.gameObject.SetActive(false);
                    }
                        items[i].Refresh(data.RewardIds[i], data.RewardCounts[i], (data.CanSign && !data.Signed));
                    items[i].gameObject.SetActive(true);
                }
                else
                {
                    items[i].gameObject.SetActive(false);
                }
            }
        }

        public bool CanDoSign ()
        {
            // Sign7Panel's force-get button uses this to find the first card that can be signed.
            return data.CanSign && !data.Signed;
        }

        public void OnSign7Click ()
        {
            // When offline, the code shows a tip and hides UI 655 without sending a request.
            if (!NetworkState.IsNetReachable())
            {
                SimpleTipPanel.Show(PackagedLanguage.Turntable_01_toString());
                LogicHandler.mUIManager.HideUI(655, UICollection.EUIParentType.UICanvas);
                return;
            }
            DoSign7Request request = new DoSign7Request(OnDoSign7);
            (request.baseMessage.MessageData as CTS_DoNoviceSign_MSG).Day = data.Day;
            MsgSender.Instance.Send(request);
        }

        private void OnDoSign7 (STC_DoNoviceSign_MSG msg, BackReason reason)
        {
            // A non-success reason is only logged, and the card keeps its current buttons.
            if (reason != BackReason.OnSuccess)
            {
                Logger.LogYellow("sign7", "7日签到失败 ReplyReason : " + reason.ToString());
                return;
            }

            // On result 0 the shared data is updated before the events fire, so the panel's
            // refresh reads the new state.
            if (msg.Result == 0)
            {
                SDKLogUtil.getInstance().LogActivityOperate(5, "1", LevelBuildTools.ToLevelStr(data.Day), "");
                ActData.Get<Sign7ActData>().DoSign(data);
                btnSign.gameObject.SetActive(false);
                btnCantSign.gameObject.SetActive(false);
                btnSigned.gameObject.SetActive(true);

                string moduleInfo = string.Format("7日签到_Day_{0}", data.Day);
                OpenRewardPanel.ShowOpenRewardPanel(msg.AwardItems, moduleInfo, OnRewardPanelClose);

                // 刷新下面的UI
                Singleton.Instance.TriggerHandler(UIEventDefine.CheckSign7ShowNextTime);
                Singleton.Instance.TriggerHandler(UIEventDefine.RefreshSign7Rewards);
                // Sends a guide log when the Level item count is exactly 5, the same check
                // Sign7Util.LogOpenPanel makes, with a different last argument.
                if (Bag.Inst.GetItemCount(EItemType.Level) == 5)
                {
                    SDKLogUtil.getInstance().LogGuide("Level", "5", "2");
                }
            }
            else if (msg.Result == 1132)  // 如果是活动结束的提示
            {
                UITool.ShowErrorTip(msg.Result);
                LogicHandler.mUIManager.HideUI(655, UICollection.EUIParentType.UICanvas);
            }
            else
            {
                Logger.LogYellow("sign7", "7日签到失败 Result : " + msg.Result.ToString());
                return;
            }
        }

        /// <summary>
        /// Passed to the reward panel, so UI 655 is hidden once that panel closes.
        /// </summary>
        private void OnRewardPanelClose()
        {
            LogicHandler.mUIManager.HideUI(655, UICollection.EUIParentType.UICanvas);
        }
    }
}
