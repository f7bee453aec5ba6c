/*
 * Client state for a sign-in activity: server expiry and reset times plus up to seven day entries
 * kept in display order. LoadData builds the info request, and OnSign7InfoCallback fills the
 * entries through AddData and fires refresh events. DoSign moves an entry once it is signed. The
 * properties feed the activity framework's visibility, reward and countdown checks. On expiry or
 * on an error reply, WeekSignData is told to send its own request.
 */
using PFeatures;
using System.Collections.Generic;
using UnityEngine;

namespace IxroLia
{
    public class Sign7ActData : IActivityNetData
    {
        private List<Sign7Data> NoviceSignList;
        public long ExpireStamp;
        public long ResetStamp;
        /// <summary>
        /// False from LoadData until a successful reply arrives; IsEndOrNotOpen consults IsDisplay
        /// only after it is true.
        /// </summary>
        public bool isInfoCallBack;

        public Sign7ActData()
        {
            NoviceSignList = new List<Sign7Data>();
        }

        public override int Id
        {
            get { return ActivityConst.SIGN7; }
        }

        public override string Name
        {
            get { return "新手礼包"; }
        }

        public override int OpenLevel
        {
            get { return PackagedParam.NOVICESIGN_LEVEL(); }
        }

        /// <summary>
        /// True when any entry can be signed but has not been signed yet.
        /// </summary>
        public override bool HasReward
        {
            get {
                int len = NoviceSignList.Count;
                for (int i = 0; i < len; i++)
                {
                    if (NoviceSignList[i].CanSign && !NoviceSignList[i].Signed)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Shown only while seconds remain before ExpireStamp. Reading this getter has a side
        /// effect: once expired, a pending WeekSignData request (flagged by waitSign7) is sent and
        /// the flag cleared, so it fires only once.
        /// </summary>
        public override bool IsLogicShow
        {
            get {
                long expire_time = ExpireStamp;
                long cur_time = TimeUtil.GetSyncEndServerTime();
                int countTime = (int)(expire_time - cur_time);
                if (countTime < 0) {
                    WeekSignData _Data = ActivityManager.Instance.GetData<WeekSignData>();
                    if (_Data.waitSign7) {
                        _Data.waitSign7 = false;
                        _Data.SendMsg();
                    }
                }
                return countTime > 0;
            }
        }
        
        public override bool CanShowCD
        {
            get {
                return !HasReward && !IsOver();
            }
        }

        public override bool ShowCD
        {
            get;
            set;
        }
        
        public override int CountDown
        {
            get
            {
                // A ResetStamp of 0 means no reset is known; returning int.MaxValue keeps
                // NeedReset false.
                if(ResetStamp == 0)
                {
                    return int.MaxValue;
                }
                long cur_time = TimeUtil.GetSyncEndServerTime();
                // A negative difference means the reset time has passed, which makes NeedReset
                // true.
                int countTime = (int)(ResetStamp - cur_time);
                return countTime;
            }
        }

        public override bool NeedReset 
        {
            get { return CountDown < 0 ; }
        }

        public override ProtocolRequest LoadData()
        {
            GetSign7InfoRequest request = new GetSign7InfoRequest(OnSign7InfoCallback);
            CTS_NoviceSign_MSG message = (CTS_NoviceSign_MSG)request.baseMessage.MessageData;
            message.NotNull = 1;
            isInfoCallBack = false;
            return request;
        }

        public bool IsDataSuit() {
            return NoviceSignList.Count > 0;
        }

        /// <summary>
        /// Keeps unsigned entries first in arrival order, with signed entries after them sorted by
        /// Day. An unsigned entry goes before the first signed one, and a signed entry goes before
        /// the first signed entry with a larger Day; otherwise the entry is appended. For example,
        /// [unsigned 3, signed 1, signed 4] plus signed 2 gives [unsigned 3, signed 1, signed 2,
        /// signed 4]. An eighth entry is logged and dropped.
        /// </summary>
        public void AddData(Sign7Data data)
        {
            if (NoviceSignList.Count >= 7)
            {
                Logger.LogYellow("devuser","数量超过7，这是不对的");
                return;
            }
            if (NoviceSignList.Count == 0)
            {
                NoviceSignList.Add(data);
            }
            else
            {
                int len = NoviceSignList.Count;
                for (int i = 0; i < len; i++)
                {
                    Sign7Data _data = NoviceSignList[i];
                    if (!data.Signed && _data.Signed)
                    {
                        NoviceSignList.Insert(i, data);
                        return;
                    }
                    else if (data.Signed && _data.Signed)
                    {
                        if (_data.Day > data.Day)
                        {
                            NoviceSignList.Insert(i, data);
                            return;
                        }
                    }
                }
                NoviceSignList.Add(data);
            }
        }

        public void ClearData()
        {
            NoviceSignList.Clear();
        }

        /// <summary>
        /// The data is complete only with exactly seven entries; GetData and IsOver rely on this.
        /// </summary>
        public bool HasData()
        {
            if(NoviceSignList != null)
            {
                if(NoviceSignList.Count == 7)
                {
                    return true;
                }
            }
            return false;
        }

        public List<Sign7Data> GetData()
        {
            if (!HasData())
            {
                Logger.LogError("7日登陆没有数据！！！");
                return null;
            }
            return NoviceSignList;
        }

        /// <summary>
        /// Returns the highest Day among entries that can be signed, whether signed or not, or 0
        /// when none can. For example, CanSign on days 1 to 3 gives 3.
        /// </summary>
        public int GetLastSignDay()
        {
            int len = NoviceSignList.Count;
            int day = 0;
            for(int i=0;i<len;i++)
            {
                if(NoviceSignList[i].Day > day && NoviceSignList[i].CanSign)
                {
                    day = NoviceSignList[i].Day;
                }
            }
            return day;
        }

        private void OnSign7InfoCallback(STC_NoviceSign_MSG msg, BackReason reason)
        {
            try
            {
                // Any reason other than success leaves isInfoCallBack false and all state
                // untouched.
                if (reason != BackReason.OnSuccess)
                {                    
                    return;
                }
                isInfoCallBack = true;
                if (msg.Result == 0)
                {
                    // Server times are divided by 1000 when stored and are then compared against
                    // TimeUtil.GetSyncEndServerTime.
                    ExpireStamp = msg.ExpireTime/1000;
                    ResetStamp = msg.ResetTime/1000;
					// The list is rebuilt from scratch on each reply. WeekSignData is set to wait
					// until IsLogicShow or an error reply releases it.
					ClearData();
                    {
                        WeekSignData _Data = ActivityManager.Instance.GetData<WeekSignData>();
                        _Data.waitSign7 = true;
                    }
                    for (int i = 0; i < msg.NoviceSignInfo.Count; i++)
                    {
                        NoviceSignInfo info = msg.NoviceSignInfo[i];
                        Sign7Data data = new Sign7Data(info.Day, info.CanSign, info.Signed);
                        for (int j = 0; j < info.Reward.Count; j++)
                        {
                            RewardInfo reward = info.Reward[j];
                            data.AddReward(reward.RewardId, reward.RewardNum);
                        }
                        AddData(data);
                    }

                    Singleton.Instance.TriggerHandler(UIEventDefine.RefreshSign7Rewards);
                    Singleton.Instance.TriggerHandler(UIEventDefine.RefreshSign7Btn);

                }
                else
                {
                    // On any error, WeekSignData stops waiting and sends its request at once.
                    // Result 1132 also wipes the times and entries; any other code is only logged.
                    WeekSignData _Data = ActivityManager.Instance.GetData<WeekSignData>();
                    _Data.waitSign7 = false;
                    _Data.SendMsg();
                    if(msg.Result == 1132 )
                    {
                        ExpireStamp = 0;
                        ResetStamp = 0;
                        ClearData();
                    }
                    else {
                        Logger.LogYellow("devuser", "7日签到信息获取失败 服务器 ErrorCode : " + msg.Result);
                    }
                }
            }
            catch
            {
                // Any exception while handling the reply is caught and logged, so the state may be
                // left partly updated.
                Logger.LogYellow("devuser", "7日签到信息获取失败 客户端 BackReason : " + BackReason.OnUnknow);
            }
        }

        /// <summary>
        /// Re-adding the entry through AddData moves it into the signed part of the list at its Day
        /// position.
        /// </summary>
        public void DoSign(Sign7Data data)
        {
            data.Signed = true;
            NoviceSignList.Remove(data);
            AddData(data);
        }

        /// <summary>
        /// The activity is over once the day 7 entry is both signable and signed; without all seven
        /// entries it is never over.
        /// </summary>
        public bool IsOver() {
            if (!HasData()) {
                return false;
            }
            for (int i = 0; i < NoviceSignList.Count; i ++) {
                if (NoviceSignList[i].Day == 7 && NoviceSignList[i].CanSign && NoviceSignList[i].Signed) {
                    return true;
                }
            }
            return false;
        }

        public override void ClearCacheData() {
            ClearData();
        }

        /// <summary>
        /// Returns true when the activity config has clientOpen 0. After a successful info reply it
        /// defers to IsDisplay; before any reply it returns false.
        /// </summary>
        public bool IsEndOrNotOpen()
        {
            if (ConfActivityShowOrClose.Get(Id).clientOpen == 0)
            {
                return true;
            }
            if(isInfoCallBack)
            {
                return !IsDisplay();
            }
            return false;
        }
    }
}
