/*
 * Flies a collected item from its board position to a target. StartAnimtion derives a control
 * point and a curve duration, then schedules a DOTween sequence. On that sequence, OnInitCallBack
 * pops and spins the item upward. The sequence then cuts that bounce and hands the item to a curve
 * task toward the target, and MoveCompleted counts the goal and ends the animation. OnEnd stops
 * any tween, sequence or task still alive.
 */
using DG.Tweening;
using UnityEngine;

namespace IxroLia
{
    public class CarrotCollectAnimation : CollectAnimation
    {
        /// <summary>
        /// Vertical bounce started in OnInitCallBack; it is killed at the 0.8 mark of the sequence
        /// or in OnEnd.
        /// </summary>
        private Tweener mt;
        private Sequence sequence;
        private CoroutineTask task;

        private EffectEntity effect;
        public CarrotCollectAnimation()
        {
        }

        private float num;
        private float CurveDuration;
        /// <summary>
        /// Random tilt in degrees, 0 to 89. OnInitCallBack sets it, then adds a ±360 spin, and the
        /// sequence rotates back by the same tilt during the curve, so the item ends at its
        /// starting angle modulo 360.
        /// </summary>
        private int num2;

        public override void StartAnimtion()
        {
            Vector3 from = _owner.localPosition;

            this.MiddlePoint = from;

            // The horizontal offset is a quarter of the x distance to the target, with its sign
            // kept and its size at least 48. For example, from.x 100 and target.x 0 give 25, which
            // is raised to 48, so MiddlePoint.x becomes 52. A zero distance takes the else branch
            // and also becomes 48.
            this.num = (from.x - this.target.x) / 4f;

            if (this.num < 0f)
            {
                if (this.num > -48f)
                {
                    this.num = -48f;
                }
            }
            else if (this.num < 48f)
            {
                this.num = 48f;
            }

            this.MiddlePoint.x = this.MiddlePoint.x - this.num;
            // Lowers the control point by 0.5 plus 80 per unit of YDelay.
            this.MiddlePoint.y = this.MiddlePoint.y - (0.5f + this.YDelay * 1f * 80f);
            // The duration scales with the two-leg path length at 0.055 per 80 units, so a total
            // length of 800 gives 0.55 before TimeScale is applied.
            this.CurveDuration = 0.055f * (Vector3.Distance(from, this.MiddlePoint) + Vector3.Distance(this.target, this.MiddlePoint)) /80f;
            this.num2 = Random.Range(0, 90);

            this.sequence = DOTween.Sequence();

            // Callback times are multiplied by the game speed scale, but the rotation inserted at
            // 0.75 is not.
            this.sequence.InsertCallback(0.15f* GameSpeedManager.Instance.TimeScale, OnInitCallBack);
            this.sequence.InsertCallback((0.8f) * GameSpeedManager.Instance.TimeScale, () =>
            {
                // The bounce from OnInitCallBack runs for 1.5 scaled and is still going here, so
                // it is killed before the curve task takes over the position.
                mt.Kill();
                this.mt = null;
                this.itemEntity.SetLayer(GameLayer.UICOLLECT);
                this.task = TaskManager.Instance.CreateTask(GameTools.CurveToGlobal(this._owner.transform, this.MiddlePoint, this.target, this.CurveDuration* GameSpeedManager.Instance.TimeScale, AutoEaseType.CUR_Quad_InOut), null, true, true);
            });

            int num = -this.num2;

            this.sequence.Insert(0.75f, this._owner.transform.DOLocalRotate(new Vector3(0f, 0f, num), this.CurveDuration* GameSpeedManager.Instance.TimeScale, RotateMode.LocalAxisAdd));
            // MoveCompleted is placed where the curve should finish. It relies on OnInitCallBack
            // having set effect earlier in the same sequence.
            this.sequence.InsertCallback((0.8f + this.CurveDuration) * GameSpeedManager.Instance.TimeScale, MoveCompleted);
        }

        public void OnInitCallBack()
        {
            RectTransform rect = _owner.transform.Find("Render").GetComponent<RectTransform>();
            rect.sizeDelta = new Vector2(40, 40);
            ShortcutExtensions46.DOSizeDelta(rect, new Vector2(80, 80), 0.25f * GameSpeedManager.Instance.TimeScale, false);

            this.effect = EffectManager.Instance.BindEffect(GameEffectType.CARD, this.ownerItem);
            this.effect.Play();

            LayerManager.Instance.ChangeLayer(this._owner, GameLayer.EFFECT2);
            this._owner.localPosition += new Vector3(0f, 20f, 0f);

            Vector3 cur = this.MiddlePoint;
            cur.y += 56f;
            this._owner.transform.localEulerAngles = new Vector3(0f, 0f, this.num2);
            mt = this._owner.transform.DOLocalMoveY(MiddlePoint.y + 160, 1.5f * GameSpeedManager.Instance.TimeScale, false).SetEase(Ease.OutElastic);
            mt.easeOvershootOrAmplitude = 0.8f;
            // Random.Range on ints excludes the upper bound, so values 0 to 5 out of 0 to 9 give
            // +360 and the rest give -360.
            int num = Random.Range(0, 10) <= 5 ? 360 : -360;
            this._owner.transform.DOLocalRotate(new Vector3(0f, 0f, num), 0.4f * GameSpeedManager.Instance.TimeScale, RotateMode.LocalAxisAdd).SetEase(Ease.OutSine);
        }

        public void MoveCompleted()
        {
            LevelManager.Instance.DecreaseGoal((int)this._goalType);
            LevelEntityManager.Instance.HidenItem(this.ownerItem);

            this.effect.ClearBind();

            TryEnd();
        }

        public override void OnEnd()
        {
            // Each handle is nulled after it is stopped, so a repeated call skips it.
            if (this.mt != null)
            {
                this.mt.Kill(true);
                this.mt = null;
            }
            if (this.sequence != null)
            {
                this.sequence.Kill(true);
                this.sequence = null;
            }
            if (this.task != null)
            {
                if (this.task.isRun())
                {
                    this.task.SetStop(true);
                }
                this.task = null;
            }
        }
    }
}
