/*
 * Flies a balloon out of a balloon generator to a target cell along a quadratic Bezier curve.
 * Setting ownerId resolves the generator's entity, item and transform, which SetTarget then needs.
 * SetTarget builds a 50-segment DOTween sequence and turns the balloon toward its motion on each
 * update. On completion it places the reserved item in the target cell and returns the balloon to
 * its parent. FallManager's animation counter is raised when the throw starts and lowered when it
 * completes.
 */
using UnityEngine;
using DG.Tweening;


namespace IxroLia
{
	public class BallonGeneratorThrowAnimation : BaseAnim
	{

		#region properties



		private int _ownerId;
		protected Transform _owner;
		protected Item ownerItem;
		protected ItemEntity itemEntity;

		public override AnimType animType
		{
			get { return AnimType.BallonGeneratorThrow; }
		}

		/// <summary>
		/// Returns false because the motion is driven by the DOTween sequence rather than Update.
		/// </summary>
		public override bool needUpdate
		{
			get { return false; }
		}

		public override int level
		{
			get { return 500; }
		}

		public override int ownerId
		{
			get { return _ownerId; }
			set 
			{ 
				_ownerId = value; 
				// The lookup runs on assignment, so ownerId must be set before SetTarget reads
				// _owner and itemEntity.
				itemEntity = LevelEntityManager.Instance.GetItemEntityById(_ownerId);
				ownerItem = itemEntity.item;
				_owner = itemEntity.transform;
			}
		}

		#endregion



		#region override function

		public override void Start()
		{
		}

		public override void Update()
		{

		}

		public override void Clear()
		{
		}

		public override void End()
		{
			ownerItem = null;
			itemEntity = null;
		}
		#endregion
		private Cell _to;
		private Sequence _sequence;

        /// <summary>
        /// Multiplied by 80 in SetTarget, giving a 120-unit horizontal pull before the direction
        /// sets its sign.
        /// </summary>
        private float _startMoveX = 1.5f;
		public void SetTarget(Cell from, Cell to, Direction direction)
		{
            _to = to;
            FallManager.Instance.IncreaseStatAnimtion();
			var ballonEntity = LevelEntityManager.Instance.GetItemEntity(from.curItem) as BalloonGeneratorItemEntity;
			var ballonTrans = ballonEntity.FindCanUseQiQiuTrans();
			var ballonParent = ballonTrans.parent;
			var fromPos = _owner.localPosition;
			Vector3 toPos = LevelEntityManager.Instance.GetCellPos(to);
            _startMoveX = _startMoveX * 80;
            // Left keeps the pull positive and moves the start 40 right and 40 up. Right moves the
            // start 40 left and 40 up and makes the pull negative. Any other direction only makes
            // the pull negative.
            if (direction == Direction.Left)
			{
                fromPos.x += 40;
				fromPos.y += 40;
				_startMoveX = _startMoveX >= 0 ? _startMoveX : -_startMoveX ;
            }
            else if (direction == Direction.Right)
			{
                fromPos.x -= 40;
				fromPos.y += 40;
				_startMoveX = _startMoveX <= 0 ? _startMoveX : -_startMoveX ;
            }
			else
			{
				_startMoveX = _startMoveX <= 0 ? _startMoveX : -_startMoveX ;
			}
			LayerManager.Instance.ChangeLayer(ballonTrans, GameLayer.BUBBLE);
			ballonTrans.localPosition = fromPos;
            ballonTrans.gameObject.SetActive(true);
			ballonTrans.transform.localScale = Vector3.one * 0.25f;
			ballonTrans.transform.DOScale(1f, 0.250f * GameSpeedManager.Instance.TimeScale);

			Vector3 pullOutForce = new Vector3(_startMoveX, 120f, 0);

			// Converts segment lengths into times: the pull (120, 120) is about 169.7 long, and
			// dividing by 0.25 and by 80 gives about 8.49.
			float speed = (new Vector2(_startMoveX, 120f)).magnitude / 0.25f / 80;

			if (_sequence != null)
			{
				// Kill(true) completes a running throw first, so its OnComplete cleanup runs
				// before the new sequence replaces it.
				_sequence.Kill(true);
			}

			_sequence = DOTween.Sequence();

            // The return vector is 0.3 of the gap from the pull vector to the target, divided by
            // 80. Its perpendicular, scaled by twice its length, bends the control point to the
            // side given by the sign of its y.
            Vector3 returnVector = (toPos - pullOutForce) * 0.3f / 80;
            float returnForce = returnVector.magnitude * 2;

            Vector3 verticalReturnVector = new Vector3(-returnVector.y, returnVector.x);
            Vector3 controlPos = new Vector3(pullOutForce.x + returnVector.x * 1, pullOutForce.y + returnVector.y * 1);// 1这个参数越大，由于贝塞尔曲线调整与原来正常移动的距离的调整越大，如果把这个值改大的话，就会出现那种很明显的曲线，也就是说圆滑程度很不均匀。
            controlPos = controlPos + verticalReturnVector.normalized * returnForce * (returnVector.y <= 0 ? 1 : -1);//这个参数可以调整曲线的那块凸出来的弧大小
            const int step = 50;
            Vector3[] path = new Vector3[step];
            float[] stepTime = new float[step];
            //计算贝塞尔曲线,弹射的那块曲线时间是确定的，没有办法直接变更，但是返回的那块可以变更时间，在此第一步处理弹射那块的
            for (int i = 1; i <= 50; i++)
            {
                // Each of the 50 segments runs from t=(i-1)/50 to t=i/50. Its time is its length
                // divided by speed, and its end point becomes the tween target.
                float t1 = (float)i / 50;
                float t2 = (float)(i - 1) / 50;
                Vector3 firstPos = GetQuadraticBezierPosition(fromPos, controlPos, toPos, t1);
                Vector3 lastPos = GetQuadraticBezierPosition(fromPos, controlPos, toPos, t2);
                float tmpValue = (firstPos - lastPos).magnitude;
                stepTime[i - 1] = tmpValue / speed;
                path[i - 1] = firstPos;
            }
            //第二步处理返回那块
            float time = 0;
            for (int i = 0; i < step; i++)
            {
                // Segments are placed end to end, each lasting its length-based time times 0.015
                // and the game TimeScale, so longer segments take proportionally longer.
                float totalTime = stepTime[i] * 0.015f * GameSpeedManager.Instance.TimeScale;
                _sequence.Insert(time,
                    ballonTrans.DOLocalMove(path[i], totalTime).SetEase(Ease.Linear));
                time += totalTime;
            }

            Vector3 currentPos = ballonTrans.transform.position;
            bool isStarted = false;
            float targetTime = Time.realtimeSinceStartup;
            // Rotation starts only after about 0.02 seconds of real time, scaled by TimeScale.
            float updateTime = targetTime + 0.019999988f * GameSpeedManager.Instance.TimeScale;
			//弹射回去那块开始旋转气球，使得它的第一角保持一直贴着贝塞尔曲线移动
			_sequence.OnUpdate(() =>
					{
                        if (!isStarted)
                        {
                            isStarted = true;
                        }
                        if (Time.realtimeSinceStartup < updateTime)
                        {
                            return;
                        }

						Vector3 prevPos = currentPos;
                        currentPos = ballonTrans.transform.position;
                        Vector3 moveVec = currentPos - prevPos;
                        // The heading comes from the change in world position since the previous
                        // sampled update, and each update turns the balloon 20% of the way toward
                        // it.
                        var angel = Mathf.Rad2Deg * Mathf.Atan2(moveVec.y, moveVec.x);
                        if (float.IsNaN(angel))
                        {
                            return;
                        }
                        Quaternion newAngle = new Quaternion();
                        newAngle.eulerAngles = new Vector3(0, 0, angel);
                        ballonTrans.transform.rotation = Quaternion.Slerp(ballonTrans.rotation, newAngle, 0.2f);
					});
			_sequence.OnComplete(() =>
			                     {
				// On landing: place the reserved item, stop its balloon Animator, drop the
				// sequence, pass this animation to EnAnim, then hide and reparent the flying
				// balloon. Next, lower the generator balloon count, refresh a sleeping generator
				// with 2, and finally lower the fall counter.
				to.ApplyReservedItem();
				//气球落到目的地时，关闭气球动画,解决气球飞回去的"担子"过大，产生抽动效果
				var e = LevelEntityManager.Instance.GetItemEntity(to.curItem) as BallonItemEntity;
				e.EnableAnimator(false);
				_sequence = null;

				AnimationManager.Instance.EnAnim(this);
				ballonTrans.gameObject.SetActive(false);
				ballonTrans.SetParent(ballonParent);
				ItemGeneratorController.Instance.DecreaseBallonCount();
                BalloonGeneratorItem ba = itemEntity.item as BalloonGeneratorItem;
                if (ba._isSleeping)
                {
                    (itemEntity as BalloonGeneratorItemEntity).Refresh(2);
                }
                FallManager.Instance.DecreaseStatAnimtion();
			});
		}
									
	    private Vector3 GetQuadraticBezierPosition(Vector3 from, Vector3 control, Vector3 to, float t)
	    {
	        Vector3 p = Vector3.zero;
	        var t1 = (1 - t);
	        // At t=0.5 the point is 0.25 from + 0.5 control + 0.25 to, and z stays 0.
	        p.x = from.x * t1 * t1 + control.x * 2 * t1 * t + to.x * t * t;
	        p.y = from.y * t1 * t1 + control.y * 2 * t1 * t + to.y * t * t;
	        return p;
	    }
	}
}
