/*
 * Turns the server's reply to a get request into a typed message and hands it to the caller's
 * callback. The constructor parses the payload and HandleSuccess later delivers it.
 */
using Google.Protobuf;
using PHongBao;
using System;

namespace IxroLia
{
	public class CunQianGuanGetResponse : ProtocolResponse
	{
		private STC_HongBao_Get_CunQianGuan_MSG replyMsg;

		private Action<STC_HongBao_Get_CunQianGuan_MSG> callback;

		public CunQianGuanGetResponse(Action<STC_HongBao_Get_CunQianGuan_MSG> callBack, CunQianGuanGetRequest owner, ByteString initReply, BackReason reason) : base(owner, reason)
		{
			this.callback = callBack;
			// On failure nothing is parsed, so replyMsg stays null.
			if (!base.IsSuccessfull)
			{
				return;
			}
			this.replyMsg = base.DeserializeData<STC_HongBao_Get_CunQianGuan_MSG>(initReply);
		}

		public override void HandleFailure(BackReason reason)
		{
			base.HandleFailure(reason);
		}

		public override void HandleSuccess()
		{
			if (this.callback != null)
			{
				this.callback(this.replyMsg);
			}
		}
	}
}
