/*
 * Sends the stage star-award get message and hands the server's answer to a callback supplied by
 * the caller. The request builds its outgoing message from the client-to-server id and keeps the
 * callback. When a reply arrives, BuildResponse wraps the raw bytes and result code in a response
 * object. That object parses the payload only on success and later passes it to the callback from
 * HandleSuccess or HandleFailure.
 */
namespace IxroLia
{
    public class StageStarAwardGetRequest : ProtocolRequest
    {
        System.Action<PStage.STC_StageStarAwardGet_MSG, BackReason> callback;
        public StageStarAwardGetRequest(System.Action<PStage.STC_StageStarAwardGet_MSG, BackReason> callback)
        {
            CreateGenericMessage(P.Id.CtsStageStarAwardGet);
            this.callback = callback;
        }

        protected override void BuildResponse(Google.Protobuf.ByteString reply, BackReason code)
        {
            Reply = new StageStarAwardGetResponse(callback, this, reply, code);
        }
        /// <summary>
        /// These two overrides tell the base class which reply type and id to expect; they must
        /// match the type parsed in the response constructor.
        /// </summary>
        protected override System.Type STC_Protocol_Type() { return typeof(PStage.STC_StageStarAwardGet_MSG); }
        protected override P.Id STC_Protocol_Id() { return P.Id.StcStageStarAwardGet; }
    }

    public class StageStarAwardGetResponse : ProtocolResponse
    {
        System.Action<PStage.STC_StageStarAwardGet_MSG, BackReason> callback;

        private PStage.STC_StageStarAwardGet_MSG replyMsg;

        public StageStarAwardGetResponse(System.Action<PStage.STC_StageStarAwardGet_MSG, BackReason> callback,
            StageStarAwardGetRequest owner, Google.Protobuf.ByteString initReply, BackReason reason) : base(owner, reason)
        {
            this.callback = callback;
            // On a failed result the payload is not parsed, so replyMsg stays null.
            if (!IsSuccessfull) return;
            replyMsg = (PStage.STC_StageStarAwardGet_MSG)(DeserializeData<PStage.STC_StageStarAwardGet_MSG>(initReply));
        }

        public override void HandleSuccess()
        {
            callback(replyMsg, BackReason.OnSuccess);
        }

        public override void HandleFailure(BackReason reason)
        {
            // On failure the callback receives a null message together with the failing reason.
            callback(replyMsg, reason);
        }
    }
}
