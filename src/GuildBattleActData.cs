/*
 * Holds the client-side state of the guild battle activity. The two row types wrap server rank
 * entries for the guild (world) list and the in-guild member list, and each one decides whether it
 * belongs to the current guild or player so it can be highlighted. GuildBattleActData keeps both
 * lists, the open flag, the expiry time, and the player's guild rank and stars. Its load callback
 * updates these fields, detects a rank rise and raises GuildBattleRankGet; the ranking mediator
 * fills the lists, and the entry button reads the rank fields.
 */
using System.Collections.Generic;
using PUnion;
using UnityEngine;
namespace IxroLia
{
    /// <summary>
    /// Fields shared by both row types; the base isSelf returns false, so a plain base row gets no
    /// highlight.
    /// </summary>
    public class GuildBattleBaseData
    {
        public long id;
        public int rank;
        public string name;
        public int starCount;
        public virtual bool isSelf()
        {
            return false;
        }
    }
    public class GuildBattleWorldData : GuildBattleBaseData
    {
        public string icon;
        public List<int> rewardList;
        public List<int> rewardNumList;
        public GuildBattleWorldData()
        {

        }
        /// <summary>
        /// Reward ids and counts go into new lists that are paired by index; the world row view
        /// shows only index 0.
        /// </summary>
        public GuildBattleWorldData(UBWRank serverData)
        {
            rank = serverData.Rank;
            name = serverData.Name;
            starCount = serverData.Star;
            id = serverData.Id;
            icon = serverData.Icon;
            rewardList = new List<int>();
            rewardList.AddRange(serverData.ItemIds);
            rewardNumList = new List<int>();
            rewardNumList.AddRange(serverData.ItemNums);
        }
        /// <summary>
        /// Fills placeholder values without server data. Stars drop by 3 per rank, so rank 5 gets
        /// 85, and the row gets one reward id and one count.
        /// </summary>
        public void RandomGen(int rank)
        {
            this.rank = rank;
            name = "测试 " + rank;
            starCount = 100 - rank * 3;
            icon = "guild_logo_10";
            rewardList = new List<int>() { 1 };
            rewardNumList = new List<int>() { 1000 };
        }

        /// <summary>
        /// Compares ids as strings with the player's guild id, so the world row of the player's own
        /// guild gets the self background.
        /// </summary>
        public override bool isSelf()
        {
            return id.ToString().Equals(GuildManager.Instance.GuildId.ToString());
        }
    }

    public class GuildBattleSelfData : GuildBattleBaseData
    {
        public GuildBattleSelfData()
        {

        }
        public GuildBattleSelfData(UBURank serverData)
        {
            id = serverData.Id;
            rank = serverData.Rank;
            name = serverData.Name;
            starCount = serverData.Star;
        }
        public void RandomGen(int rank)
        {
            this.rank = rank;
            name = "测试 " + rank;
            starCount = 100 - rank * 3;
        }
        public override bool isSelf()
        {
            // True for the member row whose id, as a string, equals the cached user id.
            return id.ToString().Equals(DBCache.Inst.user.UserId);
        }
    }

    public class GuildBattleActData : IActivityNetData
    {
        public GuildBattleWorldData myGuildData;
        public GuildBattleSelfData myData;
        public List<GuildBattleWorldData> worldRankList = new List<GuildBattleWorldData>();
        public List<GuildBattleSelfData> selfRankList = new List<GuildBattleSelfData>();

        //活动是否开启
        public bool status = false;
        //活动倒计时
        public long countDown = 0;
        //活动结束时间
        public long expireTime =0;
        public int laskRank;
        public int rank;
        public int starCount;
        public bool bFirstGet = true;
        public bool bRankChanged = false;
        public bool bQuitGuild = false;

        public override int Id { get { return ActivityConst.GuildBattle; } }

        public override string Name { get { return "公会大战"; } }

        public override int OpenLevel { get { return 0; } }

        /// <summary>
        /// True only while status is on and expireTime is later than the synced server time. For
        /// example, an expiry of 5000 and a time of 4900 leave 100, so the activity shows.
        /// </summary>
        public override bool IsLogicShow
        {
            get
            {
                if (!status) return false;
                long time = TimeUtil.GetSyncEndServerTime();
                int leftTime = (int)(expireTime-time);
                return leftTime > 0;
            }
        }

        public override bool HasReward { get { return false; } }

        public override bool CanShowCD { get { return true; } }

        public override bool ShowCD { get; set; }

        /// <summary>
        /// The remaining time is expireTime minus the synced server time, cast to int. It is zero
        /// or below once expired, and the panel then shows its completed text.
        /// </summary>
        public override int CountDown
        {
            get
            {
                long time = TimeUtil.GetSyncEndServerTime();
                int leftTime = (int)(expireTime - time);
                return leftTime;
            }
        }

        public override bool NeedReset { get { return false; } }
        /// <summary>
        /// Empties the lists in place. The mediator calls Clear on them, so they have to stay
        /// non-null when the panel loads again.
        /// </summary>
        public override void ClearCacheData()
        {
            worldRankList.Clear();
            selfRankList.Clear();
        }
        /// <summary>
        /// Zeroes rank and stars and makes the next fetch count as the first, so no rank-rise
        /// effect plays. It also sets bQuitGuild, which the mediator turns into one rebuild of each
        /// list.
        /// </summary>
        public void OnLeaveGuild()
        {
            bQuitGuild = true;
            bFirstGet = true;
            bRankChanged = false;
            laskRank = 0;
            rank = 0;
            starCount = 0;
        }
        /// <summary>
        /// Only builds the request; callers pass the returned request to MsgSender to send it.
        /// </summary>
        public override ProtocolRequest LoadData()
        {
            UnionBattleRequest request = new UnionBattleRequest(OnUnionBattleCallback);

            CTS_UnionBattle_MSG msg = request.baseMessage.MessageData as CTS_UnionBattle_MSG;
            msg.NotNull = 1;
            return request;
        }
        private void OnUnionBattleCallback(STC_UnionBattle_MSG msg, BackReason reason)
        {
            // Failed replies leave every field unchanged.
            if (reason != BackReason.OnSuccess) return;
            status = msg.Status;
            // Mills is divided by 1000 and then added to the synced server time to give
            // expireTime; for example, 90000 gives a countDown of 90.
            countDown = msg.Mills/1000;
			expireTime = TimeUtil.GetSyncEndServerTime()+ countDown;
            starCount = msg.Star;
            // A rise is flagged only after the first fetch and only when the new rank number is
            // smaller. For example, rank 12 followed by 7 sets bRankChanged with laskRank 12. A
            // first fetch, an equal rank or a larger rank number clears the flag and sets laskRank
            // to -1.
            if (!bFirstGet && rank > msg.Rank)
            {
                bRankChanged = true;
                laskRank = rank;
                rank = msg.Rank;
            }
            else
            {
                bFirstGet = false;
                bRankChanged = false;
                laskRank = -1;
                rank = msg.Rank;
            }
			// Listeners such as the entry button redraw from the fields just set.
			Singleton.Instance.TriggerHandler(UIEventDefine.GuildBattleRankGet);
        }
    }
}
