/*
 * Request and response pair for the HongBao enter-stage message. The constructor builds the
 * outgoing message and keeps the caller's callback, and BuildResponse hands that callback to a new
 * response. The response deserializes an STC_HongBao_Enter_Stage_MSG only when the base reports
 * success. The request shows no waiting indicator and is not resent.
 */
using System;
using Google.Protobuf;
using PHongBao;

namespace IxroLia
{
    public class HongBaoEnterStageRequest : ProtocolRequest
    {
        private Action<STC_HongBao_Enter_Stage_MSG> callback;

        public HongBaoEnterStageRequest(Action<STC_HongBao_Enter_Stage_MSG> callback)
        {
            CreateGenericMessage(P.Id.CtsHongBaoEnterStage);
            this.callback = callback;
        }

        protected override void BuildResponse(ByteString data, BackReason reason)
        {
            Reply = new HongBaoEnterStageResponse(callback, this, data, reason);
        }

        protected override P.Id STC_Protocol_Id()
        {
            return P.Id.StcHongBaoEnterStage;
        }

        protected override Type STC_Protocol_Type()
        {
            return typeof(STC_HongBao_Enter_Stage_MSG);
        }

        public override bool ShowWaiting()
        {
            return false;
        }

        public override bool NeedReSend()
        {
            return false;
        }
    }

    public class HongBaoEnterStageResponse : ProtocolResponse
    {
        private STC_HongBao_Enter_Stage_MSG replyMsg;
        private Action<STC_HongBao_Enter_Stage_MSG> callback;

        public HongBaoEnterStageResponse(Action<STC_HongBao_Enter_Stage_MSG> callBack, HongBaoEnterStageRequest owner, ByteString initReply, BackReason reason) : base(owner, reason)
        {
            callback = callBack;
            // On failure replyMsg stays null and HandleFailure defers to the base class; in this
            // class the callback is invoked only from HandleSuccess.
            if (!IsSuccessfull) return;
            replyMsg = this.DeserializeData<STC_HongBao_Enter_Stage_MSG>(initReply);
        }

        public override void HandleFailure(BackReason reason)
        {
            base.HandleFailure(reason);
        }

        public override void HandleSuccess()
        {
            if (callback != null)
                callback(replyMsg);
        }
    }
}
