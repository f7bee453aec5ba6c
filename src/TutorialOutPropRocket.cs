/*
 * Configures the outside-prop guide for the rocket: localized dialog text and the Rocket type,
 * which selects the 32, 82 finger offset.
 */
namespace IxroLia
{
    public class TutorialOutPropRocket : TutorialOutPropBase
    {
        public TutorialOutPropRocket() { }

        protected override string GetDialog()
        {
            return PackagedLanguage.Tutorial_Unlock_Out_Rocket_toString();
        }

        protected override EItemType GetUnlockType()
        {
            return EItemType.Rocket;
        }
    }
}
