using UnityEngine;

namespace IxroLia
{
    /// <summary>
    /// Currency names reported with analytics events.
    /// </summary>
    public class MoneyType
    {
        //string gold  MoneyType.Gold    string diamond  MoneyType.Diamond
        public const string Gold = "Gold";
        public const string Diamond = "Diamond";
    }
}
