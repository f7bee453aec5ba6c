/*
 * Caches the remaining ad count for each item, keyed by item type. RequestADItemInfo builds the
 * info request but leaves sending to its caller; RequestADItemReward sends its own. Both responses
 * rebuild the whole cache from the bfs and mds lists. They then fire a UI event so views can read
 * the counts again through GetADItemLeftCount.
 */
using System;
using System.Collections.Generic;
using Google.Protobuf;
using Google.Protobuf.Collections;
using POthers;

namespace IxroLia
{
    public class ADAddItemManager : SingletonBase<ADAddItemManager>
    {
        public Dictionary<EItemType, int> adAddItemDataDic = new Dictionary<EItemType, int>();

        /// <summary>
        /// Returns the request unsent; the caller must send it for OnADItemIfoResponse to run.
        /// </summary>
        public ADItemInfoRequest RequestADItemInfo()
        {
            ADItemInfoRequest request = new ADItemInfoRequest(OnADItemIfoResponse);
            CTS_AdItemInfo_MSG reqMsg = (CTS_AdItemInfo_MSG) request.baseMessage.MessageData;
            reqMsg.NotNull = 1;
            return request;
        }
        
        public void OnADItemIfoResponse(STC_AdItemInfo_MSG msg, BackReason backReason)
        {
            // Only a null message is checked here; backReason is not looked at.
            if (msg == null)
            {
                Logger.LogError("服务器返回消息为null: STC_AdItemInfo_MSG");
                return;
            }

            UpdateDataList(msg.Bfs, msg.Mds);
            
            Singleton.Instance.TriggerHandler(UIEventDefine.ADAddItemInfoSucess);
        }

        public void RequestADItemReward(EItemType itemId, int type)
        {
            if (NetWorkOffline())
            {
                return;
            }
            ADItemRewardRequest request = new ADItemRewardRequest(OnADItemRewardResponse);
            CTS_ADItemReward_MSG reqMsg = (CTS_ADItemReward_MSG) request.baseMessage.MessageData;
            reqMsg.ItemId = (int)itemId;
            reqMsg.Type = type;
            MsgSender.Instance.Send(request);
        }

        public void OnADItemRewardResponse(STC_ADItemReward_MSG msg, BackReason backReason)
        {
            // A null message returns with no tip and no event.
            if (msg == null)
            {
                return;
            }

            if(msg.ErrorCode != 0)
            {
                UITool.ShowErrorTip(msg.ErrorCode);
                return;
            }

            UpdateDataList(msg.Bfs, msg.Mds);
            
            Singleton.Instance.TriggerHandler(UIEventDefine.ADAddItemSucess);
        }
        

        public void UpdateDataList(RepeatedField<PDef.KeyNumber> bfs, RepeatedField<PDef.KeyNumber> mds)
        {
            // Clearing first removes keys that the server no longer sends. Dictionary.Add throws
            // ArgumentException when a key repeats, whether within one list or across bfs and mds.
            ClearCache();
            foreach (PDef.KeyNumber keyNum in bfs)
            {
                adAddItemDataDic.Add((EItemType)keyNum.Key, keyNum.Num);
            }
            
            foreach (PDef.KeyNumber keyNum in mds)
            {
                adAddItemDataDic.Add((EItemType)keyNum.Key, keyNum.Num);
            }
        }

        public void ClearCache()
        {
            adAddItemDataDic.Clear();
        }

        private int GetSceneType()
        {
            int stageId = StageManager.getInstance().CurrentStage.stageId;
            // Returns 0 in LEVEL2_STAGE and 1 in any other stage.
            return stageId == StageManager.LEVEL2_STAGE ? 0 : 1;
        }

        public int GetADItemLeftCount(EItemType type)
        {
            int leftCount = 0;
            // A type missing from the cache reports 0 plays left.
            if (adAddItemDataDic.ContainsKey(type))
            {
                leftCount = adAddItemDataDic[type];
            }
            
            return leftCount;
        }
    }
}
