/*
 * Requests the ad "tili" info and passes the result to a callback. The constructor creates the
 * outgoing generic message, and BuildResponse wraps the reply in an AdTiliInfoResponse. That
 * response decodes STC_AD_TILI_INFO_RESULT_MSG only when IsSuccessfull is true. It then calls the
 * callback with OnSuccess or with the failure reason.
 */
using P;
using POthers;
using System;

namespace IxroLia
{
    public class AdTiliInfoRequest : ProtocolRequest
    {
        private Action<STC_AD_TILI_INFO_RESULT_MSG, BackReason> callback;
        public AdTiliInfoRequest(Action<STC_AD_TILI_INFO_RESULT_MSG, BackReason> callback) :base()
        {
            CreateGenericMessage(Id.CtsAdTiliInfo);
            this.callback = callback;
        }
        protected override void BuildResponse(Google.Protobuf.ByteString reply, BackReason code)
        {
            Reply = new AdTiliInfoResponse(callback, this, reply, code);
        }

        protected override Type STC_Protocol_Type()
        {
            return typeof(STC_AD_TILI_INFO_RESULT_MSG);
        }

        protected override Id STC_Protocol_Id()
        {
            // The expected reply id is the result message, which is paired with
            // STC_AD_TILI_INFO_RESULT_MSG as the reply type.
            return Id.StcAdTiliInfoResult;
        }

    }
    public class AdTiliInfoResponse : ProtocolResponse
    {
        private Action<STC_AD_TILI_INFO_RESULT_MSG, BackReason> callback;

        STC_AD_TILI_INFO_RESULT_MSG replyMsg;
        public AdTiliInfoResponse(Action<STC_AD_TILI_INFO_RESULT_MSG, BackReason> callback, AdTiliInfoRequest owner, Google.Protobuf.ByteString initReply, BackReason reason) : base(owner, reason)
        {
            this.callback = callback;
            // A failed reply is never parsed, so replyMsg stays null on the failure path.
            if (IsSuccessfull == false)
            {
                return;
            }
            this.replyMsg = DeserializeData<STC_AD_TILI_INFO_RESULT_MSG>(initReply);
        }

        public override void HandleSuccess()
        {
            callback(this.replyMsg, BackReason.OnSuccess);
        }

        public override void HandleFailure(BackReason reason)
        {
            callback(this.replyMsg, reason);
        }
    }
}
