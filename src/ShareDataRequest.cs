/*
 * Wraps the shared-data protocol exchange. The request creates a generic message for the
 * client-to-server id and keeps the callback, and when a reply arrives BuildResponse wraps it in a
 * response bound to the same callback. The response deserializes the payload only on success, so a
 * failure invokes the callback with a null message and the failure reason.
 */
using System;
using Google.Protobuf;

namespace IxroLia
{
    public class ShareDataRequest : ProtocolRequest
    {
        private Action<POthers.STC_Shared_Data_MSG, BackReason> callback;

        public ShareDataRequest(Action<POthers.STC_Shared_Data_MSG, BackReason> callback)
        {
            CreateGenericMessage(P.Id.CtsSharedData);
            this.callback = callback;
        }

        protected override void BuildResponse(ByteString reply, BackReason code)
        {
            // Reply holds the response built from the raw bytes and the result code.
            Reply = new ShareDataResponse(callback, this, reply, code);
        }

        protected override Type STC_Protocol_Type()
        {
            return typeof(POthers.STC_Shared_Data_MSG);
        }

        protected override P.Id STC_Protocol_Id()
        {
            return P.Id.StcSharedData;
        }
    }


    public class ShareDataResponse : ProtocolResponse
    {
        private Action<POthers.STC_Shared_Data_MSG, BackReason> callback;

        private POthers.STC_Shared_Data_MSG replyMsg;

        public ShareDataResponse(Action<POthers.STC_Shared_Data_MSG, BackReason> callback, ShareDataRequest owner,
            ByteString initReply, BackReason reason) : base(owner, reason)
        {
            this.callback = callback;
            if (!IsSuccessfull)
            {
                return;
            }
            replyMsg = (POthers.STC_Shared_Data_MSG)DeserializeData<POthers.STC_Shared_Data_MSG>(initReply);
        }

        public override void HandleSuccess()
        {
            // Success always reports BackReason.OnSuccess rather than the code stored at
            // construction.
            this.callback(replyMsg, BackReason.OnSuccess);
        }

        public override void HandleFailure(BackReason reason)
        {
            this.callback(replyMsg, reason);
        }
    }

}
