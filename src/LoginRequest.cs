/*
 * Builds the account login request and wraps its reply in a LoginResponse with the caller's
 * callback, expecting the reply as STC_AccountLogin_MSG.
 */
using System;
using Google.Protobuf;

namespace IxroLia
{
    public class LoginRequest : ProtocolRequest
    {
        private System.Action<PAccount.STC_AccountLogin_MSG, BackReason> callback;
        
        public LoginRequest(System.Action<PAccount.STC_AccountLogin_MSG, BackReason> callback)
        {
            // 请求消息的ID
            CreateGenericMessage(P.Id.CtsAccountLogin);
            this.callback = callback;
        }

        protected override void BuildResponse(ByteString reply, BackReason code)
        {
            // 根据构建出的回复消息构建回复对象
            Reply = new LoginResponse(callback, this, reply, code);
        }

        protected override Type STC_Protocol_Type()
        {
            return typeof(PAccount.STC_AccountLogin_MSG);
        }

        protected override P.Id STC_Protocol_Id()
        {
            return P.Id.StcAccountLogin;
        }

        /// <summary>
        /// Login uses priority 0 and, through the next two overrides, is not resent and not merged
        /// with other requests.
        /// </summary>
        public override int Priority()
        {
            return 0;
        }

        public override bool NeedReSend()
        {
            return false;
        }

        public override bool NoMerge()
        {
            return true;
        }
    }
}
