/*
 * Holds one star tournament leaderboard entry with player, guild, star count and reward, and
 * orders entries by rank.
 */
using System;

namespace IxroLia
{
    public class StarTournamentData : IComparable<StarTournamentData>
    {

        public string userId;
        public int rank;
        public string name;
        public string union;
        public int starCount;
        public string icon;
        public EItemType rewardType;
        public int rewardNum;
        public bool recvReward;
        public StarTournamentData() { }


        /// <summary>
        /// Sorts ascending by rank: rank 2 against rank 5 gives -3, so rank 2 comes first.
        /// </summary>
        public int CompareTo(StarTournamentData obj)
        {
            return rank - obj.rank;
        }

        public void refresh()
        {
        }
    }
}
