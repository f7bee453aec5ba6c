/*
 * Month card activity state received from the server: when the last reward was claimed, when the
 * card ends, whether a claim is open, and whether the panel has been opened. LoadData builds the
 * info request, and its reply fills these fields and raises RefreshMonthCardBtn so listeners
 * redraw. The card panel updates the claim time and the opened flag through the setters. HasReward
 * combines all of these into the reward flag.
 */
using UnityEngine;

namespace IxroLia
{
    public class MonthCardActData : IActivityNetData
    {
        public long lastGetTime { get; private set; }

        public long yueKaEndTime { get; private set; }

        public bool isOpenPanel { get; private set; }

        public bool isCanReceive { get; private set; }

        /// <summary>
        /// Set only by a successful info reply or by SetIsLoadData; IsLogicShow stays false until
        /// it is true.
        /// </summary>
        private bool isLoadData = false;

        public override int Id
        {
            get { return ActivityConst.MonthCard; }
        }

        public override string Name
        {
            get { return "月卡"; }
        }

        public override int OpenLevel
        {
            get 
            {
                return PackagedParam.YUE_KA_OPENLEVEL();
            }
        }

        public override bool IsLogicShow
        {
            get
            {
                int itemCount = Bag.Inst.GetItemCount(EItemType.Level);
                return itemCount >= PackagedParam.YUE_KA_OPENLEVEL() && isLoadData;
            }
        }

        public override bool HasReward
        {
            get
            {
                // With an active card the flag follows the daily claim. With no card or an ended
                // one, it stays on until the panel has been opened once.
                if (yueKaEndTime != 0 && yueKaEndTime > TimeUtil.GetServerTime())
                {
                    return isCanReceive;
                }
                else
                {
                    return !isOpenPanel;
                }
            }
        }

        public override bool CanShowCD
        {
            get
            {
                return true;
            }
        }

        public override bool ShowCD
        {
            get;
            set;
        }

        public override int CountDown
        {
            get
            {
                return 0;
            }
        }

        public override bool NeedReset
        {
            get
            {
                return false;
            }
        }

        public override ProtocolRequest LoadData()
        {
            // Returns null without a network, so no request is built.
            if (!NetworkState.IsNetReachable())
                return null;
            Active_MonthCardGetInfo_Request request = new Active_MonthCardGetInfo_Request(GetInfoData);
            PShop.CTS_YUEKA_GET_INFO_MSG data = (PShop.CTS_YUEKA_GET_INFO_MSG)request.baseMessage.MessageData;
            data.NoUse = 1;
            return request;
        }
        void GetInfoData(PShop.STC_YUEKA_GET_INFO_MSG msg, BackReason reason)
        {
            if(reason != BackReason.OnSuccess)
            {
                SimpleTipPanel.Show(PackagedLanguage.Turntable_01_toString());
                return;
            }
            if (msg.Result != 0)
            {
                UITool.ShowErrorTip(msg.Result);
                return;
            }
            isLoadData = true;
            // Both server times are divided by 1000 before they are stored and compared with
            // TimeUtil server times.
            lastGetTime = msg.LastGetTime/1000;
            yueKaEndTime = msg.YueKaEndTime/1000;
            // The claim flag is recomputed only when there is no card or the card has not ended;
            // for an ended card the previous value is kept.
            if(yueKaEndTime ==0||yueKaEndTime>TimeUtil.GetSyncEndServerTime())
            {
                isCanReceive = TimeUtil.IsCrossDay(lastGetTime);
            }
          
            Singleton.Instance.TriggerHandler(UIEventDefine.RefreshMonthCardBtn);
        }

        public void SetLastGetTime(long lastTime)
        {
            lastGetTime = lastTime;
            // A new claim time recomputes the claim flag straight away.
            isCanReceive = TimeUtil.IsCrossDay(lastGetTime);
        }

        public void SetLIsOpenPanel(bool isOpen)
        {
            isOpenPanel = isOpen;
        }

        public void SetIsLoadData(bool isloaddata)
        {
            isLoadData = isloaddata;
        }

        public override void ClearCacheData()
        {
        }
    }
}
