/*
 * Wraps the reply to DoSign7Request. It deserializes the message only when the base response
 * reports success, then reports through the stored callback on both the success and the failure
 * path.
 */
using Google.Protobuf;
using PFeatures;
using System;

namespace IxroLia {
	public class DoSign7Response : ProtocolResponse {
		private Action<STC_DoNoviceSign_MSG,BackReason> callback;
		private STC_DoNoviceSign_MSG replyMsg;

		public DoSign7Response(Action<STC_DoNoviceSign_MSG,BackReason> callback, DoSign7Request owner, ByteString initReply, BackReason reason)
			: base(owner, reason) {
			this.callback = callback;
			if (!IsSuccessfull)
				return;
			replyMsg = (STC_DoNoviceSign_MSG)DeserializeData<STC_DoNoviceSign_MSG>(initReply);
		}

		public override void HandleSuccess() {
			callback( replyMsg, BackReason.OnSuccess );
		}

		public override void HandleFailure(BackReason reason) {
			// If IsSuccessfull was false at construction, replyMsg was never deserialized and is
			// still null here.
			callback( replyMsg, reason );
		}
	}
}
