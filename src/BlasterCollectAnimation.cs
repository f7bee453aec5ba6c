/*
 * Animates items flying to a collector. Each item's animation registers with a shared manager
 * under its collector's id. The manager's next Update groups the registrations per collector and
 * builds bounds for each group. It then gives each animation delays based on its cell's place in
 * the group, and the animation plays. The flight is a DOTween sequence that steps along a 20-point
 * quadratic Bezier curve toward the collector while shrinking to 0.8, with all times multiplied by
 * the game-speed time scale.
 */
namespace IxroLia
{
	using DG.Tweening;
	using System.Collections.Generic;
	using UnityEngine;
	public class BlasterCollectAnimation : BaseAnim
	{
		public override AnimType animType
		{
			get
			{
				return AnimType.CollectNormal;
			}
		}

		public override bool needUpdate
		{
			get
			{
				return false;
			}
		}

		public override int level
		{
			get
			{
				return 5;
			}
		}

		private int _ownerId;
		public override int ownerId {
			get
			{
				return _ownerId;
			}
			set
			{
				_ownerId = value;
				itemEntity = LevelEntityManager.Instance.GetItemEntityById(_ownerId);
				ownerItem = itemEntity.item;
				_owner = itemEntity.transform;
				refCell = ownerItem.curCell;
			}
		}

		protected Transform _owner;
		protected Item ownerItem;
		protected ItemEntity itemEntity;
		public Cell refCell;
		public CollectorItem MasterItem;
		public bool ForSpecialItem;
		public Vector3 TargetPosition;
		private Vector3 _startPos;
		private bool _startFromLeft;
		private float _xDelay;
		private float _yDelay;
		private int _totalCount;
		private int _orderNo;
		public Vector3 _middlePoint;

		public BlasterCollectAnimation()
		{
		}

		private Tween t;
		private Sequence sequence;
		private CoroutineTask task;

		/// <summary>
		/// Captures the start and target positions and then registers. Nothing plays until
		/// BlasterCollectManager.Update handles this registration.
		/// </summary>
		public void TryStart()
		{
			_startPos = _owner.localPosition;

			ItemEntity a = LevelEntityManager.Instance.GetItemEntity(MasterItem);
			if(a == null)
			{
				Logger.LogError("target is空");
			}
			TargetPosition = a.transform.localPosition;
			MasterItem.StartCollectingItem();
			BlasterCollectManager.Instance.Register(this, MasterItem.CollectorId);
		}

		/// <summary>
		/// _xDelay counts columns from the group's edge nearest the collector. With MinX 2, MaxX 6
		/// and the item at X 3, it is 1 from the left and 6-2-1 = 3 otherwise. _yDelay ends as the
		/// number of rows above the group's lowest Y.
		/// </summary>
		public void InsertDelays(BlasterCollectData c, Cell referenced, int order, int totalCount)
		{
			_startFromLeft = c.StartFromLeft;
			int a = c.MinYForX(refCell.X);
			_yDelay = referenced.Y - a;
			_xDelay = referenced.X - c.MinX;
			_orderNo = order;
			_totalCount = totalCount;
			if (!_startFromLeft)
			{
				_xDelay = c.MaxX - c.MinX - _xDelay;
			}
			_yDelay = referenced.Y - c.MinY;
			PlayAnimation();
		}

		public void PlayAnimation()
		{
			if(ForSpecialItem)
			{
				sequence = SpecialItemCollectAnimation();
			}
			else
			{
				sequence = NormalCollectAnimation();
			}

		    sequence.OnComplete(MoveCompleted);
		}

		/// <summary>
		/// Computes (1-t)^2·from + 2(1-t)t·control + t^2·to for x and y only, leaving z at 0. At t
		/// 0.5 this gives 0.25·from + 0.5·control + 0.25·to.
		/// </summary>
		private Vector3 GetQuadraticBezierPosition(Vector3 from, Vector3 control, Vector3 to, float t)
		{
			 var v = Vector3.zero;
 
			float omt = 1f - t;
			v.x = from.x *omt * omt + control.x * 2f * omt * t + to.x * t * t;
			v.y = from.y * omt * omt + control.y * 2f * omt * t + to.y * t * t;
			return v;
		}

		private Sequence SpecialItemCollectAnimation()
		{
			Sequence sequence = DOTween.Sequence();
			sequence.SetEase(Ease.Linear);

			var fromToTarget = TargetPosition - _startPos;
			var diff = fromToTarget * 0.2f;
			var middlePoint = _startPos + diff;
			// The control point sits 20% of the way along and then drops by the full distance, so
			// the path bows downward before reaching the target.
			middlePoint.y -= fromToTarget.magnitude;

			// Later items start sooner. With 5 items, order 0 waits 0.4 s and order 4 waits 0,
			// before time scaling.
			var c = (_totalCount - _orderNo -1);
			float indexDelay = c * 0.1f;

			int duration = 13;

			int count = 20;
			var list = new Vector3[count];
			var durations = new float[count];
			// Each of the 20 segments gets its length divided by 13·80 as its time. This gives a
			// steady 1040 units per second along the curve.
			for (var i = 1; i <= count; i++)
			{
				var t = (float)i / count;
				var t2 = (float)(i - 1) / count;
				var p = GetQuadraticBezierPosition(_startPos, middlePoint, TargetPosition, t);
				var p2 = GetQuadraticBezierPosition(_startPos, middlePoint, TargetPosition, t2);
				var m = Vector3.Distance(p, p2);
				durations[i - 1] = m / (duration * 80);
				list[i - 1] = p;
			}

			var offset = 0f;
			for (var i = 0; i < count; i++)
			{
				// Segments are placed back to back. offset ends as the total flight time, which
				// the scale tween then spans.
				sequence.Insert((indexDelay + offset) * GameSpeedManager.Instance.TimeScale, _owner.DOLocalMove(list[i], durations[i] * GameSpeedManager.Instance.TimeScale).SetEase(Ease.Linear));
				offset += durations[i];
			}

			sequence.Insert(
				(indexDelay) * GameSpeedManager.Instance.TimeScale,
				_owner.DOScale(0.8f, offset * GameSpeedManager.Instance.TimeScale).SetEase(Ease.InQuad)
				);

			return sequence;
		}

		private Sequence NormalCollectAnimation()
		{
			Vector3 localPosition = _owner.localPosition;
			Sequence sequence = DOTween.Sequence();
			sequence.SetEase(Ease.Linear);
			int duration = 13;
			// The item first drops straight down by (2.2 + _yDelay)·80 units over (2.2 +
			// _yDelay)/13 s. With _yDelay 1, that is 256 units in about 0.246 s.
			var destDelay = 2.2f + _yDelay;
			var row = destDelay;

			var dis = row * 80;
			Vector3 localPosition3 = localPosition;
			localPosition3.y -= dis;
			var t = row / duration;

			var fromToTarget = TargetPosition - localPosition3;
			var diff = fromToTarget * 0.2f;
			var middlePoint = localPosition3 + diff;
			middlePoint.y -= fromToTarget.magnitude * 0.5f;
 
			_middlePoint = middlePoint;

			// Each column away from the starting edge delays the whole motion by 0.04 s.
			var delayBaseOnBlaster = _xDelay * 0.04f;

			sequence.Insert(delayBaseOnBlaster * GameSpeedManager.Instance.TimeScale, _owner.DOLocalMoveY(localPosition3.y, t * GameSpeedManager.Instance.TimeScale).SetEase(Ease.Linear));

			// Flights shorter than 240 units use 11, which slows the curve to 880 units per
			// second.
			if (fromToTarget.magnitude < 240)
			{
				duration -= 2;
			}
			int count = 20;
			var list = new Vector3[count];
			var durations = new float[count];
			for (var i = 1; i <= count; i++)
			{
				var tt = (float)i / count;
				var t2 = (float)(i - 1) / count;
				var p = GetQuadraticBezierPosition(localPosition3, _middlePoint, TargetPosition, tt);
				var p2 = GetQuadraticBezierPosition(localPosition3, _middlePoint, TargetPosition, t2);
				var m = Vector3.Distance(p, p2);
				durations[i - 1] = m / (duration * 80);
				list[i - 1] = p;
			}

			var offset = 0f;
			for (var i = 0; i < count; i++)
			{
				// The curve starts once the drop ends, at t plus the column delay.
				sequence.Insert((t + delayBaseOnBlaster + offset)* GameSpeedManager.Instance.TimeScale, _owner.DOLocalMove(list[i], durations[i] * GameSpeedManager.Instance.TimeScale).SetEase(Ease.Linear));
				offset += durations[i];
			}

			sequence.Insert(
				(delayBaseOnBlaster + t) * GameSpeedManager.Instance.TimeScale,
				_owner.DOScale(0.8f, offset * GameSpeedManager.Instance.TimeScale).SetEase(Ease.InQuad)
				);

			return sequence;
		}

		public override void Clear()
		{
		}

		public override void End()
		{
			// Kill(true) completes each tween before killing it; the item is destroyed afterwards
			// and the references are cleared.
			OnEnd();

			if (ownerItem != null)
			{
				ownerItem.Destory(false);
			}
			ownerItem = null;
			refCell = null;
			itemEntity = null;
			MasterItem = null;
			_xDelay = 0;
			_yDelay = 0;
		}

		/// <summary>
		/// Runs when the sequence finishes: it notifies the collector, hides the item and passes
		/// this animation to AnimationManager.EnAnim.
		/// </summary>
		public void MoveCompleted()
		{
		    MasterItem.OnItemCollectCompleted();
		    LevelEntityManager.Instance.HidenItem(ownerItem);
		    AnimationManager.Instance.EnAnim(this);
		}

		public void OnEnd()
		{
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
				// A task is only told to stop while it is still running.
				if (task.isRun())
				{
					task.SetStop(true);
				}
				task = null;
			}
		}

		public override void Start()
		{

		}

		public override void Update()
		{

		}
	}
	/// <summary>
	/// Holds the bounds of one collector's group of cells and which side of the group lies nearer
	/// the collector.
	/// </summary>
	public struct BlasterCollectData
	{
		private readonly int[] _minYForXs;

		private readonly Cell _mostLeft;

		private readonly Cell _mostRight;

		private readonly Cell _mostUp;

		private readonly Cell _mostDown;

		public int MaxX;

		public int MaxY;

		public int MinX;

		public int MinY;

		public bool IsSet;

		public bool StartFromLeft;

		public bool StartFromUp;

		public BlasterCollectData(List<BlasterCollectAnimation> allCells, Vector3 targetPosition)
		{
			IsSet = true;
			MaxX = -1000;
			MaxY = -1000;
			MinX = 1000;
			MinY = 1000;
			_mostLeft = null;
			_mostRight = null;
			_mostUp = null;
			_mostDown = null;
			// Stores the lowest Y per column, indexed by cell X and starting at 10. The table has
			// nine entries, so X must be 0 to 8.
			_minYForXs = new[] { 10, 10, 10, 10, 10, 10, 10, 10, 10 };
			for (int i = 0, count = allCells.Count; i < count; ++i)
			{
				Cell c = (allCells[i]).refCell;
				if (MinX > c.X)
				{
					MinX = c.X;
					_mostLeft = c;
				}
				if (MaxX < c.X)
				{
					MaxX = c.X;
					_mostRight = c;
				}
				if (MinY > c.Y)
				{
					MinY = c.Y;
					_mostDown = c;
				}
				if (MaxY < c.Y)
				{
					MaxY = c.Y;
					_mostUp = c;
				}
				_minYForXs[c.X] = _minYForXs[c.X] <= c.Y ? _minYForXs[c.X] : c.Y;
			}

			var leftPos = LevelEntityManager.Instance.GetCellPos(_mostLeft);
			var rightPos = LevelEntityManager.Instance.GetCellPos(_mostRight);
			var upPos = LevelEntityManager.Instance.GetCellPos(_mostUp);
			var downPos= LevelEntityManager.Instance.GetCellPos(_mostDown);
			// A tie counts as starting from the left, or from the up side.
			StartFromLeft = Vector3.Distance(targetPosition, leftPos) <= Vector3.Distance(targetPosition, rightPos);
			StartFromUp = Vector3.Distance(targetPosition, upPos) <= Vector3.Distance(targetPosition, downPos);

		}

		public int MinYForX(int x)
		{
			return _minYForXs[x];
		}
	}

	/// <summary>
	/// A lazily created singleton holding one list per collector id, for 50 ids (0 to 49). Each
	/// list has room for 90 entries before it grows.
	/// </summary>
	public class BlasterCollectManager
	{
		private static BlasterCollectManager _lmManager;

		private static int blasterMaxCount = 50;
		private bool _dirty;

		public List<BlasterCollectAnimation>[] _collects = new List<BlasterCollectAnimation>[blasterMaxCount];
		public BlasterCollectManager()
		{
		}

		private void Init()
		{
            for (int i = 0; i < blasterMaxCount; ++i)
            {
                _collects[i] = new List<BlasterCollectAnimation>(90);
            }
		}

		public void Update()
		{
			// Skips the pass unless something registered since the last one.
			if(!_dirty)
			{
				return;
			}
			

			for(int i = 0 ; i < _collects.Length;++i)
			{
				var row = _collects[i];
				if (row.Count == 0)
					continue;
				// Empty rows are skipped, so the data is never built from no cells; the first
				// entry's target stands for the whole group.
				BlasterCollectData blaster = new BlasterCollectData(row, row[0].TargetPosition);
				for (int j = 0, c = row.Count; j < c; ++j)
				{
					BlasterCollectAnimation item = row[j];
					// Each item's index in its row becomes its order. Clearing the row afterwards
					// means each registration starts its animation once.
					item.InsertDelays(blaster, item.refCell, j, c);
				}
				row.Clear();
			}

			_dirty = false;
		}

		public void Register(BlasterCollectAnimation blasterCollectAnimation, int blasterId)
		{
			_dirty = true;
			_collects[blasterId].Add(blasterCollectAnimation);
			
		}

		public static BlasterCollectManager Instance
		{
			get
			{
				if (_lmManager == null)
				{
					_lmManager = new BlasterCollectManager();
					_lmManager.Init();
				}
				return _lmManager;
			}
		}

		/// <summary>
		/// Drops the singleton; the next Instance access builds a fresh one with empty lists.
		/// </summary>
		public void ClearAll()
		{
			_lmManager = null;
		}
	}
}
