/*
 * An effect that stretches a line from its own start position to a target cell over MaxMoveTime
 * seconds of game time, driven by Update while it is in the update list. On arrival it calls the
 * reach callback once. If the cell still holds an available item, it then wiggles that item's
 * rotation in an endless loop. End and InitRender reset the line and leave the update list. The
 * effect also ends early on any frame where the target cell no longer holds an available item.
 */
using DG.Tweening;
using UnityEngine;

namespace IxroLia {
	public class DisLineEntity : EffectEntity {
		Sequence sequence;

		Vector3 startPos;
		Vector3 curPos;
		Vector3 endPos;
		LineRenderer lineRenderer;
		GameObject glow;

		int moveState;  // 0 idle  1 move  2 reached
		float moveTime;
		float MaxMoveTime;
		OnDisLineReach onReach;
		Cell movetoCell;

		public DisLineEntity() {
		}

		public override void Init() {
			base.Init();
			moveState = 0;
			moveTime = 0;
			MaxMoveTime = 0.2f;
			if (lineRenderer == null) {
				lineRenderer = transform.Find("LineRender").GetComponent< LineRenderer >();
			}
			if (glow == null) {
				glow = transform.Find("Glow").gameObject;
			}

			InitRender();
		}

		public void MoveToCell(Cell cell, OnDisLineReach onDisLineReach) {
			// Random wave values give each line a different shape.
			lineRenderer.material.SetFloat("_WaveLength", UnityEngine.Random.Range(1.76f, 3.06f));
			lineRenderer.material.SetFloat("_Factor", UnityEngine.Random.Range(2.49f, 4.32f));
			lineRenderer.material.SetFloat("_YSpeed", 0.3f);
			movetoCell = cell;
			onReach = onDisLineReach;
			glow.SetActive(true);
			moveState = 1;

			AddToUpdateList();

			// Both positions are local, so the line moves in the same parent space as the cell
			// entities.
			startPos = transform.localPosition;
			endPos = LevelEntityManager.Instance.GetCellEntity(cell).transform.localPosition;
			moveTime = 0f;
		}

		public override void OnRecycle() {
			base.OnRecycle();
			InitRender();
		}

		/// <summary>
		/// The looping wiggle can stop at any angle, so the target item's rotation is set back to
		/// identity after the sequence is killed.
		/// </summary>
		public void End() {
			killSequence();
			if (movetoCell != null) {
				Item _tempItem = movetoCell.curItem;
				ItemEntity _itemEntity = LevelEntityManager.Instance.GetItemEntity(_tempItem);
				if (_itemEntity != null) {
					_itemEntity.transform.rotation = Quaternion.identity;
				}
			}
			InitRender();
			ClearBind();
		}

		public void InitRender() {
			lineRenderer.transform.localPosition = Vector3.zero;
			lineRenderer.SetPosition( 1, Vector3.zero );
			moveState = 0;
			movetoCell = null;
			glow.SetActive(false);
			RemoveFromUpdateList();
		}

		/// <summary>
		/// With MaxMoveTime at 0.2 and moveTime at 0.1, the rate is 0.5 and the head sits halfway.
		/// Line point 1 is startPos - curPos, so the tail stays at the start while the object
		/// moves. Vector3.Lerp clamps a rate above 1, so the frame that passes MaxMoveTime lands
		/// exactly on endPos. After that, the state is 2 and nothing moves.
		/// </summary>
		public override void Update() {
			if (movetoCell != null) {
				Item _tempItem = movetoCell.curItem;
				if (!CellTools.Available( _tempItem )) {
					End();
					return;
				}
			}

			if (moveState == 1) {
				moveTime += GameSpeedManager.Instance.GameDeltaTime;
				if (moveTime >= MaxMoveTime) {
					moveState = 2;
					if (onReach != null) {
						onReach( movetoCell );

						if (movetoCell != null) {
							Item _tempItem = movetoCell.curItem;
							if (CellTools.Available( _tempItem )) {
								ItemEntity _itemEntity = LevelEntityManager.Instance.GetItemEntity(_tempItem);
								if (_itemEntity != null) {
									killSequence();
									sequence = DOTween.Sequence();
									// One cycle tilts to +7 degrees in 0.05s, swings to -7 in
									// 0.10s, and returns to 0 in 0.05s. SetLoops(-1) repeats it
									// until killSequence or End.
									sequence.Append( _itemEntity.transform.DOLocalRotate( new Vector3(0f, 0f, 7f), 0.05f ) );
									sequence.Append( _itemEntity.transform.DOLocalRotate( new Vector3(0f, 0f, -7f), 0.10f ) );
									sequence.Append( _itemEntity.transform.DOLocalRotate( new Vector3(0f, 0f, 0f), 0.05f ) );
									sequence.SetLoops(-1);
								}
							}
						}
					}
				}

				float rate    = moveTime / MaxMoveTime;
				curPos        = Vector3.Lerp( startPos, endPos, rate );
				Vector3 trail = startPos - curPos;

				lineRenderer.SetPosition( 1, trail );
				transform.localPosition = curPos;
			}
		}

		void killSequence() {
			if ((object)sequence != null) {
				sequence.Kill();
			}
		}
	}
}
