using UnityEngine;

namespace IxroLia
{
    /// <summary>
    /// Direction of an item change: "1" adds, "0" takes away.
    /// </summary>
    public class ItemChangeType
    {
        //string add   ItemChangeType.Add       string reduce  ItemChangeType.Reduce

        public const string Add = "1";
        public const string Reduce = "0";
    }
}
