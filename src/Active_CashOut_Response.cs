/*
 * Decodes STC_HongBao_Get_DangWei_MSG only when the base marks the reply successful. HandleSuccess
 * passes it along with OnSuccess. HandleFailure passes whatever was decoded, which is null after a
 * failed status, together with the given reason.
 */
using System;
using Google.Protobuf;
using PHongBao;

namespace IxroLia
{
    public class Active_CashOut_Response : ProtocolResponse
    {
        private Action<STC_HongBao_Get_DangWei_MSG, BackReason> callback;
        private STC_HongBao_Get_DangWei_MSG replyMsg;

        public Active_CashOut_Response(Action<STC_HongBao_Get_DangWei_MSG, BackReason> callback, Active_CashOut_Request owner, ByteString initReply, BackReason reason) : base(owner, reason)
        {
            this.callback = callback;
            if (!IsSuccessfull)
                return;

            replyMsg = DeserializeData<STC_HongBao_Get_DangWei_MSG>(initReply);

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
