/*
 * Defines the request and response for the action protocol message. The request builds a generic
 * message with the CtsAction id. When the reply comes back, the request wraps it in a response
 * that decodes the payload and passes it to the caller's callback. The callback sees success only
 * when the decoded message has error code 0; every other outcome goes through HandleFailure.
 */
using UnityEngine;
using IxroLia;
using System;
using PAction;
using P;
using Google.Protobuf;

namespace IxroLia
{
public class GameLogRequest : ProtocolRequest
{
    private System.Action<STC_Action_MSG, BackReason> callback;

    public GameLogRequest(System.Action<STC_Action_MSG, BackReason> callback)
    {
        CreateGenericMessage(P.Id.CtsAction);
        this.callback = callback;
    }
    protected override void BuildResponse(ByteString reply, BackReason code)
    {
        this.Reply = new GameLogResponse(callback, this, reply, code);
    }

    protected override System.Type STC_Protocol_Type()
    {
        return typeof(STC_Action_MSG);
    }

    protected override P.Id STC_Protocol_Id()
    {
        return P.Id.CtsAction;
    }

    /// <summary>
    /// Every instance of this request reports priority 1 and NoMerge true.
    /// </summary>
    public override int Priority()
    {
        return 1;
    }
    public override bool NoMerge()
    {
        return true;
    }
}

internal class GameLogResponse : ProtocolResponse
{
    private STC_Action_MSG replyMsg;
    private System.Action<STC_Action_MSG, BackReason> callback;

    public GameLogResponse(System.Action<STC_Action_MSG, BackReason> callback, GameLogRequest owner, ByteString initReply, BackReason reason) : base(owner, reason)
    {
        this.callback = callback;
        // With a failed reason the payload is not decoded, and replyMsg stays null.
        if (!IsSuccessfull)
        {
            return;
        }
        replyMsg = DeserializeData<STC_Action_MSG>(initReply);
    }
    public override void HandleFailure(BackReason reason)
    {
        Logger.Log("GameLogResponse HandleFailure: " + reason.ToString());
        // A null reply is replaced by an empty message with ErrorCode and MaxSeq set to 0, so the
        // callback never receives null. Callers must therefore check the reason, because ErrorCode
        // 0 here does not mean success.
        if (replyMsg == null)
        {
            replyMsg = new STC_Action_MSG();
            replyMsg.ErrorCode = 0;
            replyMsg.MaxSeq = 0;
        }
        
        Logger.Log(string.Format("GameLogResponse failure,ErrorCode:{0}, MaxSeq:{1}", replyMsg.ErrorCode, replyMsg.MaxSeq));
        if (callback != null)
        {
            callback(replyMsg, reason);
        }
    }

    void OnGameLogSuccess(BackReason backReason)
    {
        if (this.callback != null)
        {
            callback(replyMsg, backReason);
        }
    }
    
    public override void HandleSuccess()
    {
        Logger.Log("GameLogResponse handlesuccess!!");

        // 返回数据正确
        if (replyMsg != null && replyMsg.ErrorCode == 0)
        {
            // 请求成功
            Logger.Log(string.Format("GameLogResponse success,ErrorCode:{0}, MaxSeq:{1}", replyMsg.ErrorCode, replyMsg.MaxSeq));
            // Success needs both a decoded reply and ErrorCode 0. A reply with any other code goes
            // to HandleFailure with reason ErrorLog and keeps its own code.
            OnGameLogSuccess(BackReason.OnSuccess);
        }
        else
        {
            // 逻辑服务器报错
            HandleFailure(BackReason.ErrorLog);
        }
    }
}

}
