/*
 * Request that claims an ad hub gear reward. It creates the CtsAdReward message and wraps the
 * reply in ADRewardGetResponse with the kept callback. The overrides give the reply id and type.
 */
using System;
using Google.Protobuf;
using POthers;

namespace IxroLia
{
    public class ADRewardGetRequest : ProtocolRequest
    {
        private Action<POthers.STC_Ad_Reward_MSG> callback;

        public ADRewardGetRequest(Action<POthers.STC_Ad_Reward_MSG> callback) {
            CreateGenericMessage(P.Id.CtsAdReward);
            this.callback = callback;
        }

        protected override void BuildResponse(ByteString data, BackReason reason)
        {
            Reply = new ADRewardGetResponse(this.callback,this, data, reason);
        }


        protected override P.Id STC_Protocol_Id()
        {
            return P.Id.StcAdReward;
        }

        protected override Type STC_Protocol_Type()
        {
            return typeof (POthers.STC_Ad_Reward_MSG);
        }

        /// <summary>
        /// This is the only request shown here that overrides ShowWaiting, and it returns true.
        /// </summary>
        public override bool ShowWaiting()
        {
            return true;
        }
    }
}
