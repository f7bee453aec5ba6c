/*
 * Flies a collected stone piece along a curve to its goal target while scaling it up and back down
 * with a DOTween sequence. StartAnimtion sets up both the curve task and the scale sequence. When
 * the sequence finishes, the goal count is decreased and the item is hidden. OnEnd stops whichever
 * of the two is still running.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

namespace IxroLia
{
    public class StoneCollectAnimation : CollectAnimation
    {

        private Sequence sequence;
        private CoroutineTask task;
        public StoneCollectAnimation() : base()
        {
        }

        public override void StartAnimtion()
        {

            var startPos = _owner.localPosition;

            MiddlePoint = startPos;
            // The bend point sits a quarter of the horizontal gap away from the start, and at
            // least 48 units either way. For example, start.x - target.x = 100 gives 25, which is
            // raised to 48, while -200 gives -50, which is kept.
            float x = (startPos.x - target.x) / 4;
            if (x < 0)
            {
                if (x > -48f)
                {
                    x = -48f;
                }
            }
            else
            {
                if (x < 48f)
                {
                    x = 48f;
                }
            }
            MiddlePoint.x -= x;
            // The bend point is also dropped by 0.5 plus 80 per unit of YDelay, so staggered
            // pieces bend lower.
            MiddlePoint.y -= (0.5f + YDelay * 1 * 80f);
            //飞行总时间=距离x速度x时间比例系数
            float duration = 0.1f * (Vector3.Distance(startPos, MiddlePoint) + Vector3.Distance(target, MiddlePoint)) / 80f * GameSpeedManager.Instance.TimeScale;

            // The curve task gets the full duration: 0.1 per 80 units of path length through the
            // bend point, scaled by game speed. A 400-unit path gives 0.5 times TimeScale.
            task = TaskManager.Instance.CreateTask(GameTools.CurveToGlobal(_owner, MiddlePoint, target, duration, GoalCurveType), null);
            TaskManager.Instance.CreateTask(OnScaleEnd(), null);
            sequence = DOTween.Sequence();
            
		    // The two scale steps together last 80% of the duration, so MoveCompleted runs from
		    // the sequence before the curve task's full duration has passed.
		    sequence.Append(_owner.DOScale(3.3334f * GoalImageScale, duration * 0.4f).SetEase(Ease.OutQuad));
		    sequence.Append(_owner.DOScale(GoalImageScale, duration * 0.4f).SetEase(Ease.InQuad));
            sequence.OnComplete(MoveCompleted);
            sequence.SetEase(Ease.Linear);
        }

        IEnumerator OnScaleEnd()
        {
            // After 0.2 seconds, the entity is moved to the UI collect layer.
            yield return new WaitForSeconds(0.2f);
            if (itemEntity != null)
            {
                itemEntity.SetLayer(GameLayer.UICOLLECT);
            }

        }
        public void MoveCompleted()
        {
            LevelManager.Instance.DecreaseGoal((int)_goalType);
            LevelEntityManager.Instance.HidenItem(ownerItem);
            TryEnd();
        }
        public override void OnEnd()
        {
            if (sequence != null)
            {
                sequence.Kill(true);
                sequence = null;
            }
            if (task != null)
            {
                //停止动画
                if (task.isRun())
                {
                    task.SetStop(true);
                }
                task = null;
            }
        }
    }
}
