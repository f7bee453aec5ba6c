/*
 * Sends CtsYuekaGet and expects StcYuekaGet. The raw reply and status go into an
 * Active_MonthCardGet_Response, which then hands the decoded result to the caller's callback.
 */
using System;
using Google.Protobuf;
using P;
using PShop;

namespace IxroLia
{
    public class Active_MonthCardGet_Request : ProtocolRequest
    {
        private Action<STC_YUEKA_GET_MSG, BackReason> callback;
        public Active_MonthCardGet_Request(Action<STC_YUEKA_GET_MSG, BackReason> callback)
        {
            CreateGenericMessage(P.Id.CtsYuekaGet);
            this.callback = callback;
        }

        protected override void BuildResponse(ByteString reply, BackReason code)
        {
            Reply = new Active_MonthCardGet_Response(callback, this, reply, code);
        }

        protected override Type STC_Protocol_Type()
        {
            return typeof(STC_YUEKA_GET_MSG);
        }

        protected override global::P.Id STC_Protocol_Id()
        {
            return global::P.Id.StcYuekaGet;
        }

        /// <summary>
        /// Returns false, so this request does not turn on ShowWaiting, the same as the info
        /// request.
        /// </summary>
        public override bool ShowWaiting()
        {
            return false;
        }
    }
}
