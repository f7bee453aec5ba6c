/*
 * Response to the game-quest reward request. The reply is deserialized into
 * STC_GameQuestReward_MSG only when the base class reports success. HandleSuccess passes that
 * message to the caller's callback, and failures go to the base handler.
 */
using System;
using Google.Protobuf;
using UnityEngine;

namespace IxroLia
{
    
    public class ZBJGameTaskGetResponse : ProtocolResponse
    {
        private Action<PQuest.STC_GameQuestReward_MSG> callBack;
        private PQuest.STC_GameQuestReward_MSG replyMsg;

        public ZBJGameTaskGetResponse(Action<PQuest.STC_GameQuestReward_MSG> callback, ZBJGameTaskGetRewardRequest owner, ByteString initReply,
            BackReason reason) : base(owner, reason)
        {
            this.callBack = callback;
            if (!IsSuccessfull)
            {
                return;
            }

            // On failure this line is skipped, so replyMsg stays null.
            this.replyMsg = this.DeserializeData<PQuest.STC_GameQuestReward_MSG>(initReply);
        }

        public override void HandleSuccess()
        {
            // This relies on replyMsg having been filled in the constructor's success branch.
            callBack(replyMsg);
        }

        public override void HandleFailure(BackReason reason)
        {
            base.HandleFailure(reason);
        }
    }
}
