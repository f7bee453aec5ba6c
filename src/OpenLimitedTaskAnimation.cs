/*
 * Main-panel step that disables main-panel clicks, waits half a second, then opens the
 * limited-task panel (UI 636). It does this only when task data with a reward exists and the
 * one-time limited-task tutorial is still pending. Clicks come back on and finishCallBack(false)
 * is called when that panel's animation callback fires, or at once if the panel is not opened.
 */
using System;
using System.Collections;

namespace IxroLia
{
    /// <summary>
    /// 打开限时任务面板
    /// </summary>
    public class OpenLimitedTaskAnimation : BaseMainPanelAnim
    {
        public OpenLimitedTaskAnimation(Action<bool> onComplete) : base(onComplete)
        { }

        public override void Process()
        {
            TaskManager.Instance.CreateTask(waitLimitedTaskData());
        }

        IEnumerator waitLimitedTaskData()
        {
            MainPanel.EnableClicked = false;
            yield return TaskManager.PointFiveSeconds;
            if (AutoPop2Tutoiral())
            {
                ZJBGameTaskPanel zjbTaskPanel = (ZJBGameTaskPanel)StageManager.getInstance().CurrentStage.UIManager
                    .ShowUI(636, null, UICollection.EUIParentType.MainUI);
                // Completion waits for the panel's callback instead of finishing here.
                zjbTaskPanel.SetAnimCallback(OnLimiteTaskClosed);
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

        void OnLimiteTaskClosed()
        {
            MainPanel.EnableClicked = true;
            if (finishCallBack != null)
            {
                finishCallBack(false);
            }
        }

        void FinishCallback()
        { }

        /// <summary>
        /// 自动弹出新手引导
        /// </summary>
        /// <returns></returns>
        private bool AutoPop2Tutoiral()
        {
            // Both a claimable reward and a pending one-time tutorial are required; either missing
            // skips the panel.
            return DBGameTaskMgr.Inst.HasDataAndHasReward() && TutorialDataManager.NeedTutorialOnce(ETutorialOnceType.LimitedTask);
        }
    }
}
