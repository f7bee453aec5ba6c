/*
 * Decides whether the board can be reshuffled, and performs the shuffle on the cells held in
 * LevelManager.Instance.ExistCells. CanShuff and IsEmptyShuffle only inspect the board. Shuffle
 * gathers the exchangeable items and forces two items of one type into adjacent cells, so at least
 * one swap exists. It then moves the rest over the remaining cells with ShowMoFangAnimation and
 * schedules the index updates through a DOTween sequence. The single instance reuses its
 * dictionary and lists across calls, so each method clears them before use. MatchTypeComparer
 * supplies the key equality for the type-count dictionary.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace IxroLia {
    /// <summary>
    /// Pairs an item taking part in a shuffle with the cell it stood in before the shuffle;
    /// ShowMoFangAnimation receives that cell as the starting point.
    /// </summary>
    public struct ShuffleItem {
        public Item CurrentItem;
        public Cell OldReference;

        public ShuffleItem(Item i, Cell c) {
            this.CurrentItem = i;
            this.OldReference = c;
        }
    }

    public class DiceManager {
        private static DiceManager _diceManager;

        private DiceManager() {
        }

        /// <summary>
        /// Created on first access; the constructor is private, so this property is the only way to
        /// get the instance.
        /// </summary>
        public static DiceManager Instance {
            get {
                if (_diceManager == null) _diceManager = new DiceManager();
                return _diceManager;
            }
        }

        private int nItemCount;

        #region CanShuff

        /// <summary>
        /// Counts candidate items per match type; a count of 2 or more for any type means a
        /// matching pair can be formed.
        /// </summary>
        private Dictionary<MatchType, int> dictionary = new Dictionary<MatchType, int>(new MatchTypeComparer());
        private List<Cell> list = new List<Cell>();
        /// <summary>
        /// Starts the same length as list, and Shuffle drops two entries from each, so list2[i] is
        /// the item sent to list[i].
        /// </summary>
        private List<ShuffleItem> list2 = new List<ShuffleItem>();
        /// <summary>
        /// Every non-magic item with an entity, including ones CanExByCube rejects; their
        /// targetIndex values rebuild the board order after the moves.
        /// </summary>
        private List<Item> shuffItems = new List<Item>();

        /// <summary>
        /// Returns true when at least two exchangeable, non-magic items with an entity share a
        /// match type; MatchType.None is never counted. Example: Red, Red, Blue gives Red=2, so
        /// true; Red, Blue, Green gives no count above 1, so false. Shuffle counts magic and
        /// entity-less items that this method skips, so the two can disagree on the same board.
        /// </summary>
        public bool CanShuff() {
            list.Clear();
            dictionary.Clear();
            var lm = LevelManager.Instance;
            var sCells = lm.ExistCells;
            var count = sCells.Count;
            for (int i = 0; i < count; i++) {
                var c = sCells[i];
                var item = c.curItem;
                if (null == item) continue;
                if (item.CanExByCube()) {
                    if (item.IsMagicItem()) continue;
                    if (!item.hasEntity()) continue;
                    list.Add(c);
                }
            }

            count = list.Count;
            // With fewer than two candidates no pair can exist, so the counting is skipped.
            if (count <= 1)
                return false; //不可以洗牌
            for (int i = 0; i < count; i++) {
                Item item = list[i].curItem;
                MatchType type = item.GetMatchType();
                if (type != MatchType.None) {
                    if (!dictionary.ContainsKey(type)) {
                        dictionary[type] = 1;
                    }
                    else {
                        dictionary[type] += 1;
                    }
                }
            }

            var enumerator = dictionary.GetEnumerator();
            while (enumerator.MoveNext()) {
                var val = enumerator.Current.Value;
                if (val >= 2) return true;
            }

            return false;
        }

        #endregion


        /// <summary>
        /// Returns true only when no cell holds an item that CanExByCube accepts; an empty
        /// ExistCells list also gives true.
        /// </summary>
        public bool IsEmptyShuffle() {
            LevelManager lm = LevelManager.Instance;
            var sCells = lm.ExistCells;
            var count = sCells.Count;
            int num = 0;
            for (int i = 0; i < count; i++) {
                var c = sCells[i];
                var item = c.curItem;
                if (null == item) continue;
                if (item.CanExByCube()) {
                    return false;
                }
            }

            return true;
        }

        #region Shuffle

        /// <summary>
        /// Returns false without starting any animation when no type has two exchangeable items or
        /// no candidate cell has a usable neighbour. Otherwise it starts the moves and returns true
        /// before the scheduled index updates run.
        /// </summary>
        public bool Shuffle() {
            //首先记录当前的格子上的物品
            dictionary.Clear();
            list.Clear();
            list2.Clear();
            shuffItems.Clear();
            LevelManager lm = LevelManager.Instance;
            var sCells = lm.ExistCells;
            var count = sCells.Count;

#region 第一步：遍历所有能够交换的格子和物品

            for (int i = 0; i < count; i++) {
                var c = sCells[i];
                var item = c.curItem;
                if (null == item) continue;
                if (!item.IsMagicItem() && item.hasEntity()) {
                    shuffItems.Add(item);
                    item.InitTargetIndex();
                }

                // This is not an else branch: a magic item that CanExByCube accepts is still
                // moved, it is just left out of shuffItems.
                if (item.CanExByCube()) {
                    list.Add(c);
                    ShuffleItem si = new ShuffleItem(item, c);
                    list2.Add(si);
                    MatchType type = item.GetMatchType();
                    if (type != MatchType.None) {
                        if (!dictionary.ContainsKey(type)) {
                            dictionary[type] = 1;
                        }
                        else {
                            dictionary[type] += 1;
                        }
                    }
                }
            }

#endregion

#region 第二步：判断是否可以洗牌，如果无法洗牌，返回False，否则让场面的所有物品的位置不变，并设置一对可以直接交换的物品

            MatchType type2 = MatchType.None;
            List<MatchType> types = new List<MatchType>();
            var enumerator = dictionary.GetEnumerator();
            while (enumerator.MoveNext()) {
                var pair = enumerator.Current;
                if (pair.Value >= 2) {
                    //满足条件
                    types.Add(pair.Key);
                }
            }

            count = types.Count;
            if (count <= 0) return false; //无法洗牌
            // Unity's integer Random.Range excludes its upper bound, so the index runs from 0 to
            // count - 1 and any type with a pair can be chosen.
            type2 = types[Random.Range(0, count)];

            //设置一对可以直接交换的物品，并将这对物品从列表中移除
            UtilTools.Shuffle(list);
            //根据这对种类的物品找出一对相邻的格子
            List<Cell> twoCell = new List<Cell>();
            bool finded = false;
            // Cells are visited in the random order from UtilTools.Shuffle, and the search stops
            // at the first cell that has a suitable neighbour.
            for (int i = 0; i < list.Count && !finded; i++) {
                var c = list[i];
                var neig = c.neigbours;
                int availCount = 0;
                // neigbours is read as four slots; null slots and FixInScroll cells are not
                // counted.
                for (int j = 0; j < 4; j++) {
                    var n = neig[j];
                    if (n != null && !n.FixInScroll) availCount++;
                }

                // Skips cells whose four neighbours are all missing or FixInScroll.
                if (availCount < 1) continue;
                twoCell.Clear();
                twoCell.Add(c);
                // Takes the first neighbour with an exchangeable item that is not FixInScroll, so
                // twoCell holds exactly two cells whenever finded becomes true.
                for (int j = 0, os = 4; j < os; j++) {
                    var n = neig[j];
                    if (n != null && n.HasItem && n.curItem.CanExByCube() && !n.FixInScroll) {
                        twoCell.Add(n);
                        finded = true;
                        break;
                    }
                }
            }

            if (!finded) return false;


            // For each of the two cells, the last remaining list2 entry of type2 is animated into
            // it and removed, so the adjacent pair always ends up with two items of the chosen
            // type. A count of at least 2 guarantees both entries are found.
            foreach (var c in twoCell) {
                for (int j = list2.Count - 1; j >= 0; j--) {
                    if (list2[j].CurrentItem.GetMatchType() == type2) {
                        list2[j].CurrentItem.ShowMoFangAnimation(c, list2[j].OldReference);
                        list2.RemoveAt(j);
                        break;
                    }
                }
            }

            // Dropping both chosen cells matches the two entries removed from list2 and keeps the
            // lists index-aligned.
            list.Remove(twoCell[0]);
            list.Remove(twoCell[1]);

            //洗牌的基本原理是交换物品的位置，但是实际上动画执行的时候，会马上改变物品的数据（Entity会延迟改变），因此单线程的交换物品，会导致原始数据丢失，从而报错
            //为了解决这样的问题，我们需要计算出洗牌后，物品真正的位置。首先想象一种最简单的情况，如果场上除了不能交换的物体之外，其他的物体每个种类只有一个，我们称之为
            //临界值。临界值的洗牌非常简单，我们只需要将每个物体指向被替代位置，停留在自己的位置，则根据物体是否指向了别的物体计算出动画路径，将path交给每个物体执行移动动画即可
            //如果是非临界值的情况，那点后的物体的位置会发生一些神奇的变换，需要一些辅助的步骤帮助物体判断最终位置
            UtilTools.Shuffle(list2);
            // After the random shuffle, an item whose target is its own old cell swaps that target
            // with the next cell when at index 0, and with the previous cell at any other index.
            // Example: list2[0].OldReference == list[0] swaps list[0] and list[1]. The Count > 1
            // check keeps a one-item list from indexing past its end.
            for (int i = 0; i < list2.Count; i++) {
                if (list2.Count > 1 && list2[i].OldReference == list[i]) {
                    int newIndex = i <= 0 ? 1 : -1;
                    var nc = list[i];
                    list[i] = list[i + newIndex];
                    list[i + newIndex] = nc;
                }
            }

            // Each remaining item animates from its old cell to the cell at the same index in
            // list.
            for (int i = 0; i < list2.Count; i++) {
                list2[i].CurrentItem.ShowMoFangAnimation(list[i], list2[i].OldReference);
            }

            //这个方法的求出的重新排布的数组中，可能物体的索引并移动到了其他的扩展区域
            int offset = 0;
            bool firstOffset = true;
            if (lm.CanScroll())
                foreach (var item in shuffItems) {
                    if (firstOffset || item.targetIndex < offset) {
                        offset = item.targetIndex;
                        firstOffset = false;
                    }
                }

            // scount starts at the item count and grows to fit any larger targetIndex. Example: 5
            // items, offset 0 and a largest targetIndex of 7 give scount 8, so shuffArray has
            // slots 0 to 7 and unused slots stay null.
            int scount = shuffItems.Count;
            foreach (var item in shuffItems) {
                if (item.targetIndex >= scount + offset) scount = item.targetIndex + 1;
            }

            //重新计算好洗牌后的物体的位置，稍后设置物体的index数据
            Item[] shuffArray = new Item[scount];
            // Slots are stored relative to offset, and the callback adds offset back when it sets
            // each index.
            foreach (var item in shuffItems) {
                shuffArray[item.targetIndex - offset] = item;
            }
            
            // The callbacks capture only shuffArray and offset, so the shared collections can be
            // cleared before those callbacks run.
            dictionary.Clear();
            list.Clear();
            list2.Clear();
            shuffItems.Clear();

#endregion

#region 第三步：执行动画，并且在箭头移动到最终位置的时候提示物品数据改变

            // Index updates fire at 0.3 and hints are re-enabled at 0.8, both scaled by TimeScale;
            // null slots in shuffArray are skipped.
            Sequence s = DOTween.Sequence();
            s.InsertCallback(0.3f * GameSpeedManager.Instance.TimeScale,
                () => {
                    for (int i = 0; i < shuffArray.Length; i++) {
                        var item = shuffArray[i];
                        if (null == item) continue;
                        LevelEntityManager.Instance.SetItemIndex(item, i + offset);
                    }
                });
            s.InsertCallback(0.8f * GameSpeedManager.Instance.TimeScale, () => { LevelMatchManager.Instance.EnableHints(); });

#endregion

            return true;
        }

        #endregion
    }

    /// <summary>
    /// 比较器
    /// </summary>
    public class MatchTypeComparer : IEqualityComparer<MatchType> {
        public MatchTypeComparer() {
        }

        public bool Equals(MatchType x, MatchType y) {
            return x == y;
        }

        /// <summary>
        /// Hashes by the enum's underlying integer, which fits Equals comparing the values
        /// directly.
        /// </summary>
        public int GetHashCode(MatchType obj) {
            return (int)obj;
        }
    }
}
