using System;
using Google.Protobuf;
using PUnion;

namespace IxroLia{
/// <summary>
/// Sends the guild battle ranking request keyed by CtsUnionBattleUrank and expects
/// StcUnionBattleUrank back, decoded as STC_UnionBattleURank_MSG.
/// </summary>
public class UnionBattleURankRequest : ProtocolRequest
{
    private Action<STC_UnionBattleURank_MSG, BackReason> callback;

    public UnionBattleURankRequest(Action<STC_UnionBattleURank_MSG, BackReason> callback)
    {
        CreateGenericMessage(P.Id.CtsUnionBattleUrank);
        this.callback = callback;
    }

    protected override void BuildResponse(ByteString reply, BackReason code)
    {
        Reply = new UnionBattleURankResponse(this.callback, this, reply, code);
    }

    protected override Type STC_Protocol_Type()
    {
        return typeof(STC_UnionBattleURank_MSG);
    }

    protected override P.Id STC_Protocol_Id()
    {
        return P.Id.StcUnionBattleUrank;
    }
}

public class UnionBattleURankResponse : ProtocolResponse
{
    private Action<STC_UnionBattleURank_MSG, BackReason> callback;
    private STC_UnionBattleURank_MSG replyMsg = null;

    public UnionBattleURankResponse(Action<STC_UnionBattleURank_MSG, BackReason> callback,
        UnionBattleURankRequest owner, ByteString initReply, BackReason reason) : base(owner, reason)
    {
        this.callback = callback;

        // Decoding is skipped on failure, so callbacks must treat a null message as the normal
        // failure case.
        if (!IsSuccessfull)
        {
            return;
        }
        replyMsg = (STC_UnionBattleURank_MSG)this.DeserializeData<STC_UnionBattleURank_MSG>(initReply);
    }

    public override void HandleSuccess()
    {
        this.callback(replyMsg, BackReason.OnSuccess);
    }

    /// <summary>
    /// The failure callback gets the reason passed in here, which may differ from the one given to
    /// the constructor.
    /// </summary>
    public override void HandleFailure(BackReason reason)
    {
        this.callback(replyMsg, reason);
    }
}
}
