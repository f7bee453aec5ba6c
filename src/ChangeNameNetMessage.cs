/*
 * Handles the change-name exchange with the server. The request builds an outgoing CtsChangeName
 * message and keeps the caller's callback. When a reply arrives, BuildResponse passes that
 * callback, the raw bytes and the result code to a ChangeNameResponse. That response decodes the
 * bytes as STC_ChangeName_MSG only on success, then forwards the message and a reason to the
 * callback.
 */
using System;
using Google.Protobuf;
using UnityEngine;

namespace IxroLia
{
    internal class ChangeNameRequest:ProtocolRequest
    {
        private Action<PAccount.STC_ChangeName_MSG, BackReason> callback;

        public ChangeNameRequest(Action<PAccount.STC_ChangeName_MSG, BackReason> callback)
        {
            CreateGenericMessage(P.Id.CtsChangeName);
            this.callback = callback;
        }
        protected override void BuildResponse(ByteString reply, BackReason code)
        {
            Reply = new ChangeNameResponse(callback, this,reply, code);
        }

        /// <summary>
        /// Together with STC_Protocol_Type, this tells the base request which reply id and message
        /// type to match.
        /// </summary>
        protected override P.Id STC_Protocol_Id()
        {
            return P.Id.StcChangeName;
        }

        protected override Type STC_Protocol_Type()
        {
            return typeof(PAccount.STC_ChangeName_MSG);
        }
    }
    internal class ChangeNameResponse:ProtocolResponse
    {
        Action<PAccount.STC_ChangeName_MSG,BackReason> callback;
        private PAccount.STC_ChangeName_MSG replyMsg;

        public ChangeNameResponse(Action<PAccount.STC_ChangeName_MSG,BackReason> callback, ChangeNameRequest owner, ByteString initReply, BackReason reason):base(owner, reason)
        {
            this.callback = callback;

            // On failure the bytes are never decoded, so replyMsg stays null and HandleFailure
            // gives the callback null along with the reason.
            if (!IsSuccessfull)
            {
                return;
            }

            replyMsg = DeserializeData<PAccount.STC_ChangeName_MSG>(initReply);
        }

        public override void HandleFailure(BackReason reason)
        {
            if (callback!=null)
            {
                callback(replyMsg,reason);
            }
        }

        public override void HandleSuccess()
        {
            if (callback!=null)
            {
                callback(replyMsg,BackReason.OnSuccess);
            }
        }
    }
}
