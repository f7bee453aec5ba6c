/*
 * Holds one guild's data, built from a server Union struct, and keeps two member lists. memberList
 * is sorted by level at creation, and teamMemberList is used for gift-star ranking. The add,
 * remove and update methods change both lists, match members by userId, and log and return when a
 * member is missing or already present. The join checks compare the member count, the open flag
 * and the required level against the bag's Level count.
 */
using System.Collections.Generic;
using System.Linq;
using PUnion;

namespace IxroLia
{
    public class GuildData
    {
        public long id;
        public string name;
        public string icon;
        public int score;
        public int weeklyHelp;

        public int requiredLv;
        public int open;
        public int memeberCount;
        public string leaderId;
        public string guildAnnounce;
        public int starSum;
        public int starCount;
        public int skillLevel;
        public int province;
        public int city;

        public List<GuildMemberData> memberList = new List<GuildMemberData>();
        public List<GuildMemberData> teamMemberList = new List<GuildMemberData>();

        public GuildData(Union guildStruct, List<GuildMemberData> mList = null)
        {
            id = guildStruct.Id;
            name = guildStruct.Name;
            icon = guildStruct.Icon;
            score = guildStruct.Score;
            weeklyHelp = guildStruct.WeeklyHelp;
            requiredLv = guildStruct.Info.LvMin;
            open = guildStruct.Info.Open;
            leaderId = guildStruct.LeaderId;
            guildAnnounce = guildStruct.Info.Desc;
            memeberCount = guildStruct.Count;
            starSum = 100; // 队伍礼物目标星星数 - 优化UI逻辑临时使用
            starCount = 10; // 队伍当前 星星数 - 优化UI逻辑临时使用
            skillLevel = guildStruct.SkillLv;
            province = guildStruct.Province;
            city = guildStruct.City;
            
            if (mList != null)
            {
                // mList is used as given, not copied, and is sorted by level from high to low, so
                // each level string must parse as a long. teamMemberList becomes a new list over
                // the same member objects.
                memberList = mList;
                memberList.Sort((data1, data2) =>
                {
                    return long.Parse(data2.level).CompareTo(long.Parse(data1.level));
                });
                teamMemberList = memberList.ToList();
            }
        }

        public bool IsFullMember()
        {
            return memeberCount >= 50;
        }

        public bool IsNotOpen()
        {
            return open == 1;
        }

        public bool IsLevelNotEnough()
        {
            return requiredLv > Bag.Inst.GetItemCount(EItemType.Level);
        }

        public bool CanJoin()
        {
            // Joining fails when there are 50 or more members, when open is 1, or when the
            // required level is above the player's Level count.
            if (IsFullMember()) return false;
            if (IsNotOpen()) return false;
            if (IsLevelNotEnough()) return false;
            return true;
        }

        /// <summary>
        /// 划过会馆礼物后刷新
        /// </summary>
        public void UpdataTeamGiftStar(int starcount, int starsum)
        {
            starSum = starsum;
            starCount = starcount;
        }

        /// <summary>
        /// 刷新队伍成员礼物划星星记录
        /// </summary>
        public void UpdataTeamGiftMemberStar(long id, int count)
        {
            // Star counts are set on teamMemberList entries; an unknown id is logged and ignored.
            var memberData = teamMemberList.Find((item) => item.userId.Equals(id));
            if (memberData == null)
            {
                Logger.LogRed("dev_b", "没有此成员 : " + id);
                return;
            }

            memberData.starCount = count;
        }

        public void SortTeamGiftMemberStar()
        {
            // Sorts by starCount from high to low, then by userId from high to low when stars tie.
            teamMemberList.Sort((data1, data2) =>
            {
                if (data1.starCount == data2.starCount)
                {
                    return data1.userId > data2.userId ? -1 : 1;
                }

                return data1.starCount > data2.starCount ? -1 : 1;
            });
        }

        public void AddGuildMember(UMember member, bool isLeader)
        {
            var memberData = memberList.Find((item) => item.userId.Equals(member.UserId));
            if (memberData != null)
            {
                Logger.LogRed("dev_a", "有此成员 : " + member.UserId);
                return;
            }

            // Each list gets its own new member object, unlike the constructor's lists, which
            // share objects.
            memberList.Add(new GuildMemberData(member, isLeader));
            teamMemberList.Add(new GuildMemberData(member, isLeader));
        }

        public void RemoveGuildMember(long memberId)
        {
            var memberData = memberList.Find((item) => item.userId.Equals(memberId));
            if (memberData == null)
            {
                Logger.LogRed("dev_a", "没有此成员 : " + memberId);
                return;
            }

            memberList.Remove(memberData);
            // RemoveAll drops every team entry with that id.
            teamMemberList.RemoveAll((item) => item.userId.Equals(memberId));
        }

        public void UpdateGuildMember(UMember member)
        {
            var memberData = memberList.Find((item) => item.userId.Equals(member.UserId));
            if (memberData == null)
            {
                Logger.LogRed("dev_a", "没有此成员 : " + member.UserId);
                return;
            }

            memberData.level = member.Level;
            memberData.help = member.Help;
            memberData.name = member.Name;
            //排序信息不刷新 保持原来顺序
            var teamData = teamMemberList.Find((item) => item.userId.Equals(member.UserId));
            if (teamData != null)
            {
                teamData.level = member.Level;
                teamData.help = member.Help;
                teamData.name = member.Name;
            }
        }

        public void UpdateLeader(string leaderId)
        {
            // leaderId is stored even when no member matches it.
            this.leaderId = leaderId;
            var memberData = memberList.Find((item) => item.userId.ToString().Equals(leaderId));
            if (memberData == null)
            {
                Logger.LogRed("dev_a", "没有此成员 : " + leaderId);
                return;
            }

            // Every member loses the leader flag before the match gets it, so only one member
            // holds it. The team list is then rebuilt from memberList, taking its order and
            // objects and dropping any star ordering.
            memberList.ForEach((item) => item.isLeader = false);
            memberData.isLeader = true;
            //排序信息不刷新 保持原来顺序
            teamMemberList = memberList.ToList();
        }
    }
}
