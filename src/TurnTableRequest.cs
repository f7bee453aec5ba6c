/*
 * Sends the turntable data message and delivers the decoded reply to a callback, such as
 * TurntableActData.OnTurnTableResponse. BuildResponse wraps the raw reply in a TurnTableResponse.
 * That response decodes it only when the call succeeded, and then calls back with the message, or
 * with null on failure.
 */
using PFeatures;

namespace IxroLia
{
public class TurnTableRequest : ProtocolRequest
{
    System.Action<STC_Turntable_MSG, BackReason> callback;

    public TurnTableRequest(System.Action<STC_Turntable_MSG, BackReason> callback)
    {
        CreateGenericMessage(P.Id.CtsTurntable);
        this.callback = callback;
    }

    protected override void BuildResponse(Google.Protobuf.ByteString reply, BackReason code)
    {
        Reply = new TurnTableResponse(callback, this, reply, code);
    }

    protected override System.Type STC_Protocol_Type()
    {
        return typeof(STC_Turntable_MSG);
    }

    protected override P.Id STC_Protocol_Id()
    {
        return P.Id.StcTurntable;
    }
}

public class TurnTableResponse : ProtocolResponse
{
    System.Action<STC_Turntable_MSG, BackReason> callback;
    STC_Turntable_MSG replyMsg;

    public TurnTableResponse(System.Action<STC_Turntable_MSG, BackReason> callback, TurnTableRequest owner, Google.Protobuf.ByteString initReply, BackReason reason) : base(owner, reason)
    {
        this.callback = callback;
        // Nothing is decoded unless the call succeeded, which is why the callback must handle a
        // null message.
        if (!IsSuccessfull)
        {
            return;
        }

        replyMsg = DeserializeData<STC_Turntable_MSG>(initReply);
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
