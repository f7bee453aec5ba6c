/*
 * Runs the explosion of a double bomb. It plays its effect and sound, gathers neighbour cells with
 * GetNeighbors(3, ...), sparks and then hides its entity, shakes the screen, and explodes each
 * gathered cell while summing a score. After raising that score it queues a jump for every real
 * item on the board, with a force that grows with distance. Only then does it reopen the gathered
 * cells to falling items and destroy itself. Merge scores added through AddScore are carried into
 * Score, and jelly, grading and shadows are switched off.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace IxroLia
{
    public class TwoBombItem : BombItem
    {
        public TwoBombItem() : base(){}

        private TwoBallItemEntity twoBallItemEntity;

        /// <summary>
        /// Score collected from combo merges, added on top of the base score.
        /// </summary>
        protected int ComboMergeScores = 0;

        public override bool CanJellyEffect()
        {
            return false;
        }

        protected override void BeforeDestory()
        {
            // On destroy, every matched cell accepts falling items again.
            foreach( Cell theCell in _cellMatch.allCells )
            {
                theCell.AcceptsFallInside();
            }
            base.BeforeDestory();
        }

        protected override void OnExplodeSelf()
        {
        }

        public override void PlayExplodeParticle()
        {
        }


        /// <summary>
        /// Looks the entity up on first use and caches it. The cast yields null if the entity is
        /// not a TwoBallItemEntity.
        /// </summary>
        private TwoBallItemEntity ItemEntity
        {
            get
            {
                if (twoBallItemEntity == null)
                {
                    twoBallItemEntity = LevelEntityManager.Instance.GetItemEntity(this) as TwoBallItemEntity;
                }
                return twoBallItemEntity;
            }
        }

        protected override IEnumerator ExplodeCells()
        {
            EffectEntity effect = EffectManager.Instance.ShowEffect (GameEffectType.TWOBOMB, cellRef);
            // Durations and waits are multiplied by the game speed TimeScale; at a TimeScale of
            // 0.5, the 2.2 seconds here becomes 1.1 seconds.
            effect.PlayInTime (2.2f * GameSpeedManager.Instance.TimeScale);
            
            SoundManager.Instance.Play (SoundType.Game_BombBomb_Explode, PlayMode.LOCALANDREMOTE);
            GetNeighbors(3, neighborlist);
            int score = 0;
            this.ItemEntity.PlaySpark();

            yield return TaskManager.Instance.GetWaitForSecond (1.8f * GameSpeedManager.Instance.TimeScale);	//起来
            this.ItemEntity.HidenRender();

            GameEventManager.Instance.Fire(GameEvent.STARTSHAKE, 40);
            yield return TaskManager.Instance.GetWaitForSecond (0.2f * GameSpeedManager.Instance.TimeScale);

            var count = neighborlist.Count;
            for (int i = 0; i < count; i++)
            {
                Cell c = neighborlist[i];
                // Rejecting falls keeps items out of the blast cells until they are reopened after
                // the jump animations.
                c.RejectsFallInside();
                if (c.HasItem)
                {
                    Item item = c.curItem;
                    int gescore = 0;
                    bool tempFlag = false;
                    if (item != null)
                    {
                        gescore = item.Score();
                    }
                    // A cell that ExplodeCell reports as exploded adds the special-item score.
                    // Otherwise the item's own score counts only if the cell still has an item
                    // that can score now.
                    if (ExplodeCell(c))
                    {
                        score += SpecialItem.GetScoreForSpecialItem(item, c);
                    }
                    else if (c.HasItem && item.HasScore() && item.CanGetScoreNow())
                    {
                        score += item.Score();
                    }

                    // Every item in range is passed to MarkSpecialItem, whether it exploded or
                    // not.
                    MarkSpecialItem(item);
                }
            }
            ExplodeMoreIfNeeded();
            // The bomb's own Score, merge scores included, is raised together with the summed cell
            // scores.
            ScoreManager.Instance.RaiseScore(Score() + score);
            yield return TaskManager.Instance.GetWaitForSecond(0.01f);
            List<Cell> cells = LevelManager.Instance.ExistCells;
            int cellsCount = cells.Count;
            for (int i = 0; i < cellsCount; i++)
            {
                Cell cell = cells[i];
                if (CellTools.HasItem(cell))
                {
                    Item item = cell.curItem;
                    // Fake items get no jump animation.
                    if (item.IsFakeItem()) continue;
                    // The jump delay is the distance outside a 3-cell margin on each axis. For
                    // example, with cellRef at (4,4), cell (9,2) gives x=5-3=2, y=2-3→0, so force=2.
                    // Cells within 3 on both axes get 0.
                    int x = Mathf.Abs(cell.X - cellRef.X);
                    int y = Mathf.Abs(cell.Y - cellRef.Y);
                    x -= 3;
                    if (x < 0)
                    {
                        x = 0;
                    }
                    y -= 3;
                    if (y < 0)
                    {
                        y = 0;
                    }
                    int force = x + y;
                    if (force < 0)
                    {
                        force = 0;
                    }
                    // The cell's row is passed along with the computed force.
                    AnimationManager.Instance.AppendJumpAnimation(item, force, cell.Y);
                }
            }
            yield return TaskManager.Instance.GetWaitForSecond(0.25f *GameSpeedManager.Instance.TimeScale);
            for (int i = 0; i < count; i++)
            {
                Cell c = neighborlist[i];
                // The blast cells reopen only after all jumps are queued and a short scaled wait
                // has passed.
                c.AcceptsFallInside();
            }
            yield return TaskManager.Instance.GetWaitForSecond(0.05f * GameSpeedManager.Instance.TimeScale);
            Destory(false);
            
        }

        /// <summary>
        /// Combo merge scores accumulate here instead of going to the base class.
        /// </summary>
        public override void AddScore(int v)
        {
            ComboMergeScores += v;
        }

        public override int Score()
        {
            return base.Score() + ComboMergeScores;
        }

        public override bool CanRaiseGrade()
        {
            return false;
        }

        public override bool CanCastShadow()
        {
            return false;
        }

    }
}
