/*
 * Declares a request type with no reply message of its own, along with its plain response. It also
 * carries a Base64 reply string back to the response handler. DecryptResult stores the reply
 * reason and connection flags when it is built. callBack then decodes its argument to bytes and
 * passes them, with those stored values, to ResponseHandler.decrypt.
 */
using System;
using UnityEngine;
using PDef;
using Google.Protobuf;

//消息回复
namespace IxroLia
{

    internal class ReservedRequest : ProtocolRequest
    {
        // Has no message of its own: no reply id or type, and any reply is a plain ReservedResponse.
        protected override P.Id STC_Protocol_Id() { return P.Id.Default; }

        protected override Type STC_Protocol_Type() { return null; }

        protected override void BuildResponse(ByteString data, BackReason reason)
        {
            // Whatever data arrives, the reply carries only the reason.
            Reply = new ReservedResponse(this, reason);
        }
    }

    internal class ReservedResponse : ProtocolResponse
    {
        public ReservedResponse(ProtocolRequest owner, BackReason reason) : base(owner, reason)
        {

        }
    }

    public class ResponseHandler
    {
        public ResponseHandler()
        {
            
        }

        public void decrypt(byte[] byteArray, BackReason replyReason, bool netconn, bool outOfSynch)
        {
          
        }
    }

    public class DecryptResult
    {
        private BackReason replyReason;
        private ResponseHandler handler;
        private bool netconn;
        private bool outOfSynch;
        private short msgId;

        public DecryptResult(ResponseHandler handler, BackReason replyReason, bool netconn, bool outOfSynch)
        {
            this.replyReason = replyReason;
            this.handler = handler;
            this.netconn = netconn;
            this.outOfSynch = outOfSynch;
        }

        public void callBack(string result)
        {
            // Convert.FromBase64String throws FormatException on malformed input, and decrypt is
            // not reached then.
            byte[] byteArray = Convert.FromBase64String(result);
            handler.decrypt(byteArray, replyReason, netconn, outOfSynch);

        }
    }
}
