/*
 * Response to StagePhaseAwardGetRequest. The reply is deserialized only when the base class
 * reports success, so on failure replyMsg stays null and HandleFailure passes null along with the
 * reason. HandleSuccess passes the message with BackReason.OnSuccess.
 */
using System;
using Google.Protobuf;
namespace IxroLia
{
    public class StagePhaseAwardGetResponse : ProtocolResponse
    {
        public StagePhaseAwardGetResponse(Action<PStage.STC_StagePhaseAwardGet_MSG, BackReason> callback, StagePhaseAwardGetRequest owner, ByteString initReply, BackReason reason)
            : base(owner, reason)
        {
            this.callback = callback;
            if (!this.IsSuccessfull)
            {
                return;
            }
            this.replyMsg = (PStage.STC_StagePhaseAwardGet_MSG)this.DeserializeData<PStage.STC_StagePhaseAwardGet_MSG>(initReply);

            
        }


        public override void HandleSuccess()
        {
            this.callback(this.replyMsg, BackReason.OnSuccess);
        }

        public override void HandleFailure(BackReason reason)
        {
            this.callback(this.replyMsg, reason);
        }

        private Action<PStage.STC_StagePhaseAwardGet_MSG, BackReason> callback;
        private PStage.STC_StagePhaseAwardGet_MSG replyMsg;
    }
}
