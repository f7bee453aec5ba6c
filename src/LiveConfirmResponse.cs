/*
 * Decodes the confirm reply and passes it to the request's callback. The message is deserialized
 * only when IsSuccessfull is true, so after a failure replyMsg stays null and HandleFailure passes
 * null along with the reason.
 */
using Google.Protobuf;

namespace IxroLia
{
    public class LiveConfirmResponse : ProtocolResponse
    {
        private System.Action<PUnion.STC_UserLive_Confirm_MSG, BackReason> callback;
        
        private PUnion.STC_UserLive_Confirm_MSG replyMsg;

        public LiveConfirmResponse(System.Action<PUnion.STC_UserLive_Confirm_MSG, BackReason> callback, LiveConfirmRequest owner, ByteString initReply, BackReason reason) : base(owner, reason)
        {
            this.callback = callback;
            if (!IsSuccessfull)
                return;
            replyMsg = DeserializeData<PUnion.STC_UserLive_Confirm_MSG>(initReply);
        }

        public override void HandleSuccess()
        {
            // A null callback is skipped, so a request built without one still completes.
            if (null != callback)
            {
                callback(replyMsg, BackReason.OnSuccess);
            }
        }

        public override void HandleFailure(BackReason reason)
        {
            if (null != callback)
            {
                callback(replyMsg, reason);
            }
        }
    }
}
