/*
 * Vertical falling rules for the match board, implementing IFallHelper. Items move straight down
 * in y, appear at fixed heights above their target, and are clipped by a y line. SetFillings
 * rebuilds shared LevelManager state: the topmost existing cell per column, each cell's first
 * existing cell below, its floor flag, and the extra drop cells that are not column tops.
 * FixFallEndIndex runs when an item lands. It rewrites draw-order indices in LevelEntityManager so
 * the item layers correctly against the items below and above it. In scrolling levels it hands the
 * cell to ReSortCellManager instead. Init must run before the position methods, because it sets
 * both fall lines.
 */
using System.Collections.Generic;
using UnityEngine;

namespace IxroLia
{
    public class NormalFallHelper : IFallHelper
    {
        /// <summary>
        /// Spawn height offset set in Init; _fallPointY2 sits 16 below it, at 481, and is the line
        /// IsPosSuit tests against.
        /// </summary>
        private float _fallPointY;
        //下落的判断线
        private float _fallPointY2;

        public NormalFallHelper()
        {
        }

        //寻找当前的下个节点
        public Cell FindFirstExistingBottomCell(Cell[][] cells, Cell cell)
        {
            // A linked cell takes precedence and no column scan is done.
            if (cell.LinkCell != null)
            { //关联节点
                return cell.LinkCell;
            }
            //列固定的节点(不算虚空和没有的)
            int fixedY = LevelManager.Instance.GetCellFixedY(cell);
            // fixedY 0 is the bottom row, so nothing can be below.
            if (fixedY == 0)
                return null;
            //对应列向下寻找
            for (int i = fixedY - 1; i >= 0; i--)
            {
                var bottomCell = cells[cell.X][i];
                if (bottomCell.Exists)
                {
                    return bottomCell;
                }
            }
            return null;
        }

        public void SetFillings()
        {
            LevelManager instance = LevelManager.Instance;
            //底部对应索引
            int bottomIndex = instance.GetFixedHeight();
            Cell[][] cells = instance.cells;
            //底部节点数组
            Cell[] fillingCells = instance.fillingCells;
            int fillingLength = fillingCells.Length;
            List<Cell> tempFillingCells = instance.exFillingCells;
            // The shared list is reused, so it is cleared before being refilled.
            tempFillingCells.Clear();
            //底部节点数组重置
            for (int i = 0; i < fillingLength; i++)
            {
                fillingCells[i] = null;
            }
            foreach (Cell exsitCell in instance.ExistCells)
            {
                int x = exsitCell.X;
                int fixedY = instance.GetCellFixedY(exsitCell);
                //上个节点
                Cell upCell = null;
                // The top row, bottomIndex - 1, has no cell above it; for a height of 9, fixedY 8
                // leaves upCell null and always qualifies.
                if (fixedY < bottomIndex - 1)
                {
                    upCell = cells[x][fixedY + 1];
                }
                if (upCell == null || !upCell.Exists)
                {//其上方(剖面图上方)没有存在的节点，则为当前存在的节点中，当前列最高的节点
                    Cell filling = fillingCells[x];
                    // If several cells in one column have empty space above them, the one with the
                    // highest fixedY is kept.
                    if (filling == null || instance.GetCellFixedY(filling) < fixedY)
                    {
                        fillingCells[x] = exsitCell;
                    }
                }
                //找出每个Cell，正下方的第一个item
                exsitCell.FirstExistingBottomCell = FindFirstExistingBottomCell(cells, exsitCell);
                // In scrolling levels, a cell with nothing below it counts as floor only while
                // CurHeight is 0.
                if (instance.CanScroll())
                {
                    exsitCell.IsFloor = (exsitCell.FirstExistingBottomCell == null) && instance.CurHeight == 0;
                }
                else
                {
                    exsitCell.IsFloor = (exsitCell.FirstExistingBottomCell == null);
                }
            }
            // A second pass is needed because fillingCells is complete only after the first loop
            // ends.
            foreach (Cell exsitCell in instance.ExistCells)
            {
                if (exsitCell.IsDropCell)
                {
                    int x = exsitCell.X;
                    // Drop cells that are not their column's top go to the extra filling list and
                    // get isFilling set.
                    if (fillingCells[x] != exsitCell)
                    {
                        //该掉落节点不是当前列最高节点
                        tempFillingCells.Add(exsitCell);
                        //节点表情显示
                        exsitCell.isFilling = true;
                    }
                }
                if (exsitCell.IsLinekCell)
                {
                    //关联节点为当前节点的上个节点,怕影响下次掉落，在可处理的情况下设为null
                    int x = exsitCell.X;
                    // A linked cell is removed as its column's top so the next fill does not start
                    // from it.
                    if (fillingCells[x] == exsitCell)
                    {
                        fillingCells[x] = null;
                    }
                }
            }
        }


        public bool IsPosSuit(float x, float y)
        {
            // Suitable once y is above 481 (497 - 16).
            return y > _fallPointY2;
        }

        public Vector3 GetSuitPos(Vector3 pos)
        {
            // Raises the position by 80 in total.
            pos.y += 73 + 7;
            return pos;
        }

        public void Init()
        {
            _fallPointY = 497;
            _fallPointY2 = _fallPointY - 16;
        }

        public Vector3 GetDefaultPos(Vector3 pos)
        {
            pos.y += _fallPointY;
            return pos;
        }

        public Vector3 GetDefaultFillingPos(Vector3 pos)
        {
            // Filling items start 160 above the given position.
            pos.y += 160f;
            return pos;
        }

        public bool IsXFaller()
        {
            // False: items fall along y, not x.
            return false;
        }

        public void FixFallEndIndex(Item curItem, Cell currentCell)
        {
            Cell belowCell = currentCell.BelowCell;
            Item belowItem = null;
            if (belowCell != null && belowCell.HasItem)
            {
                belowItem = belowCell.curItem;
                // An item below that has already stopped gets UpEffect when this item lands.
                if (!belowItem.Dropping)
                {//掉落结束，会下掉一些特色块，比如钉子块等
                    belowItem.UpEffect();
                }
            }
            // In scrolling levels the cell is queued for a full re-sort instead of local index
            // edits.
            if (LevelManager.Instance.CanScroll())
            {//可滚动关，则重新排序索引，因为有吸铁块问题
                ReSortCellManager.Instance.AddCell(currentCell);
            }
            else
            {
                int dropDepth = 0;//下掉深度
                // If the cell below is a drop cell whose item is still falling, the check looks
                // one more cell down and counts one extra depth.
                if (belowCell != null && belowCell.IsDropCell && belowItem != null
                    && belowItem.Dropping)//下方是正在掉落的节点
                {
                    dropDepth = 1;
                    belowCell = belowCell.BelowCell;
                    if (belowCell != null && belowCell.HasItem)
                    {
                        belowItem = belowCell.curItem;
                    }
                }
                int curIndex = LevelEntityManager.Instance.GetItemIndex(curItem);
                // 200 is used only when there is no item below; it then bounds the upward-shift
                // loop.
                int belowIndex = 200;//默认最下方
                if (belowItem != null)
                {
                    belowIndex = LevelEntityManager.Instance.GetItemIndex(belowItem);
                    // Example: current index 5, below index 10, so the current item becomes 11, or
                    // 12 when dropDepth is 1; a magic item below is left out.
                    if (curIndex < belowIndex && !belowItem.IsMagicItem())
                    {
                        curIndex = belowIndex + 1 + dropDepth;

                        LevelEntityManager.Instance.SetItemIndex(curItem, curIndex);
                    }
                }
                Cell upCell = currentCell.UpCell;
                if (upCell != null && upCell.HasItem)//处理多层的状态，比如消除掉落的时候
                {
                    Item upItem = upCell.curItem;
                    if (!upItem.Dropping && !upItem.IsFakeItem())//当前常规节点下掉，上方的节点不是算是在掉落布内
                    {
                        int upIndex = LevelEntityManager.Instance.GetItemIndex(upItem);
                        // If the landed item now sorts after a resting item above it, it is moved
                        // to upIndex - 1 and the items under it are shifted down one step each.
                        if (curIndex > upIndex && !upItem.IsMagicItem())
                        {//处于较低的层级
                            int offsetNum = upIndex - 1;
                            // With upIndex 0 there is no smaller index to use, so a forced full
                            // re-sort is requested and the method stops.
                            if (offsetNum < 0)
                            {//防止越界 ReSortIndex 为索引重排，将当前物件提前，重新进行排序索引
                                offsetNum = 0;
                                ReSortCellManager.Instance.ForceReSort = true;
                                return;
                            }
                            LevelEntityManager.Instance.SetItemIndex(curItem, offsetNum);
                            Cell nextCell = belowCell;
                            //得到区间遍历下,下移该区间的所有索引
                            while (offsetNum <= belowIndex)
                            {
                                if (offsetNum < 1 || nextCell == null || !nextCell.HasItem)
                                {
                                    break;
                                }
                                Item nextItem = nextCell.curItem;
                                if (nextItem.IsMagicItem())
                                {//吸铁石防止被卡到后边
                                    break;
                                }
                                offsetNum--;
                                LevelEntityManager.Instance.SetItemIndex(nextItem, offsetNum);
                                nextCell = nextCell.BelowCell;
                                if (nextCell == null)
                                {
                                    break;
                                }
                                if (!nextCell.HasItem)
                                {
                                    break;
                                }
                                if (nextItem.IsMagicItem())
                                {
                                    break;
                                }
                                nextItem = nextCell.curItem;
                                belowIndex = LevelEntityManager.Instance.GetItemIndex(nextItem);
                            }
                        }
                    }
                }
            }
        }

        public Vector3 GetFallPos(Vector3 pos, float speed)
        {
            // Each call moves down by speed; IsFallEnd is true once y passes below the target's y.
            pos.y -= speed;
            return pos;
        }

        public bool IsFallEnd(Vector3 pos, Vector3 target)
        {
            return pos.y < target.y;
        }

        public int GetClipType()
        {
            return 1;
        }

        public float GetClipValue(Vector3 pos)
        {
            // The clip line is 60 below the position (80 minus a 20 adjustment); GetClipType
            // reports type 1.
            return pos.y - 80 + 20; //20的微调
        }
    }
}
