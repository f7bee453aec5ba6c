/*
 * Caches the signed-in player's guild state on the client and connects the guild feature to
 * networking and UI. Static setup calls register the guild message types with Support and the
 * guild panels with the current stage. InitAndOpen preloads the team panel before asking the
 * server to open the guild view. The single lazily created instance holds the player's guild, the
 * guild list shown to players not yet in one, guild currency, guild and personal skill lists, and
 * rank data. Message handlers and panels read and write these through its properties and helpers,
 * and ClearCache resets all of them at once.
 */
using System;
using System.Collections.Generic;

namespace IxroLia {
    public class GuildManager  {
        /// <summary>
        /// Backing field for Instance; it stays null until the first read of Instance creates the
        /// object.
        /// </summary>
        static GuildManager instance;

        /// <summary>
        /// The object is created on first access and reused afterwards. Cached state is reset with
        /// ClearCache, not by making a new instance.
        /// </summary>
        public static GuildManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new GuildManager();
                }
                return instance;
            }
        }

        /// <summary>
        /// RegStcMsg registers server pushes that arrive without a request. RegMsg pairs each
        /// client request id with the server reply id it expects. STC_UnionInfo_MSG is registered
        /// twice under P.Id.StcUnionInfo: once as a push and once as the reply to CtsUnionInfo.
        /// </summary>
        public static void RegistMsgs() {
            Support.RegStcMsg<PUnion.STC_Union_Bro_Member_Add_MSG>(P.Id.StcUnionBroMemberAdd);
            Support.RegStcMsg<PUnion.STC_Union_Bro_Member_Remove_MSG>(P.Id.StcUnionBroMemberRemove);
            Support.RegStcMsg<PUnion.STC_Union_Bro_Member_Update_MSG>(P.Id.StcUnionBroMemberUpdate);
            Support.RegStcMsg<PUnion.STC_Union_Bro_Update_MSG>(P.Id.StcUnionBroUpdate);
            Support.RegStcMsg<PUnion.STC_ChatUnion_Bro_Add_MSG>(P.Id.StcChatUnionBroAdd);
            Support.RegStcMsg<PUnion.STC_ChatUnion_Bro_Remove_MSG>(P.Id.StcChatUnionBroRemove);
            Support.RegStcMsg<PUnion.STC_ChatUpdate_Bro_MSG>(P.Id.StcChatUpdateBro);
            Support.RegStcMsg<PUnion.STC_UnionMember_Kicked_MSG>(P.Id.StcUnionMemberKicked);
            Support.RegStcMsg<PUnion.STC_UserLive_Add_MSG>(P.Id.StcUserLiveAdd);
            Support.RegStcMsg<PUnion.STC_UnionInfo_MSG>(P.Id.StcUnionInfo);
            Support.RegStcMsg<PUnion.STC_Union_Bro_Currency_MSG>(P.Id.StcUnionBroCurrency);
            Support.RegStcMsg<PUnion.STC_Union_Bro_Skill_Levelup_MSG>(P.Id.StcUnionBroSkillLevelup);

			Support.RegMsg<PUnion.CTS_UnionSkillInfo_MSG, PUnion.STC_UnionSkillInfo_MSG>(P.Id.CtsUnionSkillInfo, P.Id.StcUnionSkillInfo);
			Support.RegMsg<PUnion.CTS_UnionSkillReceive_MSG, PUnion.STC_UnionSkillReceive_MSG>(P.Id.CtsUnionSkillReceive, P.Id.StcUnionSkillReceive);
			Support.RegMsg<PUnion.CTS_UnionSkillLevelup_MSG, PUnion.STC_UnionSkillLevelup_MSG>(P.Id.CtsUnionSkillLevelup, P.Id.StcUnionSkillLevelup);
			Support.RegMsg<PUnion.CTS_User_UnionSkill_MSG, PUnion.STC_User_UnionSkill_MSG>(P.Id.CtsUserUnionSkill, P.Id.StcUserUnionSkill);
			Support.RegMsg<PUnion.CTS_UnionRank_MSG, PUnion.STC_UnionRank_MSG>(P.Id.CtsUnionRank, P.Id.StcUnionRank);

            Support.RegMsg<PUnion.CTS_UserLive_Init_MSG, PUnion.STC_UserLive_Init_MSG>(
                P.Id.CtsUserLiveInit, P.Id.StcUserLiveInit);
            Support.RegMsg<PAccount.CTS_UnionServer_Info_MSG, PAccount.STC_UnionServer_Info_MSG>(
                P.Id.CtsUnionServerInfo, P.Id.StcUnionServerInfo);
            // The confirm request is answered with the same StcUserLiveInit reply type as the init
            // request above.
            Support.RegMsg<PUnion.CTS_UserLive_Confirm_MSG, PUnion.STC_UserLive_Init_MSG>(
                P.Id.CtsUserLiveConfirm, P.Id.StcUserLiveInit);

            Support.RegMsg<PUnion.CTS_OpenUnionMemberList_MSG, PUnion.STC_OpenUnionMemberList_MSG>(
                P.Id.CtsOpenUnionMemberList, P.Id.StcOpenUnionMemberList);
            Support.RegMsg<PUnion.CTS_UnionLogin_MSG, PUnion.STC_UnionLogin_MSG>(
                P.Id.CtsUnionLogin, P.Id.StcUnionLogin);
            Support.RegMsg<PUnion.CTS_OpenUnion_MSG, PUnion.STC_OpenUnion_MSG>(
                P.Id.CtsOpenUnion, P.Id.StcOpenUnion);
            Support.RegMsg<PUnion.CTS_JoinUnion_MSG, PUnion.STC_JoinUnion_MSG>(
                P.Id.CtsJoinUnion, P.Id.StcJoinUnion);
            Support.RegMsg<PUnion.CTS_CreateUnion_MSG, PUnion.STC_CreateUnion_MSG>(
                P.Id.CtsCreateUnion, P.Id.StcCreateUnion);
            Support.RegMsg<PUnion.CTS_QueryUnion_MSG, PUnion.STC_QueryUnion_MSG>(
                P.Id.CtsQueryUnion, P.Id.StcQueryUnion);
            Support.RegMsg<PUnion.CTS_LeaveUnion_MSG, PUnion.STC_LeaveUnion_MSG>(
                P.Id.CtsLeaveUnion, P.Id.StcLeaveUnion);
            Support.RegMsg<PUnion.CTS_SetUnion_MSG, PUnion.STC_SetUnion_MSG>(
                P.Id.CtsSetUnion, P.Id.StcSetUnion);
            Support.RegMsg<PUnion.CTS_KickMember_MSG, PUnion.STC_KickMember_MSG>(
                P.Id.CtsKickMember, P.Id.StcKickMember);
            Support.RegMsg<PUnion.CTS_HelpUnion_MSG, PUnion.STC_HelpUnion_MSG>(
                P.Id.CtsHelpUnion, P.Id.StcHelpUnion);
            Support.RegMsg<PUnion.CTS_AskLiveUnion_MSG, PUnion.STC_AskLiveUnion_MSG>(
                P.Id.CtsAskLiveUnion, P.Id.StcAskLiveUnion);
            Support.RegMsg<PUnion.CTS_OpenChatUnion_MSG, PUnion.STC_OpenChatUnion_MSG>(
                P.Id.CtsOpenChatUnion, P.Id.StcOpenChatUnion);
            Support.RegMsg<PUnion.CTS_ChatUnion_MSG, PUnion.STC_ChatUnion_MSG>(
                P.Id.CtsChatUnion, P.Id.StcChatUnion);
            Support.RegMsg<PUnion.CTS_UnionInfo_MSG, PUnion.STC_UnionInfo_MSG>(
                P.Id.CtsUnionInfo, P.Id.StcUnionInfo);
        }
        /// <summary>
        /// Registers the five guild and team panels with the UI manager of whichever stage is
        /// current at call time, so it must run after that stage exists.
        /// </summary>
        public static void RegistPanels()
        {
            UICollection sceneUI = StageManager.getInstance().CurrentStage.UIManager;
            sceneUI.RegisterUIPanel<TeamPanel>("TeamPanel",
                                               (short)UIConst.StagePanelId.TeamPanel,
                                               true);
            sceneUI.RegisterUIPanel<SelectBadgePanel>("SelectBadgePanel",
                                                      (short)UIConst.StagePanelId.SelectBadgePanel,
                                                      true);
            sceneUI.RegisterUIPanel<GuildDetailInfoPanel>("GuildDetailInfoPanel",
                                                          (short)UIConst.StagePanelId.GuildDetailInfoPanel,
                                                          true);
            sceneUI.RegisterUIPanel<TeamInfoPanel>("TeamInfoPanel",
                                                   (short)UIConst.StagePanelId.TeamInfoPanel,
                                                   true);
            sceneUI.RegisterUIPanel<TeamEditPanel>("TeamEditPanel",
                                                   (short)UIConst.StagePanelId.TeamEditPanel,
                                                   true);
        }

        /// <summary>
        /// The feature unlocks when the player's Level item count reaches the packaged open level.
        /// For example, with an open level of 10, a count of 9 returns false and 10 returns true.
        /// GuildSkillAnimation repeats the same check.
        /// </summary>
        public static bool IsOpen()
        {
            var levelCount = Bag.Inst.GetItemCount(EItemType.Level);
            return levelCount >= PackagedParam.UNION_OPEN_LEVEL();
        }

        public static void InitAndOpen()
        {
            // The preload is started before the open-union request is sent, so the team panel has
            // begun loading before any reply is handled.
            UICollection sceneUI = StageManager.getInstance().CurrentStage.UIManager;
            sceneUI.PreLoadPanel((short)UIConst.StagePanelId.TeamPanel, UICollection.EUIParentType.MainUI);
            TeamPanelNetMsgHelper.Instance.Send2OpenUnion(false);
        }

        /// <summary>
        /// Only closes the social session; the cached guild data is left in place until ClearCache
        /// runs.
        /// </summary>
        public static void Close()
        {
            SocialSession.GetInst().Close();
        }

		/// <summary>
		/// Writes _myGuildData directly rather than through MyGuildData, so clearing does not fire
		/// the TeamGiftRefreshData event. The list fields keep their instances and are emptied in
		/// place, so any caller still holding one of these lists sees it empty.
		/// </summary>
		public void ClearCache(){
			_noJoinGuildList.Clear();

			_myGuildData = null;

			_currency = 0;
			_guildSkillList.Clear();
			_selfSkillList.Clear();
			_rankData.Clear();
		}

        #region NoJoinGuildList
        /// <summary>
        /// Guild list for a player who has not joined one. The setter swaps in the whole list
        /// rather than copying into the existing one.
        /// </summary>
        List<GuildData> _noJoinGuildList = new List<GuildData>();
        public List<GuildData> NoJoinGuildList
        {
            get { return _noJoinGuildList; }
            set { _noJoinGuildList = value; }
        }
        #endregion

        #region MyGuiildData
        GuildData _myGuildData;
        public GuildData MyGuildData
        {
            get { return _myGuildData; }
            // Every assignment, including null, triggers TeamGiftRefreshData so listening UI can
            // refresh.
            set
            {
                _myGuildData = value;
                Singleton.Instance.TriggerHandler(UIEventDefine.TeamGiftRefreshData);
            }
        }

        /// <summary>
        /// Check this before using GuildId, GuildIcon, GuildMCount, MDatas or GetSortMember,
        /// because they all read MyGuildData without a null check.
        /// </summary>
        public bool HasGuildData { get { return _myGuildData != null;} }

        public long GuildId { get { return MyGuildData.id; } }

        public string GuildIcon { get { return MyGuildData.icon; } }

        public long GuildMCount{ get{ return MyGuildData.memeberCount; } }

        public List<GuildMemberData> MDatas { get { return MyGuildData.memberList; } }

        /// <summary>
        /// Sorts the member list in place, so both the returned guild and any earlier reference to
        /// its memberList see the new order.
        /// </summary>
        public GuildData GetSortMember()
        {
            SortMember();
            return MyGuildData;
        }
        /// <summary>
        /// Orders members by level, highest first, and breaks ties by name in descending
        /// string.CompareTo order. For example, levels "12" and "5" put the level-12 member first,
        /// and two level-5 members "Bo" and "Al" come out as Bo then Al. Every level string must
        /// parse as an integer, or int.Parse throws during the sort.
        /// </summary>
        void SortMember() {
            List<GuildMemberData> members = MyGuildData.memberList;
            members.Sort(delegate (GuildMemberData a, GuildMemberData b) {
                int alev = int.Parse(a.level);
				int blev = int.Parse(b.level);
				if(alev == blev){
					return b.name.CompareTo(a.name);
				}
                return alev > blev ? -1 : 1;
            });
        }

        /// <summary>
        /// Full update of the guild settings. Both SetUnion overloads do nothing when no guild data
        /// is cached.
        /// </summary>
        public void SetUnion(int score,int whelp,int open,int reqLv,string anno, int skillLv) 
        {
            if (MyGuildData != null)
            {
                MyGuildData.score = score;
                MyGuildData.weeklyHelp = whelp;
                MyGuildData.open = open;
				MyGuildData.requiredLv = reqLv;
				MyGuildData.guildAnnounce = anno;
				MyGuildData.skillLevel = skillLv;
            }
        }

		/// <summary>
		/// Partial update that changes only the required level, open flag and announcement; score,
		/// weekly help and skill level keep their values.
		/// </summary>
		public void SetUnion(int reqLv,int open, string anno)
		{
			if (MyGuildData != null)
			{
				MyGuildData.requiredLv = reqLv;
				MyGuildData.open = open;
				MyGuildData.guildAnnounce = anno;
			}
		}

        public void RemoveMember(long mId)
        {
            if (MyGuildData != null)
            {
                MyGuildData.RemoveGuildMember(mId);
            }
        }

        public void AddMember(PUnion.UMember mb)
        {
            if (MyGuildData != null)
            {
                // The new member is flagged as leader when its UserId, turned into a string,
                // matches the cached leaderId string.
                bool isLeader = MyGuildData.leaderId.Equals(mb.UserId.ToString());
                MyGuildData.AddGuildMember(mb, isLeader);
            }
        }

        public void UpdateMember(PUnion.UMember mb)
        {
            if (MyGuildData != null)
            {
                MyGuildData.UpdateGuildMember(mb);
            }
        }

        /// <summary>
        /// Returns true only when guild data is cached and its leader differs from leaderId, and in
        /// that case it updates the leader first. A matching leader, or no guild data, returns
        /// false and changes nothing.
        /// </summary>
        public bool CheckLeader(string leaderId)
        {
            if (MyGuildData != null)
            {
                if (MyGuildData.leaderId != leaderId)
                {
                    MyGuildData.UpdateLeader(leaderId);
                    return true;
                }
            }
            return false;
        }
        #endregion

        #region Currency
        /// <summary>
        /// Exposed both as a public field and as a property over the same value; ClearCache sets it
        /// back to 0.
        /// </summary>
        public long _currency = 0;
        public long Currency
        {
            get { return _currency; }
            set { _currency = value; }
        }
        #endregion
        #region GuildSkillList
        List<GuildSkillData> _guildSkillList = new List<GuildSkillData>();
        public List<GuildSkillData> GuildSkillList
        {
            get { return _guildSkillList; }
            set { _guildSkillList = value; }
        }

        /// <summary>
        /// Returns null instead of throwing when index is at or past the end. For example, with 3
        /// skills, index 3 returns null.
        /// </summary>
        public GuildSkillData GetGuildSkill(int index)
        {
            if (_guildSkillList.Count > index)
            {
                return _guildSkillList[index];
            }
            return null;
        }

        /// <summary>
        /// Replaces the first entry with the same id. A skill whose id is not already in the list
        /// is dropped rather than added.
        /// </summary>
        public void UpdateGuildSkill(GuildSkillData data)
        {
            for (int i = 0; i < _guildSkillList.Count; i++)
            {
                if (_guildSkillList[i].id == data.id)
                {
                    _guildSkillList[i] = data;
                    break;
                }
            }
        }
        #endregion
        #region SelfSkillList
        List<GuildSkillData> _selfSkillList = new List<GuildSkillData>();
        public List<GuildSkillData> SelfSkillList
        {
            get { return _selfSkillList; }
            set { _selfSkillList = value; }
        }

        public GuildSkillData GetSelfSkill(int index)
        {
            if (_selfSkillList.Count > index)
            {
                return _selfSkillList[index];
            }
            return null;
        }

        /// <summary>
        /// Returns -1 both when index is past the end and when the skill at that index is not
        /// valid, so -1 means there is no active end time.
        /// </summary>
        public Int64 GetSelfSkillEndTime(int index)
        {
            Int64 time = -1;
            if (_selfSkillList.Count > index)
            {
                GuildSkillData data = _selfSkillList[index];
                if (data.IsVaild)
                {
                    time = _selfSkillList[index].skillEndTime;
                }
            }
            return time;
        }

        /// <summary>
        /// Inserts or replaces by id. An entry with the same id is overwritten at its position;
        /// otherwise the skill is appended. Ids therefore stay unique if the list started that way.
        /// </summary>
        public void AddSelfSkill(GuildSkillData data)
        {
            bool isSame = false;
            for (int i = 0; i < _selfSkillList.Count; i++)
            {
                if (_selfSkillList[i].id == data.id)
                {
                    _selfSkillList[i] = data;
                    isSame = true;
                    break;
                }
            }
            if (!isSame)
            {
                _selfSkillList.Add(data);		
            }
        }

        /// <summary>
        /// GuildSkillAnimation calls this to skip its server query while any personal skill is
        /// still valid.
        /// </summary>
        public bool HasVaildSelfSkill()
        {
            foreach (GuildSkillData item in _selfSkillList)
            {
                if (item.IsVaild)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Does nothing while the network is unreachable. Otherwise it calls Use on every valid
        /// personal skill, in list order.
        /// </summary>
        public void TryUseSelfSkill()
        {
            if (!NetworkState.IsNetReachable())
            {
                return;
            }
            foreach (GuildSkillData item in _selfSkillList)
            {
                if (item.IsVaild)
                {
                    item.Use();
                }
            }
        }

        #endregion
        #region RankDataList
        /// <summary>
        /// GuildRankPart replaces this list after each successful rank reply and reads it when rows
        /// refresh.
        /// </summary>
        List<GuildRankData> _rankData = new List<GuildRankData>();
        public List<GuildRankData> RankDataList {
            get { return _rankData; }
            set { _rankData = value; }
        }
        #endregion
    }
}
