/*
 * Client side of star rewards: it sends star-box claim and status requests, mirrors the server's
 * claimed star counts into the bag, and answers whether a star box or a full-star level range can
 * be claimed. Both send methods store the caller's UI delegates, which the response handlers and
 * SetRewardCount later invoke, so a later request replaces the delegates of an earlier one.
 */
using System;
using System.Collections.Generic;
using IxroLia.UIComponent;
using UnityEngine;

namespace IxroLia
{
    public class CollectStarsCmd : SingletonBase<CollectStarsCmd>
    {
        /// <summary>
        /// Replaced by each send call; SetRewardCount calls it for every count it writes.
        /// </summary>
        private UpdateStarRewardUI m_UpdateStarRewardUI;
        public UpdateStarItemUI m_UpdateStarItemUI;
        public delegate void UpdateStarRewardUI(RewardStarType itemType, int amount);
        public delegate void UpdateStarItemUI();

        /// <summary>
        /// Read by the claim response to decide whether to log an ad reward.
        /// </summary>
        private bool isAdReward = false;
        public void SendStageStarAward(RewardStarType itemType, UpdateStarRewardUI updateStarRewardUI, bool adPlay = false)
        {
            m_UpdateStarRewardUI = updateStarRewardUI;
            StageStarAwardGetRequest request = new StageStarAwardGetRequest(OnStageStarAwardGetRequestCallback);
            PStage.CTS_StageStarAwardGet_MSG msg = (PStage.CTS_StageStarAwardGet_MSG)request.baseMessage.MessageData;
            msg.StarType = (int)itemType;
            msg.Ad = adPlay;
            MsgSender.Instance.Send(request);
            isAdReward = adPlay;
        }

        void OnStageStarAwardGetRequestCallback(PStage.STC_StageStarAwardGet_MSG msg, BackReason reason)
        {
            // Only a success with a non-null message and zero error code reaches the reward
            // handling; other reasons skip straight to the button refresh at the end.
            if (reason == BackReason.OnSuccess)
            {
                if (msg == null)
                    return;
                if (msg.ErrorCode != 0)
                {
                    ConfErrorCode errorConf = ConfErrorCode.Get((int)msg.ErrorCode);
                    if (errorConf != null)
                        SimpleTipPanel.Show(errorConf.clientStr);
                    Logger.LogWarn("OnStageStarAwardOpenRequestCallback error code:" + msg.ErrorCode);
                    // Returning here, or on a null message, skips the refresh trigger below.
                    return;
                }
                // Three parallel lists, one entry per award item in server order, as the reward
                // panel takes them.
                List<long> items_id = new List<long>();
                List<int> items_pid = new List<int>();
                List<int> items_itemnum = new List<int>();
                foreach (var item in msg.AwardItems)//PDef.DItem
                {
                    items_id.Add(item.Id);
                    items_pid.Add(item.Pid);
                    items_itemnum.Add(item.ItemNum);
                }
                CollectGetRewardPanel.ShowType showType = ((CollectGetRewardPanel.ShowType)msg.StarType);
                CollectGetRewardPanel.ShowPanel(showType, items_id, items_pid, items_itemnum, "星星宝箱");

                ConfStageStarAward starReward = ConfStageStarAward.Get(msg.AwardId);

                if (starReward != null)
                {
                    // Stores the claimed box's threshold as the new count for that colour, which
                    // IsStarCanReward then uses as the amount already claimed.
                    SetRewardCount((RewardStarType)msg.StarType, starReward.starCount);
                    string status = "";
                    if (msg.StarType == (int)RewardStarType.Yellow)
                    {
                        status = "1";
                    }
                    else if (msg.StarType == (int)RewardStarType.Purple)
                    {
                        status = "2";
                    }

                    // Status is "1" for yellow, "2" for purple and empty for any other type.
                    SDKLogUtil.getInstance().LogActivityOperate(2, "1", starReward.id.ToString(), status);
                    if(isAdReward)
                    {
                        // Builds "(pid,num)  " for each item; e.g. two items give "(5,1)  (7,3)
                        // ".
                        string _items = "";
                        foreach (var item in msg.AwardItems)//PDef.DItem
                        {
                            _items += "(";
                            _items += item.Pid.ToString();
                            _items += ",";
                            _items += item.ItemNum.ToString();
                            _items += ")  ";

                        }
                        SDKLogUtil.getInstance().LogAdvertisement(((int)POthers.EADType.StarBox).ToString(), starReward.id.ToString(),2.ToString(),_items,"");
                    }
                }
            }
            Singleton.Instance.TriggerHandler(UIEventDefine.RefreshStarBoxesBtn);
        }



        public void OnRewardCallBack()
        {

        }

        public void SendStarRewardOpenCmd(UpdateStarRewardUI updateStarRewardUI, UpdateStarItemUI updateStarItemUI)
        {
            m_UpdateStarRewardUI = updateStarRewardUI;
            m_UpdateStarItemUI = updateStarItemUI;
            StageStarAwardOpenRequest request = new StageStarAwardOpenRequest(OnStageStarAwardOpenRequestCallback);
            PStage.CTS_StageStarAwardOpen_MSG msg = (PStage.CTS_StageStarAwardOpen_MSG)request.baseMessage.MessageData;
            msg.NotUse = 1;
            MsgSender.Instance.Send(request);
        }

        public void OnStageStarAwardOpenRequestCallback(PStage.STC_StageStarAwardOpen_MSG msg, BackReason reason)
        {
            if (reason == BackReason.OnSuccess)
            {
                if (msg == null)
                    return;
                // Each entry overwrites the count for its colour through SetRewardCount.
                foreach (var item in msg.CurrentStarAward)
                {
                    SetRewardCount((RewardStarType)item.StarType, item.Value);
                }
                // Marks every finished range id as claimed locally before the item UI delegate
                // runs.
                foreach (var itempuzzleId in msg.FinishedStagePhaseId)
                {
                    DBCache.Inst.dbStagePhaseAwardMgr.SetItemData((int)itempuzzleId, true);
                }

                if (m_UpdateStarItemUI != null)
                    m_UpdateStarItemUI();
                
            }
        }

        public void SetRewardCount(RewardStarType itemType, int amount)
        {
            // Only yellow and purple are stored; other types still reach the UI delegate.
            if (itemType == RewardStarType.Yellow)
            {
                Bag.Inst.SetItemData(EItemType.YellowStarReward, amount, true);
            }
            else if (itemType == RewardStarType.Purple)
            {
                Bag.Inst.SetItemData(EItemType.PurpleStarReward, amount, true);
            }
            if (m_UpdateStarRewardUI != null)
                m_UpdateStarRewardUI(itemType, amount);
        }

        public bool IsCollectStarCanReward()
        {
            return IsStarItemCanReward();
        }

        public bool IsStarBoxesCanReward()
        {
            bool ret = false;
            int yellowStarCount = Bag.Inst.GetItemCount(EItemType.YellowStarReward);
            // The || short-circuits, so purple is not checked once yellow is claimable.
            ret = ret || IsStarCanReward(RewardStarType.Yellow, yellowStarCount, DBStageStar.Inst.GetYellowStar());
            int purpleStarCount = Bag.Inst.GetItemCount(EItemType.PurpleStarReward);
            ret = ret || IsStarCanReward(RewardStarType.Purple, purpleStarCount, DBStageStar.Inst.GetPurpleStar());
            return ret;
        }


        /// <summary>
        /// Finds the smallest box threshold of this colour above the claimed amount and compares;
        /// the subtraction cancels, so the test is totalStars &gt;= minStar. Example: amount 30,
        /// thresholds 30, 60, 90 give minStar 60; 65 stars return true, 55 false. With no threshold
        /// above amount, minStar stays Int32.MaxValue and any smaller total returns false.
        /// </summary>
        private bool IsStarCanReward(RewardStarType itemType, int amount,int totalStars)
        {
            List<ConfStageStarAward> ary = ConfStageStarAward.array;
            int minStar = Int32.MaxValue;
            int starId = 0;
            foreach (var item in ary)
            {
                if (item.starType == (int)itemType && item.starCount > amount)
                {
                    if (item.starCount < minStar)
                    {
                        minStar = item.starCount;
                        starId = item.id;
                    }
                }
            }
            int totalStarCnt = totalStars - amount;
            int needStarCnt = minStar - amount;
            return totalStarCnt >= needStarCnt;
        }

        private bool IsStarItemCanReward()
        {
            List<ConfStageFullStarAward> ary = ConfStageFullStarAward.array;
            // Only ids 1 through the array's count are looked up; a range counts when full and not
            // yet claimed.
            for (int i = 1; i <= ary.Count; i++)
            {
                ConfStageFullStarAward item = ConfStageFullStarAward.Get(i);
                if (item != null && IsFullStar(item) && !DBCache.Inst.dbStagePhaseAwardMgr.IsGet(item.id))
                {
                    return true;
                }
            }
            return false;

        }

        public bool IsFullStar(ConfStageFullStarAward item)
        {
            // The range is inclusive: minLevel 1, maxLevel 10 gives 10 levels, needing 10 times
            // ONE_LEVEL_MAX_STAR stars.
            int levelCnt = item.maxLevel - item.minLevel + 1;
            int maxStarCnt = CollectStarsPanel.ONE_LEVEL_MAX_STAR * levelCnt;
            int curStarCnt = DBStageStar.Inst.SumStarCount(item.minLevel, item.maxLevel);
            return maxStarCnt == curStarCnt;
        }
    }
}
