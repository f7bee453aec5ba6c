/*
 * Routes guild-related server pushes to the guild team panel and the guild manager.
 * RegisteNetEvents subscribes six handlers on the social session and RemoveEvents unsubscribes the
 * same ones. Each handler casts the "msg" entry of the callback data to its message type, updates
 * GuildManager, then refreshes the panel held in guildTeamPart. The member add and remove pushes
 * rebuild the whole panel, the member update and guild update pushes only redraw the list, and the
 * set-union and kick replies check an error code first.
 */
using PUnion;
using UnityEngine;

namespace IxroLia
{
    public class GuildTeamPartNetMsgHelper : SingletonBase<GuildTeamPartNetMsgHelper>
    {
        /// <summary>
        /// Set by GuildTeamPart.InitNetMsgHelper before registration; every handler except
        /// OnSetUnion's error path dereferences it.
        /// </summary>
        public GuildTeamPart guildTeamPart { get; set; }
        /// <summary>
        /// Looks up the current stage's UI collection on each access rather than caching it.
        /// </summary>
        public UICollection UIManager { get { return StageManager.getInstance().CurrentStage.UIManager; } }

        public void RegisteNetEvents()
        {
            //删除集团成员
            SocialSession.GetInst().RegisterListener(
                (int)P.Id.StcUnionBroMemberRemove,
                OnRemoveMember,
                1
                );

            //增加集团成员
            SocialSession.GetInst().RegisterListener(
                (int)P.Id.StcUnionBroMemberAdd,
                OnAddMember,
                1
                );

            //更新集团成员
            SocialSession.GetInst().RegisterListener(
                (int)P.Id.StcUnionBroMemberUpdate,
                OnUpdateMember,
                1
                );

            //更新集团数据
            SocialSession.GetInst().RegisterListener(
                (int)P.Id.StcUnionBroUpdate,
                OnUpdateInfo,
                1
                );

            //设置集团成功
            SocialSession.GetInst().RegisterListener(
                (int)P.Id.StcSetUnion,
                OnSetUnion,
                1
                );

            //集团长踢出成员
            SocialSession.GetInst().RegisterListener(
                (int)P.Id.StcKickMember,
                OnKickMember,
                1
                );
        }

        /// <summary>
        /// Removal passes the same method groups used in RegisteNetEvents; delegates built from the
        /// same instance method compare equal, so the listeners registered there are the ones
        /// removed.
        /// </summary>
        public void RemoveEvents()
        {
            SocialSession.GetInst().RemoveListener(
                (int)P.Id.StcUnionBroMemberRemove,
                OnRemoveMember
                );

            SocialSession.GetInst().RemoveListener(
                (int)P.Id.StcUnionBroMemberAdd,
                OnAddMember
                );

            SocialSession.GetInst().RemoveListener(
                (int)P.Id.StcUnionBroMemberUpdate,
                OnUpdateMember
                );

            SocialSession.GetInst().RemoveListener(
                (int)P.Id.StcUnionBroUpdate,
                OnUpdateInfo
                );

            SocialSession.GetInst().RemoveListener(
                (int)P.Id.StcSetUnion,
                OnSetUnion
                );

            SocialSession.GetInst().RemoveListener(
                (int)P.Id.StcKickMember,
                OnKickMember
                );
        }

        void OnSetUnion(KeyValues<string, object> kv)
        {
            STC_SetUnion_MSG msg = kv["msg"] as STC_SetUnion_MSG;
            var errorCode = msg.ErrorCode;
            // On a non-zero error code the tip is shown and nothing else changes: the edit panel
            // stays open and the guild data is not updated.
            if (errorCode != 0)
            {
                UITool.ShowErrorTip(msg.ErrorCode);
                Logger.LogRed("jdoe", "OnSetUnion errorCode : " + msg.ErrorCode);
                return;
            }

            SimpleTipPanel.Show(PackagedErrorCode.GUILD_EDIT_SUCC_toString());

            UIManager.HideUI((int)UIConst.StagePanelId.TeamEditPanel,UICollection.EUIParentType.UICanvas);
            // This three-value overload updates only the minimum level, open flag and description
            // from the reply.
            GuildManager.Instance.SetUnion(
                msg.Info.LvMin,
                msg.Info.Open,
                msg.Info.Desc
            );
            guildTeamPart.RefreshPanel();
        }


        void OnRemoveMember(KeyValues<string, object> kv)
        {
            STC_Union_Bro_Member_Remove_MSG msg = kv["msg"] as STC_Union_Bro_Member_Remove_MSG;
            GuildManager.Instance.RemoveMember(msg.MemberId);
            // Only setPos is named, so changePos keeps its default of true and the list content is
            // rebuilt with the new member count.
            guildTeamPart.RefreshPanel( setPos : false);
        }

        void OnAddMember(KeyValues<string, object> kv)
        {
            STC_Union_Bro_Member_Add_MSG msg = kv["msg"] as STC_Union_Bro_Member_Add_MSG;
            GuildManager.Instance.AddMember(msg.Mb);
            guildTeamPart.RefreshPanel( setPos : false);
        }


        void OnKickMember(KeyValues<string, object> kv)
        {
            STC_KickMember_MSG msg = kv["msg"] as STC_KickMember_MSG;
            var errorCode = msg.ErrorCode;
            // A failed kick leaves the kick menu open and kickId set, so the leader can press the
            // button again.
            if (errorCode != 0)
            {
                UITool.ShowErrorTip(msg.ErrorCode);
                Logger.LogRed("jdoe", "OnKickMember errorCode : " + msg.ErrorCode);
                return;
            }

            SimpleTipPanel.Show(PackagedErrorCode.KICK_SUCC_toString());

            // A successful reply closes the kick menu and its back catcher and forgets the
            // selected member.
            UITool.SetGoActive(false, guildTeamPart.kick);
            UITool.SetGoActive(false, guildTeamPart.kickBackBtn.gameObject);
            guildTeamPart.kickId = null;
        }

        void OnUpdateMember(KeyValues<string, object> kv)
        {
            STC_Union_Bro_Member_Update_MSG msg = kv["msg"] as STC_Union_Bro_Member_Update_MSG;
            GuildManager.Instance.UpdateMember(msg.Mb);
            // A member's data changed but the count did not, so only the list is redrawn and it
            // stays at its current scroll position.
            guildTeamPart.OnlyRefreshScrollView();
        }

        void OnUpdateInfo(KeyValues<string, object> kv)
        {
            STC_Union_Bro_Update_MSG msg = kv["msg"] as STC_Union_Bro_Update_MSG;

            // This six-value overload also carries score, weekly help and skill level, beyond what
            // the edit reply sets.
            GuildManager.Instance.SetUnion(
                msg.Score,
                msg.WeeklyHelp,
                msg.Info.Open,
                msg.Info.LvMin,
                msg.Info.Desc,
                msg.SkillLv
            );

            // The list is redrawn only when CheckLeader returns true for the pushed leader id; the
            // header fields are not refreshed here.
            if (GuildManager.Instance.CheckLeader(msg.LeaderId))
            {
                guildTeamPart.OnlyRefreshScrollView();
            }
        }
    }
}
