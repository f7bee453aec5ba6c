/*
 * Request for the union query. It creates the CtsQueryUnion outgoing message and, whenever a
 * response is built, wraps the caller's callback in QueryUnionResponse. The response parses the
 * payload only on success, and both outcomes call the same callback; on failure the message
 * argument is null.
 */
using System;
using Google.Protobuf.Collections;
using Google.Protobuf;

namespace IxroLia {
    public class QueryUnionRequest : ProtocolRequest {
        private readonly Action<PUnion.STC_QueryUnion_MSG, BackReason> callback;

        public QueryUnionRequest(Action<PUnion.STC_QueryUnion_MSG, BackReason> callback) {
            CreateGenericMessage(P.Id.CtsQueryUnion);
            this.callback = callback;
        }

        protected override void BuildResponse(ByteString reply, BackReason code) {
            Reply = new QueryUnionResponse(callback, this, reply, code);
        }

        protected override Type STC_Protocol_Type() {
            return typeof(PUnion.STC_QueryUnion_MSG);
        }

        protected override P.Id STC_Protocol_Id() {
            return P.Id.StcQueryUnion;
        }
    }

    public class QueryUnionResponse : ProtocolResponse {
        private readonly Action<PUnion.STC_QueryUnion_MSG, BackReason> callback;
        private PUnion.STC_QueryUnion_MSG replyMsg;

        public QueryUnionResponse(Action<PUnion.STC_QueryUnion_MSG, BackReason> callback,
                                  QueryUnionRequest owner,
                                  ByteString initReply,
                                  BackReason reason) : base(owner, reason) {
            this.callback = callback;
            if (!IsSuccessfull) {
                return;
            }
            // A malformed payload makes DeserializeData return null, so the callback can receive
            // null together with OnSuccess.
            replyMsg = (PUnion.STC_QueryUnion_MSG)DeserializeData<PUnion.STC_QueryUnion_MSG>(initReply);
        }

        public override void HandleSuccess() {
            callback(replyMsg, BackReason.OnSuccess);
        }

        public override void HandleFailure(BackReason reason) {
            callback(replyMsg, reason);
        }
    }
}
