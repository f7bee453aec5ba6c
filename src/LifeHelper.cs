/*
 * Manages a player's lives stored in the bag, as a count under item Life plus the start of the
 * current recovery period in that item's long data. GetLeftTime credits lives for each whole
 * recovery period since that start and moves the start forward. UseLife and Refill reset the start
 * when the count leaves or is topped up toward full. Infinite-life time is an end timestamp under
 * CD_InfiniteLife, which UseLife checks before spending. Other helpers store friends' help
 * requests, collect the lives they send, and price bought lives from the Life item config.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Google.Protobuf.Collections;
using PUnion;
using UnityEngine;

namespace IxroLia
{
    public class LifeData
    {
        public int TimeLeft;
        public int LivesCount;

        public LifeData(int timeLeft, int livesCount)
        {
            TimeLeft = timeLeft;
            LivesCount = livesCount;
        }

        public LifeData()
        {
        }
    }

    public class LifeHelper
    {
        private static LifeHelper _instance;
        public int recoverCD { get; private set; }
        /// <summary>
        /// In-memory copy of the recovery start time in server seconds; GetLeftTime rereads it from
        /// the bag.
        /// </summary>
        private long lastLifeSpendDate;
        public int recoverOnceValue;
        private ConfItem config;

        private LifeData currentLifeData = new LifeData();

        public static LifeHelper Instance
        {
            get
            {
                // The recovery settings, the config and the stored start time are read once, on
                // first access.
                if (_instance == null)
                {
                    _instance = new LifeHelper();
                    _instance.recoverCD = PackagedParam.LifeRecoverCD();
                    _instance.recoverOnceValue = PackagedParam.LifeRecoverValue();
                    _instance.config = ConfItem.Get((int) EItemType.Life);
                    _instance.lastLifeSpendDate = Bag.Inst.GetLongItemData(EItemType.Life);
                }

                return _instance;
            }
        }

        #region 体力更新

        /// <summary>
        /// 添加无限体力buff
        /// </summary>
        /// <param name="minute"></param>
        public void AddInfiniteBuff(int minute)
        {
            long serverTime = TimeUtil.GetServerTime();
            //继续cd
            long endTime = Bag.Inst.GetLongItemData(EItemType.CD_InfiniteLife);
            // An expired or absent end time is replaced by now, so new minutes count from the
            // present.
            if (endTime < serverTime)
            {
                endTime = serverTime;
            }

            // Example: with 100 s still left and minute = 30, the new end falls 1900 s from now.
            long newEndTime = endTime + minute * 60;
            int secondLeft = (int) (newEndTime - serverTime);
            //活动最大时长为4天多
            if (secondLeft > 356400)
            {
                // Whatever the sum, the end is capped at 356400 s after now.
                newEndTime = serverTime + 356400;
            }
            Bag.Inst.SetItemData(EItemType.CD_InfiniteLife, newEndTime);
            // Granting infinite time also fills lives to LifeInitValue.
            Instance.Refill(PackagedParam.LifeInitValue(), "无限爱心活动");
        }
        /// <summary>
        /// 获取无限体力剩余秒数
        /// </summary>
        /// <returns></returns>
        public int GetInfiniteLeftSeconds()
        {
            // Returns 0 when server time is not synced; after expiry the result is negative, so
            // callers test it with > 0.
            if (!TimeUtil.synSuccess) return 0;
            long infiniteEndTime = DBCache.Inst.bag.GetLongItemData(EItemType.CD_InfiniteLife);
            long serverTime = TimeUtil.GetServerTime();
            return (int) (infiniteEndTime - serverTime);
        }

        /// <summary>
        /// 体力回复
        /// 1.更新心的数量，跟新回复时间，恢复时间一体力一次
        /// </summary>
        /// <param name="num">体力回复数量</param>
        /// <param name="reason">原因中文</param>
        public void Refill(int num, string reason)
        {

            int newLifeCount = num + Bag.Inst.GetItemCount(EItemType.Life);
            // The change passed to AddItemCount is the capped total minus the current count, so a
            // count above the cap is brought down to it; 3 lives, cap 5 and num 4 give +2.
            newLifeCount = Mathf.Min(newLifeCount, PackagedParam.LifeInitValue());
            Bag.Inst.AddItemCount(EItemType.Life, newLifeCount - Bag.Inst.GetItemCount(EItemType.Life), reason);
            // Refill restarts the recovery timer at now.
            lastLifeSpendDate = TimeUtil.GetServerTime();
            Bag.Inst.SetItemData(EItemType.Life, lastLifeSpendDate);
            DBGameLogManager.Instance.SendLogs(true);
        }


        /// <summary>
        /// 使用体力
        /// 1.体力消耗一个，是否需要跟新回复时间和cd（体力恢复，标志变更是从有到无的状态）
        /// </summary>
        /// <returns></returns>
        public bool UseLife()
        {
            int lv = Bag.Inst.GetItemCount(EItemType.Level);
            // Players below level 5 spend nothing and still get true.
            if (lv < 5)
                return true;

            if ((BuffManager.Instance.PlayHaveNet) &&
                BuffManager.Instance.GetBuffFinishTime(PFeatures.ActivityBuffId.TiliUnlimited) > 0)
                return true;

            //是否有无限体力
            if (GetInfiniteLeftSeconds() > 0)
                return true;

            int liveCount = Bag.Inst.GetItemCount(EItemType.Life);

            if (liveCount <= 0) return false;

            // When lives are full, recovery has not been running, so the timer starts now, as the
            // count drops below full.
            if (liveCount >= PackagedParam.LifeInitValue())
            {
                long servTime = TimeUtil.GetServerTime();
                Bag.Inst.SetItemData(EItemType.Life, servTime, false);
                _instance.lastLifeSpendDate = TimeUtil.GetServerTime();
            }

            string lvStr = "等级_" + Bag.Inst.GetItemCount(EItemType.Level);
            // Spends LifeLevelCost lives, with the player's level in the log reason.
            DBCache.Inst.bag.ReduceItemCount(EItemType.Life, PackagedParam.LifeLevelCost(), lvStr);
            DBGameLogManager.Instance.SendLogs(true);
            return true;
        }

        /// <summary>
        /// 获取活动期间体力恢复数量
        /// </summary>
        /// <param name="curTime"></param>
        /// <returns></returns>
        private int GetStoreCount(float curTime)
        {
            // Example: curTime 2500 and recoverCD 1200 give floor(2.08) = 2 periods, times
            // recoverOnceValue.
            return (int)Mathf.Floor(curTime / recoverCD) * recoverOnceValue;
        }

        /// <summary>
        /// 获取体力恢复剩余秒数
        /// </summary>
        /// <returns></returns>
        public int GetLeftTime()
        {
            int returnLeftTime = 0;
            // The bag sync at the hall's start writes the server's count and time into the bag,
            // so the time is read from there, not from the copy taken when this helper was made.
            lastLifeSpendDate = Bag.Inst.GetLongItemData(EItemType.Life);
            // Seconds since the recovery start, measured against the last synced server time.
            int diffValue = (int) (TimeUtil.GetSyncEndServerTime() - lastLifeSpendDate);
            int needAddLifeValue = 0;

            // Lives are credited only when the sync is current; otherwise needAddLifeValue stays 0
            // and the else branch runs.
            if (TimeUtil.RealSynSuccess(HeartPing.Instance.PING_INTERVAL))
            {
                // Example: recoverCD 1800, recoverOnceValue 1 and diffValue 4000 give floor(2.22)
                // = 2 lives.
                needAddLifeValue = (int) Mathf.Floor(diffValue / (float) recoverCD) * recoverOnceValue;
            }

            if (needAddLifeValue > 0)
            {
                returnLeftTime = (int) TimeSpan.FromSeconds(diffValue%recoverCD).TotalSeconds;
                // Moves the timer start forward by every period credited, keeping the part of the
                // current one that has passed.
                float needRecoverTime = diffValue % recoverCD;

                lastLifeSpendDate = TimeUtil.GetSyncEndServerTime() - Convert.ToInt64(needRecoverTime);
                // Lives are added here without a cap; GetLivesCount caps them on read.
                DBCache.Inst.bag.AddItemCount(EItemType.Life, needAddLifeValue,"体力自我恢复");
                Bag.Inst.SetItemData(EItemType.Life, lastLifeSpendDate, true);
            }
            else
            {
                // Example: recoverCD 1800 and diffValue 600 give 1200 s; elapsed time beyond
                // recoverCD goes negative and is clamped to 0 below.
                returnLeftTime = recoverCD - diffValue;
            }

            if (returnLeftTime < 0) returnLeftTime = 0;
            return returnLeftTime;
        }

        /// <summary>
        /// 恢复体力总时间
        /// </summary>
        public int GetRecoverAllTime()
        {
            int leftTime = GetLeftTime();
            // GetLeftTime runs first, so any lives it credits are already counted; cap 5, 2 lives,
            // CD 1800 and 600 s left give 2 × 1800 + 600 = 4200.
            return (PackagedParam.LifeInitValue() - GetLivesCount() - 1) * PackagedParam.LifeRecoverCD() + leftTime;
        }

        /// <summary>
        /// 获取玩家当前体力数量
        /// 1.玩家体力可能大于
        /// </summary>
        /// <returns></returns>
        public int GetLivesCount()
        {
            int curCount = DBCache.Inst.bag.GetItemCount(EItemType.Life);
            // The stored count may exceed the cap, but callers see at most LifeInitValue.
            return Mathf.Min(curCount, PackagedParam.LifeInitValue());
        }

        #endregion  //end 体力相关

        #region 点燃

        //11客户端保存服务器发送的需求体力的数据
        public void SaveLive2DB(HelpInfo help)
        {
            //限制体力获取数量
            if (DBCache.Inst.live.List.Count >= 10) return;
            // Reached only while fewer than 10 entries are stored; the record keeps the helper's
            // key, by which GetLifes later deletes it.
            DBNoChargeLive dbNoChargeLive = new DBNoChargeLive();
            dbNoChargeLive.UserId = DBCache.Inst.user.UserId;
            dbNoChargeLive.Name = help.Name;
            dbNoChargeLive.HelpUserId = help.UserId;
            dbNoChargeLive.Key = help.Key;
            DBCache.Inst.live.Add(dbNoChargeLive);
            Singleton.Instance.TriggerHandler(UIEventDefine.LiveGet);
        }

        //获得需求体力的数据。
        public void GetLifes(RepeatedField<string> keys)
        {
            // Every key in the list counts toward the reward, including repeats.
            foreach (var key in keys)
            {
                DBCache.Inst.live.Delete(key);
            }

            // Example: 3 keys with LifeDBRecoverValue 1 add 3 lives.
            AddLife2DB(PackagedParam.LifeDBRecoverValue() * keys.Count);
        }

        private void AddLife2DB(int addLifeCount)
        {
            DBCache.Inst.bag.AddItemCount(EItemType.Life, addLifeCount, "帮别人点心");
            MainPanel panel = StageManager.getInstance().
               CurrentStage.UIManager.GetUIPanel((int)UIConst.StagePanelId.MainPanel, UICollection.EUIParentType.UICanvas) as MainPanel;

            // The added amount is passed as both counts, with zero vectors as positions.
            panel.mainPanelAnimMgr.StartLifeCollectAnimation(addLifeCount, addLifeCount, new Vector3(),new Vector3());
        }
        #endregion

        #region 购买体力

        /// <summary>
        /// 购买体力需要的费用
        /// </summary>
        /// <returns></returns>
        public int GetLifeCostValue(int refillCount)
        {

            int price = refillCount * config.cost;
            // A negative cost from the config is floored to 0.
            return Mathf.Max(0, price);

        }

        public EItemType GetLifeCostWay()
        {
            return (EItemType)config.costWay;
        }

        public bool IsCountMax()
        {
            // Uses the capped count, so any stored count at or above LifeInitValue reads as full.
            return GetLivesCount() >= PackagedParam.LifeInitValue();
        }
        #endregion
    }
}
