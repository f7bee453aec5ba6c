/*
 * Builds the CtsDailyQuestReward request and stores the caller's callback. It declares
 * StcDailyQuestReward as the expected reply and wraps the reply in ZBJTaskGetResponse. ShowWaiting
 * returns true for this request.
 */
using System;
using Google.Protobuf;

namespace IxroLia
{
    
    public class ZJBTaskGetRewardRequest : ProtocolRequest
    {
        private Action<PQuest.STC_DailyQuestReward_MSG> callback;

        public ZJBTaskGetRewardRequest(Action<PQuest.STC_DailyQuestReward_MSG> callback)
        {
            this.CreateGenericMessage(P.Id.CtsDailyQuestReward);
            this.callback = callback;
        }

        protected override void BuildResponse(ByteString reply, BackReason code)
        {
            // The stored callback passes to the response, which calls it only when the reply
            // succeeded.
            this.Reply = new ZBJTaskGetResponse(callback, this, reply, code);
        }

        protected override System.Type STC_Protocol_Type()
        {
            return typeof(PQuest.STC_DailyQuestReward_MSG);
        }

        protected override P.Id STC_Protocol_Id()
        {
            return P.Id.StcDailyQuestReward;
        }

        public override bool ShowWaiting()
        {
            return true;
        }
    }
}
