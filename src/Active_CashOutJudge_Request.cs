/*
 * Sends CtsHongBaoTiXian and expects StcHongBaoTiXian back. BuildResponse wraps the reply in
 * Active_CashOutJudge_Response, which passes the decoded message and the result to the caller's
 * callback.
 */
using System;
using Google.Protobuf;
using PHongBao;

namespace IxroLia
{
    public class Active_CashOutJudge_Request : ProtocolRequest
    {
        private Action<STC_HongBao_Ti_Xian_MSG, BackReason> callback;

        public Active_CashOutJudge_Request(Action<STC_HongBao_Ti_Xian_MSG, BackReason> callback)
        {
            CreateGenericMessage(global::P.Id.CtsHongBaoTiXian);
            this.callback = callback;
        }

        protected override void BuildResponse(ByteString reply, BackReason code)
        {
            Reply = new Active_CashOutJudge_Response(callback, this, reply, code);
        }

        protected override Type STC_Protocol_Type()
        {
            return typeof(STC_HongBao_Ti_Xian_MSG);
        }

        protected override global::P.Id STC_Protocol_Id()
        {
            return global::P.Id.StcHongBaoTiXian;
        }

        /// <summary>
        /// Returns true, opting this request into ShowWaiting; the month-card requests return
        /// false.
        /// </summary>
        public override bool ShowWaiting()
        {
            return true;
        }
    }
}
