/*
 * Shakes an item's transform in place. Start builds a DOTween sequence that rotates it to +6, -6,
 * +6 and -6 degrees and back to zero, twice, and on completion returns the animation to
 * AnimationManager. The transform comes from the item entity found by ownerId or from
 * SetOwerTransform. The sequence drives itself, so Update stays empty.
 */
using IxroLia;
using UnityEngine;
using System.Linq;
using UnityEngine.UI;
using DG.Tweening;

namespace IxroLia
{
public class ExporedBySuperMagicAnimation :  BaseAnim {

	private Sequence _wrongAnimation;

	public override AnimType animType
	{
		get { return AnimType.ExporedBySuperMagic; }
	}

	public override bool needUpdate
	{
		get { return false; }
	}

	public override int level
	{
		get { return 1; }
	}

	private int _ownerId;
	public override int ownerId
	{
		get { return _ownerId; }
		set
		{
			_ownerId = value;
			_owner = LevelEntityManager.Instance.GetItemEntityById(_ownerId).transform;
		}
	}

	private Transform _owner;
	
	public override void Clear()
	{
		
	}
	
	
	public override void End()
	{
		_owner = null;
		// Kill(true) first completes the sequence, snapping the rotation to its end value and
		// running its OnComplete.
		if (_wrongAnimation != null)
		{
			_wrongAnimation.Kill(true);
		}
		_wrongAnimation = null;
	}
	
	public override void Start()
	{
		// Start does the same so a restart never overlaps the previous shake.
		if (_wrongAnimation != null)
		{
			_wrongAnimation.Kill(true);
		}
		//添加色块抖动动画
		_wrongAnimation = DOTween.Sequence();
		// Each shake lasts 0.025 + 3 × 0.05 + 0.025 = 0.2 seconds before TimeScale, so the two
		// shakes take 0.4 seconds in all.
		_wrongAnimation.Append(_owner.DOLocalRotate(new Vector3(0, 0, 6), 0.025f * GameSpeedManager.Instance.TimeScale, RotateMode.Fast));
		_wrongAnimation.Append(_owner.DOLocalRotate(new Vector3(0, 0, -6), 0.05f * GameSpeedManager.Instance.TimeScale, RotateMode.Fast));
		_wrongAnimation.Append(_owner.DOLocalRotate(new Vector3(0, 0, 6), 0.05f * GameSpeedManager.Instance.TimeScale, RotateMode.Fast));
		_wrongAnimation.Append(_owner.DOLocalRotate(new Vector3(0, 0, -6), 0.05f * GameSpeedManager.Instance.TimeScale, RotateMode.Fast));
		_wrongAnimation.Append(_owner.DOLocalRotate(new Vector3(0, 0, 0), 0.025f * GameSpeedManager.Instance.TimeScale, RotateMode.Fast));

		_wrongAnimation.Append(_owner.DOLocalRotate(new Vector3(0, 0, 6), 0.025f * GameSpeedManager.Instance.TimeScale, RotateMode.Fast));
		_wrongAnimation.Append(_owner.DOLocalRotate(new Vector3(0, 0, -6), 0.05f * GameSpeedManager.Instance.TimeScale, RotateMode.Fast));
		_wrongAnimation.Append(_owner.DOLocalRotate(new Vector3(0, 0, 6), 0.05f * GameSpeedManager.Instance.TimeScale, RotateMode.Fast));
		_wrongAnimation.Append(_owner.DOLocalRotate(new Vector3(0, 0, -6), 0.05f * GameSpeedManager.Instance.TimeScale, RotateMode.Fast));
		_wrongAnimation.Append(_owner.DOLocalRotate(new Vector3(0, 0, 0), 0.025f * GameSpeedManager.Instance.TimeScale, RotateMode.Fast));

		_wrongAnimation.OnComplete(RemoveWrongAnimation);
	}

	private void RemoveWrongAnimation()
	{
		AnimationManager.Instance.EnAnim(this);
	}

	public override void Update()
	{
		
	}

	public void SetOwerTransform(Transform onwer)
	{
		_owner = onwer;
	}

}
}
