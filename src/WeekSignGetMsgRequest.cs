/*
 * Fetches week-sign info from the server and routes the reply to a callback. The constructor
 * creates the message with the info id and keeps the callback. BuildResponse wraps the reply in
 * WeekSignGetReponse, which deserializes only on success. Success and failure both reach the same
 * callback, and a failure passes a null message with the reason. Priority is overridden to 11.
 */
using System;
using PFeatures;
using UnityEngine;

namespace IxroLia
{
    public class WeekSignGetRequest : ProtocolRequest
    {
        private Action<STC_WeekLeiJiSign_Get_Info_MSG, BackReason> callback;

        public WeekSignGetRequest(Action<STC_WeekLeiJiSign_Get_Info_MSG, BackReason > callback)
        {
            CreateGenericMessage(P.Id.CtsWeekLeiJiSignGetInfo);
            this.callback = callback;
        }

        protected override void BuildResponse(Google.Protobuf.ByteString reply, BackReason code)
        {
            Reply = new WeekSignGetReponse(this.callback, this,reply, code);
        }

        protected override Type STC_Protocol_Type()
        {
            return typeof (STC_WeekLeiJiSign_Get_Info_MSG);
        }

        protected override P.Id STC_Protocol_Id()
        {
            return P.Id.StcWeekLeiJiSignGetInfo;
        }

        public override int Priority()
        {
            return 11;
        }
    }

    public class WeekSignGetReponse : ProtocolResponse
    {
        private Action<STC_WeekLeiJiSign_Get_Info_MSG, BackReason> callback;
        private STC_WeekLeiJiSign_Get_Info_MSG replyMsg;

        public WeekSignGetReponse(Action<STC_WeekLeiJiSign_Get_Info_MSG, BackReason> callback, WeekSignGetRequest owner, Google.Protobuf.ByteString initReply,BackReason reason): base(owner,reason)
        {
            this.callback = callback;
            // On failure replyMsg stays null, which the callback receives.
            if (!IsSuccessfull)
                return;
            this.replyMsg = (STC_WeekLeiJiSign_Get_Info_MSG)this.DeserializeData<STC_WeekLeiJiSign_Get_Info_MSG>(initReply);
        }
        
        public override void HandleSuccess()
        {
            callback.Invoke(replyMsg, BackReason.OnSuccess);
        }

        public override void HandleFailure(BackReason reason)
        {
            callback.Invoke(replyMsg, reason);
        }
    }
}
