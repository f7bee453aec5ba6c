/*
 * Decodes the StcCrownV2 reply only when the base reports success, then passes it to the callback.
 * On failure the message is never decoded, so the callback receives null along with the failure
 * reason and must handle that case.
 */
using PFeatures;
using Google.Protobuf;
using UnityEngine;

namespace IxroLia
{
    public class FruitPartyActResponse : ProtocolResponse {
        private System.Action<STC_CrownV2_MSG, BackReason> callback;

        STC_CrownV2_MSG replyMsg;
        public FruitPartyActResponse(System.Action<STC_CrownV2_MSG, BackReason> callback, FruitPartyActRequest owner, ByteString initReply, BackReason reason)
            : base(owner, reason) {
            this.callback = callback;
            if (!IsSuccessfull) {
                return;
            }
            replyMsg = DeserializeData<STC_CrownV2_MSG>(initReply);
        }

        public override void HandleSuccess() {
            callback.Invoke(replyMsg, BackReason.OnSuccess);
        }

        public override void HandleFailure(BackReason reason) {
            callback.Invoke(replyMsg, reason);
        }
    }
}
