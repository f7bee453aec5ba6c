using System;
using Google.Protobuf;
using PUnion;

namespace IxroLia{
/// <summary>
/// Sends the guild battle request and routes the matching server reply, decoded as
/// STC_UnionBattle_MSG, to the callback given at construction.
/// </summary>
public class UnionBattleRequest : ProtocolRequest
{
    private Action<STC_UnionBattle_MSG, BackReason> callback;

    public UnionBattleRequest(Action<STC_UnionBattle_MSG, BackReason> callback)
    {
        CreateGenericMessage(P.Id.CtsUnionBattle);
        this.callback = callback;
    }

    protected override void BuildResponse(ByteString reply, BackReason code)
    {
        Reply = new UnionBattleResponse(this.callback, this, reply, code);
    }

    protected override Type STC_Protocol_Type()
    {
        return typeof(STC_UnionBattle_MSG);
    }

    protected override P.Id STC_Protocol_Id()
    {
        return P.Id.StcUnionBattle;
    }
}

public class UnionBattleResponse : ProtocolResponse
{
    private Action<STC_UnionBattle_MSG, BackReason> callback;
    private STC_UnionBattle_MSG replyMsg = null;

    public UnionBattleResponse(Action<STC_UnionBattle_MSG, BackReason> callback,
        UnionBattleRequest owner, ByteString initReply, BackReason reason) : base(owner, reason)
    {
        this.callback = callback;

        // On a failed reply the body is not decoded, so replyMsg stays null and HandleFailure
        // passes null to the callback.
        if (!IsSuccessfull)
        {
            return;
        }
        replyMsg = (STC_UnionBattle_MSG)this.DeserializeData<STC_UnionBattle_MSG>(initReply);
    }

    /// <summary>
    /// The callback always receives OnSuccess here, not the reason the response was built with.
    /// </summary>
    public override void HandleSuccess()
    {
        this.callback(replyMsg, BackReason.OnSuccess);
    }

    public override void HandleFailure(BackReason reason)
    {
        this.callback(replyMsg, reason);
    }
}
}
