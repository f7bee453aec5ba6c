/*
 * Holds the month-card info reply. STC_YUEKA_GET_INFO_MSG is decoded only on a successful status.
 * Both handlers call the callback: success passes OnSuccess, and failure passes its reason with
 * the message, which is null if decoding was skipped.
 */
using System;
using Google.Protobuf;
using PShop;

namespace IxroLia
{
    public class Active_MonthCardGetInfo_Response : ProtocolResponse
    {
        private Action<STC_YUEKA_GET_INFO_MSG, BackReason> callback;
        private STC_YUEKA_GET_INFO_MSG replyMsg;

        public Active_MonthCardGetInfo_Response(Action<STC_YUEKA_GET_INFO_MSG, BackReason> callback, Active_MonthCardGetInfo_Request owner, ByteString initReply, BackReason reason) : base(owner, reason)
        {
            this.callback = callback;
            if (!IsSuccessfull)
                return;

            replyMsg = DeserializeData<STC_YUEKA_GET_INFO_MSG>(initReply);
        }

        public override void HandleSuccess()
        {
            callback(replyMsg, BackReason.OnSuccess);
        }

        public override void HandleFailure(BackReason reason)
        {
            callback(replyMsg, reason);
        }
    }
}
