using UnityEngine;

namespace IxroLia
{
    public class TutorialOnceUnlockGlove : TutorialOnceUnlockPropBase
    {
        public TutorialOnceUnlockGlove() { }

        /// <summary>
        /// Prop slot 2. Slot 0 belongs to the hammer, which has its own tutorial.
        /// </summary>
        public override int GetPropIndex()
        {
            return 2;
        }
    }
}
