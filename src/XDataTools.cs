/*
 * Extension helpers that test bit index of an int mask and treat a null or zero-field XData as
 * empty.
 */
namespace IxroLia
{
    public static class XDataTools
    {
        public static bool CheckFlag(this int i, int index)
        {
            return (i & (1 << index)) != 0;
        }

        public static bool IsEmpty(this XData xData)
        {
            return null == xData || 0 == xData.DataCount;
        }
    }
}
