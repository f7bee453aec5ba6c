/*
 * Sends mail protocol messages to the server and hands the typed replies back to a caller-supplied
 * callback. A request builds a generic message under its client-to-server id and tells the base
 * class which reply type and reply id it expects. When the reply arrives, the base class calls
 * BuildResponse with the raw bytes and a reason code, and the request wraps them in its matching
 * response. That response decodes the bytes only if the reason marks success. HandleSuccess or
 * HandleFailure then passes the decoded message and the reason to the same callback the request
 * was built with.
 */
using System;

namespace IxroLia
{
    public class MailListRequest : ProtocolRequest
    {
        /// <summary>
        /// Kept only so BuildResponse can pass it on to the response. The request itself never
        /// invokes it.
        /// </summary>
        private System.Action<PMail.STC_MailList_MSG, BackReason> callback;

        public MailListRequest(System.Action<PMail.STC_MailList_MSG, BackReason> callback)
        {
            this.CreateGenericMessage(P.Id.CtsMailList);
            this.callback = callback;
        }

        /// <summary>
        /// Assigning Reply is how the base class gets the response object. The callback captured at
        /// construction travels with it.
        /// </summary>
        protected override void BuildResponse(Google.Protobuf.ByteString reply, BackReason code)
        {
            Reply = new MailListResponse(callback, this, reply, code);
        }

        /// <summary>
        /// The type and the id below must both name the mail-list reply. The base class uses them
        /// to match and decode the incoming message.
        /// </summary>
        protected override Type STC_Protocol_Type()
        {
            return typeof(PMail.STC_MailList_MSG);
        }

        protected override P.Id STC_Protocol_Id()
        {
            return P.Id.StcMailList;
        }
    }

    public class MailListResponse : ProtocolResponse
    {
        private Action<PMail.STC_MailList_MSG, BackReason> callback;
        private PMail.STC_MailList_MSG replyMsg;

        public MailListResponse(Action<PMail.STC_MailList_MSG, BackReason> callback, MailListRequest owner,
             Google.Protobuf.ByteString initReply, BackReason reason) : base(owner, reason)
        {
            this.callback = callback;
            // On a failed reason the bytes are not decoded, so replyMsg stays null. HandleFailure
            // then hands that null to the callback along with the reason.
            if (!IsSuccessfull)
                return;
            replyMsg = (PMail.STC_MailList_MSG)DeserializeData<PMail.STC_MailList_MSG>(initReply);
        }

        public override void HandleSuccess()
        {
            callback.Invoke(replyMsg, BackReason.OnSuccess);
        }

        public override void HandleFailure(BackReason reason)
        {
            // The callback gets replyMsg even on failure. It is null whenever construction skipped
            // decoding, so callers must check the reason before reading the message.
            callback.Invoke(replyMsg, reason);
        }
    }

    public class MailOneKeyRequest : ProtocolRequest
    {
        private System.Action<PMail.STC_Mail_Onekey_MSG, BackReason> callback;

        public MailOneKeyRequest(System.Action<PMail.STC_Mail_Onekey_MSG, BackReason> callback)
        {
            this.CreateGenericMessage(P.Id.CtsMailOnekey);
            this.callback = callback;
        }

        protected override void BuildResponse(Google.Protobuf.ByteString reply, BackReason code)
        {
            Reply = new MailOneKeyResponse(callback, this, reply, code);
        }

        protected override Type STC_Protocol_Type()
        {
            return typeof(PMail.STC_Mail_Onekey_MSG);
        }

        protected override P.Id STC_Protocol_Id()
        {
            return P.Id.StcMailOnekey;
        }

        /// <summary>
        /// Returning true makes the base class show its waiting indicator while this request is in
        /// flight. MailListRequest does not override this.
        /// </summary>
        public override bool ShowWaiting()
        {
            return true;
        }
    }

    public class MailOneKeyResponse : ProtocolResponse
    {
        private Action<PMail.STC_Mail_Onekey_MSG, BackReason> callback;
        private PMail.STC_Mail_Onekey_MSG replyMsg;

        public MailOneKeyResponse(Action<PMail.STC_Mail_Onekey_MSG, BackReason> callback, MailOneKeyRequest owner,
             Google.Protobuf.ByteString initReply, BackReason reason) : base(owner, reason)
        {
            this.callback = callback;
            // Same rule as MailListResponse: decode only on success, otherwise pass null with the
            // failure reason.
            if (!IsSuccessfull)
                return;
            replyMsg = (PMail.STC_Mail_Onekey_MSG)DeserializeData<PMail.STC_Mail_Onekey_MSG>(initReply);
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

    public class MailPickRequest : ProtocolRequest
    {
        private System.Action<PMail.STC_Mail_Pick_MSG, BackReason> callback;

        public MailPickRequest(System.Action<PMail.STC_Mail_Pick_MSG, BackReason> callback)
        {
            this.CreateGenericMessage(P.Id.CtsMailPick);
            this.callback = callback;
        }

        protected override void BuildResponse(Google.Protobuf.ByteString reply, BackReason code)
        {
            Reply = new MailPickResponse(callback, this, reply, code);
        }

        protected override Type STC_Protocol_Type()
        {
            return typeof(PMail.STC_Mail_Pick_MSG);
        }

        protected override P.Id STC_Protocol_Id()
        {
            return P.Id.StcMailPick;
        }

        public override bool ShowWaiting()
        {
            return true;
        }
    }
}
