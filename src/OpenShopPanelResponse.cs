/*
 * Decodes the shop panel reply and passes it to the caller. The constructor deserializes the bytes
 * only when the base marks the reply as successful. HandleSuccess then hands the message to the
 * callback if one was given, while HandleFailure only defers to the base class.
 */
using Google.Protobuf;
using System;
using PShop;

namespace IxroLia
{
    public class OpenShopPanelResponse : ProtocolResponse
    {
        private STC_OpenShopPanel_MSG replyMsg;
        private Action<STC_OpenShopPanel_MSG> callback;


        public OpenShopPanelResponse(Action<STC_OpenShopPanel_MSG> callBack, OpenShopPanelRequest owner, ByteString initReply, BackReason reason) : base(owner, reason)
        {
            callback = callBack;

            // On failure, replyMsg stays null and no decoding is attempted.
            if (!IsSuccessfull)
            {
                return;
            }

            this.replyMsg = (STC_OpenShopPanel_MSG)DeserializeData<STC_OpenShopPanel_MSG>(initReply);

                   
        }


        public override void HandleFailure(BackReason reason)
        {
            
            base.HandleFailure(reason);
        }

        public override void HandleSuccess()
        {
            if (callback != null)
            {
                callback(replyMsg);
            }     
        }
    }

}
