/*
 * Animates a sweeping effect along one row of the board and explodes the items it passes. MoveTo
 * places the effect 160 units left of column 0 in the target cell's row, then builds one DOTween
 * sequence. The sequence moves to each column, explodes items whose CanExBySupperMagic is true,
 * flies past the last column, shakes the camera, waits, then decrements the fall block and clears
 * the binding. Every duration is multiplied by GameSpeedManager's TimeScale, and the coroutine
 * returns once the sequence completes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

namespace IxroLia
{
	public class ShoesEffectEntity : BaseEffectEntity
    {
        /// <summary>
        /// Base step duration per column; later columns subtract 0.01 per index from it.
        /// </summary>
        float speed = 0.09f;
        
        public override void Init() {
            base.Init();
        }

        //移动动画
        public IEnumerator MoveTo(Cell cell)
        {
            Vector3 gloveStartPosition = LevelEntityManager.Instance.GetCellPos(cell);

            LevelManager lm = LevelManager.Instance;
            int Y = lm.GetCellFixedY(cell);
            Cell[][] cells = lm.cells;
            Cell leftCell = cells[0][Y];
            Vector3 justLeftOfFirstCell = LevelEntityManager.Instance.GetCellPos(leftCell);
            justLeftOfFirstCell.x -= 160.0f;
            this.transform.localPosition = justLeftOfFirstCell;
            
            Sequence boxingGloveSeq = DOTween.Sequence();

            PlayeAnimatinIn();
           
            // Columns 0 and 1 are handled together on the first pass, which sets i to 1 so the
            // loop increment continues at column 2.
            for (int i = 0; i < lm.GetWdith(); i++)
            {

                if (i == 0) {
                    Cell candidateCell = cells[1][Y];
                    Vector3 pos = LevelEntityManager.Instance.GetCellPos(candidateCell);
                   
                    boxingGloveSeq.Append(transform.DOLocalMoveX(pos.x - 46, 0.2f*GameSpeedManager.Instance.TimeScale, false).SetEase(Ease.Linear));
                    
                    Cell firstCell = cells[0][Y];
                    if (firstCell.HasItem && firstCell.curItem.CanExBySupperMagic()) {
                        // Inserted callbacks fire at a fixed time from the sequence start, here
                        // while the first move is under way, rather than after it.
                        boxingGloveSeq.InsertCallback(0.06f*GameSpeedManager.Instance.TimeScale, ExplodeLater(firstCell, EXReason.BoxingGlove));
                    }
                    
                    if (candidateCell.HasItem && candidateCell.curItem.CanExBySupperMagic()) {
                        boxingGloveSeq.InsertCallback(0.15f*GameSpeedManager.Instance.TimeScale, ExplodeLater(candidateCell, EXReason.BoxingGlove));
                    }

                    
                    
                    // Bobs the effect 15 units up and back 25 times at 0.014 each, about 0.35 of
                    // scaled time, starting at 0.25.
                    boxingGloveSeq.Insert(0.25f*GameSpeedManager.Instance.TimeScale, transform.DOLocalMoveY(pos.y + 15, 0.014f*GameSpeedManager.Instance.TimeScale, false).SetLoops(25, LoopType.Yoyo));
                    i = 1;
                }
                else {
                    Cell candidateCell = cells[i][Y];
                    Vector3 pos = LevelEntityManager.Instance.GetCellPos(candidateCell);
                    // Each later move gets shorter: at i 2 it lasts 0.07, at i 5 it lasts 0.04,
                    // before TimeScale.
                    boxingGloveSeq.Append(transform.DOLocalMoveX(pos.x - 80, (speed-i*0.01f)*GameSpeedManager.Instance.TimeScale, false).SetEase(Ease.Linear));
                    if (candidateCell.HasItem && candidateCell.curItem.CanExBySupperMagic()) {
                        boxingGloveSeq.AppendCallback(ExplodeLater(candidateCell, EXReason.BoxingGlove));
                    }
                }

            }

            
            Cell cell0 = cells[lm.GetWdith() - 1][Y];
            Vector3 justStopCell = LevelEntityManager.Instance.GetCellPos(cell0);
            float distanceToStop = justStopCell.x + 320;

            boxingGloveSeq.Append(transform.DOLocalMoveX(distanceToStop, speed * 3*GameSpeedManager.Instance.TimeScale, false).SetEase(Ease.Linear));
            boxingGloveSeq.AppendCallback(() => { ShakeScreen(); });
            boxingGloveSeq.AppendInterval(0.3f*GameSpeedManager.Instance.TimeScale);
            // Decrementing the fall block and clearing the binding come last so they run only
            // after the shake and the pause.
            boxingGloveSeq.AppendCallback(() => {
                FallManager.Instance.DecreaseFallBlock();
                this.ClearBind();
            });

            yield return boxingGloveSeq.WaitForCompletion();
            yield break;
        }

        private void PlayAnimationOut()
        {
            
        }

        private void ShakeScreen()
        {
            GameEventManager.Instance.Fire(GameEvent.LevelShakeCamera, (int)0);
        }
        

        private void PlayeAnimatinIn()
        {
            SoundManager.Instance.Play(SoundType.Game_UsingProp_Horse, PlayMode.UNIQUE);
        }

        /// <summary>
        /// Tags the cell's item with the reason only while ExplodeCell runs, then resets it to
        /// None; the item is captured first so it can still be reset afterwards.
        /// </summary>
        private DG.Tweening.TweenCallback ExplodeLater(Cell candidateCell, EXReason explodeReason) {
            return () => {

                Item item = null;
                if (candidateCell.HasItem) {
                    item = candidateCell.curItem;
                    item.BeExBy = explodeReason;
                }

                LevelManager.Instance.ExplodeCell(candidateCell);
                
                if (item != null) {
                    item.BeExBy = EXReason.None;
                } 
                

            };
        }
    }
}
