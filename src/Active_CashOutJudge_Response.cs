/*
 * Result for the cash-out judge request. The message is decoded only when the base reports
 * success, and both success and failure invoke the callback. After a failed status the message
 * stays null, so the callback gets null plus the reason.
 */
using System;
using Google.Protobuf;
using PHongBao;

namespace IxroLia
{
    public class Active_CashOutJudge_Response : ProtocolResponse
    {
        private Action<STC_HongBao_Ti_Xian_MSG, BackReason> callback;
        private STC_HongBao_Ti_Xian_MSG replyMsg;

        public Active_CashOutJudge_Response(Action<STC_HongBao_Ti_Xian_MSG, BackReason> callback, Active_CashOutJudge_Request owner, ByteString initReply, BackReason reason) : base(owner, reason)
        {
            this.callback = callback;
            if (!IsSuccessfull)
                return;

            replyMsg = DeserializeData<STC_HongBao_Ti_Xian_MSG>(initReply);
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
