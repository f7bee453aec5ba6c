/*
 * Describes a scroll list record by its settable index and RectTransform.
 */
using UnityEngine;

namespace IxroLia
{
    public interface IScrollRecord
    {
        int Index { get; set; }

        RectTransform RectTransform { get; }
    }
}
