/*
 * Builds the CtsGameQuestReward request and stores the caller's callback. It declares
 * StcGameQuestReward as the expected reply, and wraps the reply in ZBJGameTaskGetResponse.
 * ShowWaiting returns true for this request.
 */
using System;
using Google.Protobuf;

namespace IxroLia
{
    
    public class ZBJGameTaskGetRewardRequest : ProtocolRequest
    {
        private Action<PQuest.STC_GameQuestReward_MSG> callback;
        public ZBJGameTaskGetRewardRequest(Action<PQuest.STC_GameQuestReward_MSG> callback)
        {
            this.CreateGenericMessage(P.Id.CtsGameQuestReward);
            this.callback = callback;
        }

        protected override void BuildResponse(ByteString reply, BackReason code)
        {
            // The stored callback is handed to the response, which calls it only on success.
            this.Reply = new ZBJGameTaskGetResponse(callback, this, reply, code);
        }

        protected override System.Type STC_Protocol_Type()
        {
            return typeof(PQuest.STC_GameQuestReward_MSG);
        }

        protected override P.Id STC_Protocol_Id()
        {
            return P.Id.StcGameQuestReward;
        }

        public override bool ShowWaiting()
        {
            return true;
        }
    }
}
