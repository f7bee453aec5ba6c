/*
 * Request for the CunQianGuan data. It sends CtsHongBaoGetCunQianGuan, expects
 * StcHongBaoGetCunQianGuan back, and wraps the reply together with the callback in a
 * CunQianGuanGetResponse. It shows no waiting indicator and is not resent.
 */
using System;

using Google.Protobuf;

namespace IxroLia
{
    public class CunQianGuanGetRequest : ProtocolRequest
    {
        /// <summary>
        /// Receives only the reply message, with no BackReason.
        /// </summary>
        private Action<PHongBao.STC_HongBao_Get_CunQianGuan_MSG> callback;

        public CunQianGuanGetRequest(Action<PHongBao.STC_HongBao_Get_CunQianGuan_MSG> callback)
        {
            CreateGenericMessage(P.Id.CtsHongBaoGetCunQianGuan);
            this.callback = callback;
        }

        protected override void BuildResponse(ByteString data, BackReason reason)
        {
            Reply = new CunQianGuanGetResponse(callback, this, data, reason);
        }

        protected override P.Id STC_Protocol_Id()
        {
            return P.Id.StcHongBaoGetCunQianGuan;
        }

        protected override Type STC_Protocol_Type()
        {
            return typeof(PHongBao.STC_HongBao_Get_CunQianGuan_MSG);
        }

        public override bool ShowWaiting()
        {
            return false;
        }

        public override bool NeedReSend()
        {
            return false;
        }
    }
}
