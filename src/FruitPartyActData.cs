/*
 * Client state for the fruit party activity, loaded from the server: the end time, the allowed
 * level range and a list of streak tiers, each with reward item ids. The streak count is stored in
 * Bag as the FruitPartyStreak item, and the last known end time as FruitPartyEndTime. LoadData
 * builds the request. The reply handler stores the window, clears a streak left over from an ended
 * activity, rebuilds the tiers and fires RefreshFruitPartyBtn. The other checks combine time left,
 * player level and network state.
 */
using System.Collections.Generic;
using UnityEngine;
using PFeatures;

namespace IxroLia
{
    public class FruitPartyActData : IActivityNetData
    {
        public long startTime;
        public long endTime;
        public int minLevel;
        public int maxLevel;
        //水果派对之前的连胜数据
        public int beforePlayStreak;

        public List<GearDetail> gearDetailList = new List<GearDetail>();

        public override int Id
        {
            get
            {
                return ActivityConst.FruitParty;
            }
        }

        public override string Name
        {
            get {
                return "水果派对";
            }
        }

        public override int OpenLevel
        {
            get
            {
                // A minLevel of 0, which is its value before any reply, maps to 99999 so no player
                // level reaches it.
                if (minLevel == 0) return 99999;
                else return minLevel;
            }
        }

        public override bool IsLogicShow
        {
            get
            {
                int level = Bag.Inst.GetItemCount(EItemType.Level);
                return LeftActTime() > 0 && level >= minLevel && level <= maxLevel;
            }
        }

        public override bool HasReward
        {
            get
            {
                if (GetStreak() <= 0) return true;
                else return false;
            }
        }
        //重写可被抑制的活动
        public override bool CanShowCD
        {
            get
            {
                return true;
            }
        }
        //CD显示与否
        public override bool ShowCD
        {
            get;
            set;
        }
        //重写活动CD用来倒计时显示
        public override int CountDown
        {
            get
            {
                return LeftActTime();
            }
        }

        public override bool NeedReset
        {
            get
            {
                return false;
            }
        }

        #region 初始化

        public override ProtocolRequest LoadData()
        {
            var request = new FruitPartyActRequest(OnFruitPartyResponse);
            var requestMsg = (CTS_CrownV2_MSG)request.baseMessage.MessageData;
            requestMsg.NotNull = 1;
            return request;
        }

        private void OnFruitPartyResponse(STC_CrownV2_MSG msg, BackReason reason)
        {
            // A null or failed reply leaves every previous value in place.
            if (msg == null || msg.Result != 0) return;

            // The times are divided by 1000 before LeftActTime and ClearOldStreakData compare them
            // with TimeUtil.GetServerTime.
            startTime = msg.StartTime / 1000;
            endTime = msg.EndTime / 1000;
            // This must run before SaveLastActEndTime, because it reads the previous end time that
            // the next call overwrites.
            ClearOldStreakData();
            SaveLastActEndTime(endTime);
            minLevel = msg.LowLevel;
            maxLevel = msg.HighLevel;
            //重置挡位信息
            ClearCacheData();
            foreach (var item in msg.Reward)
            {
                List<string> itemIdList = new List<string>();
                foreach (var itemId in item.ItemId)
                {
                    itemIdList.Add(itemId);
                }
                gearDetailList.Add(new GearDetail(item.Straight, itemIdList));
            }

            Singleton.Instance.TriggerHandler(UIEventDefine.RefreshFruitPartyBtn);
        }
        #endregion

        public override void ClearCacheData()
        {
            //清空挡位信息
            gearDetailList.Clear();
        }

        //设置连胜数
        public void SetStreak(int value)
        {
            int leftTime = LeftActTime();
            // Only a negative time left blocks the write, so at exactly 0 the value is still
            // stored.
            if(leftTime < 0)
            {
                return;
            }
            Bag.Inst.SetItemData(EItemType.FruitPartyStreak,value,true);
        }

        //清0连胜数
        public void ClearStreak(bool recordBeforePlayStreak = false)
        {
            // Outside the play window this does nothing, and both beforePlayStreak and the stored
            // streak keep their values.
            if (!DuringPlayActFunction()) return;

            beforePlayStreak = 0;
            //游戏里面先把之前的时候数据记录一下
            if(recordBeforePlayStreak)
            {
                var data = ActivityManager.Instance.GetData<FruitPartyActData>();
                beforePlayStreak = data.GetStreak();
            }           
            Bag.Inst.SetItemData(EItemType.FruitPartyStreak, 0, true);
        }

        //获取连胜数
        public int GetStreak()
        {
            return Bag.Inst.GetItemCount(EItemType.FruitPartyStreak);
        }

        //活动剩余时间
        public int LeftActTime()
        {
            var now = TimeUtil.GetServerTime();
            int leftTime = (int)(endTime - now);
            return leftTime;
        }

        //判断活动是否有效
        //活动期间，并且挡位不为0
        public bool IsValid()
        {
            return DuringPlayActFunction() && beforePlayStreak > 0;
        }

        //获取当前阶段可以发送的道具类型
        public List<EItemType> GetSendItemTypes()
        {
            List<EItemType> sendItemTypes = new List<EItemType>();
            // Returns null when there are no tiers, and an empty list when the streak has not
            // reached any tier.
            if (gearDetailList.Count <= 0) return null;

            //假设这里面的挡位数据是按从低到高索引排列的
            int curStreak = Bag.Inst.GetItemCount(EItemType.FruitPartyStreak);
            for (int i = gearDetailList.Count - 1; i >= 0; i--)
            {
                // The highest-index tier whose threshold the streak meets wins. Once items have
                // been added, lower tiers are skipped. Example: with tiers 2, 4 and 6, a streak of
                // 5 gives the items of tier 4. A reached tier with no items leaves the list empty,
                // so the next lower tier is used instead.
                if (curStreak >= gearDetailList[i].streak && sendItemTypes.Count == 0)
                {
                    for(int j = 0;j < gearDetailList[i].itemIdList.Count;j++)
                    {
                        // Each id string must be an EItemType member name, or Enum.Parse throws.
                        EItemType type = (EItemType)System.Enum.Parse(typeof(EItemType), gearDetailList[i].itemIdList[j]);
                        sendItemTypes.Add(type);
                    }
                }
            }
            return sendItemTypes;
        }
        //判断当前连胜
        public int GetCurGears()
        {
            if (gearDetailList.Count <= 0) return 0;
            int curStreak = Bag.Inst.GetItemCount(EItemType.FruitPartyStreak);
            int curStreakRank = 0;
            if (curStreak == 0) return 0;
            // Returns the threshold, not the index. With tiers 2, 4 and 6, a streak of 5 returns 4
            // and a streak of 1 returns 0.
            for (int i = gearDetailList.Count - 1; i >= 0; i--)
            {
                if (curStreak >= gearDetailList[i].streak && curStreakRank == 0)
                {
                    curStreakRank = gearDetailList[i].streak;
                }
            }
            return curStreakRank;
        }
        //判断活动是否可以开启功能，可以显示气泡，显示道具，给奖励
        //过关前
        public bool BeforePlayActFunction()
        {
            int level = Bag.Inst.GetItemCount(EItemType.Level);
            // Uses the live network check, while DuringPlayActFunction uses the state
            // ActivityManager recorded before play.
            return LeftActTime() > 0 && level >= minLevel && level <= maxLevel && NetworkState.IsNetReachable();
        }

        //过关时
        public bool DuringPlayActFunction()
        {
            int level = Bag.Inst.GetItemCount(EItemType.Level);
            return LeftActTime() > 0 && level >= minLevel && level <= maxLevel && ActivityManager.Instance.GetBeforePlayNetState();
        }

        //特殊阶段
        public bool DuringPlayActSpeacialStageFunction()
        {
            // Unlike the other checks, this one ignores the player level range.
            return LeftActTime() > 0 && ActivityManager.Instance.GetBeforePlayNetState();
        }

        private void SaveLastActEndTime(long endTime)
        {
            Bag.Inst.SetItemData(EItemType.FruitPartyEndTime, endTime, true, true);
        }

        private void ClearOldStreakData()
        {
            long oldEndTime = Bag.Inst.GetLongItemData(EItemType.FruitPartyEndTime);
            // Zeroes the streak once the stored end time has passed, so a streak from an ended
            // activity does not carry into the next one.
            if (oldEndTime < TimeUtil.GetServerTime())
            {
                Bag.Inst.SetItemData(EItemType.FruitPartyStreak, 0, true);
            }
        }

        public class GearDetail
        {
            //连胜挡位
            public int streak;
            public List<string> itemIdList;

            public GearDetail(int streak, List<string> itemIdList)
            {
                this.streak = streak;
                // Keeps the passed list itself, not a copy.
                this.itemIdList = itemIdList;
            }
        }
    }
}
