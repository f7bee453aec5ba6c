/*
 * Drives piece gravity on the board and tracks motion that is still running. Update moves each
 * item that can fall into the first empty existing cell below it. In Up mode a BigBirdItem tries
 * upward first. Update then spawns pieces in filling cells from predefined data, completed
 * interval groups or weighted random groups. Falls, item animations and stat animations are
 * counted by callers; each decrement that reaches zero calls LevelMatchManager.NotifyUpdate. A
 * separate block counter suspends Update while it is above zero.
 */
using System.Collections.Generic;

namespace IxroLia
{
    public class FallManager
    {
        /// <summary>
        /// Created lazily on the first Instance access and shared from then on.
        /// </summary>
        private static FallManager _lmManager;

        public static FallManager Instance
        {
            get
            {
                if (_lmManager == null)
                    _lmManager = new FallManager();

                return _lmManager;
            }
        }

        private int _fallBlockCounter = 0;
        private int _itemAnimtion = 0;
        private int _statAnimtion = 0;
        int fallCount = 0;

        /// <summary>
        /// Zeroes every counter. Leftover counts from an earlier level would otherwise block falls
        /// or report animations that no longer exist.
        /// </summary>
        public void Init()
        {
            _fallBlockCounter = 0;
            _itemAnimtion = 0;
            _statAnimtion = 0;
            fallCount = 0;
        }

        public void IncreaseFallBlock()
        {
            _fallBlockCounter++;
        }

        public void DecreaseFallBlock()
        {
            _fallBlockCounter--;
        }

        public void IncreaseItemAnimtion()
        {
            _itemAnimtion++;
        }

        /// <summary>
        /// NotifyUpdate fires only when the count lands exactly on zero. An extra decrement drops
        /// it to -1, and it is clamped back to 0 without a second notification. For example, 1→0
        /// notifies, but a further call goes 0→-1→0 silently.
        /// </summary>
        public void DecreaseItemAnimtion()
        {
            _itemAnimtion--;
            if (_itemAnimtion == 0)
            {
                LevelMatchManager.Instance.NotifyUpdate();
            }
            if (_itemAnimtion < 0)
            {
                _itemAnimtion = 0;
            }
        }

        public void IncreaseStatAnimtion()
        {
            _statAnimtion++;

        }

        /// <summary>
        /// Follows the same zero-notify and clamp rule as the item animation counter.
        /// </summary>
        public void DecreaseStatAnimtion()
        {
            _statAnimtion--;
            if (_statAnimtion == 0)
            {
                LevelMatchManager.Instance.NotifyUpdate();
            }
            if (_statAnimtion < 0)
            {
                _statAnimtion = 0;
            }
        }

        public bool IsItemAnimationRun()
        {
            return _itemAnimtion > 0;
        }

        public bool IsStatAnimationRun()
        {
            return _statAnimtion > 0;
        }

        /// <summary>
        /// Ignores the block counter, so falls can be blocked while this still reports no activity.
        /// </summary>
        public bool AreThereActiveAnimations()
        {
            return fallCount > 0 || _itemAnimtion > 0 || _statAnimtion > 0;
        }

        public bool AreFallsBlocked()
        {
            return _fallBlockCounter > 0;
        }

        public bool AreThereFallingItems()
        {
            return fallCount > 0;
        }

        /// <summary>
        /// Follows the same rule: notify on reaching zero, and clamp below zero without notifying.
        /// </summary>
        public void DecreaseFall()
        {
            fallCount--;

            if (fallCount == 0)
            {
                LevelMatchManager.Instance.NotifyUpdate();
            }

            if (fallCount < 0)
            {
                fallCount = 0;
            }
        }

        /// <summary>
        /// 计数+1
        /// </summary>
        public void IncreaseFall()
        {
            fallCount++;
            
            // Each new fall also re-enables updates in UfoItemManager.
            UfoItemManager.Instance.SetCanUpdate(true);
        }

        public void Update()
        {
            // While any caller holds a block, no piece moves and no filling cell spawns.
            if (_fallBlockCounter > 0)
            {
                return;
            }
            UpdateFall();

        }

        /// <summary>
        /// Runs three passes in order. Existing items move first. Then regular filling cells spawn
        /// pieces, and finally extra filling cells spawn pieces registered as ex-fall items. Cells
        /// whose items may not leave are skipped.
        /// </summary>
        private void UpdateFall()
        {
            List<Cell> exCells = LevelManager.Instance.ExistCells;
            for (int i = 0, count = exCells.Count; i < count; ++i)
            {
                Cell cell = exCells[i];
                if (!cell.HasItem)
                    continue;

                if (!cell.CanItemFallFromThisCell())
                    continue;
                if (SceneData.Instance.fallMode == FallMode.Up)
                {
                    // When the upward move succeeds, continue skips the normal downward check for
                    // this item.
                    if (cell.curItem is BigBirdItem)
                    {
                        var cellUp = cell.UpCell;
                        Cell topCell = cellUp.FirstExistingBottomCell;
                        if (IsExistingCell(topCell) && !topCell.HasItem && topCell.CanItemsFallInside())
                        {
                            FallItemInCell(cell, cellUp); 
                            continue;
                        }
                    }
                }

                Cell bottomCell = cell.FirstExistingBottomCell;
                if (IsExistingCell(bottomCell) && !bottomCell.HasItem && bottomCell.CanItemsFallInside())
                {
                    FallItemInCell(cell, bottomCell);
                }
            }

            Cell[] fillingCells = LevelManager.Instance.fillingCells;
            for (int i = 0, count = fillingCells.Length; i < count; ++i)
            {
                Cell cell2 = fillingCells[i];
                TryFillingCell(cell2);
            }

            List<Cell> exFillingCells = LevelManager.Instance.exFillingCells;
            for (int i = 0, count = exFillingCells.Count; i < count; ++i)
            {
                Cell cell2 = exFillingCells[i];
                TryFillingCell(cell2, true);
            }
        }


        /// <summary>
        /// 尝试在filingCells创建棋子
        /// </summary>
        private void TryFillingCell(Cell cell2, bool forExFall = false)
        {
            if (cell2 == null)
                return;

            if (!cell2.isFilling)
                return;

            if (!cell2.HasItem && cell2.CanItemFallFromThisCell() && cell2.CanItemsFallInside())
            {
                // The spawn lane is row Y for horizontal fallers and column X otherwise.
                Item cellItem = TryCreateCellItem(cell2, FallHelper.Instance.IsXFaller() ? cell2.Y : cell2.X);
                if (cellItem != null)
                {
                    cellItem.Created = true;
                    cell2.SetItem(cellItem);
                    cellItem.SetCell(cell2);

                    if (forExFall)
                    {
                        LevelEntityManager.Instance.SetEXFallItem(cellItem);
                    }
                    else
                    {
                        LevelEntityManager.Instance.SetFallItem(cellItem);
                    }
                }
            }
        }

        private bool IsExistingCell(Cell theCell)
        {
            return theCell != null && theCell.Exists;
        }

        /// <summary>
        /// 棋子从sourceCell掉落到 targetCell
        /// </summary>
        private void FallItemInCell(Cell sourceCell, Cell targetCell)
        {
            Item item = sourceCell.curItem;
            item.Dropping = true;
            item.LevelCell();
            targetCell.SetItem(item);
            item.SetCell(targetCell);
            item.AppendFallAnimation();
        }

        private Item TryCreateCellItem(Cell cell, int X)
        {
            Item cellItem = null;

            // Drop cells try their own fill group first and fall back to the lane's refill rules
            // when that group yields nothing.
            if (cell.IsDropCell)
            {
                cellItem = GetItemByGroupId(cell.FillGroupId);
            }

            if (cellItem == null)
            {
                cellItem = CreateRefillItem(X);
            }

            return cellItem;
        }

        /// <summary>
        /// 在X列创建一个item
        /// </summary>
        public Item CreateRefillItem(int X)
        {
            LevelManager lm = LevelManager.Instance;
            LevelDataManager ldm = LevelDataManager.Instance;

            List<int>[] fillGroups = lm.fillGroups;
            List<int> groupIds = fillGroups[X];
            List<int> fillWeights = lm.fillWeights[X];

            if (UtilTools.IsEmpty(groupIds))
                return null;

            ItemData nextItemData = ldm.GetPreDefineItem(X);
            if (nextItemData != null)
            {
                return lm.CreateItem(nextItemData);
            }

            if (lm.hasIntervalGroups)
            {
                List<int> intervalIds = lm.intervelFillGroups[X];
                if (intervalIds != null)
                {
                    var intervalGroup = GetIntervalCompletedGroups(intervalIds);
                    if (intervalGroup != 0)
                    {
                        return GetItemByGroupId(intervalGroup);
                    }
                }
            }

            int length = groupIds.Count;
            int times = 0;
            // The weighted pick is only a starting point. Empty groups are probed forward with
            // wraparound. For example, with 3 groups and a start at 2, the order is 2, 0, 1, and
            // the result is null if all are empty.
            int idx = GameTools.GetRandomWeightedIndex(fillWeights);
            while (times < length)
            {
                int groupId = groupIds[idx];
                Item item = GetItemByGroupId(groupId);
                if (item != null)
                {
                    return item;
                }

                times += 1;
                idx = (idx + 1) % length;
            }

            return null;
        }


        /// <summary>
        /// 判断是否可以掉落这个组
        /// </summary>
        public int GetIntervalCompletedGroups(List<int> intervalGroupIds)
        {
            for (int i = 0; i < intervalGroupIds.Count; ++i)
            {
                CellGroup group = LevelDataManager.Instance.GetGroup(intervalGroupIds[i]);
                if (group == null)
                    continue;

                if (group.dropInterval > 0
                    && group.IsIntervalCompleted(LevelManager.Instance.totalExplodedItemCount))
                {
                    return intervalGroupIds[i];
                }
            }

            return 0;
        }

        /// <summary>
        /// 创建一个Item
        /// </summary>
        public Item GetItemByGroupId(int groupId)
        {
            if (groupId == 0)
                return null;

            CellGroup group = LevelDataManager.Instance.GetGroup(groupId);
            if (group.IsEmpty())
                return null;

            ItemData itemData = group.GetItemData();
            return LevelManager.Instance.CreateItem(itemData);
        }
    }
}
