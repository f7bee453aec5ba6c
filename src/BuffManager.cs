/*
 * Lazily created singleton that reports when a buff ends. GetBuffFinishTime returns -1 if the
 * buff's activity is switched off in ConfActivityShowOrClose or no valid buff exists. Otherwise it
 * returns the finish time of the buff that BuffData.GetBuffData selects.
 */
using PFeatures;
using PItem;


namespace IxroLia
{
    public class BuffManager
    {
        private static BuffManager instance;
        public static BuffManager Instance
        {
            get
            {
                if (instance == null) {
                    instance = new BuffManager();
                }
                return instance;
            }
        }
        public bool PlayHaveNet
        {
            get
            {
                return NetworkState.IsNetReachable();
            }
        }
        public long GetBuffFinishTime(ActivityBuffId buff, int level = -1)
        {
            // Only GoldDouble and TiliUnlimited have a config check; other types go straight to
            // the lookup, which handles them on its TiliUnlimited path.
            if (buff == ActivityBuffId.GoldDouble) {
                var tmp = ConfActivityShowOrClose.Get(ActivityConst.BUFF);
                if (tmp.clientOpen == 0) {
                    return -1;
                }
            }
            else if (buff == ActivityBuffId.TiliUnlimited) {
                var tmp = ConfActivityShowOrClose.Get(ActivityConst.BUFF_LIFE);
                if (tmp.clientOpen == 0) {
                    return -1;
                }
            }
            var buffData = ActData.Get<BuffData>().GetBuffData(buff, level);
            if (buffData == null) {
                return -1;
            }
            return buffData.m_FinishTime;
        }
    }
}
