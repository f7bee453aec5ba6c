using System.Collections.Generic;

namespace IxroLia
{
    public static class StrTools
    {
        private static readonly Dictionary<int, string> numStrs = new Dictionary<int, string>();

        /// <summary>Decimal text of a number, cached; also the level asset name inside a level bundle.</summary>
        public static string GetNumStr(int num)
        {
            string str;
            if (!numStrs.TryGetValue(num, out str))
            {
                str = num.ToString();
                numStrs[num] = str;
            }
            return str;
        }
    }
}
