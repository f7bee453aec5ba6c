/*
 * Holds the client state of the cake tower streak activity and loads it from the server. LoadData
 * builds a CakeTowerActRequest, whose response object hands the decoded STC_Crown_MSG to
 * OnCakeTowerResponse. That handler stores the time window, the level range and the paired
 * threshold and step lists, then fires RefreshCakeTowerBtn. The streak itself is kept in Bag under
 * EItemType.Streak, along with the last activity end time, so it persists across loads. The gating
 * checks, reward lookups and UI panels all read LeftActTime, minLevel/maxLevel and the two lists
 * filled by that response.
 */
using System.Collections.Generic;
using PFeatures;

namespace IxroLia
{
    // 蛋糕塔数据
    public class CakeTowerActData : IActivityNetData
    {
        public long startTime; //服务器数据
        /// <summary>
        /// Seconds: OnCakeTowerResponse divides the server's millisecond value by 1000, and
        /// LeftActTime subtracts server time from it.
        /// </summary>
        public long endTime; //服务器数据
        public int minLevel; // 最低等级
        public int maxLevel; // 最高等级
        /// <summary>
        /// Copied by ClearStreak(true) just before the Bag streak is zeroed. IsValid,
        /// GetSendExtraStep and the warning panels can then still use the streak the player had
        /// when the round began.
        /// </summary>
        public int beforePlayStreak; // 开始游戏前的连胜次数
        /// <summary>
        /// Streak thresholds, where index i pairs with stepList[i]. The lookups index both lists
        /// with the same i; a length mismatch is only logged by OnCakeTowerResponse.
        /// </summary>
        public List<int> seriesLevelList = new List<int>();    //连续关卡
        public List<int> stepList = new List<int>();    //每个等级对应的步数

        public override int Id => ActivityConst.CAKE_TOWER;
        public override string Name
        {
            get { return "步步糕升"; }
        }

        public override int OpenLevel
        {
            get
            {
                // Before the server response arrives minLevel is 0, so a very high level is
                // reported instead.
                if (minLevel == 0)
                {
                    return 99999;
                }
                return minLevel;
            }
        }

        public override bool IsLogicShow
        {
            get
            {
                return this.LeftActTime() > 0 
                       && Bag.Inst.GetItemCount(EItemType.Level) >= minLevel 
                       && Bag.Inst.GetItemCount(EItemType.Level) <= maxLevel;
            }
        }

        public override bool HasReward
        {
            get
            {
                // True when the Bag streak is 0 or less; any positive streak reports false.
                return GetStreak() > 0 ? false : true;
            }
        }

        public override bool CanShowCD => true;

        public override bool ShowCD { get; set; }

        public override int CountDown
        {
            get { return this.LeftActTime(); }
        }

        public override bool NeedReset
        {
            get { return false; }
        }

        public override ProtocolRequest LoadData()
        {
            var request = new CakeTowerActRequest(this.OnCakeTowerResponse);
            var message = (PFeatures.CTS_Crown_MSG)request.baseMessage.MessageData;
            message.NotNull = 1;
            return request;
        }
        
        private void OnCakeTowerResponse(PFeatures.STC_Crown_MSG msg, BackReason msgInfo)
        {
            // A failed request arrives with a null msg, because the response only deserializes on
            // success. Either way the previously stored data is left as it was.
            if (msg == null || msg.Result != 0)
            {
                return;
            }
    
            this.startTime = msg.StartTime/1000;
            this.endTime = msg.EndTime / 1000;
            // Must run before SaveLastActEndTime. It compares the end time stored for the previous
            // activity with server time and zeroes the streak if that activity is over; saving
            // first would overwrite the stored value with the new end time.
            this.ClearOldStreakData();
            this.SaveLastActEndTime(this.endTime);
            this.minLevel = msg.LowLevel;
            this.maxLevel = msg.HighLevel;
            // Entries are appended, so a reload depends on ClearCacheData having emptied both
            // lists first.
            foreach (var level in msg.Straight)
            {
                this.seriesLevelList.Add(level);
            }
            foreach (var step in msg.Step)
            {
                this.stepList.Add(step);
            }
            if (seriesLevelList.Count != stepList.Count)
            {
                Logger.LogError("蛋糕塔活动活动，连续关卡数和步数不对应！！！");
            }
            Singleton.Instance.TriggerHandler(UIEventDefine.RefreshCakeTowerBtn);
        }

        public override void ClearCacheData()
        {
            this.seriesLevelList.Clear();
            this.stepList.Clear();
        }

        // 设置蛋糕数
        public void SetStreak(int value)
        {
            // Skips the write only once the end time has passed; at exactly 0 seconds left the
            // streak is still set.
            var leftTime = this.LeftActTime();
            if (leftTime < 0)
            {
                return;
            }
            Bag.Inst.SetItemData(EItemType.Streak, value, true);
        }

        // 清除蛋糕数（胜利时和期限结束时）
        public void ClearStreak(bool recordBeforePlayStreak = false)
        {
            // Outside an active, level-eligible session nothing changes, and beforePlayStreak
            // keeps its last value.
            if (!this.DuringPlayActFunction())
            {
                return;
            }
            beforePlayStreak = 0;
            if (recordBeforePlayStreak)
            {
                // The streak is read before the Bag value is zeroed below; reversing the order
                // would record 0.
                var crownActData = ActivityManager.Instance.GetData<CakeTowerActData>();
                beforePlayStreak= crownActData.GetStreak();
            }
            Bag.Inst.SetItemData(EItemType.Streak, 0, true);
        }
        
        // 获得当前的蛋糕数
        public int GetStreak()
        {
            return Bag.Inst.GetItemCount(EItemType.Streak);
        }

        //  活动剩余时间
        public int LeftActTime()
        {
            long now = TimeUtil.GetServerTime();
            // endTime minus server time, narrowed to int; negative once the activity has ended.
            int leftTime = (int)(this.endTime - now);
            return leftTime;
        }
        
        // 检查当前存的蛋糕是否有效
        public bool IsValid()
        {
            return this.DuringPlayActFunction() && this.beforePlayStreak > 0;
        }

        // 获得胜利时应该获得的额外步数
        public int GetSendExtraStep()
        {
            if (this.seriesLevelList.Count <= 0)
            {
                return 0;
            }
            var sendValue = 0;
            var curStreak = this.beforePlayStreak;
            // Scans from the last threshold down and keeps the first match whose step is nonzero.
            // With thresholds [1,3,6] and steps [2,3,5], a beforePlayStreak of 4 fails 6, matches
            // 3 and returns 3; a streak of 0 matches nothing and returns 0.
            for (int i = this.seriesLevelList.Count - 1; i >= 0 ; i --)
            {
                if (curStreak >= this.seriesLevelList[i] && sendValue == 0)
                {
                    sendValue = this.stepList[i];
                }
            }
            return sendValue;
        }

        // 获取当前档位（连续几关有奖励）
        public int GetCurGears()
        {
            if (this.seriesLevelList.Count <= 0)
            {
                return 0;
            }
            
            var streak = Bag.Inst.GetItemCount(EItemType.Streak);
            var curGears = 0;
            if (streak == 0)
            {
                return 0;
            }
            // Same backward scan as GetSendExtraStep, but it uses the live Bag streak and returns
            // the threshold itself. With thresholds [1,3,6], a streak of 7 gives 6 and a streak of
            // 2 gives 1.
            for (int i = this.seriesLevelList.Count - 1; i >= 0 ; i --)
            {
                if (streak >= this.seriesLevelList[i] && curGears == 0)
                {
                    curGears = this.seriesLevelList[i];
                }
            }
            return curGears;        
        }

        // 判断活动是否可以进入玩法
        public bool BeforePlayActFunction()
        {
            int curLevel = Bag.Inst.GetItemCount(EItemType.Level);
            // Checks reachability now, whereas DuringPlayActFunction uses the network state
            // ActivityManager recorded before play.
            return this.LeftActTime() > 0 && curLevel >= this.minLevel && curLevel <= this.maxLevel && NetworkState.IsNetReachable();
        }

        // 活动内活动功能开关
        public bool DuringPlayActFunction()
        {
            int curLevel = Bag.Inst.GetItemCount(EItemType.Level);
            return this.LeftActTime() > 0 && curLevel >= this.minLevel && curLevel <= this.maxLevel && ActivityManager.Instance.GetBeforePlayNetState();
        }

        // 活动内特殊关卡功能开关
        public bool DuringPlayActSpeacialStageFunction()
        {
            // Checks only the time left and the pre-play network state, with no level range check.
            return this.LeftActTime() > 0 && ActivityManager.Instance.GetBeforePlayNetState();
        }

        // 保存本次活动的结束时间
        private void SaveLastActEndTime(long endTime)
        {
            Bag.Inst.SetItemData(EItemType.CakeTowerEndTime, endTime, true, true);
        }
        
        // 清除上局的蛋糕
        private void ClearOldStreakData()
        {
            // Read as a long because SaveLastActEndTime stores the end time as long item data.
            var lastEndTime = Bag.Inst.GetLongItemData(EItemType.CakeTowerEndTime);
            // 如果上一次存储的活动结束时间小于当前的服务器时间 清除蛋糕数
            if (lastEndTime < TimeUtil.GetServerTime())
            {
                Bag.Inst.SetItemData(EItemType.Streak, 0, true);
            }
        }
    }
    
    public class CakeTowerActRequest : ProtocolRequest
    {
        private System.Action<PFeatures.STC_Crown_MSG, BackReason> callback;

        public CakeTowerActRequest(System.Action<PFeatures.STC_Crown_MSG, BackReason> callback)
        {
            // Sends a CtsCrown message; the reply is matched by the StcCrown id and type below and
            // decoded in CakeTowerActResponse.
            this.CreateGenericMessage(P.Id.CtsCrown);
            this.callback = callback;
        }

        protected override void BuildResponse(Google.Protobuf.ByteString reply, BackReason code)
        {
            this.Reply = new CakeTowerActResponse(this.callback, this, reply, code);
        }

        protected override System.Type STC_Protocol_Type()
        {
            return typeof(PFeatures.STC_Crown_MSG);
        }

        protected override P.Id STC_Protocol_Id()
        {
            return P.Id.StcCrown;
        }
    }

    public class CakeTowerActResponse : ProtocolResponse
    {
        private System.Action<PFeatures.STC_Crown_MSG, BackReason> callback;
        PFeatures.STC_Crown_MSG replyMsg;

        public CakeTowerActResponse(System.Action<PFeatures.STC_Crown_MSG, BackReason> callback, CakeTowerActRequest owner, Google.Protobuf.ByteString initReply, BackReason reason) : base(owner, reason)
        {
            this.callback = callback;
            // On failure replyMsg stays null, and HandleFailure passes that null with the reason,
            // which OnCakeTowerResponse treats as no data.
            if (!this.IsSuccessfull)
            {
                // 请求失败可能有各种原因，以HandleFailure()函数提供的reason为准
                return;
            }
            
            this.replyMsg = this.DeserializeData<PFeatures.STC_Crown_MSG>(initReply);
           
        }

        public override void HandleSuccess()
        {
            this.callback(this.replyMsg, BackReason.OnSuccess);
        }

        public override void HandleFailure(BackReason reason)
        {
            this.callback(this.replyMsg, reason);
        }
    }
}
