/*
 * Request and response pair for the HongBao YuE message. The constructor builds the outgoing
 * message and keeps the callback, and BuildResponse passes that callback to a new response, which
 * deserializes an STC_HongBao_Get_YuE_MSG only when the base reports success. The request shows no
 * waiting indicator and is not resent.
 */
using System;
using Google.Protobuf;
using PHongBao;

namespace IxroLia
{
    public class HongBaoGetYuERequest : ProtocolRequest
    {
        private Action<STC_HongBao_Get_YuE_MSG> callback;

        public HongBaoGetYuERequest(Action<STC_HongBao_Get_YuE_MSG> callback)
        {
            CreateGenericMessage(P.Id.CtsHongBaoGetYuE);
            this.callback = callback;
        }

        protected override void BuildResponse(ByteString data, BackReason reason)
        {
            Reply = new HongBaoGetYuEResponse(callback, this, data, reason);
        }

        protected override P.Id STC_Protocol_Id()
        {
            return P.Id.StcHongBaoGetYuE;
        }

        protected override Type STC_Protocol_Type()
        {
            return typeof(STC_HongBao_Get_YuE_MSG);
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

    public class HongBaoGetYuEResponse : ProtocolResponse
    {
        private STC_HongBao_Get_YuE_MSG replyMsg;
        private Action<STC_HongBao_Get_YuE_MSG> callback;

        public HongBaoGetYuEResponse(Action<STC_HongBao_Get_YuE_MSG> callBack, HongBaoGetYuERequest owner, ByteString initReply, BackReason reason) : base(owner, reason)
        {
            callback = callBack;
            // On failure replyMsg stays null and HandleFailure defers to the base class, so this
            // class calls the callback only from HandleSuccess.
            if (!IsSuccessfull) return;
            replyMsg = this.DeserializeData<STC_HongBao_Get_YuE_MSG>(initReply);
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
