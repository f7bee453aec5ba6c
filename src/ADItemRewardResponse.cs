/*
 * Decodes the item-reward reply and passes it to the stored callback, with OnSuccess or with the
 * failure reason.
 */
using System;
using Google.Protobuf;
using POthers;

namespace IxroLia
{
    public class ADItemRewardResponse : ProtocolResponse
    {
        private Action<POthers.STC_ADItemReward_MSG, BackReason> callback;
        private POthers.STC_ADItemReward_MSG replyMsg;

        public ADItemRewardResponse(Action<POthers.STC_ADItemReward_MSG, BackReason> callback, ADItemRewardRequest owner, ByteString initReply, BackReason reason)
            : base(owner, reason)
        {
            this.callback = callback;
            
            // On failure replyMsg stays null and reaches the callback that way, so the callback's
            // null check is what stops it.
            if (!IsSuccessfull)
            {
                return;
            }
      
            this.replyMsg = DeserializeData<POthers.STC_ADItemReward_MSG>(initReply);
        }
        
        public override void HandleSuccess()
        {
            callback.Invoke(replyMsg, BackReason.OnSuccess);
        }

        public override void HandleFailure(BackReason reason)
        {
            callback.Invoke(replyMsg, reason);
        }

    }
}
