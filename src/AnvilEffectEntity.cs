/*
 * Plays an effect that sweeps one board column and explodes the cells it passes. MoveTo is run as
 * a coroutine. It places the entity at the column's first occupied cell, shows the trail and
 * particle effect, plays a sound, and waits. It then chains DOTween moves cell by cell from that
 * row up to the fixed height, queuing explosions for cells whose items allow super-magic
 * explosion. A final move to y 900 and a GE_UsingPropEnd event follow. The coroutine waits for the
 * sequence before calling ClearBind.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace IxroLia{
    public class AnvilEffectEntity :  BaseEffectEntity{
        private GameObject trail;
        private GameObject effect;
        private Animator animator;

        public override void Init ()
        {
            base.Init ();
            // Child lookups run only on the first Init, while trail is still null; later Inits
            // reuse the cached objects and just hide the trail.
            if (trail == null) {
                trail = transform.Find ("Trail").gameObject;
                effect = transform.Find ("Particle System (2)").gameObject;
                animator = transform.Find ("gunlei").GetComponent<Animator>();
            }
            trail.SetActive (false);
            
        }


        public IEnumerator MoveTo(Cell cell)
        {
            var anvilStartPosition = LevelEntityManager.Instance.GetCellPos(cell);

            var lm = LevelManager.Instance;
            var cells = lm.cells;
            
            var bottomY = 0;
            // bottomY becomes the smallest row index j in the column whose cell holds an item; an
            // empty column leaves it at 0.
            for (var j = 0; j <= lm.GetHeight () - 1; j++) {
                if (cells [cell.X] [j].HasItem) {
                    bottomY = j;
                    break;
                }
			}

            var bottomCell = cells[cell.X][bottomY];
            var justAboveFirstCell = LevelEntityManager.Instance.GetCellPos(bottomCell);
            // The start keeps x from the target cell but takes y from the first occupied cell in
            // its column.
            anvilStartPosition.y = justAboveFirstCell.y;

            var anvilStopPosition = anvilStartPosition;
            anvilStopPosition.y = ScreenPosManager.Instance.gamePropPos[1].localPosition.y;

            // Offsets the reference point by two 64-unit cells, 128 units, before the first tween
            // targets it.
            justAboveFirstCell.y += 64 * 2;

            var distance = anvilStartPosition.y - justAboveFirstCell.y;

            transform.localPosition = anvilStartPosition;
            trail.SetActive(true);

            effect.SetActive(true);

            SoundManager.Instance.Play(SoundType.Game_UsingProp_Rocket, PlayMode.Transient);

            // The pre-launch delay scales with GameSpeedManager's TimeScale, as does every tween
            // duration below.
            yield return new WaitForSeconds(0.5f * GameSpeedManager.Instance.TimeScale);

            var UpOfAnvil = DOTween.Sequence();
            UpOfAnvil.SetEase(Ease.InCubic);

            // Use to fix animation jump at start
            UpOfAnvil.Append(transform.DOLocalMoveY(justAboveFirstCell.y, (distance / 80f) * .1f * GameSpeedManager.Instance.TimeScale).SetEase(Ease.Linear));

            //Make sequence for later components moving, in order from top down 
            var x = cell.X;
            var yIter = bottomY;
            for (; yIter < lm.GetFixedHeight(); yIter++)
            {
                var c = cells[x][yIter];
                var v = LevelEntityManager.Instance.GetCellPos(c);
                // Each hop targets the cell's y plus 48 (0.75 of a 64-unit cell). Its duration
                // shrinks with row index: row 0 takes 0.15 and row 5 takes 0.10, times TimeScale.
                UpOfAnvil.Append(transform.DOLocalMoveY(v.y + 64 * 0.75f, (.15f - .01f * yIter) * GameSpeedManager.Instance.TimeScale).SetEase(Ease.Linear));

                if (c.HasItem && c.curItem.CanExBySupperMagic())
                {
                    // The HasItem/CanExBySupperMagic test is made while the sequence is built. The
                    // explosion itself fires only when playback reaches this callback, after the
                    // hop to that cell finishes.
                    UpOfAnvil.AppendCallback(ExplodeLater(c, EXReason.Anvil));
                }

            }

            // yIter equals the fixed height here, so the exit move's duration is 0.5 minus 0.01
            // per row, times TimeScale.
            UpOfAnvil.Append(transform.DOLocalMoveY(900, (.5f - .01f * yIter) * GameSpeedManager.Instance.TimeScale).SetEase(Ease.Linear));

            UpOfAnvil.AppendCallback(() =>
            {
                GameEventManager.Instance.Fire(GameEvent.GE_UsingPropEnd, 0);
            });

            yield return UpOfAnvil.WaitForCompletion ();


            ClearBind();

            yield break;
        }


        /// <summary>
        /// The item is captured before ExplodeCell, which may leave the cell without it. BeExBy
        /// carries the explosion reason only for the duration of the ExplodeCell call and is reset
        /// to None afterwards.
        /// </summary>
        private TweenCallback ExplodeLater(Cell candidateCell, EXReason explodeReason)
        {
            return () =>
            {
                Item childItem = null;
                if (candidateCell.HasItem)
                {
                    childItem = candidateCell.curItem;
                    childItem.BeExBy = explodeReason;
                }
                LevelManager.Instance.ExplodeCell(candidateCell, null);

                if (childItem != null)
                {
                    childItem.BeExBy = EXReason.None;
                }
            };
        }
    }
}
