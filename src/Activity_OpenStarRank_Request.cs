/*
 * Requests the star-tour rank and hands the server reply to a callback together with a BackReason.
 * BuildResponse wraps the raw reply in an Activity_OpenStarRank_Response. That response
 * deserializes the payload only when IsSuccessfull is true, so failed replies carry a null
 * message. Success reports BackReason.OnSuccess, while failure forwards the reason that was passed
 * to HandleFailure.
 */
using P;
using PActivity;
using System;

namespace IxroLia
{
    class Activity_OpenStarRank_Request : ProtocolRequest
    {
        System.Action<STC_StarTourRank_MSG,BackReason> callback;

        public Activity_OpenStarRank_Request(System.Action<STC_StarTourRank_MSG, BackReason> onCallback_LoadActivityList)
        {
            CreateGenericMessage(Id.CtsStarTourRank);
            this.callback = onCallback_LoadActivityList;
        }

        protected override void BuildResponse(Google.Protobuf.ByteString data, BackReason code)
        {
            Reply = new Activity_OpenStarRank_Response(callback, this, data, code);
        }

        protected override Id STC_Protocol_Id()
        {
            return Id.StcStarTourRank;
        }

        protected override Type STC_Protocol_Type()
        {
            return typeof(STC_StarTourRank_MSG);
        }
    }

    class Activity_OpenStarRank_Response : ProtocolResponse
    {
        System.Action<STC_StarTourRank_MSG, BackReason> callback;
        STC_StarTourRank_MSG replyMsg;

        public Activity_OpenStarRank_Response(System.Action<STC_StarTourRank_MSG,BackReason> callback, Activity_OpenStarRank_Request owner, Google.Protobuf.ByteString response, BackReason reason) : base(owner, reason)
        {
            this.callback = callback;
            // The early return skips deserialization, so a non-success reply never parses the
            // bytes and replyMsg stays null.
            if (IsSuccessfull == false)
            {
                return;
            }
            this.replyMsg = DeserializeData<STC_StarTourRank_MSG>(response);
        }

        public override void HandleFailure(BackReason reason)
        {
            // Unlike the activity-list response, the actual failure reason reaches the callback,
            // along with whatever replyMsg holds (null if the constructor returned early).
            callback(replyMsg, reason);
        }

        public override void HandleSuccess()
        {
            callback(replyMsg, BackReason.OnSuccess);
        }
    }
}
