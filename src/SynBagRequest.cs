/*
 * Request and response pair that fetches only the bag, under CtsGetAllBag and StcGetAllBag, with
 * the same shape as the full-data sync. It keeps the base class's priority, merge and waiting
 * settings. Its failure path also resets MsgSender.LoginInProgress before calling back; the
 * success path leaves that flag alone.
 */
using System;
using PItem;
using P;
using Google.Protobuf;
using UnityEngine;

namespace IxroLia
{
    public class SynBagRequest : ProtocolRequest
    {
        System.Action<STC_Get_All_Bag_MSG, BackReason> callback;

        public SynBagRequest(System.Action<STC_Get_All_Bag_MSG, BackReason> callback)
        {
            // Creates the generic message in the constructor so callers can cast and fill it
            // before sending.
            this.CreateGenericMessage(Id.CtsGetAllBag);
            this.callback = callback;
        }

        protected override void BuildResponse(ByteString reply, BackReason code)
        {
            this.Reply = new SynBagResponse(this.callback,this, reply, code);
        }

        protected override Type STC_Protocol_Type()
        {
            return typeof(STC_Get_All_Bag_MSG);
        }

        protected override Id STC_Protocol_Id()
        {
            return Id.StcGetAllBag;
        }
    }

    class SynBagResponse : ProtocolResponse
    {
        System.Action<STC_Get_All_Bag_MSG, BackReason> callback;

        STC_Get_All_Bag_MSG replyMsg;
        public SynBagResponse(System.Action<STC_Get_All_Bag_MSG, BackReason> callback, SynBagRequest owner, Google.Protobuf.ByteString initReply, BackReason reason)
            : base(owner, reason)
        {
            this.callback = callback;
            // A failed reason skips deserialization, so HandleSuccess would route to HandleFailure
            // with OnUnknow.
            if (!IsSuccessfull)
            {
                return;
            }
            this.replyMsg = this.DeserializeData<STC_Get_All_Bag_MSG>(initReply);
        }

        public override void HandleFailure(BackReason reason)
        {
            Logger.Log("Get_All_Bag_Response HandleFailure: " + reason);

            // This runs on every failure, including a success whose payload came back null.
            MsgSender.LoginInProgress = false;
            // The callback always receives a message object; on failure it is empty.
            if (this.replyMsg == null)
                this.replyMsg = new STC_Get_All_Bag_MSG();

            Logger.Log("Get_All_Bag_Response failure");

            if (callback != null)
                callback(replyMsg, reason);

        }

        private void OnSynBagSuccess(BackReason backReason)
        {
            if (callback != null)
                callback(replyMsg, backReason);
        }

        public override void HandleSuccess()
        {
            Logger.Log("Get_All_Bag_Response handlesuccess!!");
            if (replyMsg != null)
            {
                Logger.Log("Get_All_Bag_Response success");
                OnSynBagSuccess(BackReason.OnSuccess);
            }
            else
                this.HandleFailure(BackReason.OnUnknow);
        }
    }
}
