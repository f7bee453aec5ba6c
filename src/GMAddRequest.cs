/*
 * Defines the GM command request and its response. The request creates the outgoing message and
 * stores the caller's callback. Its overrides name the reply type and id, and BuildResponse wraps
 * the raw reply in a GMAddResponse. The response deserializes the payload only on success and
 * forwards the result to the same callback.
 */
using System;
using Google.Protobuf;
using PAccount;
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
    public class GMAddRequest : ProtocolRequest
    {
        private Action<STC_GM_MSG, BackReason> callback;
        public GMAddRequest(Action<STC_GM_MSG, BackReason> callback)
        {
            CreateGenericMessage(P.Id.CtsGm);
            this.callback = callback;
        }

        protected override void BuildResponse(ByteString reply, BackReason code)
        {
            Reply = new GMAddResponse(callback, this, reply, code);
        }

        protected override Type STC_Protocol_Type()
        {
            return typeof(STC_GM_MSG);
        }

        protected override P.Id STC_Protocol_Id()
        {
            return P.Id.StcGm;
        }
    }

    /// <summary>
    /// GM加金币和钻石返回
    /// </summary>
    public class GMAddResponse : ProtocolResponse
    {
        private Action<STC_GM_MSG, BackReason> callback;
        private STC_GM_MSG replyMsg = null;

        public GMAddResponse(Action<STC_GM_MSG, BackReason> callback, GMAddRequest owner, Google.Protobuf.ByteString initReply, BackReason reason) : base(owner, reason)
        {
            this.callback = callback;
            // On failure the reply stays null, so HandleFailure passes null with the reason;
            // callbacks must check the reason before touching the message.
            if (!IsSuccessfull)
            {
                return;
            }

            replyMsg = (STC_GM_MSG)DeserializeData<STC_GM_MSG>(initReply);
        }

        public override void HandleSuccess()
        {
            callback(replyMsg, BackReason.OnSuccess);
        }

        public override void HandleFailure(BackReason reason)
        {
            callback(replyMsg, reason);
        }
    }
}
