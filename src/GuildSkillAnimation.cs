/*
 * Runs as one step in the main panel's animation sequence and decides whether to prompt the player
 * about guild skills. Process ends the step at once when the network is unreachable, when a
 * personal guild skill is still valid, or when the player is below the guild open level. Otherwise
 * it asks the server for the player's guild skill state. The reply replaces GuildManager's
 * personal skill list and, depending on its State, either shows a tip panel whose close ends the
 * step or ends the step directly.
 */
using System;
using System.Collections.Generic;
using IxroLia.UIComponent;
namespace IxroLia
{
	public class GuildSkillAnimation:BaseMainPanelAnim
	{
		public GuildSkillAnimation(Action<bool> onComplete) : base(onComplete)
		{
		}

		public override void Process ()
		{
			if (!NetworkState.IsNetReachable()) {
				Over ();
				return;
			}

			if (GuildManager.Instance.HasVaildSelfSkill()) {
				Over ();
				return;
			}

			var levelCount = Bag.Inst.GetItemCount(EItemType.Level);
			if (levelCount < PackagedParam.UNION_OPEN_LEVEL()) {
				Over ();
				return;
			}
			UserUnionSkillRequest request = new UserUnionSkillRequest (OnUserUnionSkillCallback);
			var msg = (PUnion.CTS_User_UnionSkill_MSG)request.baseMessage.MessageData;
			msg.NotNull = 1;
			SingletonBase<NetSender>.Instance.Send(request);
		}
		void OnUserUnionSkillCallback(PUnion.STC_User_UnionSkill_MSG msg, BackReason reason)
		{
			if (reason != BackReason.OnSuccess) {
				Over ();
				return;
			}
			List<GuildSkillData> list = new List<GuildSkillData>();
			foreach (var skill in msg.Skills) {
				list.Add (new GuildSkillData (skill));
			}
			// The list is replaced even when the reply's state leads to no tip.
			GuildManager.Instance.SelfSkillList = list;
			switch (msg.State) {
			// State 1 shows the receive tip only when guild skill 0 is cached.
			case 1:
				var skillData = GuildManager.Instance.GetGuildSkill (0);
				if (skillData != null) {
					GuildSkillTipPanel.Tip (GuildSkillTipPanel.ESkillTipType.HaveGuildToReceive, skillData, Over);
				} else {
					Over ();
				}
				break;
            case 2:
                // No skill data is passed for this tip.
                GuildSkillTipPanel.Tip(GuildSkillTipPanel.ESkillTipType.NoGuildToJoinAndReceice, null, Over);
                break;
            case 0:
                Over();
                break;
			// Unknown states do not call Over.
			default:
				break;
			}
		}

		/// <summary>
		/// Always reports false to the finish callback, and does nothing when no callback was
		/// given.
		/// </summary>
		private void Over(){
			if (finishCallBack != null) {
				finishCallBack (false);
			}
		}
	}
}
