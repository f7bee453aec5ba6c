/*
 * Supplies the special-disc tutorial with its localized message and a special level of 3 for
 * TutorialSpecialBase.
 */
using UnityEngine;

namespace IxroLia
{
    public class TutorialSpecialDisc : TutorialSpecialBase
    {
        public TutorialSpecialDisc() { }

        public override string GetRealMessage()
        {
            return PackagedLanguage.Tutorial_Special_Disc_01_toString();
        }

        public override int GetRealSpecialLevel()
        {
            return 3;
        }
    }
}
