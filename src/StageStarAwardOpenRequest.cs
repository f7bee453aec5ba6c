/*
 * Sends the star-award open message and returns the parsed reply to a caller-supplied callback.
 * The response object parses the bytes only when the result is successful, then calls the callback
 * from either HandleSuccess or HandleFailure.
 */
namespace IxroLia
{
	public class StageStarAwardOpenRequest : ProtocolRequest
	{
		System.Action<PStage.STC_StageStarAwardOpen_MSG, BackReason> callback;
		public StageStarAwardOpenRequest(System.Action<PStage.STC_StageStarAwardOpen_MSG, BackReason> callback)
		{
			// The outgoing message type is fixed here; its fields are filled by the caller
			// afterwards, as StarBoxesData.LoadData does.
			CreateGenericMessage(P.Id.CtsStageStarAwardOpen);
			this.callback = callback;
		}

		protected override void BuildResponse(Google.Protobuf.ByteString reply, BackReason code)
		{
			Reply = new StageStarAwardOpenResponse(callback, this, reply, code);
		}
		protected override System.Type STC_Protocol_Type() { return typeof(PStage.STC_StageStarAwardOpen_MSG); }
		protected override P.Id STC_Protocol_Id() { return P.Id.StcStageStarAwardOpen; }
	}

	public class StageStarAwardOpenResponse : ProtocolResponse
	{
		System.Action<PStage.STC_StageStarAwardOpen_MSG, BackReason> callback;

		private PStage.STC_StageStarAwardOpen_MSG replyMsg;

		public StageStarAwardOpenResponse(System.Action<PStage.STC_StageStarAwardOpen_MSG, BackReason> callback, StageStarAwardOpenRequest owner, Google.Protobuf.ByteString initReply, BackReason reason) : base(owner, reason)
		{
			this.callback = callback;
			// Failed replies skip parsing and leave replyMsg null.
			if (!IsSuccessfull)
				return;
			replyMsg = (PStage.STC_StageStarAwardOpen_MSG)(DeserializeData<PStage.STC_StageStarAwardOpen_MSG>(initReply));
		}

		public override void HandleSuccess()
		{
			callback(replyMsg, BackReason.OnSuccess);
		}

		public override void HandleFailure(BackReason reason)
		{
			// Callers must handle a null message here, because nothing was parsed on failure.
			callback(replyMsg, reason);
		}
	}
}
