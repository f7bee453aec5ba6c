/*
 * Requests the ad gold UI data and routes the reply to a callback. BuildResponse turns the raw
 * bytes and reason into an AdGoldUIResponse. That response deserializes the payload only on
 * success, then reports OnSuccess or the failure reason to the callback. This request also
 * overrides ShowWaiting to return true.
 */
using P;
using POthers;
using System;

namespace IxroLia
{
    public class AdGoldUIRequest : ProtocolRequest
    {
        private Action<STC_AD_GOLD_UI_MSG, BackReason> callback;
        public AdGoldUIRequest(Action<STC_AD_GOLD_UI_MSG, BackReason> callback) :base()
        {
            CreateGenericMessage(Id.CtsAdGoldUi);
            this.callback = callback;
        }
        protected override void BuildResponse(Google.Protobuf.ByteString reply, BackReason code)
        {
            Reply = new AdGoldUIResponse(callback, this, reply, code);
        }

        protected override Type STC_Protocol_Type()
        {
            return typeof(STC_AD_GOLD_UI_MSG);
        }

        protected override Id STC_Protocol_Id()
        {
            return Id.StcAdGoldUi;
        }

        /// <summary>
        /// Overrides the base ShowWaiting hook to answer true for this request.
        /// </summary>
        public override bool ShowWaiting()
        {
            return true;
        }
    }
    public class AdGoldUIResponse : ProtocolResponse
    {
        private Action<STC_AD_GOLD_UI_MSG, BackReason> callback;

        STC_AD_GOLD_UI_MSG replyMsg;
        public AdGoldUIResponse(Action<STC_AD_GOLD_UI_MSG, BackReason> callback, AdGoldUIRequest owner, Google.Protobuf.ByteString initReply, BackReason reason) : base(owner, reason)
        {
            this.callback = callback;
            // Deserialization is skipped on failure, leaving replyMsg null for the failure
            // callback.
            if(IsSuccessfull == false)
            {
                return;
            }
            this.replyMsg = DeserializeData<STC_AD_GOLD_UI_MSG>(initReply);
        }

        public override void HandleSuccess()
        {
            callback(this.replyMsg, BackReason.OnSuccess);
        }

        public override void HandleFailure(BackReason reason)
        {
            // The failure path forwards the reason as given, with a possibly null message.
            callback(this.replyMsg, reason);
        }
    }
}
