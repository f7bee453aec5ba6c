/*
 * Plays a drop trigger's squash-and-bounce on the owner transform using DOTween sequences stored
 * in the inherited _animation. OnAnimStart plays a short linear stretch and clears the sequence
 * when it finishes. OnAnimEnd records the current local Y and builds a landing sequence through
 * OnDropEnd: a squash, a return to full scale, and then a rise and fall whose height and timing
 * grow with the landing speed. It then hands off to End when the sequence completes. Every
 * duration is multiplied by GameSpeedManager.Instance.TimeScale.
 */
using DG.Tweening;
using IxroLia;
using UnityEngine;

namespace IxroLia
{
	public class SSFallTrigger : DropTrigger
	{
		public SSFallTrigger()
		{
		}

		public override void OnAnimStart()
		{
			if(_animation != null)
			{
				// Killing with complete set to true first jumps the old sequence to its end state,
				// so the new one starts from final values and not from a half-played pose.
				TweenExtensions.Kill(_animation, true);
			}
			_animation = DOTween.Sequence();
			TweenSettingsExtensions.Append(_animation, TweenSettingsExtensions.SetEase(_owner.DOScale(new Vector3(0.9756098f, 1.025f), 0.1f * GameSpeedManager.Instance.TimeScale), Ease.Linear));
			TweenSettingsExtensions.OnComplete(_animation, new TweenCallback(ResetAnimation));
		}

		public override void OnAnimEnd(float speed)
		{
			// initY must be read before OnDropEnd builds its tweens, because every Y target is an
			// offset from it.
			initY = _owner.transform.localPosition.y;
			if (_animation != null)
			{
				TweenExtensions.Kill(_animation, true);
			}
			_animation = DOTween.Sequence();
			OnDropEnd(_owner, speed);
			TweenSettingsExtensions.SetEase(_animation, Ease.Linear);
			TweenSettingsExtensions.OnComplete(_animation, new TweenCallback(End));
		}

		protected virtual void ResetAnimation()
		{
			_animation = null;
		}

		/// <summary>
		/// Appends a scale step with x set to 1/yScale, so the width grows as the height shrinks,
		/// and joins a local Y move to initY + offsetY so both run together.
		/// </summary>
		protected virtual void Shake(Transform entity, float yScale, float time, float offsetY, Ease e = Ease.Linear)
		{
			TweenSettingsExtensions.Append(_animation, TweenSettingsExtensions.SetEase(entity.DOScale(new Vector3(1f / yScale, yScale), time), e));
			TweenSettingsExtensions.Join(_animation, TweenSettingsExtensions.SetEase(entity.DOLocalMoveY(initY + offsetY, time, false), e));
		}

		protected virtual void OnDropEnd(Transform entity, float curSpeed)
		{
			// Maps the raw speed to a factor clamped to [0, 80]. For example, 2400 gives (2400 -
			// 960) / 1440 = 1, and any speed at or below 960 gives 0.
			curSpeed = (curSpeed - 960f) / 1440f;
			if (curSpeed < 0f)
			{
				curSpeed = 0f;
			}
			if (curSpeed > 80f)
			{
				curSpeed = 80f;
			}
			// Bounce height, never below 2; the 0.2 * speed term only wins above a factor of 10,
			// up to 16 at a factor of 80.
			float num = Mathf.Max(0.2f * curSpeed, 2f);
			float num2 = curSpeed / 3200f;
			// Rise time is sqrt(2h/3200), the time to cover height h under a constant deceleration
			// of 3200. Heights 2 and 16 take about 0.035 and 0.1 before TimeScale is applied.
			float num3 = Mathf.Sqrt(2f * num / 3200f) * GameSpeedManager.Instance.TimeScale;
			// Squash depth is 0.9 minus factor/3200, so at most 0.875 at a factor of 80; offset 0
			// keeps Y at initY during the squash.
			Shake(entity, 0.9f - num2, 0.05f * GameSpeedManager.Instance.TimeScale, 0f, Ease.OutQuad);
			Shake(entity, 1f, 0.03f * GameSpeedManager.Instance.TimeScale, 0f, Ease.InQuad);
			TweenSettingsExtensions.Append(_animation, TweenSettingsExtensions.SetEase(entity.DOLocalMoveY(initY + num, num3, false), Ease.OutQuad));
			TweenSettingsExtensions.Append(_animation, TweenSettingsExtensions.SetEase(entity.DOLocalMoveY(initY, num3, false), Ease.InQuad));
		}

		private float initY = 0f;
	}
}
