/*
 * Sends the CtsMailRemove command and, once the base class has the reply bytes and code, builds a
 * MailRemoveResponse that carries the caller's callback; the overrides name the expected reply id
 * and message type and request a waiting indicator.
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
	/// 邮件删除请求
	///
	public class MailRemoveRequest : ProtocolRequest
	{		
		public MailRemoveRequest(Action<STC_Mail_Remove_MSG, BackReason> callback)
		{
			CreateGenericMessage(P.Id.CtsMailRemove);
			this.callback = callback;
		}
		
		protected override void BuildResponse(ByteString reply, BackReason code)
		{
			// The base supplies the reply bytes and code here; the response object it stores
			// decodes them and later calls callback.
			Reply = new MailRemoveResponse(callback, this, reply, code);
		}
		
		protected override System.Type STC_Protocol_Type()
		{
			return typeof(STC_Mail_Remove_MSG);
		}
		
		protected override P.Id STC_Protocol_Id()
		{
			return P.Id.StcMailRemove;
		}
		
		public override bool ShowWaiting()
		{
			return true;
		}
		
		private Action<STC_Mail_Remove_MSG, BackReason> callback;
	} // public class MailRemoveRequest : ProtocolRequest
} // namespace IxroLia
