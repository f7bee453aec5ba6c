/*
 * Response to the daily-quest reward request. The reply is deserialized into
 * STC_DailyQuestReward_MSG only when the base class reports success. HandleSuccess then passes
 * that message to the stored callback, and failures go to base handling.
 */
using System;
using Google.Protobuf;

namespace IxroLia
{
    
    public class ZBJTaskGetResponse : ProtocolResponse
    {
        private Action<PQuest.STC_DailyQuestReward_MSG> callBack;
        private PQuest.STC_DailyQuestReward_MSG replyMsg;

        public ZBJTaskGetResponse(Action<PQuest.STC_DailyQuestReward_MSG> callback, ZJBTaskGetRewardRequest owner, ByteString initReply,
            BackReason reason) : base(owner, reason)
        {
            this.callBack = callback;
            if (!IsSuccessfull)
            {
                return;
            }

            // When the request failed this line is not reached, and replyMsg stays null.
            this.replyMsg = this.DeserializeData<PQuest.STC_DailyQuestReward_MSG>(initReply);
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
