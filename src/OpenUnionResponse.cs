/*
 * Decodes the STC_OpenUnion_MSG reply and reports it through the callback, with
 * BackReason.OnSuccess on success or with the failure reason. Decoding runs only when
 * IsSuccessfull is true, so a failed reply passes a null message.
 */
using Google.Protobuf;
using PUnion;
using System;

namespace IxroLia
{
    public class OpenUnionResponse : ProtocolResponse
    {
        private Action<STC_OpenUnion_MSG, BackReason> callback;
        private STC_OpenUnion_MSG replyMsg;

        public OpenUnionResponse(Action<STC_OpenUnion_MSG, BackReason> callback,OpenUnionRequest owner, ByteString initReply, BackReason reason) : base(owner, reason)
        {
            this.callback = callback;
            if (!IsSuccessfull)
            {
                return;
            }

            this.replyMsg = (STC_OpenUnion_MSG)this.DeserializeData<STC_OpenUnion_MSG>(initReply);
        }


        public override void HandleSuccess()
        {
            callback(replyMsg, BackReason.OnSuccess);
        }


        public override void HandleFailure(BackReason reason)
        {
            // The callback is called here without a null check as well.
            callback(replyMsg, reason);
        }
    }
}
