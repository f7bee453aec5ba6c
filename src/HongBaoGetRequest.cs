/*
 * Request and response pair for the HongBao get message, sent with a waiting indicator and without
 * resend. The callback takes a BackReason and is reached on both paths: HandleSuccess passes
 * BackReason.OnSuccess after a successful deserialize, and HandleFailure passes the failure
 * reason.
 */
using System;
using Google.Protobuf;
using PHongBao;

namespace IxroLia
{
    public class HongBaoGetRequest : ProtocolRequest
    {
        private Action<STC_HongBao_Get_MSG, BackReason > callback;

        public HongBaoGetRequest(Action<STC_HongBao_Get_MSG, BackReason> callback)
        {
            CreateGenericMessage(P.Id.CtsHongBaoGet);
            this.callback = callback;
        }

        protected override void BuildResponse(ByteString data, BackReason reason)
        {
            Reply = new HongBaoGetResponse(callback, this, data, reason);
        }

        protected override P.Id STC_Protocol_Id()
        {
            return P.Id.StcHongBaoGet;
        }

        protected override Type STC_Protocol_Type()
        {
            return typeof(STC_HongBao_Get_MSG);
        }

        public override bool ShowWaiting()
        {
            return true;
        }

        public override bool NeedReSend()
        {
            return false;
        }
    }

    public class HongBaoGetResponse : ProtocolResponse
    {
        private STC_HongBao_Get_MSG replyMsg;
        private Action<STC_HongBao_Get_MSG, BackReason> callback;

        public HongBaoGetResponse(Action<STC_HongBao_Get_MSG, BackReason> callBack, HongBaoGetRequest owner, ByteString initReply, BackReason reason) : base(owner, reason)
        {
            callback = callBack;
            // When the base reports failure, replyMsg is left null, so HandleFailure hands the
            // callback null together with the failure reason.
            if (!IsSuccessfull) return;
            replyMsg = this.DeserializeData<STC_HongBao_Get_MSG>(initReply);
        }

        public override void HandleFailure(BackReason reason)
        {
            callback(replyMsg, reason);
        }

        public override void HandleSuccess()
        {
            if (callback != null)
                callback(replyMsg, BackReason.OnSuccess);
        }
    }
}
