using System;
using Google.Protobuf;
using PUnion;

namespace IxroLia{
/// <summary>
/// Sends the guild ranking request and hands the decoded STC_UnionRank_MSG reply, or null on
/// failure, to the callback.
/// </summary>
public class UnionRankRequest : ProtocolRequest
{
    private Action<STC_UnionRank_MSG, BackReason> callback;

    public UnionRankRequest(Action<STC_UnionRank_MSG, BackReason> callback)
    {
        CreateGenericMessage(P.Id.CtsUnionRank);
        this.callback = callback;
    }

    protected override void BuildResponse(ByteString reply, BackReason code)
    {
        Reply = new UnionRankResponse(this.callback, this, reply, code);
    }

    protected override Type STC_Protocol_Type()
    {
        return typeof(STC_UnionRank_MSG);
    }

    protected override P.Id STC_Protocol_Id()
    {
        return P.Id.StcUnionRank;
    }
}

public class UnionRankResponse : ProtocolResponse
{
    private Action<STC_UnionRank_MSG, BackReason> callback;
    private STC_UnionRank_MSG replyMsg = null;

    public UnionRankResponse(Action<STC_UnionRank_MSG, BackReason> callback,
        UnionRankRequest owner, ByteString initReply, BackReason reason) : base(owner, reason)
    {
        this.callback = callback;

        // replyMsg stays null on failure; only a successful reply is decoded.
        if (!IsSuccessfull)
        {
            return;
        }
        replyMsg = (STC_UnionRank_MSG)this.DeserializeData<STC_UnionRank_MSG>(initReply);
    }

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
