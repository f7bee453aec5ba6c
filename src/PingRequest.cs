/*
 * Sends a ping over the game protocol and reports the server's answer. PingRequest creates a
 * CtsPing message and declares StcPing carrying STC_Ping_MSG as the expected reply. BuildResponse
 * wraps the reply data and outcome in a PingResponse, which deserializes the message only on
 * success. The callback then gets the message with status 0 on success or 1 on failure, and the
 * request is never resent.
 */
using System;
using Google.Protobuf;

namespace IxroLia
{
    public class PingRequest : ProtocolRequest
    {
        private Action<PAccount.STC_Ping_MSG, int> callback;

        public PingRequest(Action<PAccount.STC_Ping_MSG, int> callback)
        {
            CreateGenericMessage(P.Id.CtsPing);
            this.callback = callback;
        }

        protected override void BuildResponse(ByteString data, BackReason reason)
        {
            Reply = new PingResponse(callback, this, data, reason);
        }

        protected override P.Id STC_Protocol_Id()
        {
            return P.Id.StcPing;
        }

        protected override Type STC_Protocol_Type()
        {
            return typeof(PAccount.STC_Ping_MSG);
        }

        public override bool NeedReSend()
        {
            return false;
        }

        public override int Priority()
        {
            return 15;
        }
    }

    public class PingResponse : ProtocolResponse
    {
        private PAccount.STC_Ping_MSG replyMsg;
        private Action<PAccount.STC_Ping_MSG, int> callback;

        public PingResponse(Action<PAccount.STC_Ping_MSG, int> callBack, PingRequest owner, ByteString initReply, BackReason reason) : base(owner, reason)
        {
            callback = callBack;
            // On failure replyMsg is never assigned, so HandleFailure passes null with status 1.
            if (!IsSuccessfull)
            {
                return;
            }
            replyMsg = (PAccount.STC_Ping_MSG)DeserializeData<PAccount.STC_Ping_MSG>(initReply);
        }

        public override void HandleFailure(BackReason reason)
        {
            if (callback != null)
            {
                callback(replyMsg, 1);
            }
        }

        public override void HandleSuccess()
        {
            if (callback != null)
            {
                callback(replyMsg, 0);
            }
        }
    }
}
