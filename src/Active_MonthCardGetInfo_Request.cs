/*
 * Requests month-card info by sending CtsYuekaGetInfo and waiting for StcYuekaGetInfo. It builds
 * an Active_MonthCardGetInfo_Response from the reply and the caller's callback, and that response
 * invokes the callback.
 */
using System;
using Google.Protobuf;
using P;
using PShop;

namespace IxroLia
{
    public class Active_MonthCardGetInfo_Request : ProtocolRequest
    {
        private Action<STC_YUEKA_GET_INFO_MSG, BackReason> callback;
        public Active_MonthCardGetInfo_Request(Action<STC_YUEKA_GET_INFO_MSG, BackReason> callback)
        {
            CreateGenericMessage(P.Id.CtsYuekaGetInfo);
            this.callback = callback;
        }

        protected override void BuildResponse(ByteString reply, BackReason code)
        {
            Reply = new Active_MonthCardGetInfo_Response(callback, this, reply, code);
        }

        protected override Type STC_Protocol_Type()
        {
            return typeof(STC_YUEKA_GET_INFO_MSG);
        }

        protected override global::P.Id STC_Protocol_Id()
        {
            return global::P.Id.StcYuekaGetInfo;
        }

        /// <summary>
        /// Returns false, so unlike the cash-out requests this one opts out of ShowWaiting.
        /// </summary>
        public override bool ShowWaiting()
        {
            return false;
        }
    }
}
