using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

namespace IxroLia
{
/// <summary>
/// Fall rules for boards where pieces move upward: items spawn below the board and travel toward
/// higher y until they pass their target.
/// </summary>
public class UpFallHelper : IFallHelper
{   
    private float _fallPointY;
    private float _fallPointY2;
    
    public UpFallHelper() { }

    /// <summary>
    /// Scans upward from the cell for the nearest existing cell in the same column, which is the
    /// cell a piece lands against when falling up. Returns null when the cell is in the top row or
    /// no existing cell lies above it.
    /// </summary>
    public Cell FindFirstExistingBottomCell(Cell[][] cells, Cell cell)
    {
        int top = LevelManager.Instance.GetHeight() - 1;
        int y = cell.Y;
        if (y == top) return null;

        for (int newY = y + 1; newY <= top; newY++)
        {
            Cell result = cells[cell.X][newY];
            if (result.Exists)
            {
                return result;
            }
        }
        return null;
    }    

    /// <summary>
    /// Rebuilds the per-column spawn cells. fillingCells[x] ends as the lowest existing cell in
    /// column x whose cell below is missing or absent; other drop cells go to exFillingCells.
    /// </summary>
    public void SetFillings()
    {
        LevelManager levelMgr = LevelManager.Instance;

        int height = levelMgr.GetHeight();
        Cell[][] cells = levelMgr.cells;

        Cell[] fillingCells = levelMgr.fillingCells;
        int len = fillingCells.Length;

        List<Cell> exFillingCells = levelMgr.exFillingCells;
        exFillingCells.Clear();

        // Every slot is cleared first so columns with no qualifying cell stay null instead of
        // keeping a stale entry.
        for (int i = 0; i < len; i++)
        { 
            fillingCells[i] = null;
        }

        foreach(Cell cell in levelMgr.ExistCells)
        {
            int x = cell.X;
            int y = cell.Y;

            Cell bottomCell = null;
            // Row 0 has no cell below it, so it always counts as an open spawn edge.
            if(y>=1)
            {
                bottomCell = cells[x][y-1];
            }
            
            if (bottomCell == null || !bottomCell.Exists)
            {
                Cell fillingCell = fillingCells[x];
                if (fillingCell == null)
                {
                    fillingCells[x] = cell;
                }
                else
                if(fillingCell.Y > y)
                {
                    fillingCells[x] = cell;
                }
            }
            cell.FirstExistingBottomCell = FindFirstExistingBottomCell(cells, cell);
            // A cell with nothing above it is the floor, since pieces stop at the top edge.
            cell.IsFloor = cell.FirstExistingBottomCell == null;
        }

        // Runs after the first loop so fillingCells is final before drop and link cells are
        // compared with it.
        foreach(Cell cell in levelMgr.ExistCells)
        {
            if(cell.IsDropCell)
            {
                int x = cell.X;
                if (fillingCells[x] != cell)
                {
                    exFillingCells.Add(cell);
                    cell.isFilling = true;
                }
            }
            // Link cells never act as a column spawn cell; their slot is cleared back to null.
            if(cell.IsLinekCell)
            {
                int x = cell.X;
                if(fillingCells[x] == cell)
                {
                    fillingCells[x] = null;
                }
            }
        }
    }
    
    /// <summary>
    /// Positions below the spawn line plus 16, that is y &lt; -481 after Init, count as still
    /// entering the board.
    /// </summary>
    public bool IsPosSuit(float x, float y)
    {
        return y < _fallPointY2;
    }

    /// <summary>
    /// Spawned items start one cell height of 80 below, while filling items start 160 below.
    /// </summary>
    public Vector3 GetSuitPos(Vector3 pos)
    {
        pos.y -= 80f;
        return pos;
    }

    /// <summary>
    /// Must run before IsPosSuit and GetDefaultPos; until then both fall points are 0.
    /// </summary>
    public void Init()
    {
        _fallPointY   = -497f;
        _fallPointY2  = _fallPointY + 16f;
    }


    public Vector3 GetDefaultPos(Vector3 pos)
    {
        pos.y = _fallPointY;
        return pos;
    }

    public Vector3 GetDefaultFillingPos(Vector3 pos)
    {
        pos.y -= 160f;
        return pos;
    }

    public bool IsXFaller()
    {
        return false;
    }

    /// <summary>
    /// Reorders the landed item's draw index so it renders under the item above it and over the
    /// item below it. It also marks the item above with UpEffect when that item is resting.
    /// </summary>
    public void FixFallEndIndex(Item curItem, Cell currentCell)
    {
        Cell cell = currentCell.UpCell;
        Item upItem = null;
        if(cell!=null)
        {
            if(cell.HasItem)
            {
                upItem = cell.curItem;
                if(!upItem.Dropping)
                {
                    upItem.UpEffect();
                }
            }
        }
        // Once a full re-sort is pending, individual index adjustments are pointless.
        if(ReSortCellManager.Instance.ForceReSort)
        {
            return;
        }
        // On scrolling boards the cell is queued for a later re-sort instead of being adjusted
        // here.
        if (LevelManager.Instance.CanScroll())
        {
            ReSortCellManager.Instance.AddCell(currentCell);
            return;
        }
        int extraCount = 0;
        // If the cell above is a drop cell whose item is still moving, the item one further up is
        // the real neighbour, and one extra slot is reserved for the moving item.
        if (cell != null && cell.IsDropCell && upItem!=null && upItem.Dropping)
        {
            extraCount = 1;
            cell = cell.UpCell;
            if(cell != null && cell.HasItem)
            {
                upItem = cell.curItem;
            }
        }
        int index = LevelEntityManager.Instance.GetItemIndex(curItem);
        int upItemIndex = 0;
        if (upItem != null)
        {
            upItemIndex = LevelEntityManager.Instance.GetItemIndex(upItem);
            if (index > upItemIndex && !upItem.IsMagicItem())
            {
                // For example, an item above at index 10 with extraCount 1 gives index 8; an index
                // of 0 or less leaves no room, so a full re-sort is forced instead.
                index = upItemIndex - 1 - extraCount;
                if (index <= 0)
                {
                    ReSortCellManager.Instance.ForceReSort = true;
                    return;
                }
                LevelEntityManager.Instance.SetItemIndex(curItem, index);
            }
        }

        Cell belowCell = currentCell.BelowCell;
        if (belowCell != null && belowCell.HasItem)
        {
            Item belowItem = belowCell.curItem;
            if (!belowItem.Dropping && !belowItem.IsFakeItem())
            {
                int belowItemIndex = LevelEntityManager.Instance.GetItemIndex(belowItem);
                if (index < belowItemIndex && !belowItem.IsMagicItem())
                {
                    int newIndex = belowItemIndex + 1;
                    // The new index must stay below the item above; otherwise no single value fits
                    // and a full re-sort is forced.
                    if (newIndex >= upItemIndex)
                    {
                        ReSortCellManager.Instance.ForceReSort = true;
                        return;
                    }
                    LevelEntityManager.Instance.SetItemIndex(curItem, newIndex);
                }
            }
        }
    }

    public Vector3 GetFallPos(Vector3 pos, float speed)
    {
        pos.y += speed;
        return pos;
    }

    /// <summary>
    /// Falling is positive y here, so the fall ends once y passes the target.
    /// </summary>
    public bool IsFallEnd(Vector3 pos, Vector3 target)
    {
        return pos.y > target.y;
    }


    public int GetClipType()
    {
        return 2;
    }

    /// <summary>
    /// Clips at the cell's top edge, 80 up, minus a 20 unit margin: y + 60.
    /// </summary>
    public float GetClipValue(Vector3 pos)
    {
        return pos.y + 80f - 20f;
    }
}
}
