/*
 * Extension helpers for collections (empty check, in-place shuffle) and for decimal digits of an
 * int.
 */
using System.Collections.Generic;

namespace IxroLia
{
    public static class UtilTools
    {
        public static bool IsEmpty<T>(this ICollection<T> list)
        {
            return list == null || list.Count == 0;
        }

        public static void Shuffle<T>(this IList<T> list)
        {
            // Fisher–Yates shuffle: the upper bound of Random.Range is exclusive for ints, so i +
            // 1 lets an element stay in place.
            for (int i = list.Count - 1; i > 0; i--)
            {
                int j = UnityEngine.Random.Range(0, i + 1);
                T tmp = list[i];
                list[i] = list[j];
                list[j] = tmp;
            }
        }

        /// <summary>Number of decimal digits, e.g. 0 → 1, 305 → 3.</summary>
        public static int GetNumLen(int num)
        {
            // The value is widened to long before Abs, so int.MinValue does not overflow.
            return System.Math.Abs((long)num).ToString().Length;
        }

        /// <summary>Digit at a position counted from the right, e.g. (305, 0) → 5, (305, 2) → 3.</summary>
        public static int GetNumberInPos(int num, int pos)
        {
            long n = System.Math.Abs((long)num);
            for (int i = 0; i < pos; i++)
            {
                // A position past the last digit leaves n at 0, so (305, 5) gives 0.
                n /= 10;
            }
            return (int)(n % 10);
        }
    }
}
