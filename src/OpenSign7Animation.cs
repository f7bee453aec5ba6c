/*
 * Runs as one step of the main panel animations and opens Sign7Panel when a stored date allows it.
 * Process starts a coroutine that blocks main-panel clicks, waits half a second and checks
 * Sign7ActData for a pending reward. If the stored Sign7Date is zero or TimeUtil.IsCrossDay is
 * true, the coroutine records the server time, shows Sign7Panel and leaves completion to
 * OnSign7Closed. Otherwise it finishes at once. Every ending re-enables clicks and reports
 * finishCallBack(false).
 */
using System;
using System.Collections;

namespace IxroLia
{
    public class OpenSign7Animation : BaseMainPanelAnim
    {
        public OpenSign7Animation(Action<bool> onComplete) : base(onComplete) { }
        public override void Process()
        {
            TaskManager.Instance.CreateTask(waitSign7Data());
        }

        IEnumerator waitSign7Data()
        {
            MainPanel.EnableClicked = false;
            yield return TaskManager.PointFiveSeconds;
            var sign7_info = ActivityManager.Instance.GetData<Sign7ActData>();
            if (sign7_info.HasData() && sign7_info.HasReward)
            {
                var sTime = Bag.Inst.GetLongItemData(EItemType.Sign7Date);
                // Zero means no date has been stored yet. The time is stored before the panel
                // opens, so a later run sees a nonzero date.
                if (sTime == 0 || TimeUtil.IsCrossDay(sTime))
                {
                    long time = TimeUtil.GetServerTime();
                    Bag.Inst.SetItemData(EItemType.Sign7Date, time);
                    var sign7_PAnel = (Sign7Panel)StageManager.getInstance().CurrentStage.UIManager.
                        ShowUI((short)UIConst.StagePanelId.Sign7Panel, null, UICollection.EUIParentType.MainUI);
                    sign7_PAnel.SetAnimCallback(OnSign7Closed);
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
            else
            {
                MainPanel.EnableClicked = true;
                if (finishCallBack != null)
                {
                    finishCallBack(false);
                }
            }
        }

        /// <summary>
        /// Clicks stay disabled while Sign7Panel is open and come back only through this callback.
        /// </summary>
        void OnSign7Closed()
        {
            MainPanel.EnableClicked = true;
            if (finishCallBack != null)
            {
                finishCallBack(false);
            }
        }

    }
}
