/*
 * Turns the login reply into an outcome for the caller. The constructor decodes the protobuf body
 * only when the base reports success. HandleSuccess then uses the server error code to choose
 * between a completed login, a switched account, an SDK token refresh, or a generic failure.
 * Success paths give the token, user id, archive version and name to DBManager and mark DBCache as
 * logged in. Failure paths substitute a placeholder reply when none was decoded. Both paths clear
 * MsgSender.LoginInProgress and invoke the caller's callback with the reply and a BackReason.
 */
using Google.Protobuf;
using PAccount;
using UnityEngine;

namespace IxroLia
{
    class LoginResponse : ProtocolResponse
    {
        System.Action<STC_AccountLogin_MSG, BackReason> callback;
        STC_AccountLogin_MSG replyMsg;

        public LoginResponse(System.Action<STC_AccountLogin_MSG, BackReason> callback, LoginRequest owner, ByteString initReply, BackReason reason)
            : base(owner, reason)
        {
            this.callback = callback;

            // On a failed result replyMsg stays null here, and HandleFailure later replaces it
            // with a placeholder.
            if (!IsSuccessfull)
                return;

            replyMsg = DeserializeData<STC_AccountLogin_MSG>(initReply);
        }

        public override void HandleFailure(BackReason reason)
        {
            Logger.Log("LoginResponse HandleFailure: " + reason);

            // 设置登陆标记
            MsgSender.LoginInProgress = false;

            //错误信息
            if ( replyMsg == null )
            {
                replyMsg = new STC_AccountLogin_MSG();
                replyMsg.Token = "0";
                replyMsg.Timestamp = 0;
            }

            Logger.Log(string.Format("login failure, timestamp:{0}", replyMsg.Timestamp));

            if (callback != null)
                callback(replyMsg, reason);
        }

        void OnLoginSuccess(BackReason backReason)
        {
            // The database layer must get the token and user id before the callback runs, since
            // the callback may read them.
            DBManager.Inst.OnLoginSuccess(replyMsg.Token, replyMsg.UserId, replyMsg.Archversion, replyMsg.Name);
            DBCache.Inst.IsLogin = true;
            if (callback != null)
                callback(replyMsg, backReason);
        }

        public override void HandleSuccess()
        {
            Logger.Log("LoginResponse handlesuccess!!");
            // 设置登陆标记
            MsgSender.LoginInProgress = false;

            if (replyMsg != null && replyMsg.ErrorCode == 0)
            {
                Logger.Log(string.Format("login success, timestamp:{0}", replyMsg.Timestamp));

                OnLoginSuccess(BackReason.OnSuccess);
            }
            else if (replyMsg != null && replyMsg.ErrorCode == 1178)//重新登录 1178 重复登录 已经抛弃掉
            {
                Logger.Log(string.Format("login success, timestamp:{0}", replyMsg.Timestamp));

                OnLoginSuccess(BackReason.SwitchAccount);
            }
            else
            {
                bool sdkTest = false;//强制sdk 登陆异常
                sdkTest = true;
                // sdkTest is set true just above, so this branch depends only on error code 1005.
                // It marks an SDK login as in progress, asks the SDK plugin to refresh its token,
                // and fails with OnBadToken.
                if (sdkTest && replyMsg != null && replyMsg.ErrorCode == 1005)
                {
                    Debug.LogError("sdkTest == " + PackagedErrorCode.LOGIN_ERROR_3_toString());
                    SDKData.Instance.sdkLogining = true;
                    PluginUser.getInstance().refreshToken();
                    HandleFailure(BackReason.OnBadToken);
                }
                else
                {
                    Debug.LogError("get  a Unknown  fail: " + (replyMsg != null ? replyMsg.ErrorCode.ToString() : "null"));
                    if (replyMsg == null)
                    {
                        Debug.LogError("replyMsg is null");
                    }
                    HandleFailure(BackReason.OnUnknow);
                }
                
            }
            // These steps run after every branch, including failures routed through HandleFailure,
            // so HeartPing starts and the login is logged even when the server rejected the login.
            TimeUtil.SetTimeZoneOff(replyMsg.TimeZoneRawOffset);
            SingletonBase<HeartPing>.Instance.Start();

            SDKLogUtil.getInstance().LogLogin();
        }
    }
}
