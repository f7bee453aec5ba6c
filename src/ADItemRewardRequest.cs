/*
 * Request for an item ad reward. The constructor creates the CtsAditemReward message and keeps the
 * callback, which ADItemRewardResponse later calls. The overrides give the reply type and id that
 * the base class matches against.
 */
using System;
using Google.Protobuf;
using POthers;

namespace IxroLia
{
    public class ADItemRewardRequest : ProtocolRequest
    {
        private Action<POthers.STC_ADItemReward_MSG, BackReason> callback;
      
        public ADItemRewardRequest(Action<POthers.STC_ADItemReward_MSG, BackReason> callback)
        {
            CreateGenericMessage(P.Id.CtsAditemReward);
            this.callback = callback;
        }
        
        protected override void BuildResponse(ByteString reply, BackReason code)
        {
            Reply = new ADItemRewardResponse(this.callback,this, reply, code);
        }

        protected override Type STC_Protocol_Type()
        {
            return typeof (POthers.STC_ADItemReward_MSG);
        }

        protected override P.Id STC_Protocol_Id()
        {
            return P.Id.StcAditemReward;
        }
    }
}
