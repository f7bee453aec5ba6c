/*
 * Holds one day's sign-in state and its rewards as two parallel lists, where RewardIds[i] pairs
 * with RewardCounts[i].
 */
namespace IxroLia
{
    public class Sign7Data
    {
        public int Day;
        public System.Collections.Generic.List<int> RewardIds;
        public System.Collections.Generic.List<int> RewardCounts;
        public bool CanSign;
        public bool Signed;

        /// <summary>
        /// Leaves both lists null, so AddReward and ToString only work after the lists are assigned
        /// or the other constructor is used.
        /// </summary>
        public Sign7Data() { }

        public Sign7Data (int day, bool canSign, bool signed)
        {
            Day = day;
            RewardIds = new System.Collections.Generic.List<int>();
            RewardCounts = new System.Collections.Generic.List<int>();
            CanSign = canSign;
            Signed = signed;
        }
        public void AddReward (int itemId, int count)
        {
            RewardIds.Add(itemId);
            RewardCounts.Add(count);
        }

        public override string ToString ()
        {
            // Builds a debug line with the day and both flags, followed by each id/count pair.
            string desc = $"天数 {Day}，是否可以签到 {CanSign}，是否签到了 {(Signed + " ")}";
            for (int i = 0; i < RewardIds.Count; i++)
            {
                desc += "id : " + RewardIds[i] + ", num : " + RewardCounts[i] + " , ";
            }
            return desc;
        }
    }
}
