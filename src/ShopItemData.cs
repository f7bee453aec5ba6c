/*
 * Holds one shop item's template plus its per-player star, timestamp and purchase counts, and
 * derives progress, countdown and buyability from them; buying is delegated to ShopService.
 */
using UnityEngine;
using PShop;

namespace IxroLia
{
    //商店商品的数据结构
    //只管存储当前的数据并提供数据操作  其他事件由一个统一的类管理
    public class ShopItemData
    {
  

        public int star;
        public long timeStamp;
        public int boughtTimes;
        public ShopObj tt;
        public ShopItemData(ShopObj template)
        {
            tt = template;
        }
        public void Clear()
        {
            star = 0;
            boughtTimes = 0;
            // A timestamp of -1 makes GetRemainingTime and GetRemainingDay return 0.
            timeStamp = -1;
        }
        public void ChangeTT(ShopObj template)
        {
            tt = template;
        }
        
        public int GetRemainingStar()
        {
            // Returns -1 when the template's Stars key has no ConfStarJam entry; GetPercent
            // returns 0 in the same case.
            if (ConfStarJam.dic.ContainsKey(tt.Stars))
            {
                return ConfStarJam.Get(tt.Stars).stars - star;
            }
            return -1;
        }
        public int GetRemainingDay(int time = 0)
        {
            // Only returns a value when a timestamp is set and time is 0, rounding the remaining
            // seconds up to days: 90000 gives 2; otherwise 0.
            if (timeStamp > 0 && time == 0)
            {
                if (time == 0)
                {
                    return Mathf.CeilToInt(GetRemainingTime() / 24.0f / 60 / 60);
                }
                else
                {
                    return Mathf.CeilToInt(time/ 24.0f / 60 / 60);
                }
            }
            return 0;
        }
        public int GetRemainingTime()
        {
            if (timeStamp > 0)
            {
                long endTime = TimeUtil.GetSyncEndServerTime();
                // timeStamp is divided by 1000 before comparing with the synced server time, and
                // the reset parameter is multiplied by 60: with a parameter of 1440 and 3600
                // elapsed the result is 82800, and it goes negative once the window passes.
                long p = endTime - timeStamp / 1000;
                int result = PackagedParam.CHU_XU_GUAN_RESET_TIME() * 60 - (int)p;
                return result;
            }
            return 0;
        }
        public float GetPercent()
        {
            if (ConfStarJam.dic.ContainsKey(tt.Stars))
            {
                return (float)star / ConfStarJam.Get(tt.Stars).stars;
            }
            return 0;
        }

        public bool HaveFirstPayReward()
        {
            return boughtTimes == 0 && tt.FirstPay > 0;
        }

        //是否商品已经可以购买 限时礼包是判断星星数
        public bool CanBuy()
        {
            if (tt == null)
            {
                return false;
            }
            // Bottle items return here, depending only on the activity switch and full stars, so
            // the purchase limit below is not applied to them.
            if (tt.Type == (int)ShopItemType.Bottle)
            {
                return ConfActivityShowOrClose.Get(ActivityConst.ChuXuGuan).clientOpen == 1 && GetPercent() >= 1;
            }
            else if (tt.Type == (int)ShopItemType.CloudService)
            {
                if (ConfActivityShowOrClose.Get(ActivityConst.MonthCard).clientOpen == 0)
                {
                    return false;
                }
                int currentLevel = Bag.Inst.GetItemCount(EItemType.Level);
                if (currentLevel < PackagedParam.YUE_KA_OPENLEVEL())
                {
                    return false;
                }
            }
            // LimitTimes 0 means unlimited.
            return tt.LimitTimes == 0 || tt.LimitTimes > boughtTimes;
        }
        public bool JustBuyOver()
        {
            return boughtTimes > 0 && boughtTimes >= tt.LimitTimes;
        }

        public void RequestBuy()
        {
            SingletonBase<ShopService>.Instance.PreparePay(tt);
        }
    }
}
