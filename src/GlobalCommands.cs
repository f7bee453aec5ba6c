using System;
using Google.Protobuf;
using PAccount;

namespace IxroLia
{

    /// <summary>
    /// Requests guild server info; the reply type and id below must stay paired with
    /// CtsUnionServerInfo.
    /// </summary>
    public class UnionServerInfoRequest : ProtocolRequest
    {
        private Action<STC_UnionServer_Info_MSG, BackReason> callback;

        public UnionServerInfoRequest(Action<STC_UnionServer_Info_MSG, BackReason> callback)
        {
            CreateGenericMessage(P.Id.CtsUnionServerInfo);
            this.callback = callback;
        }

        protected override void BuildResponse(ByteString reply, BackReason code)
        {
            Reply = new UnionServerInfoResponse(this.callback, this, reply, code);
        }

        protected override Type STC_Protocol_Type()
        {
            return typeof(STC_UnionServer_Info_MSG);
        }

        protected override P.Id STC_Protocol_Id()
        {
            return P.Id.StcUnionServerInfo;
        }

        /// <summary>
        /// Returning true opts this request out of merging, so each call is sent on its own even if
        /// an identical one is already pending.
        /// </summary>
        public override bool NoMerge()
        {
            return true;
        }

    }

    public class UnionServerInfoResponse : ProtocolResponse
    {
        private Action<STC_UnionServer_Info_MSG, BackReason> callback;
        private STC_UnionServer_Info_MSG replyMsg = null;

        public UnionServerInfoResponse(Action<STC_UnionServer_Info_MSG, BackReason> callback,
            UnionServerInfoRequest owner, ByteString initReply, BackReason reason) : base(owner, reason)
        {
            this.callback = callback;

            // Nothing is decoded on failure, so callbacks get a null message with the failure
            // reason.
            if (!IsSuccessfull)
            {
                return;
            }
            replyMsg = (STC_UnionServer_Info_MSG)this.DeserializeData<STC_UnionServer_Info_MSG>(initReply);
        }

        public override void HandleSuccess()
        {
            this.callback(replyMsg, BackReason.OnSuccess);
        }

        public override void HandleFailure(BackReason reason)
        {
            this.callback(replyMsg, reason);
        }
    }
}
