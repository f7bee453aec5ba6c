/*
 * Builds the super-login request and pairs it with AccountSuperLoginResponse. The caller's
 * callback takes the ordinary account-login message plus an int reason, so the response converts
 * the super-login reply into that shape.
 */
using System;
using Google.Protobuf;
using PAccount;

namespace IxroLia
{
    public class AccountSuperLoginRequest : ProtocolRequest
    {
        // 别问我为什么不直接回调STC_GameLogin_MSG，我也觉得很浮夸
        // 要不是游戏登陆检查要的，我早就直接回STC_GameLogin_MSG了
        private Action<STC_AccountLogin_MSG,int> callback;


        public AccountSuperLoginRequest(Action<STC_AccountLogin_MSG,int> callback)
        {
            CreateGenericMessage(global::P.Id.CtsAccountSuperLogin);
            this.callback = callback;
        }

        /// <summary>
        /// Receives the raw reply and status; the response object takes over decoding and the
        /// callback.
        /// </summary>
        protected override void BuildResponse(ByteString reply, BackReason code)
        {
            Reply = new AccountSuperLoginResponse(callback, this, reply, code);
        }

        protected override Type STC_Protocol_Type()
        {
            return typeof(STC_AccountSuperLogin_MSG);
        }

        protected override P.Id STC_Protocol_Id()
        {
            return global::P.Id.StcAccountSuperLogin;
        }

    }
}
