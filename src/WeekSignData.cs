/*
 * Holds the client state of the daily sign-in activity. SendMsg fetches info, and ActListCallBack
 * stores the reset stamp, whether today's award is claimable and the next index, then raises a
 * refresh event. The NeedReset getter starts a new fetch after a day boundary. RequestGetAward
 * sends a claim, doubled after an ad, and ReponseSignAward advances the index and shows the
 * rewards. CanPopPanel decides the daily popup and stores its date. waitMsg stops info requests
 * from overlapping.
 */
namespace IxroLia
{
    public class WeekSignData : IActivityNetData
    {
        /// <summary>
        /// Stays 0 until the first info reply arrives, and IsLogicShow is false while it is 0.
        /// NeedReset also uses it for its cross-day check.
        /// </summary>
        public long serverResetStamp;
        /// <summary>
        /// One-based index of the next award; the panel marks items below signIndex-1 as claimed.
        /// </summary>
        public int signIndex;
        public bool canGetAward;
        /// <summary>
        /// Records whether the last claim was the doubled one; the reply handler reads it to decide
        /// whether to log the ad.
        /// </summary>
        public bool isAdReward;
        /// <summary>
        /// True from sending the info request until its callback runs; SendMsg returns early while
        /// it is set.
        /// </summary>
        public bool waitMsg;
        public bool waitSign7 = false;

        public override int Id { get { return ActivityConst.WeekSign; } }

        public override string Name { get { return "每日签到"; } }

        public override int OpenLevel { get { return PackagedParam.WEEK_SIGN_OPEN_LEVEL(); } }

        /// <summary>
        /// Visible only once info has arrived and the seven-day sign activity has ended or is not
        /// open.
        /// </summary>
        public override bool IsLogicShow { get { return this.serverResetStamp != 0L && ActivityManager.Instance.GetData<Sign7ActData>().IsEndOrNotOpen(); } }

        public override bool HasReward { get { return this.canGetAward; } }

        public override bool CanShowCD { get { return false; } }

        public override bool ShowCD { get; set; }

        public override int CountDown { get { return 0; } }

        /// <summary>
        /// The getter has a side effect: on a new day, with no request pending, it starts a fetch.
        /// It never asks for a reset.
        /// </summary>
        public override bool NeedReset
        {
            get
            {
                if (!this.waitMsg && TimeUtil.IsCrossDay(this.serverResetStamp))
                {
                    SendMsg();
                }

                return false;
            }
        }

        public override ProtocolRequest LoadData()
        {
            return null;
        }
        
        /// <summary>
        /// Does nothing while a request is pending or while the activity is not shown at this
        /// level. waitMsg is set before Send so a second call is ignored.
        /// </summary>
        public void SendMsg()
        {
            if(waitMsg)
            {
                return;
            }
            if (!IsOrignalShow())
            {
                return;
            }
            WeekSignGetRequest weekSignListRequest = new WeekSignGetRequest(ActListCallBack);
            PFeatures.CTS_WeekLeiJiSign_Get_Info_MSG request = (PFeatures.CTS_WeekLeiJiSign_Get_Info_MSG)weekSignListRequest.baseMessage.MessageData;
            request.NoUse = 1;
            waitMsg = true;
            Logger.LogGreen("WeekSignData loadData");
            MsgSender.Instance.Send(weekSignListRequest, false);
        }

        private void ActListCallBack(PFeatures.STC_WeekLeiJiSign_Get_Info_MSG msg, BackReason errorCode)
        {
            // serverResetStamp is refreshed whenever a message arrives, even if its ErrorCode is
            // non-zero.
            if (msg != null)
            {
                this.serverResetStamp = TimeUtil.GetSyncEndServerTime();
                if (msg.ErrorCode == 0)
                {
                    Logger.LogGreen("WeekSignData ActListCallBack");
                    // LastGetAwardTime is divided by 1000 before the cross-day check. The award is
                    // claimable when the last claim was on an earlier day.
                    if (TimeUtil.IsCrossDay(msg.LastGetAwardTime / 1000))
                    {
                        this.canGetAward = true;
                    }
                    else
                    {
                        this.canGetAward = false;
                    }
                    this.signIndex = msg.NextAwardIndex;
                    Singleton.Instance.TriggerHandler(UIEventDefine.RefreshWeekSignBtn);
                }
            }

            // Cleared on every path, including a failure with a null message, so a later fetch can
            // go out.
            waitMsg = false;
        }

        public override void ClearCacheData()
        {
        }

        //发送领取奖励请求
        public void RequestGetAward(bool isDouble)
        {
            // When offline, a tip is shown and no request is sent.
            if (!NetworkState.IsNetReachable())
            {
                SimpleTipPanel.Show(PackagedLanguage.GeneralTips_01_toString());
                return;
            }

            WeekSignAwardRequest awardRequest = new WeekSignAwardRequest(ReponseSignAward);
            PFeatures.CTS_WeekLeiJiSign_Get_Award_MSG request = (PFeatures.CTS_WeekLeiJiSign_Get_Award_MSG)
                awardRequest.baseMessage.MessageData;
            request.IsDouble = isDouble;
            request.NotNull = 1;
            MsgSender.Instance.Send(awardRequest, false);
            // The reply handler reads this value to decide whether to log the claim as an ad
            // reward.
            isAdReward = isDouble;
        }

        //领取协议回复
        private void ReponseSignAward(PFeatures.STC_WeekLeiJiSign_Get_Award_MSG msg, BackReason errorCode)
        {
            // On a transport failure the message may be null, so the handler returns before
            // reading it.
            if (errorCode != BackReason.OnSuccess)
            {
                Logger.Log("STC_WeekLeiJiSign_Get_Award_MSG协议某原因返回结果为空");
                SimpleTipPanel.Show(PackagedErrorCode.LOGIN_BAD_SERVER_toString());
                return;
            }

            if (msg.ErrorCode != 0)
            {
                // For error 1216 the info is fetched again before the configured error text shows.
                // Other codes only show text, and only when a config entry exists.
                switch (msg.ErrorCode)
                {
                    case 1216:
                    {
                        SendMsg();
                        break;
                    }
                }
                ConfErrorCode errorConf = ConfErrorCode.Get(msg.ErrorCode);
                if (errorConf != null)
                {
                    SimpleTipPanel.Show(errorConf.clientStr);
                }

                return;
            }
            // Updates local state without a fetch: the index moves on and claiming stays off until
            // the next info reply.
            this.signIndex++;
            this.canGetAward = false;
            OpenRewardPanel.ShowOpenRewardPanel(msg.Award, "SignWeekAward");
            Singleton.Instance.TriggerHandler(UIEventDefine.SignWeekFresh);
            if (isAdReward)
            {
                // day is the index that was just claimed; for example, signIndex 3 becomes 4 after
                // the increment, giving day 3.
                int day = this.signIndex - 1;
                string reward = "";
                // Builds one "(pid,num)  " group per award item, for example "(1001,5)  (1002,1)
                // ".
                foreach (var mWardItem in msg.Award)
                {
                    reward += "(";
                    reward += mWardItem.Pid.ToString();
                    reward += ",";
                    reward += mWardItem.ItemNum.ToString();
                    reward += ")  ";
                }
                SDKLogUtil.getInstance().LogAdvertisement(1.ToString(), day.ToString(), "2", reward, "");
            }
        }

        //能否弹出奖励界面
        public bool CanPopPanel()
        {
            if(Bag.Inst.GetItemCount(EItemType.Level) < OpenLevel)
            {
                return false;
            }
            if (!IsDisplay())
            {
                return false;
            }
            // The popup is allowed when it has never been shown (stored value 0) or was last shown
            // on an earlier day.
            long lastData = Bag.Inst.GetLongItemData(EItemType.WeekSignPopDate);
            bool pop = lastData == 0 || TimeUtil.IsCrossDay(lastData);
            // With nothing to claim, the popup is suppressed and today's date is stored anyway, so
            // no popup comes until the next day.
            if (!canGetAward)
            {
                pop = false;
                long curTime = TimeUtil.GetServerTime();
                Bag.Inst.SetItemData(EItemType.WeekSignPopDate, curTime, true, true);
            }

            return pop;
        }


        public override bool IsOrignalShow()
        {
            // The activity unlocks when the level reaches OpenLevel, inclusive.
            return base.IsOrignalShow() && !(Bag.Inst.GetItemCount(EItemType.Level) < (int)OpenLevel);
        }
    }
}
