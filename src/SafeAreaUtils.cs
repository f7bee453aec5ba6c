using UnityEngine;

namespace IxroLia
{
    /// <summary>The screen's safe area in pixels (outside notches and rounded corners).</summary>
    public static class SafeAreaUtils
    {
        public static Rect Get()
        {
            return Screen.safeArea;
        }
    }
}
