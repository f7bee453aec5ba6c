/*
 * Turns the raw reply to a MailRemoveRequest into an STC_Mail_Remove_MSG and forwards it, with an
 * outcome code, to the callback that the request supplied.
 */
using System;
using System.Net.Sockets;
using Google.Protobuf;
using GEngine.Message;
using PMail;
using IxroLia;

namespace IxroLia
{
	///
	/// 邮件删除响应
	///
	public class MailRemoveResponse : ProtocolResponse
	{
		public MailRemoveResponse(Action<STC_Mail_Remove_MSG, BackReason> callback, MailRemoveRequest owner, ByteString initReply, BackReason reason) : base(owner, reason)
		{
			this.callback = callback;
			// When the base reports failure nothing is decoded, so replyMsg stays null and the
			// failure callback receives null.
			if (!this.IsSuccessfull){return;}
			replyMsg = this.DeserializeData<STC_Mail_Remove_MSG>(initReply);
		}
		
		public override void HandleSuccess()
		{
			callback(replyMsg, BackReason.OnSuccess);
		}
		
		public override void HandleFailure(BackReason reason)
		{
			callback(replyMsg, reason);
		}
		
		private Action<STC_Mail_Remove_MSG, BackReason> callback;
		private STC_Mail_Remove_MSG replyMsg;
	} // public class MailRemoveResponse : ProtocolResponse
} // namespace IxroLia
