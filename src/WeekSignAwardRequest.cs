/*
 * Sends the claim for the week-sign award and routes the server's reply to a callback. The request
 * creates its message with the claim id, declares the reply type and id, and asks for the waiting
 * indicator. BuildResponse wraps the raw reply in WeekSignAwardReponse, which deserializes the
 * payload only when the response succeeded. On failure the callback receives a null message
 * together with the reason, so callers check the reason first.
 */
using System;
using PFeatures;
using UnityEngine;

namespace IxroLia
{
    public class WeekSignAwardRequest : ProtocolRequest
    {
        private Action<STC_WeekLeiJiSign_Get_Award_MSG, BackReason> callback;

        public WeekSignAwardRequest(Action<STC_WeekLeiJiSign_Get_Award_MSG, BackReason> callback, Action<GameObject> action = null)
        {
            CreateGenericMessage(P.Id.CtsWeekLeiJiSignGetAward);
            this.callback = callback;
        }

        protected override void BuildResponse(Google.Protobuf.ByteString reply, BackReason code)
        {
            Reply = new WeekSignAwardReponse(this.callback, this, reply, code);
        }

        protected override Type STC_Protocol_Type()
        {
            return typeof(STC_WeekLeiJiSign_Get_Award_MSG);
        }

        protected override P.Id STC_Protocol_Id()
        {
            return P.Id.StcWeekLeiJiSignGetAward;
        }

        /// <summary>
        /// Returning true asks for the waiting indicator while the claim is pending.
        /// </summary>
        public override bool ShowWaiting()
        {
            return true;
        }
    }

    public class WeekSignAwardReponse : ProtocolResponse
    {
        private Action<STC_WeekLeiJiSign_Get_Award_MSG, BackReason> callback;
        private STC_WeekLeiJiSign_Get_Award_MSG replyMsg;
        private WeekSignAwardRequest owner;

        public WeekSignAwardReponse(Action<STC_WeekLeiJiSign_Get_Award_MSG, BackReason> callback, WeekSignAwardRequest owner, Google.Protobuf.ByteString initReply, BackReason reason) : base(owner, reason)
        {
            this.callback = callback;
            this.owner = owner;
            if (!IsSuccessfull)
                return;
            this.replyMsg = (STC_WeekLeiJiSign_Get_Award_MSG)this.DeserializeData<STC_WeekLeiJiSign_Get_Award_MSG>(initReply);
        }

        public override void HandleSuccess()
        {
            // Success and failure both go to the same callback; only the reason argument tells
            // them apart.
            callback.Invoke(replyMsg, BackReason.OnSuccess);
        }

        public override void HandleFailure(BackReason reason)
        {
            callback.Invoke(replyMsg, reason);
        }
    }
}
