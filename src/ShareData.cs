/*
 * Describes the floor-share activity and tracks when each kind of share reward was last claimed.
 * LoadData builds a request whose reply goes to OnShareDataResponse, which stores a timestamp per
 * share type in Bag through UpdateTimeStamp; the share panel also calls UpdateTimeStamp after a
 * rewarded share. CanGetShareReaward reads those timestamps back to decide whether a reward may be
 * granted today. The Open methods gate share entry points on the activity's base visibility and,
 * for three-star shares, on player level.
 */
using System;

namespace IxroLia
{
    public class ShareData : IActivityNetData
    {
        public ShareData()
        {

        }

        public override int Id
        {
            get { return ActivityConst.Share; }
        }

        public override string Name
        {
            get { return "楼层分享"; }
        }

        public override int OpenLevel
        {
            get { return 0; }
        }

        public override bool IsLogicShow
        {
            get { return IsOrignalShow(); }
        }

        public override bool HasReward
        {
            get { return false; }
        }

        public override bool CanShowCD
        {
            get { return false; }
        }

        public override bool ShowCD
        {
            get;
            set;
        }

        public override int CountDown
        {
            get { return 0; }
        }

        public override bool NeedReset
        {
            get { return false; }
        }

        public override void ClearCacheData()
        {

        }
        public override ProtocolRequest LoadData()
        {
            var request = new ShareDataRequest(OnShareDataResponse);
            POthers.CTS_Shared_Data_MSG msg = (POthers.CTS_Shared_Data_MSG)request.baseMessage.MessageData;
            // The outgoing message carries only this marker field, set to 1.
            msg.NotNull = 1;
            return request;
        }

        private void OnShareDataResponse(POthers.STC_Shared_Data_MSG msg, BackReason reason)
        {
            // A failed reply arrives with msg null because the response skips deserializing, so
            // null, missing or empty data leaves the stored timestamps unchanged; reason is not
            // checked.
            if (msg == null || msg.Data == null || msg.Data.Count == 0)
            {
                return;
            }
            for (int i = 0; i < msg.Data.Count; i++)
            {
                EShareType type = (EShareType)msg.Data[i].Type;
                UpdateTimeStamp(type, msg.Data[i].Timestamp);
            }
        }

        public void UpdateTimeStamp(EShareType type,long timeStamp)
        {
            // Only the win-clear and first-three-star types have a stored timestamp; any other
            // type is ignored.
            switch (type)
            {
                case EShareType.WinClearPanel:
                    Bag.Inst.SetItemData(EItemType.ShareWinClearFirstTimeStamp, timeStamp, true, true);
                    break;
                case EShareType.FirstThreeStarPanel:
                    Bag.Inst.SetItemData(EItemType.ShareThreeStarFirstTimeStamp, timeStamp, true, true);
                    break;
                default:
                    break;
            }
        }

        public bool OpenShareBuilding()
        {
            return IsOrignalShow();
        }

        public bool OpenShareRoleInfo()
        {
            return IsOrignalShow();
        }

        public bool OpenShareWinClear()
        {
            return IsOrignalShow();
        }

        public bool OpenShareThreeStar()
        {
            // Requires both base visibility and a Level item count at or above the configured
            // unlock level; for example, unlock level 10 with player level 9 gives false.
            int  unLockLevel = PackagedParam.Share_ThreeStar_UnlockLevel();
            int curLevel = Bag.Inst.GetItemCount(EItemType.Level);
            if (IsOrignalShow() && curLevel >= unLockLevel)
                return true;
            return false;
        }


        public bool CanGetShareReaward(EShareType fromType)
        {
            // Types without a stored timestamp are always eligible.
            switch (fromType)
            {
                case EShareType.WinClearPanel:
                    return IntervalOneDay(EItemType.ShareWinClearFirstTimeStamp);
                case EShareType.FirstThreeStarPanel:
                    return IntervalOneDay(EItemType.ShareThreeStarFirstTimeStamp);
            }
            return true;
        }

        private bool  IntervalOneDay(EItemType type)
        {
            // An empty stored value means no share has been recorded, so a reward is allowed, and
            // a stored 0 disallows it. Otherwise the stored stamp is treated as milliseconds and
            // the server time as seconds.
            string timeStampWinStr = Bag.Inst.GetItemData(type);
            if (string.IsNullOrEmpty(timeStampWinStr))
            {
                return true;
            }
            // long.Parse throws if the stored text is not an integer.
            long timeStampWin = long.Parse(timeStampWinStr);
            if (timeStampWin != 0)
            {
                DateTime curTime = TimeStampToDateTime(TimeUtil.GetSyncEndServerTime());
                DateTime winTime = TimeStampToDateTime(timeStampWin / 1000);
                // Compares calendar dates, not elapsed time: a share at 23:00 followed by a check
                // at 00:10 the next day passes, because Day is greater.
                bool ok = curTime.Year > winTime.Year || curTime.Month > winTime.Month || curTime.Day > winTime.Day;
                return ok;
            }
            return false;
        }

        /// <summary>
        /// The epoch base is shifted by eight hours, so converted times fall in that fixed offset
        /// rather than UTC, and the date comparison above uses that offset.
        /// </summary>
        private static DateTime _dtStart = new DateTime(1970, 1, 1,8,0,0);

        public DateTime TimeStampToDateTime(long timeStamp)
        {
            // Zero or negative stamps map to DateTime.MinValue.
            if (timeStamp > 0)
            {
                return _dtStart.AddSeconds(timeStamp);
            }

            return DateTime.MinValue;
        }
    }
}
