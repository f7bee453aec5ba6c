/*
 * Decodes the init reply only on success and calls the callback with it and the reason.
 */
using Google.Protobuf;

namespace IxroLia
{
    public class LiveInitResponse : ProtocolResponse
    {
   
        private System.Action<PUnion.STC_UserLive_Init_MSG, BackReason> callback;
        
        private PUnion.STC_UserLive_Init_MSG replyMsg;

        public LiveInitResponse(System.Action<PUnion.STC_UserLive_Init_MSG, BackReason> callback, LiveInitRequest owner, ByteString initReply, BackReason reason) : base(owner, reason)
        {
            this.callback = callback;
            if (!IsSuccessfull)
                return;
            replyMsg = DeserializeData<PUnion.STC_UserLive_Init_MSG>(initReply);
        }

        public override void HandleSuccess()
        {
            // The callback is invoked without a null check. After a failure it receives a null
            // message, which LifePart.OnUserLiveInit handles by checking the reason first.
            callback(replyMsg, BackReason.OnSuccess);
        }

        public override void HandleFailure(BackReason reason)
        {
            callback(replyMsg, reason);
        }
    }
}
