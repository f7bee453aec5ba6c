/*
 * Builds the CtsZjquestData request and declares StcZjquestData with STC_ZJQuestData_MSG as its
 * reply. BuildResponse wraps the reply and the stored callback in ZJBTaskResponse. ShowWaiting is
 * not overridden here.
 */
using System;
using Google.Protobuf;

namespace IxroLia
{
    
    public class ZJBTaskRequest : ProtocolRequest
    {
        private Action<PQuest.STC_ZJQuestData_MSG> callback;

        public ZJBTaskRequest(Action<PQuest.STC_ZJQuestData_MSG> callback) :
            base()
        {
            CreateGenericMessage(P.Id.CtsZjquestData);
            this.callback = callback;
        }

        protected override void BuildResponse(ByteString data, BackReason reason)
        {
            Reply = new ZJBTaskResponse(callback, this, data, reason);
        }

        protected override P.Id STC_Protocol_Id()
        {
            return P.Id.StcZjquestData;
        }

        protected override System.Type STC_Protocol_Type()
        {
            return typeof(PQuest.STC_ZJQuestData_MSG);
        }
    }
}
