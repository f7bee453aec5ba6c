/*
 * Tracks the star boxes activity. It is visible once the player's level reaches the unlock level,
 * asks CollectStarsCmd whether a reward is available, and never shows a countdown. LoadData builds
 * an open request. Its callback copies each current star award into the bag by colour and marks
 * finished stage phases as claimed in the DB cache.
 */
using UnityEngine;
using SQLite;

namespace IxroLia
{
    public class StarBoxesData : IActivityNetData
    {
        public StarBoxesData() { }

        public override int Id
        {
            get
            {
                return ActivityConst.STAR_BOXES;
            }
        }

        public override string Name
        {
            get
            {
                return "星星宝箱";
            }
        }

        public override int OpenLevel
        {
            get
            {
                return PackagedParam.COLLECT_STARS_UNLOCK_LEVEL();
            }
        }

        public override bool IsLogicShow
        {
            get
            {
                int nlev = Bag.Inst.GetItemCount(EItemType.Level);
                // Example: with an unlock level of 10, level 10 shows the activity and level 9
                // hides it.
                return nlev >= OpenLevel;
            }
        }

        public override bool HasReward
        {
            get
            {
                return SingletonBase<CollectStarsCmd>.Instance.IsStarBoxesCanReward();
            }
        }

        public override bool CanShowCD
        {
            get
            {
                return false;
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
                return 0;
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
            var req = new StageStarAwardOpenRequest(OnStageStarAwardOpenRequestCallback);
            var msg = (PStage.CTS_StageStarAwardOpen_MSG)req.baseMessage.MessageData;
            msg.NotUse = 1;     // 不用关心这个参数

            return req;
        }

        void OnStageStarAwardOpenRequestCallback(PStage.STC_StageStarAwardOpen_MSG msg, BackReason reason)
        {
            // A failed reason or a null message changes nothing in the cache.
            if (reason == BackReason.OnSuccess)
            {
                if (msg == null)
                {
                    return;
                }

                foreach(var data in msg.CurrentStarAward)
                {
                    // The server's integer star type is cast to RewardStarType; values other than
                    // Yellow and Purple are ignored by SetRewardCount.
                    SetRewardCount((RewardStarType)data.StarType, data.Value);
                }

                // Each listed phase id is marked claimed; ids not listed keep their previous
                // state.
                foreach(var stagePhaseId in msg.FinishedStagePhaseId)
                {
                    // 设置阶段奖励已领取
                    DBCache.Inst.dbStagePhaseAwardMgr.SetItemData(stagePhaseId, true);
                }
            }
        }

        //赋值收取星星状态数据
        public void SetRewardCount(RewardStarType itemType, int amount)
        {
            // Yellow and Purple each write their own bag item, and each call overwrites that item
            // with the amount.
            if (itemType == RewardStarType.Yellow)
            {
                Bag.Inst.SetItemData(EItemType.YellowStarReward, amount, true);
            }
            else if (itemType == RewardStarType.Purple)
            {
                Bag.Inst.SetItemData(EItemType.PurpleStarReward, amount, true);
            }
        }

        /// <summary>
        /// Nothing is cached on this object; award counts live in the bag and phase flags in
        /// DBCache, and clearing leaves both as they are.
        /// </summary>
        public override void ClearCacheData()
        {

        }
    }
}
