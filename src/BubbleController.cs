/*
 * A singleton that tracks bubble state for a level: a bubble count that callers adjust, the set of
 * fish generators, and a per-frame cache of cells that can take a new bubble. GetRandomCell
 * rebuilds and shuffles the candidates once per frame and then hands out cells from the end of the
 * list, removing each one. Several generators triggering in the same frame therefore get different
 * cells.
 */
using System.Collections.Generic;
using UnityEngine;

namespace IxroLia
{
    public class BubbleController
    {
        /// <summary>
        /// Created on first access to Instance.
        /// </summary>
        private static BubbleController _clManager;

        public static BubbleController Instance
        {
            get
            {
                if (_clManager == null)
                {
                    _clManager = new BubbleController();
                }

                return _clManager;
            }
        }

        private readonly List<Cell> _availableCellList = new List<Cell>();

        /// <summary>
        /// This is the frame of the last candidate rebuild, so the first call in any new frame
        /// refreshes the list.
        /// </summary>
        private int _latestFrame;

        private int _bubbleCount;

        readonly HashSet<BubbleFishItem> _bubbleGenerators = new HashSet<BubbleFishItem>();

        public void Reset()
        {
            ResetBubbleCount();
            ClearBubbleGenerators();
        }

        public void ResetBubbleCount()
        {
            _bubbleCount = 0;
        }

        public void IncreaseBubbleCount()
        {
            ++_bubbleCount;
        }

        public void DecreaseBubbleCount()
        {
            --_bubbleCount;
        }

        public int BubbleCount
        {
            get { return _bubbleCount; }
        }

        public Cell GetRandomCell()
        {
            // A cell qualifies when it has no bubble and no reservation, and is either empty or
            // holds an item that can sit in a bubble and is not an IMoveItem.
            if (Time.frameCount != _latestFrame)
            {
                _latestFrame = Time.frameCount;
                _availableCellList.Clear();
                foreach (Cell cell in LevelManager.Instance.ExistCells)
                {
                    if (!cell.hasBubble && !cell.ReservedForBubble)
                    {
                        if (!cell.HasItem || cell.curItem.InBubble())
                        {
                            if (!(cell.curItem is IMoveItem))
                                _availableCellList.Add(cell);
                        }
                    }
                }
                
                _availableCellList.Shuffle();
            }

            // Returns null once this frame's candidates run out. The list is not refilled until
            // the next frame.
            int index = _availableCellList.Count - 1;
            
            if (index < 0)
                return null;

            Cell aimCell = _availableCellList[index];
            _availableCellList.RemoveAt(index);
            return aimCell;
        }

        /// <summary>
        /// Filters the caller's list in place. Iterating backward keeps RemoveAt from skipping
        /// elements. Unlike GetRandomCell it also drops null and non-existing cells, and it keeps
        /// IMoveItem items. A null or empty list is returned untouched.
        /// </summary>
        public void GetAvailableCells(ref List<Cell> cells)
        {
            if (cells == null || cells.Count == 0)
                return;

            int count = cells.Count;
            for (int i = count - 1; i >= 0; i--)
            {
                Cell cell = cells[i];
                if (cell == null || !cell.Exists || cell.hasBubble || cell.ReservedForBubble)
                {
                    cells.RemoveAt(i);
                    continue;
                }

                if (cell.HasItem && !cell.curItem.InBubble())
                {
                    cells.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// The HashSet holds each generator once. Null entries are skipped.
        /// </summary>
        public void TrySleepGenerators()
        {
            foreach (BubbleFishItem generator in _bubbleGenerators)
            {
                generator?.Sleep();
            }
        }

        public void AddBubbleGeneratorItem(BubbleFishItem fishItem)
        {
            _bubbleGenerators.Add(fishItem);
        }

        public void ClearBubbleGenerators()
        {
            _bubbleGenerators.Clear();
        }
    }
}
