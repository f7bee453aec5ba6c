/*
 * Request/response pair for the bulletin message, built like the buff pair: the request tags the
 * message with CtsBulletin and creates a BulletinResponse holding the caller's callback when a
 * reply arrives. The response deserializes STC_Bulletin_MSG only on success. On failure the
 * callback receives a null message together with the failure reason.
 */
using Google.Protobuf;
using PItem;

namespace IxroLia
{
    public class BulletinRequest : ProtocolRequest
    {
        private System.Action<STC_Bulletin_MSG, BackReason> callback;

        public BulletinRequest(System.Action<STC_Bulletin_MSG, BackReason> callback) : base()
        {
            CreateGenericMessage(P.Id.CtsBulletin);
            this.callback = callback;
        }

        override protected void BuildResponse(ByteString reply, BackReason code)
        {
            this.Reply = new BulletinResponse(callback, this, reply, code);
        }

        override protected System.Type STC_Protocol_Type()
        {
            return typeof(STC_Bulletin_MSG);
        }

        override protected P.Id STC_Protocol_Id()
        {
            return P.Id.StcBulletin;
        }
    }

    public class BulletinResponse : ProtocolResponse
    {
        private System.Action<STC_Bulletin_MSG, BackReason> callback;
        private STC_Bulletin_MSG replyMsg;

        public BulletinResponse(System.Action<STC_Bulletin_MSG, BackReason> callback,
                       BulletinRequest owner, ByteString initReply, BackReason reason) : base(owner, reason)
        {
            this.callback = callback;
            // Leaves replyMsg null on failure, so HandleFailure passes null to the callback.
            if (!this.IsSuccessfull)
                return;

            this.replyMsg = DeserializeData<STC_Bulletin_MSG>(initReply);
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
