/*
 * Arguments for a reward panel: four parallel arrays of fixed length, filled in order by
 * AddReward.
 */
using UnityEngine;
using PDef;

namespace IxroLia
{
    public class RewardPanelArg
    {
        public bool HasAdded;
        public int RewardCount;

        public long[] ItemIds;
        public int[] ItemPIds;
        public int[] ItemNums;
        public string[] ChangeReasons;

        private int curIndex;

        public RewardPanelArg(int rewardCount, bool hasAdded = false)
        {
            HasAdded = hasAdded;
            RewardCount = rewardCount;
            
            ItemIds = new long[rewardCount];
            ItemPIds = new int[rewardCount];
            ItemNums = new int[rewardCount];
            ChangeReasons = new string[rewardCount];
            curIndex = 0;
        }

        /// <summary>
        /// Writes the next slot of all four arrays at the same index, and calls beyond rewardCount
        /// are ignored. Example: with rewardCount 2, a third call changes nothing. Slots never
        /// written keep 0 or null.
        /// </summary>
        public void AddReward(long id, int pid, int num, string reason)
        {
            if (curIndex < RewardCount)
            {
                ItemIds[curIndex] = id;
                ItemPIds[curIndex] = pid;
                ItemNums[curIndex] = num;
                ChangeReasons[curIndex] = reason;
                curIndex++;
            }
        }
    }
}
