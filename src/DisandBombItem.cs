/*
 * A disco ball variant that turns each targeted cell's item into a bomb as its ray arrives, then
 * sets those bombs off one after another. SimpleRayReached does the replacement and records each
 * bomb in ChangedItems. ExplodeALLCells opens the matched cells to falls and then runs
 * PlayBoomExplodes, which empties ChangedItems when it is done.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace IxroLia {
    public class DisandBombItem : DisandRocketItem {
        protected List<SpecialItem> ChangedItems = new List<SpecialItem>();

        public DisandBombItem() {
        }

        public override bool CanJellyEffect() {
            return false;
        }

        public override void SetData(ItemData data) {
            base.SetData(data);
        }

        protected override void BeforeDestory() {
            ChangedItems.Clear();

            base.BeforeDestory();
        }

        /// <summary>
        /// The replaced item still counts toward the goal and may be collected. A bomb that cannot
        /// join a combo then takes its cell, and the old item is destroyed.
        /// </summary>
        protected override void SimpleRayReached(Cell c) {
            Item item = c.curItem;

            LevelManager.Instance.DecreaseGoal((int)item.GetItemType());
            if (CollectorItemsController.Instance.CanBeCollected(item.GetMatchType()))
                item.TryCollectToItem(true, false);

            BombItem bomb = LevelManager.Instance.CreateSpecialItem(ItemType.Bomb, MatchType.None, c, TileId.None) as BombItem;
            bomb.canNotJoinToCombo = true;
            c.SetItem(bomb);
            bomb.SetCell(c);
            ChangedItems.Add(bomb);

            EffectEntity light = EffectManager.Instance.BindEffect(GameEffectType.COLLECT, bomb);
            light.PlayInTime(0.5f);
            item.Destory(false);
        }

        protected override IEnumerator ExplodeALLCells() {
            foreach (Cell cell in _cellMatch.allCells)
                cell.AcceptsFallInside();

            yield return new WaitForSeconds(0.7f);

            List<SpecialItem> changedItems = ChangedItems;
            yield return PlayBoomExplodes();
        }

        protected virtual IEnumerator PlayBoomExplodes() {
            RedGiftManager.Instance.ReadyDisRedGift();

            // Bombs explode one at a time, 0.1 seconds apart; entries already destroyed or
            // exploded are skipped.
            for (int i = 0; i < ChangedItems.Count; i++) {
                SpecialItem item = ChangedItems[i];
                if (null != item && !item.IsDestoryed() && !item.IsExploded()) {
                    yield return item.StartAutoExplode(0);
                    yield return new WaitForSeconds(0.1f);
                }
            }

            ChangedItems.Clear();
            yield return TaskManager.Instance.GetWaitForSecond(0.6f);
            RedGiftManager.Instance.OnDisItemFinish();
        }

        protected override bool ShouldRejectFallInside() {
            return false;
        }

        /// <summary>
        /// Returning false means the base ExplodeCells neither raises nor lowers the fall block.
        /// </summary>
        public override bool ShouldBlockFalls() {
            return false;
        }

        /// <summary>
        /// Adds _comboScores on top of the base score.
        /// </summary>
        public override int Score() {
            int comboScore = base.Score() + _comboScores;
            return comboScore;
        }
    }
}
