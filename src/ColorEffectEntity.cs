/*
 * Tints every particle system of an effect by a match color. SetColorByItem and
 * SetColorByMatchType both go through GetColor. GetColor maps the match type directly, or, when
 * SetCall has supplied a callback, first asks the callback for a BaseColor and maps that. SetColor
 * then writes the result as the start color, and unmapped values end up white.
 */
using UnityEngine;

namespace IxroLia
{
    public delegate BaseColor GetColorCallBack(MatchType type);

    public class ColorEffectEntity : BaseEffectEntity
    {

        /// <summary>
        /// Optional mapping from match type to BaseColor; while it is null, GetDefaultColor's
        /// built-in mapping is used.
        /// </summary>
        private GetColorCallBack m_CallBack;

        public override void Init()
        {
            base.Init();
        }

        public void SetCall(GetColorCallBack call)
        {
            m_CallBack = call;
        }

        public override void SetColorByItem(Item item)
        {
            SetColorByMatchType(item.GetColorMatchType());
        }

        public void SetColorByMatchType(MatchType matchType)
        {
            SetColor(GetColor(matchType));
        }

        /// <summary>
        /// Writes the start color to each system in allPs and to ps; either one may be null and is
        /// then skipped.
        /// </summary>
        public void SetColor(Color color)
        {
            if (allPs != null)
            {
                for (int i = 0; i < allPs.Length; i++)
                {
                    // MainModule is a struct in Unity, but setting its properties writes through
                    // to the particle system, so assigning on the local copy is enough.
                    var main = allPs[i].main;
                    main.startColor = color;
                }
            }

            if (ps != null)
            {
                var main = ps.main;
                main.startColor = color;
            }
        }

        private Color GetDefaultColor(MatchType itemType) 
        {
            switch (itemType)
            {
                case MatchType.Yellow:
                    return yellow;
                case MatchType.Red:
                    return red;
                case MatchType.Blue:
                    return blue;
                case MatchType.Green:
                    return green;
                case MatchType.Purple:
                    return purple;
                case MatchType.Orange:
                    return orange;
                default:
                    return white;
            }
        }

        private Color GetColor(MatchType itemType)
        {
            BaseColor type = BaseColor.NONE;
            if (m_CallBack != null)
            {
                type = m_CallBack(itemType);
            }
            else {
                return GetDefaultColor(itemType);
            }

            // A callback result of NONE, or any other unlisted value, gives white.
            switch (type)
            {
                case BaseColor.YELLOW:
                    return yellow;
                case BaseColor.RED:
                    return red;
                case BaseColor.BLUE:
                    return blue;
                case BaseColor.GREEN:
                    return green;
                case BaseColor.PURPLE:
                    return purple;
                case BaseColor.ORANGE:
                    return orange;
                default:
                    return white;
            }
        }

        /// <summary>
        /// The same seven opaque colors that ColorRatCollectAnimation declares.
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
