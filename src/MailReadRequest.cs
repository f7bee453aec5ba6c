/*
 * Sends the CtsMailRead command and, when the base class delivers the reply bytes and code, builds
 * a MailReadResponse carrying the caller's callback; the overrides tell the base which reply id
 * and message type to expect and that a waiting indicator should show.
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
	/// 阅读邮件请求
	///
	public class MailReadRequest : ProtocolRequest
	{		
		public MailReadRequest(Action<STC_Mail_Read_MSG, BackReason> callback)
		{
			CreateGenericMessage(P.Id.CtsMailRead);
			this.callback = callback;
		}
		
		protected override void BuildResponse(ByteString reply, BackReason code)
		{
			// Assigning Reply is how the base gets the response object whose Handle methods later
			// invoke callback.
			Reply = new MailReadResponse(callback, this, reply, code);
		}
		
		protected override System.Type STC_Protocol_Type()
		{
			return typeof(STC_Mail_Read_MSG);
		}
		
		protected override P.Id STC_Protocol_Id()
		{
			return P.Id.StcMailRead;
		}
		
		public override bool ShowWaiting()
		{
			return true;
		}
		
		private Action<STC_Mail_Read_MSG, BackReason> callback;
	} // public class MailReadRequest : ProtocolRequest
} // namespace IxroLia
