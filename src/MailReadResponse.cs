/*
 * Turns the raw reply to a MailReadRequest into an STC_Mail_Read_MSG and forwards it, with an
 * outcome code, to the callback supplied by that request.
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
	/// 阅读邮件响应
	///
	public class MailReadResponse : ProtocolResponse
	{
		public MailReadResponse(Action<STC_Mail_Read_MSG, BackReason> callback, MailReadRequest owner, ByteString initReply, BackReason reason) : base(owner, reason)
		{
			this.callback = callback;
			// Decoding is skipped when the base reports failure, leaving replyMsg null;
			// HandleFailure then passes that null message to the callback.
			if (!this.IsSuccessfull){return;}
			replyMsg = this.DeserializeData<STC_Mail_Read_MSG>(initReply);
		}
		
		public override void HandleSuccess()
		{
			callback(replyMsg, BackReason.OnSuccess);
		}
		
		public override void HandleFailure(BackReason reason)
		{
			 callback(replyMsg, reason);
		}
		
		private Action<STC_Mail_Read_MSG, BackReason> callback;
		private STC_Mail_Read_MSG replyMsg;
	} // public class MailReadResponse : ProtocolResponse
} // namespace IxroLia
