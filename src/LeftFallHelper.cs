/*
 * Implements IFallHelper for items that fall along decreasing X instead of down. SetFillings
 * clears the row-indexed filling table, then refills it with each row's rightmost existing cell
 * that has no existing cell to its right. It also links each existing cell to the next existing
 * cell to its left and marks the cell as floor when there is none. Init must run before the
 * position methods that read _fallPointX and _fallPointX2.
 */
using System.Collections.Generic;
using UnityEngine;

namespace IxroLia
{
    public class LeftFallHelper : IFallHelper
    {
        private float _fallPointX;
        private float _fallPointX2;


        /// <summary>
        /// Scans the same row from x-1 down to 0 and returns the first cell that exists. A cell at
        /// x 0 has no such cell and gets null.
        /// </summary>
        public Cell FindFirstExistingBottomCell(Cell[][] cells, Cell cell)
        {
            int x = cell.X;
            if (x == 0)
            {
                return null;
            }
            for (int i = x - 1; i >= 0; i--)
            {
                Cell due = cells[i][cell.Y];
                if (due.Exists)
                {
                    return due;
                }
            }
            return null;
        }

        public void SetFillings()
        {
            LevelManager lm = LevelManager.Instance;
            int width = lm.GetWdith();
            Cell[][] cells = lm.cells;
            Cell[] fillings = lm.fillingCells;
            int count = fillings.Length;
            for (int i = 0; i < count; i++)
            {
                fillings[i] = null;
            }

            List<Cell> allExistCell = lm.ExistCells;
            int allExistCellCount = allExistCell.Count;
            for (int i = 0; i < allExistCellCount; i++)
            {
                Cell cell = allExistCell[i];
                int cellX = cell.X;
                int cellY = cell.Y;
                Cell rightCell = null;
                if (cellX < width - 1)
                {
                    rightCell = cells[cellX + 1][cellY];
                }
                if (rightCell == null || !rightCell.Exists)
                {
                    // fillings is indexed by row, so its length must cover every Y. Example:
                    // existing cells at x 1, 2 and 5 in a row give candidates at x 2 and 5, and x
                    // 5 is kept because the larger X wins.
                    Cell firstCell = fillings[cellY];
                    if (firstCell == null || firstCell.X < cellX)
                    {
                        fillings[cellY] = cell;
                    }
                }
                cell.FirstExistingBottomCell = FindFirstExistingBottomCell(cells, cell);
                cell.IsFloor = cell.FirstExistingBottomCell == null;
            }
        }

        /// <summary>
        /// With Init's values, true when x &gt; 481.
        /// </summary>
        public bool IsPosSuit(float x, float y)
        {
            return x > _fallPointX2;
        }

        public Vector3 GetSuitPos(Vector3 pos)
        {
            pos.x += 80f;
            return pos;
        }

        public void Init()
        {
            _fallPointX = 497f;
            _fallPointX2 = _fallPointX - 16;
        }

        public Vector3 GetDefaultPos(Vector3 pos)
        {
            pos.x = _fallPointX;
            return pos;
        }

        public Vector3 GetDefaultFillingPos(Vector3 pos)
        {
            pos.x += 160f;
            return pos;
        }

        public bool IsXFaller()
        {
            return true;
        }

        /// <summary>
        /// If the item in the cell returned by LeftCell is not dropping, its UpEffect runs. The
        /// landed cell is then always queued for re-sorting.
        /// </summary>
        public void FixFallEndIndex(Item curItem, Cell currentCell)
        {
            Cell top = currentCell.LeftCell;
            if (top != null && top.HasItem)
            {
                Item topItem = top.curItem;
                if (!topItem.Dropping)
                {
                    topItem.UpEffect();
                }
            }
            ReSortCellManager.Instance.AddCell(currentCell);
        }

        /// <summary>
        /// Moves X down by speed, and IsFallEnd ends the fall once X passes below the target.
        /// </summary>
        public Vector3 GetFallPos(Vector3 pos, float speed)
        {
            pos.x -= speed;
            return pos;
        }

        public bool IsFallEnd(Vector3 pos, Vector3 target)
        {
            return pos.x < target.x;
        }

        public int GetClipType()
        {
            return 3;
        }

        /// <summary>
        /// Example: pos.x 300 gives 300-80+20 = 240.
        /// </summary>
        public float GetClipValue(Vector3 pos)
        {
            return pos.x - 80f + 20f;
        }
    }
}
