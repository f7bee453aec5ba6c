/*
 * Holds the client-side state of the star activity: an expiry stamp, the current and previous
 * rank, and a list of tournament entries. LoadData builds an activity-list request. Its callback
 * keeps only the entries of this activity type, stores their expiry, rank and cooldown, saves the
 * bag, and fires a refresh event. Remaining activity time is read from the cooldown item stored in
 * the bag. ExpireStamp only drives LeftRewardTime. The player counts as joined whenever the rank
 * is nonzero.
 */
using Google.Protobuf.Collections;
using System.Collections.Generic;

namespace IxroLia
{
    public class StarActData : IActivityNetData
    {
        /// <summary>
        /// Filled with the server's Expired value divided by 1000, so 86400000 becomes 86400.
        /// </summary>
        public long ExpireStamp;
        int rank = 0;
        /// <summary>
        /// Previous rank, which IsRankChanged compares against Rank.
        /// </summary>
        public int LaskRank = 0;
        List<StarTournamentData> starDataList = new List<StarTournamentData>();

        public StarActData() : base()
        {
        }

        public override int Id
        {
            get
            {
                return ActivityConst.STAR;
            }
        }

        public override string Name
        {
            get
            {
                return "星星挑战";
            }
        }

        public override int OpenLevel
        {
            get
            {
                return ConfActivity.Get(101).level;
            }
        }

        public override bool IsLogicShow
        {
            get
            {
                // Visible only while the cooldown-based remaining time is positive, so 0 or less
                // hides the activity.
                int leftSec = LeftActTime();
                if (leftSec > 0)
                {
                    return true;
                }
                return false;
            }
        }

        public override bool HasReward
        {
            get
            {
                int leftSec = LeftActTime();
                if (leftSec <= 0)
                    return false;

                // A reward is flagged while time remains and the instance returned by ActData has
                // a nonzero rank.
                var data = ActData.Get<StarActData>();
                if (data.IsJoin())
                {
                    return true;
                }

                return false;
            }
        }

        public override bool CanShowCD
        {
            get
            {
                return IsJoin();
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

        public override ProtocolRequest LoadData()
        {
            var req = new Activity_List_Request(ActListCallBack);
            // The message is cast to the list type and given the player's level; the caller sends
            // the returned request.
            var msg = (PActivity.CTS_ActivityList_MSG)req.baseMessage.MessageData;
            msg.Level = Bag.Inst.GetItemCount(EItemType.Level);
            return req;
        }

        void ActListCallBack(PActivity.STC_ActivityList_MSG msg, int errorCode)
        {
            // Any nonzero error code leaves every cached value untouched and fires no refresh
            // event.
            if (errorCode != 0)
            {
                return;
            }

            //--------把服务器返回的活动信息更新到本地缓存中
            RepeatedField<PActivity.ActivityInfo> actList = msg.ActivityAll;
            bool bChanged = false;
            long thisCDTime = 0;
            for (int idx = 0; idx < actList.Count; idx++)
            {
                //--------保存活动数据信息
                int actId = actList[idx].Id;
                var xmlActInfo = ConfActivity.Get(actId);
                // Only entries whose configured type equals this activity's Id are used; if
                // several match, the last one's values win.
                if (xmlActInfo.type != Id)
                {
                    continue;
                }
                bChanged = true;
                PActivity.ActivityInfo actData = actList[idx];

                //--------不管是活动是否开启都保存活动的信息
                ExpireStamp = actData.Expired / 1000;
                // Passing levelOut true keeps the old rank in LaskRank, so IsRankChanged can see a
                // move.
                SetRankData(actData.Rank, true);
                thisCDTime = actData.Cooldown / 1000;
            }

            // Written even when nothing matched; thisCDTime is then 0, LeftActTime turns negative,
            // and the activity hides.
            Bag.Inst.SetItemData(EItemType.CD_StarTour, thisCDTime, false, false);
            if (bChanged)
            {
                // The bag is saved only when at least one entry matched.
                Bag.Inst.SaveWaitListNow();
            }

            //--------刷新主界面 
            Singleton.Instance.TriggerHandler(UIEventDefine.RefreshStarBtn);
        }

        public bool IsRankChanged
        {
            get
            {
                // 排名一致,或未出现过排行榜
                if (LeftActTime() <= 0)
                {
                    return false;
                }

                if (Rank == LaskRank)
                {
                    return false;
                }

                return true;
            }
        }

        public int Rank
        {
            get
            {
                return rank;
            }
            set
            {
                rank = value;
            }
        }

        public void SetRankData(int newRank, bool levelOut = false)
        {
            // Example: with Rank 0, a call with newRank 5 sets both fields to 5; a later levelOut
            // call with 3 gives LaskRank 5 and Rank 3, so IsRankChanged is true.
            if (Rank != 0 && levelOut)
            {
                LaskRank = Rank;
                Rank = newRank;
            }
            else
            {
                Rank = LaskRank = newRank;
            }
        }

        public int LeftActTime()
        {
            long expireStamp = Bag.Inst.GetLongItemData(EItemType.CD_StarTour);
            var nowStamp = TimeUtil.GetServerTime();

            // The gap is cast to int; with a stored value of 1000 and a server time of 940, the
            // result is 60.
            int leftTime = (int)(expireStamp - nowStamp);
            return leftTime;
        }

        public int LeftRewardTime()
        {
            // Unlike LeftActTime, this uses the ExpireStamp set by the list callback.
            long expireStamp = ExpireStamp;
            var nowStamp = TimeUtil.GetServerTime();
            int leftTime = (int)(expireStamp - nowStamp);
            return leftTime;
        }

        public List<StarTournamentData> GetData()
        {
            // Returns the live list rather than a copy, so callers' changes affect this cache.
            return starDataList;
        }

        public bool IsJoin()
        {
            return Rank != 0;
        }

        public void GetReward()
        {
            var sUID = DBCache.Inst.user.UserId;
            // 获取奖励
            for (int idx = 0; idx < starDataList.Count; idx++)
            {
                var val = starDataList[idx];
                // Marks every entry of the current user locally; nothing is sent to the server
                // here.
                if (val.userId == sUID)
                {
                    val.recvReward = true;
                }
            }
        }

        public void Add(StarTournamentData data)
        {
            starDataList.Add(data);
        }

        public void Sort()
        {
            // The order depends on how StarTournamentData compares itself.
            starDataList.Sort();
        }

        public void Clear()
        {
            starDataList.Clear();
        }

        public override void ClearCacheData()
        {
            // A zero Rank makes IsJoin false, so CanShowCD also reports false until a new rank
            // arrives.
            Rank = 0;
            LaskRank = 0;
            ExpireStamp = 0;
            Clear();
        }
    }
}
