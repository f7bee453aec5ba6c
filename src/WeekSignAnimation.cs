/*
 * Runs as one step of the main panel's startup animations. Process starts a coroutine that polls
 * every half second while the week-sign activity is displayed and the seven-day sign data has no
 * info reply yet. It then either shows panel 689 and stores the pop time, or reports finished
 * straight away. When the panel is shown, finishCallBack(false) waits until the panel hides,
 * through OnSetAction(Closed).
 */
using System.Collections;
using UnityEngine;

namespace IxroLia
{
    public class WeekSignAnimation : BaseMainPanelAnim
    {
        public WeekSignAnimation(System.Action<bool> onComplete) : base(onComplete)
        {
        }

        public override void Process()
        {
            TaskManager.Instance.CreateTask(DelayCheck(), null, true, true);
        }

        IEnumerator DelayCheck()
        {
            while (IsNeedWait())
            {
                yield return TaskManager.PointFiveSeconds;
            }

            // Waits one more frame after the polling ends.
            yield return null;
            WeekSignData actData = ActivityManager.Instance.GetData<WeekSignData>();
            if (actData.CanPopPanel())
            {
                ShowPopPanel();
                long curTime = TimeUtil.GetServerTime();
                // Storing the current time makes CanPopPanel refuse further popups until a day
                // boundary has passed.
                Bag.Inst.SetItemData(EItemType.WeekSignPopDate, curTime, true, true);
                yield break;
            }

            if (finishCallBack != null)
            {
                finishCallBack(false);
            }
        }

        private bool IsNeedWait()
        {
            // When the week sign is not displayed there is nothing to wait for.
            if (!ActivityManager.Instance.GetData<WeekSignData>().IsDisplay())
            {
                return false;
            }

            Sign7ActData actData = ActivityManager.Instance.GetData<Sign7ActData>();
            return !actData.isInfoCallBack;
        }

        private void ShowPopPanel()
        {
            // The as cast gives null if the shown UI is not a WeekSignPanel, and the OnSetAction
            // call would then throw.
            WeekSignPanel weekSignPanel = StageManager.getInstance().CurrentStage.UIManager.ShowUI(689, null, UICollection.EUIParentType.MainUI) as WeekSignPanel;
            weekSignPanel.OnSetAction(Closed);
        }

        private void Closed()
        {
            if (finishCallBack != null)
            {
                finishCallBack(false);
            }
        }
    }
}
