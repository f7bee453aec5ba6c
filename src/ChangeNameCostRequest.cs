/*
 * Request and response pair for the change-name cost query. The request builds its message with
 * the CtsChangeNameCost id and declares StcChangeNameCost and STC_ChangeName_Cost_MSG as the
 * expected reply. BuildResponse wraps the raw reply in a ChangeNameCostResponse that carries the
 * same callback.
 */
using System;
using Google.Protobuf;

namespace IxroLia
{
    public class ChangeNameCostRequest : ProtocolRequest
    {
        private Action<PAccount.STC_ChangeName_Cost_MSG, BackReason> callback;

        public ChangeNameCostRequest(Action<PAccount.STC_ChangeName_Cost_MSG, BackReason> callback)
        {
            CreateGenericMessage(P.Id.CtsChangeNameCost);
            this.callback = callback;
        }

        protected override void BuildResponse(ByteString reply, BackReason code)
        {
            Reply = new ChangeNameCostResponse(callback, this, reply, code);
        }
        protected override P.Id STC_Protocol_Id()
        {
            return P.Id.StcChangeNameCost;
        }

        protected override System.Type STC_Protocol_Type()
        {
            return typeof(PAccount.STC_ChangeName_Cost_MSG);
        }
    }

    public class ChangeNameCostResponse : ProtocolResponse
    {
        private Action<PAccount.STC_ChangeName_Cost_MSG, BackReason> callback;
        private PAccount.STC_ChangeName_Cost_MSG replyMsg;

        /// <summary>
        /// The reply body is only deserialized on success, so a failure callback receives a null
        /// message together with the reason.
        /// </summary>
        public ChangeNameCostResponse(Action<PAccount.STC_ChangeName_Cost_MSG, BackReason> callback, ChangeNameCostRequest owner, ByteString initReply, BackReason reason) : base(owner, reason)
        {
            this.callback = callback;
            if (!IsSuccessfull)
            {
                return;
            }
            replyMsg = this.DeserializeData<PAccount.STC_ChangeName_Cost_MSG>(initReply);
        }

        public override void HandleFailure(BackReason reason)
        {
            if (callback != null)
            {
                callback(replyMsg, reason);
            }
        }

        /// <summary>
        /// On success the callback always receives BackReason.OnSuccess instead of the reason code
        /// stored in the response.
        /// </summary>
        public override void HandleSuccess()
        {
            if (callback != null)
            {
                callback(replyMsg, BackReason.OnSuccess);
            }
        }
    }

}
