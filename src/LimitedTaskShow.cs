/*
 * Animates a task progress banner in one of two modes, chosen at init by the current stage. In
 * GamePlayStage, Show builds one DOTween sequence from the level task dictionary. For each task
 * the parent slides in and the bar moves from the old value to the new one, while the slider text
 * reads its goal from a queue that each fill dequeues on completion. In other stages,
 * MainTaskProgressUpdate events deliver a queue of tasks, which OnMainTaskProgressChanged plays
 * one at a time by calling itself from each sequence's completion until the queue is empty.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using IxroLia.UIComponent;
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
    public class LimitedTaskShow : GameUIComponent
    {
        private Dictionary<DBGameTask, int> levelTaskDic;
        private DBGameTask curTask;
        private CanvasGroup canvasGroup;
        private Text name;
        private Slider progress;
        private Text value;
        private int curValue;
        private int goalValue;
        /// <summary>
        /// Holds the goals of the tasks in Show's sequence, in play order; its head is the goal of
        /// the task whose bar is currently animating.
        /// </summary>
        private Queue<int> OldGoalValue;
        private Sequence squence;
        private Vector3 OldPosition;
        private const float FADE_TIME = 0.2f;
        private const float SHOW_INTERVAL_1 = 1f;
        private const float SHOW_INTERVAL_2 = 0.3f;
        private Coroutine showLimitCoroutine;

        protected override void OnInit()
        {
            base.OnInit();
            canvasGroup = gameObject.GetComponent<CanvasGroup>();
            name = GetUIComponentByPath<Text>("name");
            value = GetUIComponentByPath<Text>("progress/value");
            progress = GetUIComponentByPath<Slider>("progress");
            OldPosition = gameObject.transform.parent.localPosition;
            OldGoalValue = new Queue<int>();
            if (StageManager.getInstance().GetCurrentStage() is GamePlayStage)
            {
                levelTaskDic = DBGameTaskMgr.Inst.GetLevelTaskDic();
                progress.onValueChanged.AddListener(OnSliderValueChanged);
            }
            else
            {
                progress.onValueChanged.AddListener(OnSliderValueChanged2);
                Singleton.Instance.AddClientHandler<Queue<DBGameTask>>(UIEventDefine.MainTaskProgressUpdate,
                    OnMainTaskProgressChanged);
            }
        }

        private void OnMainTaskProgressChanged(Queue<DBGameTask> adTask)
        {
            gameObject.transform.parent.localPosition = OldPosition;
            Logger.LogGreen("adTask Count:" + adTask.Count);
            if (adTask.Count == 0)
            {
                return;
            }
            // Each call takes one task, and the rest stay in adTask for the recursive call in
            // OnComplete.
            curTask = adTask.Dequeue();
            // Killing the running sequence stops the previous task's tweens without running its
            // OnComplete, so a new event restarts playback with the new queue.
            if (squence != null)
            {
                squence.Kill();
            }
            squence = DOTween.Sequence();
            squence.Append(canvasGroup.DOFade(1, FADE_TIME));
            name.text = curTask.TaskDes;
            curValue = int.Parse(curTask.CurValue);
            goalValue = int.Parse(curTask.GoalValue);
            // The bar starts one step below the current value and fills up to it. Example:
            // CurValue 3 and GoalValue 5 start at 0.4 and tween to 0.6.
            var tmp = int.Parse(curTask.CurValue) - 1;
            Logger.LogGreen("Progress:" + (float)tmp / goalValue);
            Logger.LogGreen("Progress2:" + (float)curValue / goalValue);
            progress.value = (float)tmp / goalValue;
            squence.Append(gameObject.transform.parent.DOLocalMoveY(0, SHOW_INTERVAL_2));
            squence.Append(progress.DOValue((float) curValue / goalValue, 1f).SetEase(Ease.InCubic));
            squence.AppendInterval(FADE_TIME);
            squence.Append(gameObject.transform.parent.DOLocalMoveX(600, SHOW_INTERVAL_2));
            // Resetting the position before recursing lets the next task slide in from the same
            // place; an empty queue ends the chain.
            squence.OnComplete(() =>
            {
                Logger.LogGreen("Sequence step complete:" +adTask);
                gameObject.transform.parent.localPosition = OldPosition;
                OnMainTaskProgressChanged(adTask);
            });
        }

        public bool HasTask()
        {
            return levelTaskDic.Count != 0;
        }

        public void Show()
        {
            gameObject.transform.parent.localPosition = OldPosition;
            squence = DOTween.Sequence();
            ShowLimiedTaskProgress();
            squence.PlayForward();
        }

        public void Hide()
        {
            squence.Pause().Kill();
            OldGoalValue.Clear();
            DBGameTaskMgr.Inst.ClearLevelTaskDic();
            squence.Pause().Kill();
            gameObject.transform.parent.localPosition = OldPosition;

        }

        private void ShowLimiedTaskProgress()
        {
            // i counts down so that the fade and the slide-out to x 600 are appended after every
            // task except the last.
            var i = levelTaskDic.Count - 1;
            foreach (var task in levelTaskDic)
            {
                squence.Append(canvasGroup.DOFade(1, FADE_TIME));
                curTask = task.Key;
                squence.Append(name.DOText(curTask.TaskDes, 0.01f));
                squence.Append(value.DOText($"{curTask.GoalValue}/{curTask.GoalValue}", 0.01f));
                // Refresh reads curValue and goalValue while the sequence is being built, so each
                // task's target is fixed before the next iteration overwrites them.
                curValue = int.Parse(curTask.CurValue) + task.Value;
                goalValue = int.Parse(curTask.GoalValue);
                var tmp = int.Parse(curTask.CurValue);
                OldGoalValue.Enqueue(goalValue);
                // tmp * 100 / goalValue is integer division, so the start position is cut to a
                // whole percent: tmp 7 and goal 9 give 77, then 0.77.
                squence.Append(progress.DOValue(tmp * 100 / goalValue * 0.01f, 0.01f).OnComplete(() =>
                {
                    gameObject.transform.parent.localPosition = OldPosition;
                }));
                squence.Append(gameObject.transform.parent.DOLocalMoveY(667, SHOW_INTERVAL_2));
                Refresh(task.Value, squence);
                if (i-- != 0)
                {
                    squence.Append(canvasGroup.DOFade(1, FADE_TIME));
                    squence.Append(gameObject.transform.parent.DOLocalMoveX(600, SHOW_INTERVAL_2));
                }
            }
            // The dictionary is cleared as soon as the sequence is built, because the tweens
            // already hold their values.
            DBGameTaskMgr.Inst.ClearLevelTaskDic();
        }

        public void Refresh(int addValue, Sequence sequence)
        {
            // A reached goal fills the bar to exactly 1, and otherwise to the truncated percent.
            // Both branches dequeue the finished task's goal so OnSliderValueChanged moves on to
            // the next task.
            if (curValue >= goalValue) //此时突破目标值
            {
                sequence.Append(progress.DOValue(1, 1f).SetEase(Ease.InCubic).OnComplete(() =>
                {
                    OldGoalValue.Dequeue();
                }));
            }
            else
            {
                squence.Append(progress.DOValue(curValue * 100 / goalValue * 0.01f, 1f).SetEase(Ease.InCubic).OnComplete(() =>
                {
                    OldGoalValue.Dequeue();
                }));
            }
        }

        public void OnSliderValueChanged(float v)
        {
            // Shows the slider fraction times the goal at the head of OldGoalValue, so 0.6 of 5
            // reads 3/5. The queue must hold a goal whenever the slider moves.
            var value = Mathf.RoundToInt(v * OldGoalValue.Peek());
            this.value.text = $"{value}/{OldGoalValue.Peek()}";
        }
        
        public void OnSliderValueChanged2(float v)
        {
            // Reads the curTask that OnMainTaskProgressChanged sets before it moves the bar.
            var goal = int.Parse(curTask.GoalValue);
            var value = Mathf.RoundToInt(v * goal);
            this.value.text = $"{value}/{goal}";
        }

        public void Destory()
        {
            // Cleanup repeats OnInit's stage check: in gameplay it stops the coroutine, otherwise
            // it removes the MainTaskProgressUpdate handler.
            if (StageManager.getInstance().GetCurrentStage() is GamePlayStage)
            {
                if (showLimitCoroutine != null)
                {
                    TaskManager.Instance.StopCoroutine(showLimitCoroutine);
                }
            }
            else
            {
                Singleton.Instance.RemoveClientHandler<Queue<DBGameTask>>(UIEventDefine.MainTaskProgressUpdate,
                    OnMainTaskProgressChanged);
            }       
        }
    }
}
