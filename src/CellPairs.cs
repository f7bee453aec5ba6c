/*
 * Holds a source cell and a destination cell together as one pair.
 */
using IxroLia;

namespace IxroLia
{
    public class CellPairs
    {
        public Cell FromCell;
        public Cell ToCell;

        public CellPairs(Cell fr, Cell to)
        {
            FromCell = fr;
            ToCell = to;
        }
    }
}
