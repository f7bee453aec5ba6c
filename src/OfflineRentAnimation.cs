using UnityEngine;

namespace IxroLia
{
    /// <summary>
    /// 离线地块显示
    /// </summary>
    public class OfflineRentAnimation
    {
    }
}
