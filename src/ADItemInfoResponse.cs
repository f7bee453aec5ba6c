/*
 * Decodes the item-info reply and passes it to the stored callback, with OnSuccess or with the
 * failure reason.
 */
using System;
using Google.Protobuf;
using POthers;

namespace IxroLia
{
    public class ADItemInfoResponse : ProtocolResponse
    {
        private Action<POthers.STC_AdItemInfo_MSG, BackReason> callback;
        private POthers.STC_AdItemInfo_MSG replyMsg;

        public ADItemInfoResponse(Action<POthers.STC_AdItemInfo_MSG, BackReason> callback, ADItemInfoRequest owner, ByteString initReply, BackReason reason)
            : base(owner, reason)
        {
            this.callback = callback;
            
            // On failure the reply is not decoded, so HandleFailure passes a null message.
            // OnADItemIfoResponse returns early on null.
            if (!IsSuccessfull)
            {
                return;
            }
      
            this.replyMsg = DeserializeData<POthers.STC_AdItemInfo_MSG>(initReply);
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
