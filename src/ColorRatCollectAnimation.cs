/*
 * Tints the collect animation's Render image under _owner by match color, using the same seven
 * colors as ColorEffectEntity. Any color outside the six named ones gives white.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
    /// <summary>
    /// 彩色老鼠收集
    /// </summary>
    public class ColorRatCollectAnimation : RatCollectAnimation
    {

        public void SetColor(MatchType itemType)
        {
            Color color = white;
            switch (itemType)
            {
                case MatchType.Yellow:
                    color = yellow;
                    break;
                case MatchType.Red:
                    color = red;
                    break;
                case MatchType.Blue:
                    color = blue;
                    break;
                case MatchType.Green:
                    color = green;
                    break;
                case MatchType.Purple:
                    color = purple;
                    break;
                case MatchType.Orange:
                    color = orange;
                    break;
                default:
                    color = white;
                    break;
            }

            // Looks up the Render child on every call and sets its Image color directly.
            _owner.Find("Render").GetComponent<Image>().color = color;
        }

        /// <summary>
        /// All colors are opaque; only white leaves the sprite's own colors untinted.
        /// </summary>
        private static readonly Color white = new Color32(255, 255, 255, 255);
        private static readonly Color red = new Color32(255, 92, 92, 255);
        private static readonly Color blue = new Color32(56, 179, 255, 255);
        private static readonly Color yellow = new Color32(255, 211, 66, 255);
        private static readonly Color green = new Color32(111, 255, 66, 255);
        private static readonly Color purple = new Color32(219, 92, 255, 255);
        private static readonly Color orange = new Color32(255, 117, 66, 255);
    }
}
