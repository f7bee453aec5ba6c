/*
 * Flies a collected item to its goal position along a curve through a middle point. The middle
 * point is shifted horizontally by at least 48 units and moved down. A coroutine task moves the
 * transform while a DOTween sequence scales it up and then back to GoalImageScale. When the
 * sequence completes, it lowers the level goal, hides the item and ends the animation. A second
 * coroutine moves the item to the UI collect layer after 0.2 seconds. OnEnd kills the sequence and
 * stops the move task.
 */
using UnityEngine;
using DG.Tweening;

namespace IxroLia
{
    public class DuckCollectAnimation : CollectAnimation
    {
        private DG.Tweening.Sequence sequence;
        private CoroutineTask task;
        public DuckCollectAnimation()
        {
        }
        public override void StartAnimtion()
        {
            Vector3 startPos = _owner.localPosition;
            MiddlePoint = startPos;
            //产生一个水平方向的起始速度，方向与目标点相反
            float speedX = (startPos.x - target.x) / 4;
            // The horizontal offset always has a magnitude of at least 48, and zero falls into the
            // positive branch. For example, start x 100 and target x 20 give 80 / 4 = 20, which is
            // raised to 48, so the middle point x becomes 52.
            if (speedX < 0)
            {
                if (speedX > -48)
                {
                    speedX = -48;
                }
            }
            else
            {
                if (speedX < 48)
                {
                    speedX = 48;
                }
            }
            MiddlePoint.x -= speedX;
            // YDelay lowers the middle point by 80 units per unit of YDelay, plus 0.5.
            MiddlePoint.y -= (0.5f + YDelay * 1.0f * 80);



            // The duration is 0.045 seconds per 80 units of path through the middle point, scaled
            // by TimeScale. A path of 800 units takes 0.45 × TimeScale.
            float time = 0.045f * (Vector3.Distance(startPos,MiddlePoint) + Vector3.Distance(target , MiddlePoint)) / 80 * GameSpeedManager.Instance.TimeScale;

           task =  TaskManager.Instance.CreateTask(
                GameTools.CurveToGlobal(_owner, MiddlePoint, target, time,AutoEaseType.InQuad), null);
            // This task is not stored, so OnEnd cannot stop it. The null check on itemEntity
            // guards the layer change that comes after the wait.
            TaskManager.Instance.CreateTask(OnScaleEnd(), null);
            sequence = DG.Tweening.DOTween.Sequence();

            // The two scale steps each take 0.4 of the move time, so the sequence, and with it
            // MoveCompleted, ends at 0.8 of the move duration.
            sequence.Append(_owner.DOScale(GoalImageScale * 3.3334f, time * 0.4f).SetEase(DG.Tweening.Ease.OutQuad));
            sequence.Append(_owner.DOScale(GoalImageScale, time * 0.4f).SetEase(DG.Tweening.Ease.InQuad));
            sequence.OnComplete(MoveCompleted);
            sequence.SetEase(DG.Tweening.Ease.Linear);
        }

        System.Collections.IEnumerator OnScaleEnd()
        {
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
                // Kill(true) tells DOTween to complete the sequence before killing it.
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
    }
}
