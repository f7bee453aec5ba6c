/*
 * Wraps the StcUnionBoxGetConf reply. The message is decoded only when the base reports success.
 * Both handlers invoke the callback: success with OnSuccess, and failure with its reason and a
 * message that is null if decoding was skipped.
 */
using System;
using Google.Protobuf;
using PUnion;

namespace IxroLia
{
    public class Active_OpenTeamGiftBox_Response : ProtocolResponse
    {
        private Action<STC_UnionBox_Get_Conf_MSG, BackReason> callback;
        private STC_UnionBox_Get_Conf_MSG replyMsg;

        public Active_OpenTeamGiftBox_Response(Action<STC_UnionBox_Get_Conf_MSG, BackReason> callback, Active_OpenTeamGiftBox_Request owner, ByteString initReply, BackReason reason) : base(owner, reason)
        {
            this.callback = callback;
            if (!IsSuccessfull)
                return;

            replyMsg = DeserializeData<STC_UnionBox_Get_Conf_MSG>(initReply);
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
