/*
 * Describes a scrolling list entry by index, RectTransform and settable real height.
 */
using UnityEngine;
using IxroLia.UIComponent;

namespace IxroLia
{
    public interface ICollectStarScrollItem
    {
        int Index { get; set; }

        RectTransform RectTransform { get; }

        float RealHeight { get; set; }
    }
}
