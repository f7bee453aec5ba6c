using System;
using Google.Protobuf;
using PUnion;

namespace IxroLia
{ 
	/// <summary>
	/// Requests the player's guild skill data. Because of the overrides below, it is sent once
	/// without the waiting panel.
	/// </summary>
	public class UserUnionSkillRequest : ProtocolRequest
	{
		private Action<STC_User_UnionSkill_MSG, BackReason> callback;

		public UserUnionSkillRequest(Action<STC_User_UnionSkill_MSG,BackReason> callback)
		{
			CreateGenericMessage(P.Id.CtsUserUnionSkill);
			this.callback = callback;
		}

		protected override void BuildResponse (ByteString reply, BackReason code)
		{
			Reply = new UserUnionSkillResponse (this.callback, this, reply, code);
		}

		protected override Type STC_Protocol_Type ()
		{
			return typeof(STC_User_UnionSkill_MSG);
		}

		protected override P.Id STC_Protocol_Id ()
		{
			return P.Id.StcUserUnionSkill;
		}

        /// <summary>
        /// A lost request is not resent; the callback must handle the failure reason itself.
        /// </summary>
        public override bool NeedReSend()
        {
            return false;
        }

        public override bool ShowWaiting()
        {
            return false;
        }
    }

	public class UserUnionSkillResponse : ProtocolResponse
	{
		private Action<STC_User_UnionSkill_MSG,BackReason> callback;
		private STC_User_UnionSkill_MSG replyMsg = null;

		public UserUnionSkillResponse (Action<STC_User_UnionSkill_MSG,BackReason> callback,
										UserUnionSkillRequest owner, ByteString initReply, BackReason reason) : base(owner, reason)
		{
			this.callback = callback;

			// replyMsg stays null on failure, so callbacks must accept a null message.
			if (!IsSuccessfull) {
				return;
			}
			replyMsg = (STC_User_UnionSkill_MSG)this.DeserializeData<STC_User_UnionSkill_MSG> (initReply);
		}

		public override void HandleSuccess ()
		{
			this.callback (replyMsg, BackReason.OnSuccess);
		}

		public override void HandleFailure (BackReason reason)
		{
			this.callback (replyMsg, reason);
		}
	}
}
