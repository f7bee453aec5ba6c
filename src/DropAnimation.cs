/*
 * Moves an item entity down through a queue of cell positions at an accelerating speed, driven by
 * a state machine in Update. NotStarted moves to StartFalling once a route exists, and
 * StartFalling takes the first target. Falling steps toward each target in turn. Completed runs
 * EndFall and passes this animation to AnimationManager.EnAnim, and Destroyed does nothing
 * further. AppendCell is called for each cell the item enters; the first call of a fall resets
 * state and increments FallManager, which CleanMe decrements.
 */
using UnityEngine;
using System.Collections.Generic;

namespace IxroLia{

	/// <summary>
	/// 普通下落动画
	/// </summary>
	public class DropAnimation : BaseAnim {

		public enum FallState
        {
			NotStarted,
			StartFalling,
			Falling,
			Completed,
			Destroyed
        }

		/// <summary>
		/// Also used as the height above the target where fixPosByTarget places an item that
		/// changes column.
		/// </summary>
		public const float startSpeed = 80f;

		public const float accSpeed = 5600f;

		public const float maxSpeed = 3200f;

		int _ownerId;
		Transform _owner;
		/// <summary>
		/// All three owner references are resolved from the id by the ownerId setter.
		/// </summary>
		Item curItem;
		ItemEntity itemEntity;
		Vector3 targetPos;
		private Vector3 _currentTarget;

		private readonly Queue<Vector3> _routes = new Queue<Vector3>();

		private float _currentSpeed = startSpeed;

		/// <summary>
		/// Ensures IncreaseFall runs once per fall and that CleanMe calls DecreaseFall only in that
		/// case.
		/// </summary>
		private bool _fallMessageSend;

		/// <summary>
		/// Cleared when the owner changes or the animation ends, so the next AppendCell starts a
		/// fresh fall.
		/// </summary>
		private bool started = false;

		// 标记是否已达到 maxSpeed，避免每帧重复判断和赋值
		private bool _maxReached;

        public FallState fallState;

		public override AnimType animType
		{
			get {
				return AnimType.Fall;
			}
		}

        public override bool needUpdate
        {
			get {
				return true;
			}
        }

		public override int level => 15;

		public override int ownerId
		{
			get { return _ownerId; }
			set
			{
				// The item entity must already exist, because its transform and item are read
				// right away.
				_ownerId = value;
				
				itemEntity = LevelEntityManager.Instance.GetItemEntityById(_ownerId);
				_owner = itemEntity.transform;
				curItem = itemEntity.item;
				started = false;
			}
		}

		public override void Clear()
        {
        }

		public override void End()
        {
			// An animation that has not reached Destroyed is finished with force, so the listener
			// gets no end speed.
			if(fallState != FallState.Destroyed)
            {
				// 加速导致这里没执行
				fallState = FallState.Completed;
				EndFall(true);
			}

			_owner = null;
			curItem = null;
			started = false;
			itemEntity = null;
			if(animListener != null)
            {
				animListener = null;
            }
			CleanMe();
		}

		/// <summary>
		/// Reads curItem.curCell, so the item must already be assigned to the cell it is moving
		/// into. Before the first Update, the target is only peeked, not dequeued, so StartFalling
		/// can still dequeue it.
		/// </summary>
		public void AppendCell() {
			if (!started) {
				_routes.Clear();
				_currentSpeed = startSpeed;
				_fallMessageSend = false;
				_maxReached = false;
				fallState = FallState.NotStarted;
				started = true;

				if (animListener != null) {
					animListener.ownerId = _ownerId;
				}
			}

			CellEntity _tempCellEntity = LevelEntityManager.Instance.GetCellEntity( curItem.curCell );
			_routes.Enqueue( _tempCellEntity.transform.localPosition);

			if(fallState == FallState.NotStarted)
            {
				if(!_fallMessageSend)
                {
					_fallMessageSend = true;
					FallManager.Instance.IncreaseFall();
				}
				_currentTarget = _routes.Peek();
				fixPosByTarget();
			}
		}

		public override void Start()
		{ 
		}

		void CleanMe() {
			if(_fallMessageSend) {
				FallManager.Instance.DecreaseFall();
			}
			_fallMessageSend = false;
		}

		private void EndFall(bool force = false)
        {
			itemEntity.ResetClip();
			itemEntity.HidenRectShadow();
			
			// Snaps onto the final target so a fall cut short still ends on the cell.
			itemEntity.transform.localPosition = _currentTarget;
			curItem.Dropping = false;
			curItem.Created = false;

			// 如果是强制结束 不传endSpeed 用来回弹
			if(animListener != null && !force)
            {
				animListener.OnAnimEnd(_currentSpeed);
			}
			
			curItem.OnDropEnded();
			Cell cell = curItem.curCell;
			if(cell != null)
			{
				// 下落判定，检查当前item是否停在已开启的tile上「检查从哪个方向进来的」
				FallHelper.Instance.FixFallEndIndex(curItem, cell);
				// 对单独的item做处理
				LevelEntityManager.Instance.CheckShadow( curItem );
			}

			_currentSpeed = 0f;

			LevelMatchManager.Instance.NotifyUpdate();

			// Setting Destroyed makes later End and Cancel calls skip EndFall.
			fallState = FallState.Destroyed;
		}

        public override void Update()
        {
			switch (fallState)
			{
				case FallState.NotStarted:
					if(_routes.Count > 0) {
						fallState = FallState.StartFalling;
					}
					break;

				case FallState.StartFalling:
					_currentTarget = _routes.Dequeue();
					fixPosByTarget();
					fallState = FallState.Falling;

					if (animListener != null)
					{
						animListener.OnAnimStart();
					}

					break;

				case FallState.Falling:
					Fall();
					break;

				case FallState.Completed:
					EndFall(false);
					AnimationManager.Instance.EnAnim(this);
					break;
			}
		}

		/// <summary>
		/// When the x distance is 0.5 units or more, the item moves to the target's column and is
		/// placed startSpeed above the target. For example, a target at (100, -200) puts the item
		/// at (100, -120). Returns true when it moved the item.
		/// </summary>
		bool fixPosByTarget() {
			Vector3 currentPos = _owner.localPosition;
			float x = currentPos.x;
			float tarX = _currentTarget.x;
			if( Mathf.Abs(x - tarX) >= 0.5f) {
				currentPos.x = tarX;
				currentPos.y = _currentTarget.y + startSpeed;
				_owner.localPosition = currentPos;
				return true;
			}
			return false;
		}

		private void Fall()
		{
			Vector3 currentPos = _owner.localPosition;

			Vector3 tarPos = _currentTarget;

			bool findNext = _routes.Count > 0;

			float deltaTime = GameSpeedManager.Instance.GameDeltaTime;
			
			// At the start speed of 80 and a delta of 0.016s, the step is 1.28 + 1.43, about 2.71
			// units. The speed then rises by 89.6 to 169.6 and reaches the 3200 cap after about
			// 0.56s of falling.
			float currentAmount = _currentSpeed * deltaTime + accSpeed * deltaTime * deltaTime;

			// 达到最大速度后不再重算
			if (!_maxReached && _currentSpeed < maxSpeed)
            {
				_currentSpeed += accSpeed * deltaTime;
				if (_currentSpeed > maxSpeed)
				{
					_currentSpeed = maxSpeed;
					_maxReached = true;
				}
			}

			// 根据当前tile是否为空 决定item现在的下落位置
			currentPos = FallHelper.Instance.GetFallPos(currentPos, currentAmount);
			if(FallHelper.Instance.IsFallEnd(currentPos, tarPos))
            {
				// 没有可下落位置了 直接放在下落目标
				if(!findNext)
                {
					fallState = FallState.Completed;

					currentPos.x = tarPos.x;
					currentPos.y = tarPos.y;

					_owner.localPosition = currentPos;

					// Runs the Completed case in this same frame instead of waiting for the next
					// one.
					Update();
					return;
				}
				// 继续下落
				else
                {
                    _currentTarget = _routes.Dequeue();
					if (fixPosByTarget())
					{
						// 自动跳帧修复
						return;
					}
				}
			}

            _owner.localPosition = currentPos;
		}

		/// <summary>
		/// 加速
		/// </summary>
        public void Cancel() {
            if (fallState == FallState.Destroyed)
            {
				return;
            }

			fallState = FallState.Completed;

			Update();
		}

	}
}
