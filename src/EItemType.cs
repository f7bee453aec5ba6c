/*
 * Compares EItemType values by equality and uses the enum's integer value as the hash. An int
 * extension maps task-type numbers to item types, with a special case for Dice because the two
 * enums are not aligned.
 */
using System.Collections.Generic;

namespace IxroLia
{
    public class EItemComparer : System.Collections.Generic.IEqualityComparer<EItemType>
    {
        public EItemComparer()
        {
        }
        public bool Equals(EItemType x, EItemType y)
        {
            return x == y;
        }

        public int GetHashCode(EItemType obj)
        {
            return (int)obj;
        }
    }

    /**
     * 此工具购物是因为EItemType和ETaskType的起始枚举位置虽然一致，但是没有对齐，导致2个枚举元素可能对应不同的值。
     */
    public static class EItemTypeTools
    {
        public static EItemType ToEItemType(this int i)
        {
            if(i == (int)ETaskType.DICE)
            {
                return EItemType.Dice;
            }

            // Other numbers are offset from Hammer: 0 gives Hammer, and 1 gives the value one
            // above it.
            return EItemType.Hammer + i;
        }
    }
}
