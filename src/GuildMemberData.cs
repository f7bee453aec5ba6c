/*
 * Holds one guild member's display data, copied from a server UMember record, and tells whether
 * that member is the signed-in user.
 */
using System;
namespace IxroLia
{
    public class GuildMemberData
    {
        public long userId;
        public string level;
        public int help;
        public string name;
        public bool isLeader;                                               //会长标记
        public int starCount;

        public GuildMemberData() { }

        /// <summary>
        /// Leader status is passed in because the caller decides it by comparing against the
        /// guild's leaderId, as GuildManager.AddMember does. starCount always starts at 0.
        /// </summary>
        public GuildMemberData(PUnion.UMember memberStruct, bool isLeader)
        {
            this.userId = memberStruct.UserId;
            this.level = memberStruct.Level;
            this.help = memberStruct.Help;
            this.name = memberStruct.Name;
            this.isLeader = isLeader;
            starCount = 0;
        }

		public bool IsSelf(){
			// Compares userId, turned into a string, with DBCache's user.UserId using Equals.
			return this.userId.ToString().Equals(DBCache.Inst.user.UserId);
		}
    }
}
