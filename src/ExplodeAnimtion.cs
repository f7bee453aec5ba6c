/*
 * Plays a knock-back on one item: after a delay, its container slides and squashes in one
 * direction, springs back, wobbles and settles, and then the animation hands itself back to
 * AnimationManager. Setting ownerId looks up the item entity and caches its item, transform and
 * container, so SetEffect, which builds the DOTween sequence on that container, needs ownerId set
 * first. The sequence drives itself, so Start and Update stay empty. End stops the sequence and
 * restores the container.
 */
using UnityEngine;
using IxroLia;
using System.Linq;
using UnityEngine.UI;
using DG.Tweening;

namespace IxroLia
{
public class ExplodeAnimtion : BaseAnim
{

	public override AnimType animType
	{
		get { return AnimType.Explode; }
	}

	public override bool needUpdate
	{
		get { return false; }
	}

	public override int level
	{
		get { return 24; }
	}

	private int _ownerId;
	public override int ownerId
	{
		get { return _ownerId; }
		set
		{
			_ownerId = value;
			itemEntity = LevelEntityManager.Instance.GetItemEntityById(_ownerId);
			ownerItem = itemEntity.item;
			_owner = itemEntity.transform;
			_container = itemEntity.container;
		}
	}


	protected Transform _owner;

	public override void Clear()
	{
	}


	/// <summary>
	/// Kill(false) stops the sequence without jumping to its end, so OnComplete does not fire;
	/// ResetContainer then restores the container.
	/// </summary>
	public override void End()
	{
		if (_sequence != null)
		{
			_sequence.Kill(false);
		}

		if (itemEntity != null)
		{
			itemEntity.ResetContainer();
		}


		ownerItem = null;
		itemEntity = null;
		_target = null;
		_container = null;
	}

	protected Transform _container;
	protected Item ownerItem;
	protected ItemEntity itemEntity;
	private Cell _target;
	private Direction _dir;

	private int _force = 0;

	/// <summary>
	/// Squash shrinks as force grows: 0.5/force times step. For example, force 2 gives 0.25, so y
	/// scales to 0.75 for Up or Down and x scales to 0.75 otherwise.
	/// </summary>
	private Vector3 GetScale(float step = 1)
	{
		var x = (0.5f / _force) * step;
		var y = (0.5f / _force) * step;
		if (_dir == Direction.Down || _dir == Direction.Up)
		{
			return new Vector3(1, 1 - x, 1);
		}
		else
		{
			return new Vector3(1 - y, 1, 1);
		}
	}

	/// <summary>
	/// Uses the same factor times 80 units. For example, force 2 gives 20, positive toward Up or
	/// Right and negative toward Down or Left.
	/// </summary>
	private Vector3 GetOffset(float step = 1)
	{
		var x = (0.5f / _force) * 80 * step;
		var y = (0.5f / _force) * 80 * step;
		if (_dir == Direction.Down || _dir == Direction.Up)
		{
			return new Vector3(0, _dir == Direction.Up ? x : -x, 0);
		}
		else
		{
			return new Vector3(_dir == Direction.Right ? y : -y, 0, 0);
		}
	}

	private Sequence _sequence;

	public void SetEffect(Direction dir, int force)
	{
		_dir = dir;
		_force = force;
		_sequence = DOTween.Sequence();
		// The delay grows with force; force 4 waits 0.2 seconds. Every duration here is multiplied
		// by TimeScale.
		_sequence.AppendInterval(force * 0.05f * GameSpeedManager.Instance.TimeScale);
		_sequence.Append(_container.DOLocalMove(GetOffset(1), 0.125f * GameSpeedManager.Instance.TimeScale));
		_sequence.Join(_container.DOScale(GetScale(1), 0.125f * GameSpeedManager.Instance.TimeScale));

		_sequence.Append(_container.DOLocalMove(Vector3.zero, 0.125f * GameSpeedManager.Instance.TimeScale));
		_sequence.Join(_container.DOScale(Vector3.one, 0.125f * GameSpeedManager.Instance.TimeScale));

		// The wobble tilts 4 degrees one way, then 4 the other, with the first sign set by whether
		// dir is Right.
		_sequence.Append(_container.DOLocalRotate(new Vector3(0, 0, _dir == Direction.Right ? 4 : -4), 0.035f * GameSpeedManager.Instance.TimeScale, RotateMode.Fast));
		_sequence.Join(_container.DOScale(0.98f, 0.035f * GameSpeedManager.Instance.TimeScale));

		_sequence.Append(_container.DOLocalRotate(new Vector3(0, 0, _dir == Direction.Right ? -4 : 4), 0.07f * GameSpeedManager.Instance.TimeScale, RotateMode.Fast));
		_sequence.Append(_container.DOLocalRotate(new Vector3(0, 0, 0), 0.035f * GameSpeedManager.Instance.TimeScale, RotateMode.Fast));
		_sequence.Join(_owner.DOScale(1, 0.035f * GameSpeedManager.Instance.TimeScale));

		_sequence.OnComplete(RemoveAnimation);

	}

	private void RemoveAnimation()
	{
		AnimationManager.Instance.EnAnim(this);
	}


	public override void Start()
	{
	}

	public override void Update()
	{
	}


}
}
