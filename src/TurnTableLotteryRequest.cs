/*
 * Sends the lottery message and routes its reply back through a callback. The request keeps the
 * callback and names the expected reply type and id. When a reply comes, BuildResponse wraps it in
 * a TurnTableLotteryResponse. That response decodes the payload only on success and then passes
 * it, or null on failure, to the callback with the reason.
 */
using PFeatures;
using UnityEngine;

namespace IxroLia
{
public class TurnTableLotteryRequest : ProtocolRequest
{
    System.Action<STC_Lottery_MSG, BackReason> callback;
    
    public TurnTableLotteryRequest(System.Action<STC_Lottery_MSG, BackReason> callback)
    {
        CreateGenericMessage(P.Id.CtsLottery);
        this.callback = callback;
    }

    protected override void BuildResponse(Google.Protobuf.ByteString reply, BackReason code)
    {
         Reply = new TurnTableLotteryResponse(callback, this, reply, code);
    }

    protected override System.Type STC_Protocol_Type()
    {
        return typeof(STC_Lottery_MSG);
    }

    protected override P.Id STC_Protocol_Id()
    {
        return P.Id.StcLottery;
    }
}


public class TurnTableLotteryResponse : ProtocolResponse
{
    System.Action<STC_Lottery_MSG, BackReason> callback;
    STC_Lottery_MSG replyMsg;

    public TurnTableLotteryResponse(System.Action<STC_Lottery_MSG, BackReason> callback, TurnTableLotteryRequest owner, Google.Protobuf.ByteString initReply, BackReason reason) : base(owner, reason)
    {
        this.callback = callback;
        // On failure the payload is not decoded, so replyMsg stays null and HandleFailure passes
        // null to the callback.
        if (!IsSuccessfull)
        {
            return;
        }

        replyMsg = DeserializeData<STC_Lottery_MSG>(initReply);
    }

    public override void HandleSuccess()
    {
        callback(replyMsg, BackReason.OnSuccess);
    }

    public override void HandleFailure(BackReason reason)
    {
        callback(replyMsg, reason);
    }
}
}
