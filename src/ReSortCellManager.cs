/*
 * Reassigns draw order to item entities so that items further down and right draw above earlier
 * ones. Cells are queued through AddCell, or ForceReSort requests a full pass. Update skips frames
 * while items fall. It walks the board row by row, giving each qualifying item a running index and
 * writing it for queued cells, or for every cell when forced. Handled cells leave the queue, and
 * the walk stops early once the queue is empty. Reset clears both the queue and the force flag.
 */
using System.Collections.Generic;

namespace IxroLia
{
    public class ReSortCellManager
    {
        //单例
        private static ReSortCellManager _reSortCellManager;
        //需要重新排序的格子，这样作是为了优化，只有格子存在物品并且物品可以碰撞的时候才加入
        private List<Cell> cells = new List<Cell>();
        //强制排序,某些时候会强制排序，比如说某上方格子缺失的时候,所有格子都需要重新计算顺序值
        public bool ForceReSort = false;

        /// <summary>
        /// 禁止外部构造
        /// </summary>
        private ReSortCellManager()
        {
            
        }

        /// <summary>
        /// 生成单例
        /// </summary>
        public static ReSortCellManager Instance
        {
            get
            {
                if (_reSortCellManager == null)
                {
                    _reSortCellManager = new ReSortCellManager();
                }
                return _reSortCellManager;
            }
        }

        /// <summary>
        /// 重置
        /// </summary>
        public void Reset()
        {
            ForceReSort = false;
            cells.Clear();
        }

        /// <summary>
        /// 添加需要重新设置sortingOrder的格子
        /// </summary>
        /// <param name="cell">格子</param>
        public void AddCell(Cell cell)
        {
            cells.Add(cell);
        }

        /// <summary>
        /// 从重新设置sortingOrder队列中移除指定格子
        /// </summary>
        /// <param name="cell">格子</param>
        public void RemoveCell(Cell cell)
        {
            cells.Remove(cell);
        }

        /// <summary>
        /// 每帧重新设置sorting
        /// </summary>
        public void Update()
        {
            // Nothing runs while anything is falling, so indices are computed only on a settled
            // board.
            if ((ForceReSort == false && this.cells.Count == 0) || FallManager.Instance.AreThereFallingItems())
            {
                return;
            }

            LevelManager levelManager = LevelManager.Instance;

            Cell[][] cells = levelManager.cells;

            //记录cell其实order值
            int order = 0;

            //宽和高
            int width = levelManager.GetWdith();
            int height = levelManager.GetFixedHeight();

            bool firstOrder = false;
            // The outer loop is rows and the inner loop is columns. The cells array is indexed
            // [x][y].
            for (int i = 0; i < height; i++)
            {
                for (int j = 0; j < width; j++)
                {
                    //一旦发现一个有物品的cell 就证明已经到了sorting区域
                    Cell cell = cells[j][i];
                    Item curItem = cell.curItem;
                    // Only existing cells with a non-magic item that has an entity take an order
                    // number. Other cells are skipped and never leave the queue here.
                    if (cell.Exists && curItem != null && !curItem.IsMagicItem() && curItem.hasEntity())
                    {
                        if (!firstOrder)
                        {
                            firstOrder = true;
                            // On a scrollable board, numbering continues from the first item's
                            // current index; otherwise it starts at 0. Example: a first index of
                            // 30 makes order 31 and writes 30.
                            if (levelManager.CanScroll())
                            {
                                order = LevelEntityManager.Instance.GetItemIndex(curItem);
                            }
                        }

                        order++;
                    }
                    else
                    {
                        continue;
                    }

                    //如果强制更新 或者 需要更新
                    if (ForceReSort || this.cells.Contains(cell))
                    {
                        // order was already incremented for this cell, so order - 1 is its own
                        // slot.
                        LevelEntityManager.Instance.SetItemIndex(curItem, order - 1);
                        if (!ForceReSort)
                        {
                            this.cells.Remove(cell);
                        }
                    }
                    // When not forced, rows after the last queued cell are left as they are.
                    if (this.cells.Count == 0 && !ForceReSort) //如果当前队列已经没有cell需要重新设置则直接跳出
                    {
                        break;
                    }
                }

                if (this.cells.Count == 0 && !ForceReSort)
                {
                    break;
                }
            }

            // Cleared only after a pass, so a force set while items fall waits for them to settle.
            ForceReSort = false;
        }
    }
}
