/*
 * Builds the account login request and routes its reply. Setup copies the user's uuid, timestamp
 * and signature, the network, platform, client version and SDK ids, and the chosen minimum server
 * index into a protobuf message. It then wraps that message as the CtsAccountLogin payload and
 * logs it. When the reply arrives, the base request calls BuildResponse, which gives the raw bytes
 * and reason to a LoginResponse holding the same callback. STC_Protocol_Id and STC_Protocol_Type
 * tell the base which reply id and protobuf type to expect.
 */
using IxroLia;
using Google.Protobuf;
using PAccount;

namespace IxroLia
{
    /// <summary>
    /// 账号登陆消息
    /// </summary>
    class LoginRequest : ProtocolRequest, IHasSetup
    {
        CTS_AccountLogin_MSG mCTS_Login_Msg = new CTS_AccountLogin_MSG();

        /// <summary>
        /// Caller's handler for the login outcome; it is stored here and passed on to the
        /// LoginResponse, which calls it.
        /// </summary>
        private System.Action<STC_AccountLogin_MSG,BackReason> mCallback;
        
        public LoginRequest(System.Action<STC_AccountLogin_MSG, BackReason> callback)
        {
            mCallback = callback;
        }

        /// <summary>
        /// Must run before the request is sent, because the generic message is only created and
        /// given its content here.
        /// </summary>
        public void Setup(DBUser user, int serverMinIndex)
        {
            mCTS_Login_Msg.Uuid = user.Uuid;
            mCTS_Login_Msg.Net = UserInfoUtil.Net;
            mCTS_Login_Msg.Timestamp = user.Timestamp;
            mCTS_Login_Msg.Signature = user.Signature;
            mCTS_Login_Msg.Platform = SDKUtil.Platform;
            mCTS_Login_Msg.Version = UpdateVersion.GetClientVersion();
            mCTS_Login_Msg.Cid = SDKUtil.UpPublicPlatId;
            mCTS_Login_Msg.SdkId = SDKUtil.SdkId;
            mCTS_Login_Msg.MinIndex = serverMinIndex;
            
            CreateGenericMessage(P.Id.CtsAccountLogin);
            SetContent(mCTS_Login_Msg);
            
            // The second group of fields is read back through MessageData after SetContent, so the
            // log shows what the message holds next to what was assigned.
            Logger.Log(string.Format("login request:\nClass data: {0}\nMessage data: {1}\n",
                string.Format("Uuid:{0}, Net:{1}, Timestamp:{2}, Platform:{3}, Version:{4}",
                    mCTS_Login_Msg.Uuid, mCTS_Login_Msg.Net, mCTS_Login_Msg.Timestamp, mCTS_Login_Msg.Platform, mCTS_Login_Msg.Version),
                string.Format("Uuid:{0}, Net:{1}, Timestamp:{2}, Platform:{3}, Version:{4}",
                    MessageData.Uuid, MessageData.Net, MessageData.Timestamp, MessageData.Platform, MessageData.Version)));
        }

        /// <summary>
        /// A login request is never resent automatically.
        /// </summary>
        public override bool NeedReSend()
        {
            return false;
        }

        protected override void BuildResponse(ByteString initReply, BackReason reason)
        {
            Reply = new LoginResponse(mCallback, this, initReply, reason);
        }

        protected override P.Id STC_Protocol_Id()
        {
            return P.Id.StcAccountLogin;
        }

        protected override System.Type STC_Protocol_Type()
        {
            return typeof(STC_AccountLogin_MSG);
        }
    }
}
