/*
 * Activity registration data for star collection: shown once the player's Level item count reaches
 * the unlock level, flagged as having a reward when an unclaimed full-star range exists, and with
 * no cooldown, countdown, reset or data request.
 */
using UnityEngine;

namespace IxroLia
{
    public class CollectStarsData : IActivityNetData
    {

        public override int Id
        {
            get
            {
                return ActivityConst.COLLECT_STARS;
            }
        }

        public override string Name
        {
            get
            {
                return "星星收集";
            }
        }

        public override bool IsLogicShow
        {
            get
            {
                int level = Bag.Inst.GetItemCount(EItemType.Level);

                return level >= OpenLevel;
            }
        }

        public override bool HasReward
        {
            get
            {
                // Checks only full-star ranges; star boxes do not affect this flag.
                return CollectStarsCmd.Instance.IsCollectStarCanReward();
            }
        }

        public override bool CanShowCD
        {
            get
            {
                return false;
            }
        }

        public override bool ShowCD { get; set; }

        public override int OpenLevel
        {
            get { return PackagedParam.COLLECT_STARS_UNLOCK_LEVEL(); }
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
            get { return false; }
        }

        public override ProtocolRequest LoadData()
        {
            // Null means no network load is issued for this activity.
            return null;
        }


        public override void ClearCacheData()
        {
           
        }
    }
}
