/*
 * Moves a collected item to its goal in two phases: a linear drop straight down, then a curve
 * through a computed middle point to target. A single scale tween to GoalImageScale spans both
 * phases. The DOTween sequence carries the drop and the scale, and the drop's completion starts
 * the curve as a TaskManager coroutine. When the sequence completes, the level goal is decremented
 * and the item is hidden. OnEnd kills the tweens and the task.
 */
using UnityEngine;
using DG.Tweening;

namespace IxroLia {
    public class SolidCollectAnimation : CollectAnimation
    {
        private Tween t;
        private Sequence sequence;
        private CoroutineTask task;
        private float CurveDuration;

	    public SolidCollectAnimation(){
	    }

	    public override void StartAnimtion(){
            itemEntity.ShowRender();

            Vector3 originPos = _owner.localPosition;

            sequence = DOTween.Sequence();
            // XDelay staggers the start. Values 1 to 4 give XDelay*0.025, so 4 gives 0.1s. Above 4
            // the delay grows more slowly, so 8 gives 0.138s. Zero or less gives no delay.
            if (XDelay > 0 && XDelay <= 4){
                sequence.SetDelay(XDelay * 0.025f);
            } else if (XDelay > 4){
                sequence.SetDelay(XDelay * 0.005f + 0.098f);
            }// 利用x轴坐标来生成单个水滴的延时参数

            Vector3 pos = originPos;
            // YDelay lengthens the drop to a distance of (1.8+YDelay)*80 over 0.075*(1.8+YDelay)
            // seconds; YDelay 0 gives 144 units in 0.135s.
            pos.y -= (1.8f + YDelay) * 80f;
            float fDownTime = 0.025f * 3 * (1.8f + YDelay);
            MiddlePoint = pos;
            float xDistance = (pos.x - target.x) / 4;
            // The horizontal offset is a quarter of the gap to target, raised to at least 48 in
            // size with its sign kept. A gap of 100 gives 25, raised to 48, so MiddlePoint.x moves
            // 48 toward target. A zero gap takes the positive branch.
            if (xDistance < 0){
                if (xDistance > -48f){
                    xDistance = -48f;
                }
            } else {
                if (xDistance < 48f){
                    xDistance = 48f;
                }
            }

            MiddlePoint.x -= xDistance;
		    // By operator precedence this subtracts 0.5 + YDelay*40.
		    MiddlePoint.y -= 0.5f + YDelay * 0.5f * 80f;

            // Curve time grows with the path length through MiddlePoint at 0.045s per 80 units,
            // times the game speed scale.
            CurveDuration = 0.045f * (Vector3.Distance(originPos, MiddlePoint) + Vector3.Distance(target, MiddlePoint)) / 80 * GameSpeedManager.Instance.TimeScale;
            
            t = _owner.DOLocalMove(pos, fDownTime * GameSpeedManager.Instance.TimeScale).SetEase(Ease.Linear);

            t.OnComplete(DownAnimEnd);

            sequence.Append(t);
		    // The scale lasts for drop time plus curve time, so it is the longest tween. Sequence
		    // completion, and with it MoveCompleted, therefore follows the curve's planned length
		    // rather than the task itself.
		    sequence.Join(_owner.DOScale(GoalImageScale, fDownTime * GameSpeedManager.Instance.TimeScale + CurveDuration).SetEase(Ease.Linear));

            sequence.OnComplete(MoveCompleted);
            sequence.SetEase(Ease.Linear);
        }

	    public void DownAnimEnd(){
            itemEntity.SetLayer(GameLayer.UICOLLECT);
            
		    task = TaskManager.Instance.CreateTask(GameTools.CurveToGlobal(_owner, MiddlePoint, target, CurveDuration, AutoEaseType.Linear));
	    }

        public void MoveCompleted() {
            LevelManager.Instance.DecreaseGoal((int)_goalType);
            LevelEntityManager.Instance.HidenItem(ownerItem);
            TryEnd();
        }

        public override void OnEnd(){
		    if (t != null){
			    // Kill(true) completes each tween before killing it, so final values are applied.
			    t.Kill(true);
			    t = null;
		    }
            if (sequence != null) {
                sequence.Kill(true);
                sequence = null;
            }   
            if (task != null) {
                if (task.isRun()) {
                    task.SetStop(true);
                }
                task = null;
            }
	    }
    }
}
