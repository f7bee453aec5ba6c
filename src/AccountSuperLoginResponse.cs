/*
 * Handles the super-login reply. The constructor decodes STC_AccountSuperLogin_MSG only on
 * success. HandleSuccess copies its fields into an STC_AccountLogin_MSG. When ErrorCode is 0 it
 * stores the user id, token and save version in the cached user, marks the session logged in and
 * rebuilds the local database; otherwise it falls into HandleFailure. Both paths clear
 * MsgSender.LoginInProgress, and the failure path gives the callback a login message plus the
 * reason as an int.
 */
using System;
using Google.Protobuf;
using P;
using PAccount;
using UnityEngine;


namespace IxroLia
{
    public class AccountSuperLoginResponse : ProtocolResponse
    {
        private Action<STC_AccountLogin_MSG,int> callback;
        private STC_AccountSuperLogin_MSG replyMsg;
        private STC_AccountLogin_MSG newReplyMsg;

        private Action<STC_AccountSuperLogin_MSG, BackReason> callback1;
        private AccountSuperLoginRequest accountSuperLoginRequest;
        ByteString reply;
        int code;

        public AccountSuperLoginResponse(Action<STC_AccountLogin_MSG,int> callback, AccountSuperLoginRequest owner, ByteString initReply, BackReason reason) : base(owner, reason)
        {
            this.callback = callback;
            if (!IsSuccessfull)
                return;

            replyMsg = DeserializeData<STC_AccountSuperLogin_MSG>(initReply);
        }


        public override void HandleFailure(BackReason reason)
        {
            Logger.Log("LoginResponse HandleFailure!!");
            MsgSender.LoginInProgress = false;
            if (replyMsg == null)
            {
                replyMsg = new STC_AccountSuperLogin_MSG();
                replyMsg.Token = "0";
                replyMsg.Timestamp = 0;
            }
            Logger.Log(string.Format("login failure,token:{0}, timestamp:{1}", replyMsg.Token, replyMsg.Timestamp));
            // Copies the six fields that the caller's login message shares with the super-login
            // reply.
            STC_AccountLogin_MSG replyMsgTmp = new STC_AccountLogin_MSG();
            replyMsgTmp.ErrorCode = replyMsg.ErrorCode;
            replyMsgTmp.Token = replyMsg.Token;
            replyMsgTmp.UserId = replyMsg.UserId;
            replyMsgTmp.Timestamp = replyMsg.Timestamp;
            replyMsgTmp.NewNotice = replyMsg.NewNotice;
            replyMsgTmp.Archversion = replyMsg.Archversion;
            if (callback != null)
                callback(replyMsgTmp, (int)reason);
        }

        public override void HandleSuccess()
        {
            Logger.Log("LoginResponse handlesuccess!!");
            MsgSender.LoginInProgress = false;
            if (replyMsg != null)
            {
                newReplyMsg = new STC_AccountLogin_MSG();
                newReplyMsg.ErrorCode = replyMsg.ErrorCode;
                newReplyMsg.Token = replyMsg.Token;
                newReplyMsg.UserId = replyMsg.UserId;
                newReplyMsg.Timestamp = replyMsg.Timestamp;
                newReplyMsg.NewNotice = replyMsg.NewNotice;
                newReplyMsg.Archversion = replyMsg.Archversion;
            }
            else
            {
                newReplyMsg = null;
            }

            // A null reply or a nonzero ErrorCode is treated as a failure with
            // BackReason.OnUnknow, so in that case the callback fires from HandleFailure.
            if (newReplyMsg != null && newReplyMsg.ErrorCode == 0)
            {
                var user = DBCache.Inst.user;
                var dict = new System.Collections.Generic.Dictionary<string, string>();
                dict.Add("ErrorCode", 1178.ToString()); 
                dict.Add("ErrorInfo", PackagedErrorCode.SWITCH_ACCOUNT_toString());
                dict.Add("UserId", newReplyMsg.UserId);
                dict.Add("GameId", SDKData.Instance.SDKUserId);
                dict.Add("Token", newReplyMsg.Token);
                user.UserId = newReplyMsg.UserId;
                user.Token = newReplyMsg.Token;
                user.GameId = "1";
                user.Archversion = newReplyMsg.Archversion;

                DBCache.Inst.IsLogin = true;
                //clear cache
                DBHelper.Inst.DropAllTable(false);
                DBManager.Inst.InitDBAll(false);
            }
            else
            {
                HandleFailure(BackReason.OnUnknow);
            }

            // Runs after either branch: applies the server's time-zone offset from the reply and
            // starts the heartbeat.
            TimeUtil.SetTimeZoneOff(replyMsg.TimeZoneRawOffset);
            SingletonBase<HeartPing>.Instance.Start();
        }




        void ExecuteOriginalCommands(bool restore)
        {
        }
    }
}
