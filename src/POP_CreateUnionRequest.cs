/*
 * Request and response pair for creating a union. The request sends CtsCreateUnion and expects
 * StcCreateUnion. The response decodes the reply and passes it, along with a reason, to the
 * caller's callback.
 */
using System;

using Google.Protobuf;

namespace IxroLia
{
    public class CreateUnionRequest : ProtocolRequest
    {
        private Action<PUnion.STC_CreateUnion_MSG, BackReason> callback;

        public CreateUnionRequest(Action<PUnion.STC_CreateUnion_MSG, BackReason> callback)
        {
            CreateGenericMessage(P.Id.CtsCreateUnion);
            this.callback = callback;
        }

        protected override void BuildResponse(ByteString reply, BackReason code)
        {
            Reply = new CreateUnionResponse(callback, this, reply, code);
        }

        protected override Type STC_Protocol_Type()
        {
            return typeof (PUnion.STC_CreateUnion_MSG);
        }

        protected override P.Id STC_Protocol_Id()
        {
            return P.Id.StcCreateUnion;
        }
    }

    public class CreateUnionResponse : ProtocolResponse
    {
        private Action<PUnion.STC_CreateUnion_MSG, BackReason> callback;
        private PUnion.STC_CreateUnion_MSG replyMsg;

        public CreateUnionResponse(Action<PUnion.STC_CreateUnion_MSG, BackReason> callback, CreateUnionRequest owner, ByteString initReply, BackReason reason) : base(owner, reason)
        {
            this.callback = callback;
            // When IsSuccessfull is false nothing is deserialized, so replyMsg stays null.
            if (!IsSuccessfull)
            {
                return;
            }

            replyMsg = (PUnion.STC_CreateUnion_MSG)DeserializeData<PUnion.STC_CreateUnion_MSG>(initReply);
        }

        public override void HandleSuccess()
        {
            callback(replyMsg, BackReason.OnSuccess);
        }

        public override void HandleFailure(BackReason reason)
        {
            // Callers must allow a null message here, since replyMsg is only set on success.
            callback(replyMsg, reason);
        }
    }
}
