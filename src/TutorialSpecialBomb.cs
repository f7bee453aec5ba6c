/*
 * Supplies the special-bomb guide's localized message and a special level of 2 to
 * TutorialSpecialBase.
 */
namespace IxroLia
{
    public class TutorialSpecialBomb : TutorialSpecialBase
    {
        public TutorialSpecialBomb() { }

        public override string GetRealMessage()
        {
            return PackagedLanguage.Tutorial_Special_Bomb_01_toString();
        }

        public override int GetRealSpecialLevel()
        {
            return 2;
        }
    }
}
