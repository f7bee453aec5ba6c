/*
 * Request and response pair for fetching all account data. The request builds a generic message
 * under CtsGetAllData. When the reply arrives, it wraps the reply in a SynAllResponse that carries
 * the caller's callback. The response deserializes the payload only when the base class reports
 * success. HandleSuccess passes the message with OnSuccess, while a missing message is routed to
 * HandleFailure, which gives the callback a non-null message together with the reason.
 */
using System;
using PAccount;
using P;
using Google.Protobuf;
using UnityEngine;

namespace IxroLia
{
    public class SynAllRequest : ProtocolRequest
    {
        System.Action<STC_Get_All_Data_MSG, BackReason> callback;

        public SynAllRequest(System.Action<STC_Get_All_Data_MSG, BackReason> callback)
        {
            // The message must exist before callers cast req.baseMessage.MessageData to
            // CTS_Get_All_Data_MSG and fill it.
            this.CreateGenericMessage(Id.CtsGetAllData);
            this.callback = callback;
        }

        protected override void BuildResponse(ByteString reply, BackReason code)
        {
            this.Reply = new SynAllResponse(this.callback,this, reply, code);
        }

        protected override Type STC_Protocol_Type()
        {
            return typeof(STC_Get_All_Data_MSG);
        }

        protected override Id STC_Protocol_Id()
        {
            return Id.StcGetAllData;
        }

        public override int Priority()
        {
            // Unlike the bag-only request, this one overrides priority, merging and the waiting
            // indicator.
            return (int)Priorities.MID;
        }

        public override bool NoMerge()
        {
            return true;
        }

        public override bool ShowWaiting()
        {
            return true;
        }
    }

    class SynAllResponse : ProtocolResponse
    {
        System.Action<STC_Get_All_Data_MSG, BackReason> callback;

        STC_Get_All_Data_MSG replyMsg;
        public SynAllResponse(System.Action<STC_Get_All_Data_MSG, BackReason> callback, SynAllRequest owner, Google.Protobuf.ByteString initReply, BackReason reason)
            : base(owner, reason)
        {
            this.callback = callback;
            // On a failed reason replyMsg stays null here; HandleFailure later fills it with an
            // empty message.
            if (!IsSuccessfull)
            {
                return;
            }
            this.replyMsg = this.DeserializeData<STC_Get_All_Data_MSG>(initReply);
        }

        public override void HandleFailure(BackReason reason)
        {
            Logger.Log("SynAllResponse HandleFailure: " + reason);
            // Callers can read fields without a null check; after a failure they see default
            // values, such as Diamond 0.
            if (this.replyMsg == null)
                this.replyMsg = new STC_Get_All_Data_MSG();

            Logger.Log("SynAllResponse failure,ErrorCode");
            if (callback != null)
                callback(replyMsg, reason);

        }

        private void OnSynAllSuccess(BackReason backReason)
        {
            if (callback != null)
                callback(replyMsg, backReason);
        }

        public override void HandleSuccess()
        {
            Logger.Log("SynAllResponse handlesuccess!!");
            // A success with no deserialized message is reported to the callback as OnUnknow.
            if (replyMsg != null)
            {
                OnSynAllSuccess(BackReason.OnSuccess);
            }
            else
                this.HandleFailure(BackReason.OnUnknow);
        }
    }
}
