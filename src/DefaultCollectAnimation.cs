/*
 * Moves the owning transform to a target in two legs while scaling it, then reports the collected
 * goal. StartAnimtion builds a sequence whose first tween drops the object straight down; when
 * that tween finishes, a coroutine task runs a curve built from MiddlePoint and target. A scale
 * tween joined to the sequence lasts for both legs, and the sequence's completion calls
 * MoveCompleted. OnEnd stops whichever tweens and task are still held.
 */
using DG.Tweening;
using IxroLia;
using UnityEngine;

namespace IxroLia
{
    public class DefaultCollectAnimation : CollectAnimation
    {
        public DefaultCollectAnimation()
        {
        }

        public override void StartAnimtion()
        {
            Vector3 localPosition = _owner.localPosition;
            sequence = DOTween.Sequence();
            // The delay is XDelay times 0.035, so a zero or negative XDelay adds no delay.
            if (XDelay > 0f) sequence.SetDelay(XDelay * 0.035f);
            Vector3 middlePoint = localPosition;
            // The first leg drops 80 units per unit of (1.8 + YDelay); with YDelay 0 it drops 144
            // units over t0 = 0.135 before time scaling.
            middlePoint.y -= (1.8f + YDelay) * 80f;
            var t0 = 0.075f * (1.8f + YDelay);
            MiddlePoint = middlePoint;
            // The sideways offset is a quarter of the horizontal gap, but never less than 48 in
            // size, and it keeps its sign. A gap of 100 gives 25, raised to 48; a gap of -400
            // gives -100, kept. A gap of exactly 0 falls to the else branch and becomes 48.
            var NextDistance = (middlePoint.x - target.x) / 4f;
            if (NextDistance < 0)
            {
                if (NextDistance > -48)
                {
                    NextDistance = -48;
                }
            }
            else
            {
                if (NextDistance < 48)
                {
                    NextDistance = 48;
                }
            }
            MiddlePoint.x -= NextDistance;
            // By operator precedence this subtracts 0.5 + YDelay * 80, so YDelay 1 lowers
            // MiddlePoint by a further 80.5.
            MiddlePoint.y -= 0.5f + YDelay * 1f * 80f;
            // t1 grows with the path length through MiddlePoint and is already multiplied by the
            // time scale, so it is not scaled again below.
            var t1 = (0.045f * (Vector3.Distance(localPosition, MiddlePoint) + Vector3.Distance(target, MiddlePoint)) /
                80f) * GameSpeedManager.Instance.TimeScale;
            t = _owner.DOLocalMove(middlePoint, t0 * GameSpeedManager.Instance.TimeScale).SetEase(Ease.Linear);
            // The curve starts only when the first leg completes. The task is kept in the task
            // field so that OnEnd can stop it.
            t.OnComplete(() =>
                task = TaskManager.Instance.CreateTask(GameTools.CurveToGlobal(_owner, MiddlePoint, target, t1, AutoEaseType.OutQuad), null, true, true));
            sequence.Append(t);
            // The scale tween lasts t0 * TimeScale + t1, the longest span in the sequence, so
            // MoveCompleted fires when the scaling ends.
            sequence.Join(_owner.DOScale(GoalImageScale, t0 * GameSpeedManager.Instance.TimeScale + t1)
                    .SetEase(Ease.Linear));
            sequence.OnComplete(MoveCompleted);
            sequence.SetEase(Ease.Linear);
        }

        public void MoveCompleted()
        {
            LevelManager.Instance.DecreaseGoal((int)_goalType);
            LevelEntityManager.Instance.HidenItem(ownerItem); //设置障碍性质
            TryEnd();
        }

        public override void OnEnd()
        {
            // Kill(true) forces each tween to its end state before discarding it. Each field is
            // nulled, so a second OnEnd call does nothing.
            if (t != null)
            {
                t.Kill(true);
                t = null;
            }
            if (sequence != null)
            {
                sequence.Kill(true);
                sequence = null;
            }
            if (task != null)
            {
                if (task.isRun())
                {
                    task.SetStop(true);
                }
                task = null;
            }
        }

        private Tween t;

        private Sequence sequence;

        private CoroutineTask task;
    }

}
