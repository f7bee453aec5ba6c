/*
 * Runs the combined-rocket blast: ExplodeCells gathers every cell in the row and column bands
 * around the item, launches the head animation through PlayEntity, then clears the cells ring by
 * ring outward, one wait of stepTime per ring. Score is summed locally over the whole blast and
 * raised once at the end, together with ComboMergeScores, which AddScore fills, Score adds in and
 * Init resets. Cells in the lanes refuse falling pieces for the whole blast and accept them again
 * only after all rings are cleared and before the item is destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace IxroLia
{
    /// <summary>
    /// Combined rocket: clears its whole row and column at once, the cells going off outward at a
    /// rocket head's speed (RocketItem.ExplodeTime per cell). LaneRadius widens the lanes
    /// (RocketAndBombItem clears three rows and three columns).
    /// </summary>
    public class TwoRocketItem : SpecialItem
    {
        protected int ComboMergeScores = 0;

        /// <summary>
        /// Half-width of each lane in cells: 0 gives a single row and column, 1 gives bands three
        /// cells wide.
        /// </summary>
        protected virtual int LaneRadius
        {
            get { return 0; }
        }

        protected virtual SoundType ExplodeSound
        {
            get { return SoundType.Game_RocketRocket_Explode; }
        }

        protected override void Init(ItemData data)
        {
            base.Init(data);
            ComboMergeScores = 0;
        }

        /// <summary>
        /// Flies the four rocket heads out to the board edges.
        /// </summary>
        protected virtual void PlayEntity(int steps, float time)
        {
            TwoRocketItemEntity entity = LevelEntityManager.Instance.GetItemEntity(this) as TwoRocketItemEntity;
            entity.Play(time);
            // The heads move 80 local units per step, linearly over the same total time as the
            // ring-by-ring clearing, so they keep pace with the cells going off.
            float distance = steps * 80f;
            entity.HeadLeft.DOLocalMoveX(entity.HeadLeft.localPosition.x - distance, time).SetEase(Ease.Linear);
            entity.HeadRight.DOLocalMoveX(entity.HeadRight.localPosition.x + distance, time).SetEase(Ease.Linear);
            entity.HeadUp.DOLocalMoveY(entity.HeadUp.localPosition.y + distance, time).SetEase(Ease.Linear);
            entity.HeadDown.DOLocalMoveY(entity.HeadDown.localPosition.y - distance, time).SetEase(Ease.Linear);
        }

        protected override IEnumerator ExplodeCells()
        {
            LevelManager lManager = LevelManager.Instance;
            int width = lManager.GetWdith();
            int height = lManager.GetFixedHeight();
            int sx = cellRef.X;
            // The fixed Y is used so the centre row is counted in the same coordinates as
            // GetFixedHeight and the cells[x][y] lookup.
            int sy = lManager.GetCellFixedY(cellRef);
            Cell[][] cells = lManager.cells;
            int r = LaneRadius;

            // Each lane cell with its distance from the centre, in cells along its lane.
            List<Cell> lane = new List<Cell>();
            List<int> distance = new List<int>();
            for (int x = 0; x < width; x++)
            {
                for (int y = 0; y < height; y++)
                {
                    int dx = Mathf.Abs(x - sx);
                    int dy = Mathf.Abs(y - sy);
                    // A cell outside both bands is not in any lane; all other cells are collected,
                    // so with radius 0 on a 9x9 board that gives 9 + 9 - 1 = 17 cells.
                    if (dx > r && dy > r)
                    {
                        continue;
                    }
                    Cell cell = cells[x][y];
                    // Falling into lane cells is blocked until the whole blast is over, so pieces
                    // cannot refill a lane before its later rings go off.
                    cell.RejectsFallInside();
                    lane.Add(cell);
                    // Cells inside the centre block get 0; cells in the row band get their
                    // horizontal distance, all others their vertical one. With radius 0 and centre
                    // (3,4), cell (6,4) gets 3 and cell (3,1) gets 3.
                    distance.Add(dy <= r && dx <= r ? 0 : (dy <= r ? dx : dy));
                }
            }

            // The longest board side bounds every distance, which is at most side minus one, so
            // the loop over d reaches every ring.
            int steps = Mathf.Max(width, height);
            float stepTime = RocketItem.ExplodeTime * GameSpeedManager.Instance.TimeScale;
            PlayEntity(steps, steps * stepTime);
            SoundManager.Instance.Play(ExplodeSound, PlayMode.Sound);
            GameEventManager.Instance.Fire(GameEvent.STARTSHAKE, 20);

            int score = Score();
            for (int d = 0; d <= steps; d++)
            {
                for (int i = 0; i < lane.Count; i++)
                {
                    if (distance[i] != d)
                    {
                        continue;
                    }
                    Cell c = lane[i];
                    // The item is read before ExplodeCell because the explosion can change the
                    // cell's current item.
                    Item item = c.curItem;
                    if (ExplodeCell(c))
                    {
                        score += GetScoreForSpecialItem(item, c);
                    }
                    else if (c.HasItem && c.curItem.HasScore() && c.curItem.CanGetScoreNow())
                    {
                        score += c.curItem.Score();
                    }
                }
                yield return TaskManager.Instance.GetWaitForSecond(stepTime);
            }

            // The summed score is raised once, after the last ring.
            ScoreManager.Instance.RaiseScore(score);
            for (int i = 0; i < lane.Count; i++)
            {
                lane[i].AcceptsFallInside();
            }
            // A short wait, also scaled by game speed, comes after the lanes accept falls again
            // and before the item is destroyed.
            yield return TaskManager.Instance.GetWaitForSecond(0.1f * GameSpeedManager.Instance.TimeScale);
            Destory(false);
        }

        public override void AddScore(int v)
        {
            ComboMergeScores += v;
        }

        public override int Score()
        {
            return base.Score() + ComboMergeScores;
        }

        public override bool CanCastShadow()
        {
            return true;
        }
    }
}
