/*
 * Sends the turntable reward message and returns its decoded reply through a callback. The request
 * names the reply type and id, and BuildResponse builds a TurnTableRewardResponse from the raw
 * bytes. That response decodes the payload only on success. Both the success and the failure
 * handler call the same callback, with the failure path passing a null message.
 */
using PFeatures;

namespace IxroLia
{
public class TurnTableRewardRequest : ProtocolRequest
{
    System.Action<STC_TurntableReward_MSG, BackReason> callback;

    public TurnTableRewardRequest(System.Action<STC_TurntableReward_MSG, BackReason> callback)
    {
        CreateGenericMessage(P.Id.CtsTurntableReward);
        this.callback = callback;
    }

    protected override void BuildResponse(Google.Protobuf.ByteString reply, BackReason code)
    {
        Reply = new TurnTableRewardResponse(callback, this, reply, code);
    }

    protected override System.Type STC_Protocol_Type()
    {
        return typeof(STC_TurntableReward_MSG);
    }

    protected override P.Id STC_Protocol_Id()
    {
        return P.Id.StcTurntableReward;
    }
}

public class TurnTableRewardResponse : ProtocolResponse
{
    System.Action<STC_TurntableReward_MSG, BackReason> callback;
    STC_TurntableReward_MSG replyMsg;

    public TurnTableRewardResponse(System.Action<STC_TurntableReward_MSG, BackReason> callback, TurnTableRewardRequest owner, Google.Protobuf.ByteString initReply, BackReason reason) : base(owner, reason)
    {
        // The callback is stored before the success check, so the failure path can still report.
        this.callback = callback;
        if (!IsSuccessfull)
        {
            return;
        }

        replyMsg = DeserializeData<STC_TurntableReward_MSG>(initReply);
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
