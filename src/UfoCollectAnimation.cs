/*
 * Collection animation for UFO items. A DOTween sequence first drops and enlarges the item, then
 * drops it further while shrinking it back. When that straight drop ends, a coroutine task carries
 * the item along a curve through a computed middle point to the goal target. The scale tween lasts
 * through the curve, so the sequence completes, decrementing the goal and hiding the item, as the
 * curve ends. Every duration is multiplied by the game speed time scale.
 */
using UnityEngine;
using DG.Tweening;

namespace IxroLia
{
    public class UfoCollectAnimation : CollectAnimation
    {
		private Tween t;
		private Sequence sequence;
		private CoroutineTask task;
		private float CurveDuration;

		public UfoCollectAnimation()
		{}

		//收集动画 第一段
		public override void StartAnimtion()
		{
			itemEntity.ShowRender ();

			Vector3 OldPos = _owner.localPosition;

			sequence = DOTween.Sequence ();

			float downDuration;
			// Staggered start delay: XDelay 2 waits 0.05 and XDelay 6 waits 0.128; zero or less is
			// used as is.
			if (XDelay > 0 && XDelay <= 4)                          //[0,4]  0.1s
				downDuration = XDelay * 0.025f;
			else if (XDelay > 4) {                                  //[4,+] 0.1s
				downDuration = XDelay * 0.005f + 0.098f;
			} else
				downDuration = XDelay;
			sequence.SetDelay (downDuration * GameSpeedManager.Instance.TimeScale);

			sequence.Append (_owner.transform.DOLocalMove(OldPos + new Vector3 (Random.Range (-30f, 30f),  -120), 0.4f*GameSpeedManager.Instance.TimeScale));
            sequence.Join (_owner.transform.DOScale (GoalImageScale * 2.5f, 0.4f * GameSpeedManager.Instance.TimeScale));
			// The second phase starts 0.5 after the delay on the sequence timeline, leaving 0.1
			// after the 0.4 drop.
			downDuration += 0.5f;

			Vector3 targetPos = OldPos;
			targetPos.y -= (1.8f+YDelay)*80f;
			float returnDuration = 0.075f * (1.8f+YDelay);
			MiddlePoint = targetPos;
			// The middle point is pushed sideways by a quarter of the horizontal gap to the
			// target, at least 48 either way: a gap of 100 gives 25, raised to 48. It also drops
			// by 0.5 plus 40 per YDelay.
			float offset = (targetPos.x - target.x)/4f;
			if (offset < 0) {
				if (offset > -48) {
					offset = -48;
				}
			} else {
				if (offset < 48) {
					offset = 48;
				}
			}
			MiddlePoint.x -= offset;
			MiddlePoint.y -= (0.5f+YDelay*0.5f*80);
			// 0.045 for every 80 units of path length through the middle point.
			CurveDuration = 0.045f*(Vector3.Distance(OldPos, MiddlePoint) + Vector3.Distance(target, MiddlePoint))/80f*GameSpeedManager.Instance.TimeScale;
			t = _owner.DOLocalMove (targetPos, returnDuration*GameSpeedManager.Instance.TimeScale).SetEase (Ease.Linear).OnComplete(DownAnimEnd);
			sequence.Insert (downDuration*GameSpeedManager.Instance.TimeScale, t);
			sequence.Insert(downDuration*GameSpeedManager.Instance.TimeScale, _owner.DOScale (GoalImageScale, returnDuration*GameSpeedManager.Instance.TimeScale + CurveDuration).SetEase (Ease.Linear));

			sequence.OnComplete (MoveCompleted);
            sequence.SetEase (Ease.Linear);
		}

        public void DownAnimEnd()
		{
            itemEntity.SetLayer(GameLayer.UICOLLECT);
			task = TaskManager.Instance.CreateTask(GameTools.CurveToGlobal(_owner, MiddlePoint, target, CurveDuration, AutoEaseType.InOutQuad), null);
		}

		//动画结束，减少目标并隐藏物品
		public  void MoveCompleted()
		{
			LevelManager.Instance.DecreaseGoal((int)_goalType);
            LevelEntityManager.Instance.HidenItem(ownerItem);
			TryEnd();
		}

		/// <summary>
		/// Tweens are killed with complete set, so they jump to their end state before the curve
		/// task is stopped.
		/// </summary>
		public override void OnEnd()
		{
			if (t != null) {
				t.Kill (true);
				t = null;
			}

			if (sequence != null) {
				sequence.Kill (true);
				sequence = null;
			}

			if (task != null) {
				if (task.isRun ()) {
					task.SetStop (true);
				}
				task = null;
			}
		}
	}
}
