/*
 * Decodes STC_YUEKA_GET_MSG only when the base reports success. HandleSuccess reports OnSuccess
 * with it, and HandleFailure forwards the given reason with the message, which stays null after a
 * failed status.
 */
using System;
using Google.Protobuf;
using PShop;

namespace IxroLia
{
    public class Active_MonthCardGet_Response : ProtocolResponse
    {
        private Action<STC_YUEKA_GET_MSG, BackReason> callback;
        private STC_YUEKA_GET_MSG replyMsg;

        public Active_MonthCardGet_Response(Action<STC_YUEKA_GET_MSG, BackReason> callback, Active_MonthCardGet_Request owner, ByteString initReply, BackReason reason) : base(owner, reason)
        {
            this.callback = callback;
            if (!IsSuccessfull)
                return;

            replyMsg = DeserializeData<STC_YUEKA_GET_MSG>(initReply);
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
