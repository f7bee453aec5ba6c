/*
 * Configures the outside-prop guide for the bomb: its localized dialog and the Bomb type, which
 * selects the 32, 52 finger offset.
 */
namespace IxroLia
{
    public class TutorialOutPropBomb : TutorialOutPropBase
    {
        public TutorialOutPropBomb() { }

        protected override string GetDialog()
        {
            return PackagedLanguage.Tutorial_Unlock_Out_Bomb_toString();
        }

        protected override EItemType GetUnlockType()
        {
            return EItemType.Bomb;
        }
    }
}
