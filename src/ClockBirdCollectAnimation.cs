/*
 * Moves a collected clock bird from its cell to the goal counter at target. StartAnimtion bounces
 * the item up while scaling it in. At 0.65 scaled seconds it kills the bounce and starts a curved
 * move through a computed middle point, and a later sequence callback calls MoveCompleted, which
 * lowers the goal, runs any finish callback once, hides the item and ends. OnPlayNoGoalAnimation
 * instead plays a card effect, lifts the item and lets it die. OnEnd kills the tweens and stops
 * the curve task.
 */
using System;
using UnityEngine;
using DG.Tweening;
namespace IxroLia
{

    public class ClockBirdCollectAnimation : CollectAnimation
    {
        private Tweener mt;
        private Sequence sequence;
        private CoroutineTask task;
        private EffectEntity effect;
        private Action finishCall;

        private float scale=1.7f;
        private bool isdecreaseGoal = true;
        public override void StartAnimtion()
        {
            LayerManager.Instance.ChangeLayer(_owner, GameLayer.EFFECT2);

			_owner.localPosition += new Vector3 (0, 20, 0);

            Vector3 startPos = this._owner.localPosition;
            MiddlePoint = startPos;
            // The middle point sits a quarter of the horizontal gap from the start toward target,
            // but at least 48 units away. Example: start x 100 and target x 0 give 25, raised to
            // 48, so the middle x is 52. Start x 0 and target x 100 give -25, lowered to -48, so
            // the middle x is 48.
            float offsetX = (startPos.x - target.x)/4;
            if (offsetX < 0)
            {
                if (offsetX > -48)
                {
                    offsetX = -48;
                }
               
           }
            else
            {
                if (offsetX < 48)
                {
                    offsetX = 48;
                }
            }

            MiddlePoint.x -= offsetX;
            // Lowered by 0.5 plus 80 per unit of YDelay.
            MiddlePoint.y -= (0.500f + YDelay * 1f * 80f);

            // Curve time is 0.055 per 80 units of path through the middle point, so an 800-unit
            // path takes 0.55 before the time scale.
            float CurveDuration = 0.055f * (Vector3.Distance(startPos, MiddlePoint) + Vector3.Distance(target, MiddlePoint)) / 80f*GameSpeedManager.Instance.TimeScale;

            // Starts at zero scale so the first sequence step grows it from nothing.
            this._owner.transform.localScale = Vector3.zero;

            mt = this._owner.transform.DOLocalMoveY(startPos.y + 160, 1.5f*GameSpeedManager.Instance.TimeScale).SetEase(Ease.OutElastic);
            mt.easeOvershootOrAmplitude = 0.8f;
           

            sequence = DOTween.Sequence();
            sequence.Append(_owner.transform.DOScale(scale, 0.15f*GameSpeedManager.Instance.TimeScale));
            sequence.Insert(0.65f * GameSpeedManager.Instance.TimeScale, _owner.transform.DOScale(1f, 0.2f * GameSpeedManager.Instance.TimeScale));
            // The bounce tween is killed before the curve starts, so the two don't move the
            // transform at once. The layer switch puts the bird in the UI collect layer for the
            // flight.
            sequence.InsertCallback(0.65f*GameSpeedManager.Instance.TimeScale, () =>
            {
                mt.Kill();
                mt = null;
                itemEntity.SetLayer(GameLayer.UICOLLECT);

                task=TaskManager.Instance.CreateTask(GameTools.CurveToGlobal(this._owner.transform, MiddlePoint, target, CurveDuration));
            });

            // Completion is timed from the start of the sequence, not from the end of the curve
            // task.
            sequence.InsertCallback(0.6f*GameSpeedManager.Instance.TimeScale+CurveDuration, () =>
            {
                MoveCompleted();
            });
        }

        public void SetFinishCall(Action call)
        {
            finishCall = call;
        }

        public void MoveCompleted()
        {
            if (isdecreaseGoal)
            {
                LevelManager.Instance.DecreaseGoal((int)_goalType);
            }

            // The callback is cleared after one call, so a second MoveCompleted does not repeat
            // it.
            if (finishCall != null)
            {
                finishCall();
                finishCall = null;
            }
            LevelEntityManager.Instance.HidenItem(ownerItem);
            TryEnd();
        }

        public override void OnPlayNoGoalAnimation()
        {
            effect = EffectManager.Instance.BindEffect(GameEffectType.CARD, this.ownerItem);
            effect.Play();

            LayerManager.Instance.ChangeLayer(_owner, GameLayer.EFFECT2);


			_owner.localPosition += new Vector3 (0, 20, 0);

            Vector3 start = this._owner.localPosition;

            Vector3 end = start + new Vector3(0, 100f, 0);
            _owner.DOLocalMove(end, 0.4f * GameSpeedManager.Instance.TimeScale).OnComplete(OnNoGoalFinish);
        }

        private void OnNoGoalFinish()
        {
            LevelEntityManager.Instance.HidenItem(ownerItem);

            // The no-goal path skips DecreaseGoal and instead lowers FallManager's animation count
            // before the delayed death.
            FallManager.Instance.DecreaseStatAnimtion();
            TaskManager.Instance.CreateTask(DelayDie());
        }

        public override void OnEnd()
        {
            // Killing with true completes each tween instead of leaving it partway.
            if (mt != null)
            {
                mt.Kill(true);
                mt = null;
            }

            if (sequence != null)
            {
                sequence.Kill(true);
                sequence = null;
            }

            if (task != null)
            {
                // A curve task that is still running is stopped so it no longer moves the
                // transform.
                if (task.isRun())
                {
                    task.SetStop(true);
                }
                task = null;
            }
        }
    }

}
