/*
 * Requests the ad gold reward and delivers the reply to a callback. The constructor creates a
 * generic message for the outgoing id. When the reply arrives, BuildResponse constructs an
 * AdGoldRewardResponse. That response deserializes STC_AD_GOLD_REWARD_MSG only on success, then
 * calls the callback with OnSuccess or with the failure reason.
 */
using P;
using POthers;
using System;

namespace IxroLia
{
    public class AdGoldRewardRequest : ProtocolRequest
    {
        private Action<STC_AD_GOLD_REWARD_MSG, BackReason> callback;
        public AdGoldRewardRequest(Action<STC_AD_GOLD_REWARD_MSG, BackReason> callback) :base()
        {
            CreateGenericMessage(Id.CtsAdGoldReward);
            this.callback = callback;
        }
        protected override void BuildResponse(Google.Protobuf.ByteString reply, BackReason code)
        {
            Reply = new AdGoldRewardResponse(callback, this, reply, code);
        }

        protected override Type STC_Protocol_Type()
        {
            return typeof(STC_AD_GOLD_REWARD_MSG);
        }

        protected override Id STC_Protocol_Id()
        {
            return Id.StcAdGoldReward;
        }

    }
    public class AdGoldRewardResponse : ProtocolResponse
    {
        private Action<STC_AD_GOLD_REWARD_MSG, BackReason> callback;

        STC_AD_GOLD_REWARD_MSG replyMsg;
        public AdGoldRewardResponse(Action<STC_AD_GOLD_REWARD_MSG, BackReason> callback, AdGoldRewardRequest owner, Google.Protobuf.ByteString initReply, BackReason reason) : base(owner, reason)
        {
            this.callback = callback;
            // On a non-success reason the bytes are not parsed, so replyMsg remains null for
            // HandleFailure.
            if (IsSuccessfull == false)
            {
                return;
            }
            this.replyMsg = DeserializeData<STC_AD_GOLD_REWARD_MSG>(initReply);
        }

        public override void HandleSuccess()
        {
            callback(this.replyMsg, BackReason.OnSuccess);
        }

        public override void HandleFailure(BackReason reason)
        {
            // The callback receives the reason unchanged; replyMsg may be null here.
            callback(this.replyMsg, reason);
        }
    }
}
