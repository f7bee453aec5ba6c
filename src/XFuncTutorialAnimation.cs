/*
 * A main-panel animation step. If the one-time UnlockXFunHuangBuild tutorial has not run yet, it
 * starts that tutorial and advances it one step. Otherwise it finishes at once by passing false to
 * the finish callback.
 */
using System;

namespace IxroLia
{
    /// <summary>
    /// 主界面功能相关
    /// </summary>
    public class XFuncTutorialAnimation : BaseMainPanelAnim
    {
        public XFuncTutorialAnimation(Action<bool> finishcallback) : base(finishcallback)
        {
           
        }

        public override void Process()
        {
            if (TutorialDataManager.NeedTutorialOnce(ETutorialOnceType.UnlockXFunHuangBuild))
            {
                // The finish callback is not called on this path. Only the tutorial is started and
                // advanced here.
                TutorialDataManager.GetTutorialForOnce(ETutorialOnceType.UnlockXFunHuangBuild, null);
                TutorialDataManager.currentTutorial.Next();
            }
            else
            {
                OnAnimOver();
            }
        }

        private void OnAnimOver()
        {
            if (null != finishCallBack)
            {
                finishCallBack(false);
            }
        }
    }
}
