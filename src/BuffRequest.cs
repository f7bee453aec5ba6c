/*
 * Request/response pair for the buff activity message: BuffRequest tags the outgoing message with
 * CtsBuffActivity and, when a reply arrives, builds a BuffResponse carrying the same callback. The
 * response deserializes the payload only on success. The callback therefore gets either the parsed
 * message with OnSuccess or a null message with the failure reason.
 */
using Google.Protobuf;
using PFeatures;
using PItem;

namespace IxroLia
{
    public class BuffRequest : ProtocolRequest
    {
        private System.Action<STC_BuffActivity_MSG, BackReason> callback;

        public BuffRequest(System.Action<STC_BuffActivity_MSG, BackReason> callback) : base()
        {
            CreateGenericMessage(P.Id.CtsBuffActivity);
            this.callback = callback;
        }

        override protected void BuildResponse(ByteString reply, BackReason code)
        {
            this.Reply = new BuffResponse(callback, this, reply, code);
        }

        /// <summary>
        /// Names the reply type and id expected back for this request.
        /// </summary>
        override protected System.Type STC_Protocol_Type()
        {
            return typeof(STC_BuffActivity_MSG);
        }

        override protected P.Id STC_Protocol_Id()
        {
            return P.Id.StcBuffActivity;
        }
    }

    public class BuffResponse : ProtocolResponse
    {
        private System.Action<STC_BuffActivity_MSG, BackReason> callback;
        private STC_BuffActivity_MSG replyMsg;

        public BuffResponse(System.Action<STC_BuffActivity_MSG, BackReason> callback,
                       BuffRequest owner, ByteString initReply, BackReason reason) : base(owner, reason)
        {
            this.callback = callback;
            if (!this.IsSuccessfull)
                return;

            // Skipped on failure, which leaves replyMsg null for HandleFailure.
            this.replyMsg = DeserializeData<STC_BuffActivity_MSG>(initReply);
        }

        override public void HandleSuccess()
        {
            callback(replyMsg, BackReason.OnSuccess);
        }

        override public void HandleFailure(BackReason reason)
        {
            callback(replyMsg, reason);
        }
    }
}
