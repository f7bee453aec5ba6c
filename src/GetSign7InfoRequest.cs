/*
 * A request and response pair for the novice sign exchange. The request creates a CtsNoviceSign
 * message and names StcNoviceSign_MSG as the reply type. The response deserializes the reply on
 * success and passes it to the caller's callback.
 */
using Google.Protobuf;
using System;
using PFeatures;
using P;
using UnityEngine;

namespace IxroLia
{
    public class GetSign7InfoRequest : ProtocolRequest
    {
        private Action<STC_NoviceSign_MSG, BackReason> callback;

        protected override Id STC_Protocol_Id()
        {
            return Id.StcNoviceSign;
        }

        protected override Type STC_Protocol_Type()
        {
            return typeof(STC_NoviceSign_MSG);
        }

        public GetSign7InfoRequest(Action<STC_NoviceSign_MSG, BackReason> callback)
        {
            CreateGenericMessage(Id.CtsNoviceSign);
            this.callback = callback;
        }

        /// <summary>
        /// Hands the caller's callback to the response, which calls it from HandleSuccess or
        /// HandleFailure.
        /// </summary>
        protected override void BuildResponse(ByteString data, BackReason code)
        {
            Reply = new GetSign7InfoResponse(callback, this, data, code);
        }
    }

    public class GetSign7InfoResponse : ProtocolResponse
    {
        private Action<STC_NoviceSign_MSG, BackReason> callback;

        STC_NoviceSign_MSG replyMsg;

        public GetSign7InfoResponse(Action<STC_NoviceSign_MSG, BackReason> callBack, GetSign7InfoRequest owner, ByteString initReply, BackReason reason) : base(owner, reason)
        {
            callback = callBack;

            // When the reply failed, nothing is deserialized, so replyMsg stays null and
            // HandleFailure passes null along with the reason.
            if (!IsSuccessfull)
            {
                return;
            }
            replyMsg = (STC_NoviceSign_MSG)DeserializeData<STC_NoviceSign_MSG>(initReply);
        }

        public override void HandleSuccess()
        {
            if (callback != null)
            {
                // Success always reports BackReason.OnSuccess, not the reason the constructor
                // received.
                callback(replyMsg, BackReason.OnSuccess);
            }
        }

        public override void HandleFailure(BackReason reason)
        {
            if (callback != null)
            {
                callback(replyMsg, reason);
            }
        }
    }
}
