/*
 * Drives the on-screen object of a big bird item. Binding adds it to the update list, and each
 * Update forwards to the bound item cast to BigBirdItem. It also plays DOTween squash-and-stretch
 * bounces on its container: one after a fall, and one for a rescue. Both sequences are kept in
 * fields so OnRemove can kill them before leaving the update list.
 */
namespace IxroLia
{
	using UnityEngine;
	using UnityEngine.UI;
	using DG.Tweening;

	public class BigBirdItemEntity : BaseItemEntity
	{
		private Sequence m_Fall;
		private Sequence m_Seq;
		public Transform m_WrongTransform;

		public BigBirdItemEntity()
		{
		}

		public override void Init()
		{
			base.Init();
			if(m_WrongTransform == null)
			{
				// Falls back to the child named Render under container when nothing was assigned
				// in the scene; GetSprite reads the Image on it.
				m_WrongTransform = container.Find("Render");
			}
		}

		public override void OnBind()
		{
			base.OnBind();
			AddToUpdateList();
			ShowShadow();
			ShowExShadow();
		}
		public override void OnRemove()
		{
			if(m_Fall != null)
			{
				m_Fall.Kill();
				m_Fall = null;
			}
			if(m_Seq != null)
			{
				m_Seq.Kill();
				m_Seq = null;
			}

			RemoveFromUpdateList();
			base.OnRemove();
		}

		public void SquashItemAfterFall()
		{
			// The fall bounce squashes to 0.9 height and dips 0.05 more, overshoots to 1.03, then
			// settles at 1, each step lasting 0.08 s.
			m_Fall = DOTween.Sequence();
			Squash(m_Fall, container, 0.9f, 0.08f, -0.05f, Ease.OutQuad);
			Squash(m_Fall, container, 1.03f, 0.08f, 0.03f, Ease.InOutQuad);
			Squash(m_Fall, container, 1f, 0.08f, 0f, Ease.OutQuad);
		}

		public void SquashItemForRescue()
		{
			// A running fall bounce is paused so the two sequences don't both drive the
			// container's scale and position.
			if(m_Fall != null)
			{
				m_Fall.Pause();
			}
			m_Seq = DOTween.Sequence();

			Squash(m_Seq, container, 1, 0.01f, 0, Ease.OutQuad);
			Squash(m_Seq, container, 0.8f, 0.1f, 0, Ease.OutQuad);
			Squash(m_Seq, container, 1.1f, 0.08f, 0, Ease.InQuad);
			Squash(m_Seq, container, 1, 0.03f, 0, Ease.OutQuad);
		}

		/// <summary>
		/// Appends a scale tween with x = 1/yScale and joins a vertical move of the same length.
		/// The target y is read when Squash is called, not when the step plays, so every step is
		/// measured from the starting position. For example, yScale 0.9 and jumpEffect -0.05 give y
		/// = -0.05 - 0.05 = -0.1 and x scale about 1.11.
		/// </summary>
		public void Squash(Sequence seq, Transform rt, float yScale, float time , float jumpEffect, Ease e = Ease.Linear)
		{
			seq.Append(rt.DOScale(new Vector3(1 / yScale, yScale), time).SetEase(e));
			var y = 1f * (yScale - 1) / 2;
			y += jumpEffect;
			seq.Join(rt.DOLocalMoveY(rt.localPosition.y + y, time).SetEase(e));
		}
		public override void Update()
		{
			if(item != null)
			{
				var bigBird = item as BigBirdItem;
				bigBird.Update();
			}
		}

		public override Sprite GetSprite()
		{
			return m_WrongTransform.GetComponent<UnityEngine.UI.Image>().sprite;
		}
	}
}
