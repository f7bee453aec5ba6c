/*
 * Request for the ad hub UI data. It creates the CtsAdUi message and hands the reply to
 * ADRewardDataResponse, which calls the kept callback. The overrides give the reply id and type
 * that the base class expects.
 */
using System;
using Google.Protobuf;
using POthers;

namespace IxroLia
{
    public class ADRewardDataRequest : ProtocolRequest
    {
        private Action<POthers.STC_Ad_UI_MSG> callback;

        public ADRewardDataRequest(Action<POthers.STC_Ad_UI_MSG> callback)
        {
            CreateGenericMessage(P.Id.CtsAdUi);
            this.callback = callback;
        }

        protected override void BuildResponse(ByteString data, BackReason reason)
        {
            Reply = new ADRewardDataResponse(this.callback,this, data, reason);
        }

        protected override P.Id STC_Protocol_Id()
        {
            return P.Id.StcAdUi;
        }

        protected override Type STC_Protocol_Type()
        {
            return typeof (POthers.STC_Ad_UI_MSG);
        }
    }
}
