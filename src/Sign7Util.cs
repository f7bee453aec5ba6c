/*
 * Logs a guide event on panel open when the Level item count is exactly 5; hide logging does
 * nothing.
 */
using UnityEngine;

namespace IxroLia
{
    public class Sign7Util
    {
        public static void LogOpenPanel ()
        {
            if(Bag.Inst.GetItemCount(EItemType.Level) == 5)
            {
                SDKLogUtil.getInstance().LogGuide("Level", "5", "1");
            }
            
        }

        public static void LogHidePanel ()
        {

        }
    }
}
