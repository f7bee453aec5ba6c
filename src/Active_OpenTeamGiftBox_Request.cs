/*
 * Sends CtsUnionBoxGetConf and expects STC_UnionBox_Get_Conf_MSG under StcUnionBoxGetConf; the
 * response object relays the decoded message to the callback. ShowWaiting is not overridden, so
 * the base class default applies.
 */
using System;
using Google.Protobuf;
using PUnion;

namespace IxroLia
{
    public class Active_OpenTeamGiftBox_Request : ProtocolRequest
    {
        private Action<STC_UnionBox_Get_Conf_MSG, BackReason> callback;

        public Active_OpenTeamGiftBox_Request(Action<STC_UnionBox_Get_Conf_MSG, BackReason> callback)
        {
            CreateGenericMessage(P.Id.CtsUnionBoxGetConf);
            this.callback = callback;
        }

        protected override void BuildResponse(ByteString reply, BackReason code)
        {
            Reply = new Active_OpenTeamGiftBox_Response(callback, this, reply, code);
        }

        protected override Type STC_Protocol_Type()
        {
            return typeof(STC_UnionBox_Get_Conf_MSG);
        }

        protected override P.Id STC_Protocol_Id()
        {
            return global::P.Id.StcUnionBoxGetConf;
        }
    }
}
