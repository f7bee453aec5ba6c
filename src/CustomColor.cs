/*
 * Defines shared colors as public static fields, given as 0–1 floats, as channel/256 fractions or
 * as Color32 bytes turned into Color; being mutable statics, a value changed anywhere is seen by
 * every reader.
 */
using UnityEngine;

namespace IxroLia
{
    public class CustomColor
    {
        public static Color WeaponTxtColor = new Color(0.01953f, 0.0547f, 0.1992f, 1);
        public static Color WeaponNameTxtColor2 = new Color(0.69140625f, 0.9921875f, 0.55078125f, 1);
        public static Color WeaponNameTxtColor3 = new Color(0.49609375f, 0.87109375f, 0.99609375f, 1);
        public static Color WeaponNameTxtColor4 = new Color(0.95703125f, 0.64453125f, 0.99609375f, 1);
        public static Color WeaponNameTxtColor5 = new Color(0.99609375f, 0.85546875f, 0.31640625f, 1);
        /// <summary>
        /// Each channel is the byte value over 256, so 188 gives about 0.734 and 231 about 0.902.
        /// </summary>
        public static Color RecordFriend = new Color(188 / 256.0f, 231 / 256.0f, 255 / 256.0f, 1);
        public static Color RecordEnemy = new Color(222 / 256.0f, 140 / 256.0f, 92 / 256.0f, 1);
        public static Color WeaponPartColor = new Color(242.0f / 256.0f, 209.0f / 256.0f, 105.0f / 256.0f, 1);
        public static Color RoleInfoTxtColor = new Color(0.01953f, 0.0547f, 0.1992f, 1);
        //品质颜色
        public static Color QualityBlue = new Color32((byte)75, (byte)173, (byte)186, (byte)255);
        /// <summary>
        /// Color32 takes 0–255 bytes, and assigning it to a Color field converts each channel to
        /// byte/255, so 155 becomes about 0.608.
        /// </summary>
        public static Color QualityGreen = new Color32(155, 187, 79, 255);
        public static Color QualityGrey = new Color32(172, 162, 161, 255);
        public static Color QualityPurple = new Color32(178, 95, 255, 255);
        public static Color QualityOrange = new Color32(204, 94, 64, 255);
        public static Color QualityRed = new Color32(189, 48, 38, 255);
        //武器永久拥有
        public static Color WeaponHaveForever = new Color32(253, 203, 101, 255);
        //武器拥有天数 
        public static Color WeaponDontHaveForever = new Color32(188, 231, 255, 255);

    }
}
