/*
 * Turns the raw reply to a MailPickRequest into an STC_Mail_Pick_MSG and hands it, with an outcome
 * code, to the callback that the request was built with.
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
	/// 领取邮件附件（物品，兑换码或者钻石）响应
	///
	public class MailPickResponse : ProtocolResponse
	{
		public MailPickResponse(Action<STC_Mail_Pick_MSG, BackReason> callback, MailPickRequest owner, ByteString initReply, BackReason reason) : base(owner, reason)
		{
			this.callback = callback;
			// On failure the payload is never decoded, so replyMsg stays null and HandleFailure
			// passes a null message to the callback.
			if (!this.IsSuccessfull){return;}
			replyMsg = this.DeserializeData<STC_Mail_Pick_MSG>(initReply);
		}
		
		public override void HandleSuccess()
		{
			callback(replyMsg, BackReason.OnSuccess);
		}
		
		public override void HandleFailure(BackReason reason)
		{
			callback(replyMsg, reason);
		}
		
		private Action<STC_Mail_Pick_MSG, BackReason> callback;
		private STC_Mail_Pick_MSG replyMsg;
	} // public class MailPickResponse : ProtocolResponse
} // namespace IxroLia
