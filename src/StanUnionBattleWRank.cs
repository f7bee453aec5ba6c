using System;
using Google.Protobuf;
using PUnion;

namespace IxroLia{
/// <summary>
/// Sends the guild battle ranking request keyed by CtsUnionBattleWrank; the reply id and message
/// type below must match or the reply will not be decoded as this type.
/// </summary>
public class UnionBattleWRankRequest : ProtocolRequest
{
    private Action<STC_UnionBattleWRank_MSG, BackReason> callback;

    public UnionBattleWRankRequest(Action<STC_UnionBattleWRank_MSG, BackReason> callback)
    {
        CreateGenericMessage(P.Id.CtsUnionBattleWrank);
        this.callback = callback;
    }

    protected override void BuildResponse(ByteString reply, BackReason code)
    {
        Reply = new UnionBattleWRankResponse(this.callback, this, reply, code);
    }

    protected override Type STC_Protocol_Type()
    {
        return typeof(STC_UnionBattleWRank_MSG);
    }

    protected override P.Id STC_Protocol_Id()
    {
        return P.Id.StcUnionBattleWrank;
    }
}

public class UnionBattleWRankResponse : ProtocolResponse
{
    private Action<STC_UnionBattleWRank_MSG, BackReason> callback;
    private STC_UnionBattleWRank_MSG replyMsg = null;

    public UnionBattleWRankResponse(Action<STC_UnionBattleWRank_MSG, BackReason> callback,
        UnionBattleWRankRequest owner, ByteString initReply, BackReason reason) : base(owner, reason)
    {
        this.callback = callback;

        // Decoding is skipped on failure, so replyMsg stays null and the failure callback receives
        // null.
        if (!IsSuccessfull)
        {
            return;
        }
        replyMsg = (STC_UnionBattleWRank_MSG)this.DeserializeData<STC_UnionBattleWRank_MSG>(initReply);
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
