/*
 * Turns each piece reached by a ray into a rocket, then sets the rockets off one at a time. When a
 * ray reaches a cell, the goal for that cell's piece is lowered and the piece is collected if the
 * collector takes its match type. The piece is then replaced by a rocket that keeps out of combos,
 * and the rocket is queued in _rockets in the order it was placed. ExplodeALLCells opens the
 * matched cells to falling, waits, and fires the queued rockets between the red gift manager's
 * ready and finish calls. The queue is emptied after that run and again on destroy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace IxroLia
{
    /// <summary>
    /// Disco ball merged with a rocket: each ray turns its target into a rocket of random
    /// direction, then all those rockets go off one after another.
    /// </summary>
    public class DisandRocketItem : DisBallItem
    {
        /// <summary>
        /// Points given to AddScore collect here instead of going through the base scoring; Init
        /// sets it back to zero.
        /// </summary>
        protected int _comboScores = 0;
        /// <summary>
        /// Rockets made by SimpleRayReached, in placement order; ExplodeALLCells fires them in this
        /// same order.
        /// </summary>
        private readonly List<SpecialItem> _rockets = new List<SpecialItem>();

        protected override void Init(ItemData data)
        {
            base.Init(data);
            _comboScores = 0;
        }

        public override bool CanJellyEffect()
        {
            return false;
        }

        protected override void BeforeDestory()
        {
            _rockets.Clear();
            base.BeforeDestory();
        }

        protected override void SimpleRayReached(Cell c)
        {
            Item item = c.curItem;
            // The goal is counted from the old piece's type, which is read here before the piece
            // is destroyed at the end of the method.
            LevelManager.Instance.DecreaseGoal((int)item.GetItemType());
            if (CollectorItemsController.Instance.CanBeCollected(item.GetMatchType()))
                item.TryCollectToItem(true, false);

            RocketItem rocket = LevelManager.Instance.CreateSpecialItem(ItemType.Rocket, MatchType.None, c, LevelManager.Instance.GetSuitRocketItem()) as RocketItem;
            rocket.canNotJoinToCombo = true;
            // The cell and the rocket are linked both ways before the rocket is queued, so the
            // cell holds the rocket from now on.
            c.SetItem(rocket);
            rocket.SetCell(c);
            _rockets.Add(rocket);

            EffectEntity light = EffectManager.Instance.BindEffect(GameEffectType.COLLECT, rocket);
            light.PlayInTime(0.5f);
            // The old piece is destroyed only after the rocket has taken its cell.
            item.Destory(false);
        }

        protected override IEnumerator ExplodeALLCells()
        {
            foreach (Cell cell in _cellMatch.allCells)
                cell.AcceptsFallInside();

            yield return new WaitForSeconds(0.7f);

            RedGiftManager.Instance.ReadyDisRedGift();
            for (int i = 0; i < _rockets.Count; i++)
            {
                SpecialItem item = _rockets[i];
                // By its turn, a rocket may already be destroyed or exploded; such entries are
                // skipped, not removed. With 4 live rockets the fixed waits alone are 0.7 + 4 ×
                // 0.1 + 0.6 = 1.7 s.
                if (null != item && !item.IsDestoryed() && !item.IsExploded())
                {
                    // Each rocket's explosion is awaited before the 0.1 s pause and the next
                    // rocket.
                    yield return item.StartAutoExplode(0);
                    yield return new WaitForSeconds(0.1f);
                }
            }
            _rockets.Clear();
            yield return TaskManager.Instance.GetWaitForSecond(0.6f);
            RedGiftManager.Instance.OnDisItemFinish();
        }

        public override void AddScore(int v)
        {
            _comboScores += v;
        }

        protected override bool ShouldRejectFallInside()
        {
            return false;
        }

        public override bool ShouldBlockFalls()
        {
            return false;
        }
    }
}
