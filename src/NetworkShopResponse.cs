/*
 * Sends the shop-buy request and routes the reply to a callback the caller supplies. The request
 * registers under CtsShopBuy, names StcShopBuy and STC_ShopBuy_MSG as the reply it expects, and
 * returns false from both ShowWaiting and NeedReSend. BuildResponse hands the raw bytes, the
 * reason and the same callback to a ShopBuyResponse, which parses the payload only when the base
 * reports success. HandleSuccess then passes the parsed message to the callback if one was given.
 */
using System;
using Google.Protobuf;
using PShop;

namespace IxroLia
{
    public class ShopBuyRequest : ProtocolRequest
    {
        private Action<STC_ShopBuy_MSG> callback;
        public ShopBuyRequest(Action<STC_ShopBuy_MSG> callback)
        {
            CreateGenericMessage(P.Id.CtsShopBuy);
            this.callback = callback;
        }
        //创建反序列化协议
        protected override void BuildResponse(ByteString data, BackReason reason)
        {
            Reply = new ShopBuyResponse(callback, this, data, reason);
        }
        //反序列化的ID
        protected override P.Id STC_Protocol_Id()
        {
            return P.Id.StcShopBuy;
        }
        //反序列化的类型
        protected override Type STC_Protocol_Type()
        {
            return typeof(STC_ShopBuy_MSG);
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

    public class ShopBuyResponse : ProtocolResponse
    {
        private STC_ShopBuy_MSG replyMsg;
        private Action<STC_ShopBuy_MSG> callback;
        public ShopBuyResponse(Action<STC_ShopBuy_MSG> callBack, ShopBuyRequest owner, ByteString initReply, BackReason reason) : base(owner, reason)
        {
            callback = callBack;
            // On failure the payload is not parsed, so replyMsg stays null.
            if (!IsSuccessfull)
            {
                return;
            }
            replyMsg = DeserializeData<STC_ShopBuy_MSG>(initReply);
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
