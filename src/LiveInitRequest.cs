/*
 * Builds the user-live init message and turns its reply into a LiveInitResponse that carries the
 * same callback; the overrides give the reply message type and id it expects.
 */
using System;
using Google.Protobuf;

namespace IxroLia
{
    public class LiveInitRequest : ProtocolRequest
    {
        private System.Action<PUnion.STC_UserLive_Init_MSG, BackReason> callback;

        public LiveInitRequest(System.Action<PUnion.STC_UserLive_Init_MSG, BackReason> callback)
        {
            CreateGenericMessage(P.Id.CtsUserLiveInit);
            this.callback = callback;
        }

        protected override void BuildResponse(ByteString reply, BackReason code)
        {
            // The reason code is forwarded so the response can decide whether to deserialize.
            Reply = new LiveInitResponse(callback, this, reply, code);
        }

        protected override Type STC_Protocol_Type()
        {
            return typeof(PUnion.STC_UserLive_Init_MSG);
        }

        protected override P.Id STC_Protocol_Id()
        {
            return P.Id.StcUserLiveInit;
        }
    }
}
