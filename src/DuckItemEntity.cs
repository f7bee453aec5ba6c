/*
 * Shows a duck sprite chosen by tile id and forwards every frame's update to the DuckItem logic.
 * It also offers squash-and-stretch tweens on the container, one for landing after a fall and one
 * for a rescue. Both sequences are stored so that OnRemove can kill them before the entity is
 * reused.
 */
using DG.Tweening;
using UnityEngine;

namespace IxroLia {
	public class DuckItemEntity : BaseItemEntity {
		public DuckItemEntity() {
		}

		public override void OnBind() {
			UITool.ChangeImage( render, GetDuckImg() );
			renderSize = render.rectTransform.sizeDelta;
			AddToUpdateList();
		}

		public override void OnRemove() {
			if (m_Fall != null) {
				m_Fall.Kill();
				m_Fall = null;
			}

			if (m_Seq != null) {
				m_Seq.Kill();
				m_Seq = null;
			}
			RemoveFromUpdateList();
			base.OnRemove();
		}

		/// <summary>
		/// Tile ids outside the five duck types fall back to Duck1.png.
		/// </summary>
		public string GetDuckImg() {
			switch (item.GetTileId()) {
				case TileId.Duck1:
					return "Duck1.png";
				case TileId.Duck2:
					return "Duck_Hat.png";
				case TileId.Duck3:
					return "Duck_Snorkel.png";
				case TileId.Duck4:
					return "Duck_SunGlasses.png";
				case TileId.Duck5:
					return "Duck_Tie.png";
			}
			return "Duck1.png";
		}

		DG.Tweening.Sequence m_Fall;
		DG.Tweening.Sequence m_Seq;

		/// <summary>
		/// Scales x by 1/yScale, so yScale 0.8 gives x 1.25 and keeps the area roughly constant.
		/// The y offset is half the height change plus jumpEffect: (0.8 - 1) / 2 - 0.05 is -0.15.
		/// The offset is added to the position read when the sequence is built, not when that step
		/// plays.
		/// </summary>
		public void Squash(DG.Tweening.Sequence seq, Transform rt, float yScale, float time, float jumpEffect, DG.Tweening.Ease e = DG.Tweening.Ease.Linear ) {
			seq.Append( rt.DOScale( new Vector3(1.0f / yScale, yScale), time ).SetEase( e ) );
			float yoffset = 1.0f * ( yScale - 1.0f ) / 2;
			yoffset += jumpEffect;
			seq.Join( rt.DOLocalMoveY( rt.localPosition.y + yoffset, time ).SetEase( e ) );
		}

		/// <summary>
		/// Pauses any landing bounce so the two sequences do not fight over the container. The
		/// rescue squash lasts 0.21s in total.
		/// </summary>
		public void SquashItemForRescue() {
			if (m_Fall != null) {
				m_Fall.Pause();
			}
			m_Seq = DOTween.Sequence();
			DG.Tweening.Sequence seq = m_Seq;
			Squash( seq, container, 0.8f, 0.1f, 0f, DG.Tweening.Ease.OutQuad );
			Squash( seq, container, 1.1f, 80 / 1000.0f, 0f, DG.Tweening.Ease.InQuad );
			Squash( seq, container, 1f, 30 / 1000.0f, 0f, DG.Tweening.Ease.OutQuad );
		}

		void UpdateSortingOrderAfterFall() {
		}

		public void SquashItemAfterFall() {
			// Kills any tween already on the container and resets it, so the 0.24s bounce starts
			// from a neutral pose and ends in one.
			container.DOKill();
			GameTools.Init( container );
			m_Fall = DOTween.Sequence();
			DG.Tweening.Sequence seq = m_Fall;
			Squash( seq, container, 0.9f, 0.08f, -0.05f, DG.Tweening.Ease.OutQuad );
			Squash( seq, container, 1.03f, 0.08f, 0.03f, DG.Tweening.Ease.InOutQuad );
			Squash( seq, container, 1f, 0.08f, 0f, DG.Tweening.Ease.OutQuad );
			seq.OnComplete( () => {
				GameTools.Init( container );
			} );
		}

		void UpdateSortingForRescue() {
		}

		public override void Update() {
			if (item != null) {
				// Assumes the bound item is a DuckItem. Any other type makes the cast null.
				DuckItem _tempItem = item as DuckItem;
				_tempItem.Update();
			}
		}
	}
}
