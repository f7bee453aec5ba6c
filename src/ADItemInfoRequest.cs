/*
 * Request for per-item ad info. The constructor creates the CtsAdItemInfo message and keeps the
 * callback. BuildResponse wraps the reply in an ADItemInfoResponse, which calls that callback. The
 * two overrides give the reply type and id that the base class expects.
 */
using System;
using Google.Protobuf;
using POthers;

namespace IxroLia
{
    public class ADItemInfoRequest : ProtocolRequest
    {
        private Action<POthers.STC_AdItemInfo_MSG, BackReason> callback;
      
        public ADItemInfoRequest(Action<POthers.STC_AdItemInfo_MSG, BackReason> callback)
        {
            CreateGenericMessage(P.Id.CtsAdItemInfo);
            this.callback = callback;
        }
        
        protected override void BuildResponse(ByteString reply, BackReason code)
        {
            Reply = new ADItemInfoResponse(this.callback,this, reply, code);
        }

        protected override Type STC_Protocol_Type()
        {
            return typeof (POthers.STC_AdItemInfo_MSG);
        }

        protected override P.Id STC_Protocol_Id()
        {
            return P.Id.StcAdItemInfo;
        }
    }
}
