/*
 * Follows the same request and response pattern for the share-claim protocol. The request creates
 * a message for the share id, whose payload callers fill before sending. The response deserializes
 * a share reply only when the call succeeded. Success and failure both pass the message and reason
 * to the stored callback, with a null message on failure.
 */
using System;
using Google.Protobuf;

namespace IxroLia
{
    public class ShareRequest : ProtocolRequest
    {
        private Action<POthers.STC_Shared_MSG, BackReason> callback;

        public ShareRequest(Action<POthers.STC_Shared_MSG, BackReason> callback)
        {
            CreateGenericMessage(P.Id.CtsShared);
            this.callback = callback;
        }

        protected override void BuildResponse(ByteString reply, BackReason code)
        {
            Reply = new ShareResponse(callback, this, reply, code);
        }

        protected override Type STC_Protocol_Type()
        {
            return typeof(POthers.STC_Shared_MSG);
        }

        protected override P.Id STC_Protocol_Id()
        {
            return P.Id.StcShared;
        }
    }


    public class ShareResponse : ProtocolResponse
    {
        private Action<POthers.STC_Shared_MSG, BackReason> callback;

        private POthers.STC_Shared_MSG replyMsg;

        public ShareResponse(Action<POthers.STC_Shared_MSG, BackReason> callback, ShareRequest owner,
            ByteString initReply, BackReason reason) : base(owner, reason)
        {
            this.callback = callback;
            if (!IsSuccessfull)
            {
                return;
            }
            // Left null on failure; OnShareResponse returns early when it receives null.
            replyMsg = (POthers.STC_Shared_MSG)DeserializeData<POthers.STC_Shared_MSG>(initReply);
        }

        public override void HandleSuccess()
        {
            this.callback(replyMsg, BackReason.OnSuccess);
        }

        public override void HandleFailure(BackReason reason)
        {
            this.callback(replyMsg, reason);
        }
    }
}
