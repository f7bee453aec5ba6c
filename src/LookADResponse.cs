/*
 * Decodes the look-ad reply only when the base reports success and passes it to the callback;
 * failures go to the base handler and do not reach the callback.
 */
using IxroLia;
using Google.Protobuf;
using POthers;
using System;

namespace IxroLia
{
public class LookADResponse : ProtocolResponse
{
    STC_LOOK_AD_MSG replyMsg = null;
    Action<STC_LOOK_AD_MSG> callback;

    public LookADResponse(Action<STC_LOOK_AD_MSG> callBack,LookADRequest owner, ByteString initReply, BackReason reason)
            : base(owner, reason)
    {
        this.callback = callBack;
        // On failure replyMsg stays null.
        if (!IsSuccessfull) return;

        replyMsg = DeserializeData<STC_LOOK_AD_MSG>(initReply);
    }

    public override void HandleFailure(BackReason reason)
    {
        base.HandleFailure(reason);
    }

    public override void HandleSuccess()
    {
        if (callback != null)
            callback(replyMsg);
    }
}
}
