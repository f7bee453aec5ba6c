/*
 * Builds the CtsOpenShopPanel request and declares StcOpenShopPanel with STC_OpenShopPanel_MSG as
 * the expected reply. BuildResponse wraps the raw reply and result code in an
 * OpenShopPanelResponse that carries the caller's callback.
 */
namespace IxroLia
{

    using Google.Protobuf;
    using System;
    using PShop;


    public class OpenShopPanelRequest : ProtocolRequest
    {
        Action<STC_OpenShopPanel_MSG> callback;

        public OpenShopPanelRequest(Action<STC_OpenShopPanel_MSG> callback) : base()
        {
            CreateGenericMessage(P.Id.CtsOpenShopPanel);
            this.callback = callback;
        }


        protected override void BuildResponse(ByteString data, BackReason reason)
        {
            Reply = new OpenShopPanelResponse(callback, this, data, reason);
        }

        protected override P.Id STC_Protocol_Id()
        {
            return P.Id.StcOpenShopPanel;
        }

        protected override Type STC_Protocol_Type()
        {
            return typeof(STC_OpenShopPanel_MSG);
        }

        public override bool ShowWaiting()
        {
            return false;
        }
    }
}
