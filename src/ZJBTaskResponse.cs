/*
 * Response to the quest-data request. The reply is deserialized into STC_ZJQuestData_MSG only when
 * the base class reports success. HandleSuccess passes the message to the stored callback, and
 * failures go to base handling.
 */
using System;
using Google.Protobuf;
namespace IxroLia
{

    public class ZJBTaskResponse : ProtocolResponse
    {
        private Action<PQuest.STC_ZJQuestData_MSG> callBack;
        private PQuest.STC_ZJQuestData_MSG replyMsg;

        public ZJBTaskResponse(Action<PQuest.STC_ZJQuestData_MSG> callback, ZJBTaskRequest owner, ByteString initReply, BackReason reason) : base(owner, reason)
        {
            this.callBack = callback;
            if (!IsSuccessfull)
            {
                return;
            }

            // On failure replyMsg is left null, and this deserialization is skipped.
            this.replyMsg = DeserializeData<PQuest.STC_ZJQuestData_MSG>(initReply);
        }

        public override void HandleSuccess()
        {
            callBack(replyMsg);
        }

        public override void HandleFailure(BackReason reason)
        {
            base.HandleFailure(reason);
        }
    }
}
