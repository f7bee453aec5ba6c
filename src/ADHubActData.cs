/*
 * Activity data for the daily ad hub: a list of reward gears, the gear the player can earn next, a
 * cooldown end time and a daily reset stamp. LoadData builds the UI request. Its response, and the
 * panel's claim response, both call UpdateRewardList, which rebuilds these fields from the
 * server's gear list and unlock bit flags. The button shows only while rewardList has entries.
 * NeedReset turns true once the synced server time passes the reset stamp.
 */
using System.Collections.Generic;
using POthers;

namespace IxroLia
{
    public class ADHubActData : IActivityNetData
    {
        //通用活动数据
        public override string Name
        {
            get { return  "每日福利"; }
        }

        public override int OpenLevel
        {
            get { return PackagedParam.ADHUB_LEVEL(); }
        }

        public override bool IsLogicShow
        {
            get { return rewardList.Count > 0; }
        }



        public override bool HasReward
        {
            get { return false; }
        }

        public override bool CanShowCD
        {
            get { return true; }
        }

        public override bool ShowCD { get; set; }
        public override int CountDown {
            get
            {
                return 0;
            }
        }

        public override bool NeedReset
        {
            get
            {
                // A stamp of 0, which ClearCacheData sets, never asks for a reset.
                if (ResetStamp == 0)
                {
                    return false;
                }
                return (ResetStamp - TimeUtil.GetSyncEndServerTime() < 0);
            }
        }

        //=====================================================
        //广告选项卡数据
        
        public long cdEndTime; //结束时间
        public long ResetStamp;
        /// <summary>
        /// 1-based index of the next gear to earn; -1 until computed, and maxGear + 1 once every
        /// gear is unlocked.
        /// </summary>
        public int curGear = -1;
        public int maxGear;
        public List<ADRewardData> rewardList = new List<ADRewardData>();
        public override int Id
        {
            get { return (int)POthers.EActivityId.ADHUB; }
        }
        
        public override ProtocolRequest LoadData()
        {
            ADRewardDataRequest request =  new ADRewardDataRequest(OnADHubDataResponse);
            POthers.CTS_Ad_UI_MSG reqMsg = (CTS_Ad_UI_MSG) request.baseMessage.MessageData;
            reqMsg.NotNull = 1;
            return request;
        }

        private void OnADHubDataResponse(POthers.STC_Ad_UI_MSG msg)
        {
            // A null reply or an error keeps the old data and raises no refresh event.
            if (msg == null ||  msg.ErrorCode != 0)
            {
                return;
            }

            UpdateRewardList(msg.Data, msg.Cd, msg.Lasttimeoftoday);
            Singleton.Instance.TriggerHandler(UIEventDefine.RefreshADHubPanel);
        }

        public void UpdateRewardList(POthers.DAdData data, long cd, long resetStamp)
        {
            // An empty gear list is logged and ignored, so the previous data is kept.
            if (data.Rewards.Count <= 0)
            {
                Logger.LogError("服务器下发广告合集数据有错！！！");
                return;
            }
            // This resets curGear to -1, which the loop below needs in order to pick the first
            // locked gear.
            ClearCacheData();
            
            maxGear = data.Rewards.Count;
            for (int i = 0; i < data.Rewards.Count; i++)
            {
                POthers.DAdReward gearReward = data.Rewards[i];
                // Gear i, counted from 0, is unlocked when bit i+1 of Flag is set; bit 0 is not
                // used. Example: Flag 6 (binary 110) with three gears unlocks gears 1 and 2, so
                // curGear becomes 3.
                bool isUnlock = ((data.Flag & 1 << (i+1)) > 0);
                if (!isUnlock && curGear == -1)
                {
                    curGear = (i + 1);
                    Logger.LogBlue("广告合集当前奖励档位:" + curGear);
                }

                for (int j = 0; j < gearReward.Rewards.Count; j++)
                {
                    ADRewardData rewardData = new ADRewardData();
                    ERewardState state = ERewardState.None;
                    // Each item takes its gear's state: Unlocked for unlocked gears, Open for the
                    // current gear, and Locked for later locked gears.
                    if (isUnlock)
                    {
                        state = ERewardState.Unlocked;
                    }
                    else if (i + 1 == curGear)
                    {
                        state = ERewardState.Open;
                    }
                    else if (i + 1 > curGear)
                    {
                        state = ERewardState.Locked;
                    }

                    rewardData.Init(gearReward.Rewards[j], state);
                    rewardList.Add(rewardData);
                }
            }

            // The server's cd and reset values are divided by 1000 before they are stored.
            this.cdEndTime = cd / 1000;
            this.ResetStamp = resetStamp / 1000;
            // With no locked gear, curGear moves one past maxGear, which IsPlayMax reads as every
            // gear played.
            if (curGear == -1)
            {
                curGear = maxGear + 1;
            }
        }

        /// <summary>
        /// cdEndTime is compared directly with GetServerTime. The result is positive while cooling
        /// and zero or negative once the cooldown is over.
        /// </summary>
        public int LeftCDTime()
        {
            long cur = TimeUtil.GetServerTime();
            int leftCD = (int) (cdEndTime - cur);
            return leftCD;
        }

        public bool IsPlayMax()
        {
            return (curGear > maxGear);
        }

        public override void ClearCacheData()
        {
            rewardList.Clear();
            curGear = -1;
            ResetStamp = 0;
        }

        /// <summary>
        /// True when any Open reward item is the Life item, meaning the current gear gives lives.
        /// </summary>
        public bool CurGearRewardContainLife()
        {
            bool isContian = false;
            for (int i = 0; i < rewardList.Count; i++)
            {
                ADRewardData data = rewardList[i];
                if (!isContian && data.gainState == ERewardState.Open && data.itemId == (int)EItemType.Life)
                {
                    isContian = true;
                }
            }

            return isContian;
        }
    }
}
