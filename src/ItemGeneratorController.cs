/*
 * Lazily created singleton that supplies board cells to generator items and keeps a registry of
 * generators by an integer type key, plus a balloon counter. GetRandomCell rebuilds three
 * candidate lists from the level's existing cells only when more than ten frames have passed since
 * the last rebuild. It then hands out one cell per call and removes it, so calls inside the same
 * window never return the same cell twice. It prefers settled colour cells, then colour cells
 * still dropping or filling, then empty cells, and returns null once all three lists are used up.
 * ResetSelf drops the whole instance; ResetGenerators only clears the registry and the balloon
 * count.
 */
using System.Collections.Generic;
using UnityEngine;

namespace IxroLia
{
    public class ItemGeneratorController
    {
        private static ItemGeneratorController _instance;

        public static ItemGeneratorController Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ItemGeneratorController();
                }

                return _instance;
            }
        }

        public static void ResetSelf()
        {
            _instance = null;
        }

        public void ResetGenerators()
        {
            _generators.Clear();
            balloonCount = 0;
        }

        /// <summary>
        /// Frame of the last rebuild. For example, with a rebuild at frame 100, calls on frames 101
        /// to 110 reuse the lists and a call on frame 111 rebuilds them.
        /// </summary>
        private int _latestFrame;

        private readonly List<Cell> _availableCellList = new List<Cell>();
        private readonly List<Cell> _emptyCellList = new List<Cell>();
        private readonly List<Cell> _fillingCellList = new List<Cell>();

        /// <summary>
        /// One set per type key, so the same generator is stored at most once for each key.
        /// </summary>
        private readonly Dictionary<int, HashSet<GeneratorBaseItem>> _generators = new Dictionary<int, HashSet<GeneratorBaseItem>>();
        private int balloonCount = 0;

        public ItemGeneratorController() { }

        public Cell GetRandomCell()
        {
            if (Time.frameCount > _latestFrame + 10)
            {
                _latestFrame = Time.frameCount;

                _availableCellList.Clear();
                _emptyCellList.Clear();
                _fillingCellList.Clear();
                
                foreach (var cell in LevelManager.Instance.ExistCells)
                {
                    // Cells already reserved for a generator item are never candidates, not even
                    // as empty cells.
                    if (cell.ReservedForGeneratorItem)
                    {
                        continue;
                    }

                    if (cell.HasItem)
                    {
                        // Items that a disco effect is exploding are skipped.
                        if (cell.curItem.BeExBy == EXReason.Disco)
                        {
                            continue;
                        }

                        ItemType itemType = cell.curItem.GetItemType();
                        switch (itemType)
                        {
                            // Only SolidColor1 to SolidColor5 become candidates. SolidColor6, Cage
                            // and every other occupied type fall into no list at all.
                            case ItemType.SolidColor1:
                            case ItemType.SolidColor2:
                            case ItemType.SolidColor3:
                            case ItemType.SolidColor4:
                            case ItemType.SolidColor5:
                                // A colour item that is dropping or was just created, or a cell
                                // that is still filling, goes to the fallback list instead of the
                                // preferred one.
                                if (cell.curItem.Dropping || cell.curItem.Created || cell.isFilling)
                                {
                                    _fillingCellList.Add(cell);
                                }
                                else
                                {
                                    _availableCellList.Add(cell);
                                }

                                break;
                            case ItemType.Cage:
                                break;
                        }
                    }
                    else
                    {
                        _emptyCellList.Add(cell);
                    }
                }

                // Cells are taken from the end of each list, so the order left by this step
                // decides which cell each call receives.
                _availableCellList.Shuffle();
                _emptyCellList.Shuffle();
                _fillingCellList.Shuffle();
            }

            // 只使用下落完成的格子
            int availableIndex = _availableCellList.Count - 1;
            // Taking the last element and removing it gives each list entry out at most once until
            // the next rebuild.
            if (availableIndex >= 0)
            {
                Cell resultCell = _availableCellList[availableIndex];
                _availableCellList.RemoveAt(availableIndex);

                return resultCell;
            }

            // 其次使用正在下落的格子
            int fillingIndex = _fillingCellList.Count - 1;
            if (fillingIndex >= 0)
            {
                Cell resultCell = _fillingCellList[fillingIndex];
                _fillingCellList.RemoveAt(fillingIndex);

                return resultCell;
            }

            // 其次使用空的格子
            int emptyIndex = _emptyCellList.Count - 1;
            if (emptyIndex < 0)
            {
                return null;
            }

            Cell result = _emptyCellList[emptyIndex];
            _emptyCellList.RemoveAt(emptyIndex);

            return result;
        }
        
        #region 气球生成相关
        
        /// <summary>
        /// The first registration for a key creates its set; registering the same generator again
        /// has no effect.
        /// </summary>
        public void RegisterGenerator(int itemType, GeneratorBaseItem item)
        {
            if (!_generators.ContainsKey(itemType))
            {
                _generators.Add(itemType, new HashSet<GeneratorBaseItem>());
            }

            _generators[itemType].Add(item);
        }

        /// <summary>
        /// Returns the stored set itself, not a copy, or null when nothing is registered for the
        /// key.
        /// </summary>
        public HashSet<GeneratorBaseItem> GetGenerators(int itemType)
        {
            return !_generators.ContainsKey(itemType) ? null : _generators[itemType];
        }

        /// <summary>
        /// Every generator under the key is put to sleep and the key is then removed, so
        /// GetGenerators returns null for it until something registers again.
        /// </summary>
        public void SleepGenerators(int itemType)
        {
            if (_generators.ContainsKey(itemType))
            {
                var generators = _generators[itemType];
                foreach (var item in generators)
                {
                    item.Sleep();
                }

                _generators.Remove(itemType);
            }
        }

        public int BalloonCount
        {
            get
            {
                return balloonCount;
            }
        }

        /// <summary>
        /// The counter has no bounds: more decrements than increments make it negative, and only
        /// ResetGenerators sets it back to 0.
        /// </summary>
        public void IncreaseBalloonCount()
        {
            ++balloonCount;
        }

        public void DecreaseBallonCount()
        {
            --balloonCount;
        }


        #endregion
    }
}
