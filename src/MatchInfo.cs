/*
 * Reusable record of one match: its item type and cells. Clear empties it for pooling.
 */
using System.Collections.Generic;

namespace IxroLia
{
    public class MatchInfo
    {
        public ItemType matchType;
        public List<Cell> cells;

        public MatchInfo()
        {
            cells = new List<Cell>();
        }

        public void Clear()
        {
            cells.Clear();
        }

        public void Append(Cell ce)
        {
            cells.Add(ce);
        }
    }
}
