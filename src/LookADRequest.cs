/*
 * Sends the look-ad message: the constructor creates the generic message, and this class sets no
 * content. The reply becomes a LookADResponse that carries the callback, and the request shows no
 * waiting indicator and is never resent.
 */
using System;
using IxroLia;
using Google.Protobuf;
using POthers;

namespace IxroLia
{
public class LookADRequest : ProtocolRequest  {

    Action<STC_LOOK_AD_MSG> callback;

    public LookADRequest(Action<STC_LOOK_AD_MSG> callback)
    {
        CreateGenericMessage(P.Id.CtsLookAd);
        this.callback = callback;
    }
     
    protected override void BuildResponse(ByteString data, BackReason reason)
    {
        Reply = new LookADResponse(callback, this, data, reason);
    }

    protected override P.Id STC_Protocol_Id()
    {
        return P.Id.StcLookAd;
    }

    protected override Type STC_Protocol_Type()
    {
        return typeof(STC_LOOK_AD_MSG);
    }

    public override bool ShowWaiting()
    {
        return false;
    }

    public override bool NeedReSend()
    {
        return false;
    }
}
}
