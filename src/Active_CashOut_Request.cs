/*
 * Sends CtsHongBaoGetDangWei and expects StcHongBaoGetDangWei. The reply becomes an
 * Active_CashOut_Response that carries the caller's callback and relays the decoded message to it.
 */
using System;
using Google.Protobuf;
using PHongBao;

namespace IxroLia
{
    public class Active_CashOut_Request : ProtocolRequest
    {
        private Action<STC_HongBao_Get_DangWei_MSG, BackReason> callback;

        public Active_CashOut_Request(Action<STC_HongBao_Get_DangWei_MSG, BackReason> callback)
        {
            CreateGenericMessage(global::P.Id.CtsHongBaoGetDangWei);
            this.callback = callback;
        }

        protected override void BuildResponse(ByteString reply, BackReason code)
        {
            Reply = new Active_CashOut_Response(callback, this, reply, code);
        }

        protected override Type STC_Protocol_Type()
        {
            return typeof(STC_HongBao_Get_DangWei_MSG);
        }

        protected override global::P.Id STC_Protocol_Id()
        {
            return global::P.Id.StcHongBaoGetDangWei;
        }

        /// <summary>
        /// Returns true, the same as the judge request, which enables ShowWaiting for this request.
        /// </summary>
        public override bool ShowWaiting()
        {
            return true;
        }
    }
}
