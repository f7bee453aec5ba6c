/*
 * Sends the activity-list request and passes the server's reply to a callback supplied by the
 * caller. The constructor builds a generic message for the outgoing id. BuildResponse then wraps
 * the returned bytes and reason in an Activity_List_Response. That response deserializes the
 * payload only when IsSuccessfull is true. HandleSuccess or HandleFailure then invokes the
 * callback with 0 or -1.
 */
using P;
using PActivity;
using System;

namespace IxroLia
{
    class Activity_List_Request : ProtocolRequest
    {
        System.Action<STC_ActivityList_MSG, int> callback;

        public Activity_List_Request(System.Action<STC_ActivityList_MSG, int> cb)
        {
            CreateGenericMessage(Id.CtsActivityList);
            this.callback = cb;
        }

        protected override void BuildResponse(Google.Protobuf.ByteString data, BackReason code)
        {
            Reply = new Activity_List_Response(callback, this, data, code);
        }

        protected override Id STC_Protocol_Id()
        {
            return Id.StcActivityList;
        }

        protected override Type STC_Protocol_Type()
        {
            return typeof(STC_ActivityList_MSG);
        }
    }

    class Activity_List_Response : ProtocolResponse
    {
        System.Action<STC_ActivityList_MSG, int> callback;
        STC_ActivityList_MSG replyMsg;

        public Activity_List_Response(System.Action<STC_ActivityList_MSG, int> callback, Activity_List_Request owner, Google.Protobuf.ByteString response, BackReason reason) : base(owner, reason)
        {
            this.callback = callback;
            if (IsSuccessfull == false)
            {
                return;
            }
            // The payload is decoded only on success, so a failed reply leaves replyMsg at its
            // default null.
            this.replyMsg = DeserializeData<STC_ActivityList_MSG>(response);
        }

        public override void HandleFailure(BackReason reason)
        {
            // The specific failure reason is not forwarded; callers see only -1, and replyMsg is
            // null here whenever the constructor returned early.
            callback(replyMsg, -1);
        }

        public override void HandleSuccess()
        {
            callback(replyMsg,0);
        }
    }
}
