/*
 * Builds the CtsOpenUnion request and declares StcOpenUnion with STC_OpenUnion_MSG as the expected
 * reply. BuildResponse wraps the reply in an OpenUnionResponse that holds the caller's callback.
 */
namespace IxroLia
{
    using System;
    using Google.Protobuf;
    using PUnion;

    public class OpenUnionRequest : ProtocolRequest
    {
        Action<STC_OpenUnion_MSG, BackReason> callback;

        public OpenUnionRequest(Action<STC_OpenUnion_MSG, BackReason> callback): base()
        {
            CreateGenericMessage(P.Id.CtsOpenUnion);
            this.callback = callback;
        }

        protected override void BuildResponse(ByteString reply, BackReason code)
        {
            Reply = new OpenUnionResponse(callback, this, reply, code);
        }

        protected override Type STC_Protocol_Type()
        {
            return typeof(STC_OpenUnion_MSG);
        }

        protected override P.Id STC_Protocol_Id()
        {
            return P.Id.StcOpenUnion;
        }
    }
}
