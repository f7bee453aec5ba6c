/*
 * Runs the ad-for-gold popup in three steps: it asks the server for the gold amount and the
 * remaining ad count, shows an ad while plays remain, and asks for the reward once the
 * ad-completed event fires. The static count and adNum fields keep the last server values between
 * calls. Each refresh gets the panel again through ShowUI instead of holding a reference.
 * RegistEvents must run before an ad finishes, or no reward request is sent. The panel pairs it
 * with RemoveEvents.
 */
namespace IxroLia
{
    public static class ADAddCoinsMediator
    {
        private static int count;
        private static int adNum;
        
        /// <summary>
        /// Every read goes through ShowUI with the coin panel id, so no panel reference is cached
        /// here.
        /// </summary>
        private static ADAddCoinsPanel Panel
        {
            get
            {
                return (ADAddCoinsPanel) StageManager.getInstance().CurrentStage.UIManager.ShowUI((int)UIConst.StagePanelId.ADAddCoinsPanel, null, UICollection.EUIParentType.MainUI);
            }
        }

        private static void SetAndRefresh(int gold, int num)
        {
            count = gold;
            adNum = num;
            Panel.Refresh(count, num);
        }
        /// <summary>
        /// Only the ad count changes; count keeps the gold value from the last UI response.
        /// </summary>
        private static void SetAndRefresh(int num)
        {
            adNum = num;
            Panel.RefreshCi(num);
        }

        private static void OnlyRefresh()
        {
            Panel.Refresh(count, adNum);
        }

        public static void TryRequestUI()
        {
            AdGoldUIRequest request = new AdGoldUIRequest(OnAdGoldUIRequestCallback);
            POthers.CTS_AD_GOLD_UI_MSG reqMsg =(POthers.CTS_AD_GOLD_UI_MSG) request.baseMessage.MessageData;
            reqMsg.NotNull = 1;
            NetSender.Instance.Send(request);
        }

        private static void OnAdGoldUIRequestCallback(POthers.STC_AD_GOLD_UI_MSG msg, BackReason reason)
        {
            // A transport failure shows a generic tip and leaves count and adNum as they were.
            if (reason != BackReason.OnSuccess)
            {
                SimpleTipPanel.Show(PackagedLanguage.GeneralTips_01_toString());
                return;
            }
            switch (msg.ErrorCode)
            {
                case PackagedErrorCode.SUCCESS:
                    SetAndRefresh(msg.Gold, msg.AdNum);
                    break;
                // Error code 1402 is dropped silently: no tip and no refresh.
                case 1402:
                    
                    break;
                default:
                    UITool.ShowErrorTip(msg.ErrorCode);
                    break;
            }
        }
        public static void ShowAD()
        {
            if (!NetworkState.IsNetReachable())
            {
                SimpleTipPanel.Show(PackagedLanguage.GeneralTips_01_toString());
                return;
            }
            // adNum starts at 0, so until a UI response arrives the ad is blocked with this tip,
            // just as it is when plays run out.
            if (adNum <= 0)
            {
                SimpleTipPanel.Show(PackagedErrorCode.AD_DIAMOND_NUM_ERROR_toString());
                return;
            }
            if (ADManager.Instance.CheckNet())
            {
                SDKUtil.ShowAD(POthers.EADType.AddDiamond);
                // The third log argument goes from "0" when the ad is shown, to "1" when it
                // completes, to "2" when the reward arrives.
                SDKLogUtil.getInstance().LogAdvertisement("9","","0","","");
            }
            
        }

        public static void RegistEvents()
        {
            Singleton.Instance.AddClientHandler<POthers.EADType>(UIEventDefine.ADRewardSuccessToUI, OnADPlayCompleted);
        }

        public static void RemoveEvents()
        {
            Singleton.Instance.RemoveClientHandler<POthers.EADType>(UIEventDefine.ADRewardSuccessToUI, OnADPlayCompleted);
        }

        private static void OnADPlayCompleted(POthers.EADType adType)
        {
            // Every ad type raises this event, so only AddDiamond completions lead to a reward
            // request.
            if (adType == POthers.EADType.AddDiamond)
            {
                SDKLogUtil.getInstance().LogAdvertisement("9","","1","","");
                RequestReward();
            }
        }
        
        public static void RequestReward()
        {
            AdGoldRewardRequest request = new AdGoldRewardRequest(OnAdGoldRewardRequestCallback);
            POthers.CTS_AD_GOLD_REWARD_MSG reqMsg =(POthers.CTS_AD_GOLD_REWARD_MSG) request.baseMessage.MessageData;
            reqMsg.NotNull = 1;
            NetSender.Instance.Send(request);
        }

        private static void OnAdGoldRewardRequestCallback(POthers.STC_AD_GOLD_REWARD_MSG msg, BackReason reason)
        {

            // A transport failure on the reward request is dropped without a tip, unlike the UI
            // request.
            if (reason != BackReason.OnSuccess)
            {
                return;
            }

            int errorCode = msg.ErrorCode;
                if (errorCode != 0)
                {
                    UITool.ShowErrorTip(errorCode);
                }
                else
                {
                    // Only the ad-count display is refreshed, using the count in the reply.
                    SetAndRefresh(msg.AdNum);
                    // The reward panel and the log appear only when the server lists updated
                    // items. Each item is logged as "(pid,num)" on its own line.
                    if (msg.Updates.Count > 0)
                    {
                        OpenRewardPanel.ShowOpenRewardPanel(msg.Updates, "AdAddDiamond");
                        var sb = new System.Text.StringBuilder();
                        foreach (PDef.DItem dItem in msg.Updates)
                        {
                            sb.Append("(").Append(dItem.Pid).Append(",").Append(dItem.ItemNum).Append(")");
                            sb.AppendLine();
                        }
                        SDKLogUtil.getInstance().LogAdvertisement("9","","2",sb+"","");
                    }
                }
        }

    }
}
