/*
 * Startup step that shows welfare gift panel 675 only at level 4 when the sent flag is not yet
 * set. The panel reports back through SetCallback; otherwise the step finishes at once. Either
 * way, finishCallBack(false) is called.
 */
using UnityEngine;

namespace IxroLia
{
    public class WelfareGiftAnimation : BaseMainPanelAnim
    {
        public WelfareGiftAnimation(System.Action<bool> finishcallback) : base(finishcallback)
        {
        }

        public override void Process()
        {

            // The level must equal 4 exactly, so a player at any other level skips the panel.
            if (Bag.Inst.GetItemCount(EItemType.Level) == 4 && !Bag.Inst.IsSettingFlag(ESettingType.SendWelfareGift))
            {
                WelfareGiftPanel panel = StageManager.getInstance().CurrentStage.UIManager.ShowUI(675, null, UICollection.EUIParentType.MainUITop) as WelfareGiftPanel;
                panel.SetCallback(OnAnimOver);
            }
            else
            {
                OnAnimOver();
            }

        }

        private void OnAnimOver()
        {
            if (finishCallBack != null)
            {
                finishCallBack(false);
            }
        }
    }
}
