/*
 * Request for the stage phase award. The constructor builds the outgoing message with
 * CtsStagePhaseAwardGet and keeps the callback. BuildResponse hands the callback, the raw reply
 * and the result code to a StagePhaseAwardGetResponse.
 */
using System;
using Google.Protobuf;
namespace IxroLia
{
    public class StagePhaseAwardGetRequest : ProtocolRequest
    {
        public StagePhaseAwardGetRequest(Action<PStage.STC_StagePhaseAwardGet_MSG, BackReason> callback)        
        {
            this.CreateGenericMessage(P.Id.CtsStagePhaseAwardGet);
            this.callback = callback;
        }


        protected override void BuildResponse(ByteString reply, BackReason code)
        {
            this.Reply = new StagePhaseAwardGetResponse(callback, this, reply, code );
        }

        protected override Type STC_Protocol_Type()
        {
            return typeof(PStage.STC_StagePhaseAwardGet_MSG);
        }


        protected override P.Id STC_Protocol_Id()
        {
            return P.Id.StcStagePhaseAwardGet;
        }

        private Action<PStage.STC_StagePhaseAwardGet_MSG, BackReason> callback;
    }
}
