/*
 * Wraps the user-live confirm message. The constructor creates the outgoing message and keeps the
 * callback, BuildResponse hands the raw reply and result code to LiveConfirmResponse, and the two
 * protocol overrides name the reply type and id this request expects.
 */
using System;
using Google.Protobuf;

namespace IxroLia
{
    public class LiveConfirmRequest : ProtocolRequest
    {
        private System.Action<PUnion.STC_UserLive_Confirm_MSG, BackReason> callback;

        public LiveConfirmRequest(System.Action<PUnion.STC_UserLive_Confirm_MSG, BackReason> callback)
        {
            CreateGenericMessage(P.Id.CtsUserLiveConfirm);
            this.callback = callback;
        }

        protected override void BuildResponse(ByteString reply, BackReason code)
        {
            Reply = new LiveConfirmResponse(callback, this, reply, code);
        }

        protected override Type STC_Protocol_Type()
        {
            return typeof(PUnion.STC_UserLive_Confirm_MSG);
        }

        protected override P.Id STC_Protocol_Id()
        {
            return P.Id.StcUserLiveConfirm;
        }

        /// <summary>
        /// Returns true, whereas LiveInitRequest leaves ShowWaiting to the base class.
        /// </summary>
        public override bool ShowWaiting()
        {
            return true;
        }
    }
}
