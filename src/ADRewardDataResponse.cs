/*
 * Decodes the ad hub UI reply and passes it to the callback on success. Failures are handed only
 * to the base handler.
 */
using System;
using Google.Protobuf;
using POthers;

namespace IxroLia
{
    public class ADRewardDataResponse : ProtocolResponse
    {
        private Action<POthers.STC_Ad_UI_MSG> callback = null;
        private POthers.STC_Ad_UI_MSG replyMsg;

        public ADRewardDataResponse(Action<POthers.STC_Ad_UI_MSG> callback, ADRewardDataRequest owner, ByteString initReply, BackReason reason)
            : base(owner, reason) {
            
            this.callback = callback;

            // On failure replyMsg stays null. HandleFailure does not call the callback, so
            // ADHubActData gets nothing on failure.
            if (!IsSuccessfull) {
                return;
            }
      
            this.replyMsg = DeserializeData<POthers.STC_Ad_UI_MSG>(initReply);
        }

        public override void HandleSuccess() {
            // A null callback makes success a no-op.
            if (callback != null)
            {
                callback(replyMsg);
            }


        }

        public override void HandleFailure(BackReason reason) {
            base.HandleFailure(reason);
           
        }

    }
}
