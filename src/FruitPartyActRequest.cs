/*
 * Builds the CtsCrownV2 request. When the StcCrownV2 reply arrives, it wraps the raw bytes, the
 * result code and the stored callback in a FruitPartyActResponse, which decodes them as
 * STC_CrownV2_MSG.
 */
using PFeatures;
using Google.Protobuf;
using UnityEngine;

namespace IxroLia {
    public class FruitPartyActRequest : ProtocolRequest {

        private System.Action<STC_CrownV2_MSG, BackReason> callback;

        public FruitPartyActRequest(System.Action<STC_CrownV2_MSG, BackReason> callback) {
            CreateGenericMessage(P.Id.CtsCrownV2);
            this.callback = callback;
        }

        protected override void BuildResponse(ByteString reply, BackReason code) {
            Reply = new FruitPartyActResponse(callback, this, reply, code);
        }

        protected override System.Type STC_Protocol_Type() {
            return typeof(STC_CrownV2_MSG);
        }

        protected override P.Id STC_Protocol_Id() {
            return P.Id.StcCrownV2;
        }
    }
}
