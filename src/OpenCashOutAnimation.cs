/*
 * Main-panel step that disables main-panel clicks, waits half a second in a TaskManager coroutine,
 * and then starts the one-time cash-out tutorial. It does this only if that tutorial is still
 * pending and the network is reachable. Clicks come back on and finishCallBack(false) is called
 * when the tutorial finishes, or at once otherwise.
 */
using System;

namespace IxroLia
{
    /// <summary>
    /// 打开提现面板
    /// </summary>
    public class OpenCashOutAnimation : BaseMainPanelAnim
    {
        public OpenCashOutAnimation(Action<bool> onComplete) : base(onComplete)
        { }

        public override void Process()
        {
            TaskManager.Instance.CreateTask(waitLimitedData());
        }

        private System.Collections.IEnumerator waitLimitedData()
        {
            MainPanel.EnableClicked = false;
            yield return TaskManager.PointFiveSeconds;
            // Both conditions must hold; when offline, the tutorial is skipped for now and the
            // step finishes.
            if (TutorialDataManager.NeedTutorialOnce(ETutorialOnceType.MainPanelCashOut) && NetworkState.IsNetReachable())
            {
                TutorialDataManager.GetTutorialForOnce(ETutorialOnceType.MainPanelCashOut);
                TutorialDataManager.currentTutorial.Next();
                // Completion is deferred to PanelHided, which runs when the tutorial ends.
                TutorialDataManager.currentTutorial.SetFinishCallBack(PanelHided);
            }
            else
            {
                MainPanel.EnableClicked = true;
                if (finishCallBack != null)
                {
                    finishCallBack(false);
                }
            }
        }

        private void PanelHided()
        {
            MainPanel.EnableClicked = true;
            if (finishCallBack != null)
            {
                finishCallBack(false);
            }
        }
    }
}
