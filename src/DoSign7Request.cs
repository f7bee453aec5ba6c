/*
 * Sends the CtsDoNoviceSign message and expects an STC_DoNoviceSign_MSG reply under StcNoviceSign.
 * The raw reply is handed to DoSign7Response, which runs the callback stored here.
 */
using Google.Protobuf;
using PFeatures;
using System;

namespace IxroLia {
	public class DoSign7Request : ProtocolRequest {
		private Action<STC_DoNoviceSign_MSG,BackReason> callback;

		public DoSign7Request(Action<STC_DoNoviceSign_MSG,BackReason> callback) {
			CreateGenericMessage(P.Id.CtsDoNoviceSign);
			this.callback = callback;
		}

		protected override void BuildResponse(ByteString reply, BackReason code) {
			Reply = new DoSign7Response( callback, this, reply, code );
		}

		protected override Type STC_Protocol_Type() { return typeof(STC_DoNoviceSign_MSG); }
		protected override P.Id STC_Protocol_Id() { return P.Id.StcNoviceSign; }

		/// <summary>
		/// Returning true asks the base request to show its waiting state while this request is
		/// pending.
		/// </summary>
		public override bool ShowWaiting() => true;
	}
}
