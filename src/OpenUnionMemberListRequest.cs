/*
 * Builds the CtsOpenUnionMemberList request and declares StcOpenUnionMemberList with
 * STC_OpenUnionMemberList_MSG as the expected reply. The reply bytes and result code go to an
 * OpenUnionMemberListResponse together with the caller's callback.
 */
namespace IxroLia
{
    using System;
    using Google.Protobuf;
    using PUnion;

    public class OpenUnionMemberListRequest: ProtocolRequest
    {
        Action<STC_OpenUnionMemberList_MSG, BackReason> callback;

        public OpenUnionMemberListRequest(Action<STC_OpenUnionMemberList_MSG, BackReason> callback) : base()
        {
            CreateGenericMessage(P.Id.CtsOpenUnionMemberList);
            this.callback = callback;
        }


        protected override void BuildResponse(ByteString reply, BackReason code)
        {
            Reply = new OpenUnionMemberListResponse(callback, this, reply, code);
        }


        protected override Type STC_Protocol_Type()
        {
            return typeof(STC_OpenUnionMemberList_MSG);
        }

        protected override P.Id STC_Protocol_Id()
        {
            return P.Id.StcOpenUnionMemberList;
        }


    }
}
