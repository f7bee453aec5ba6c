/*
 * Delivers the union member list reply to the caller on both success and failure. The constructor
 * decodes the bytes only when the base reports success, so on failure the callback receives a null
 * message together with the failure reason.
 */
using Google.Protobuf;
using PUnion;
using System;

namespace IxroLia
{
    public class OpenUnionMemberListResponse : ProtocolResponse
    {
        private Action<STC_OpenUnionMemberList_MSG, BackReason> callback;
        private STC_OpenUnionMemberList_MSG replyMsg;

        public OpenUnionMemberListResponse(Action<STC_OpenUnionMemberList_MSG, BackReason> callback, OpenUnionMemberListRequest owner, ByteString initReply, BackReason reason) : base(owner, reason)
        {
            this.callback = callback;

            if (!IsSuccessfull)
            {
                return;
            }

            this.replyMsg = (STC_OpenUnionMemberList_MSG)this.DeserializeData<STC_OpenUnionMemberList_MSG>(initReply);
        }


        public override void HandleSuccess()
        {
            // The callback is invoked without a null check, so each request needs a non-null
            // callback.
            callback(replyMsg, BackReason.OnSuccess);
        }


        public override void HandleFailure(BackReason reason)
        {            
            callback(replyMsg, reason);
        }
    }
}
