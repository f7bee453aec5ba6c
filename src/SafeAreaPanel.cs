/*
 * Fits the attached RectTransform's anchors to the device safe area once, in Awake. The bottom
 * edge is always pinned to the screen bottom, and later screen or orientation changes are not
 * reapplied.
 */
using UnityEngine;

namespace IxroLia
{
    public class SafeAreaPanel : MonoBehaviour
    {
        private RectTransform target;

        private void Awake()
        {
            target = GetComponent<RectTransform>();
            ApplySafeArea();
        }

        private void ApplySafeArea()
        {
            var area = SafeAreaUtils.Get();

            var anchorMin = area.position;
            var anchorMax = area.position + area.size;

            // Converts pixel edges to 0-1 anchor fractions. For example, on a 1125x2436 screen a
            // safe area at (0, 102) of size 1125x2202 gives anchorMax (1, about 0.946), and
            // anchorMin y is then set to 0.
            anchorMin.x /= Screen.width;
            anchorMin.y /= Screen.height;
            anchorMin.y = 0;

            anchorMax.x /= Screen.width;
            anchorMax.y /= Screen.height;

            target.anchorMin = anchorMin;
            target.anchorMax = anchorMax;
        }
    }
}
