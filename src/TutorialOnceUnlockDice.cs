using UnityEngine;

namespace IxroLia
{
    public class TutorialOnceUnlockDice : TutorialOnceUnlockPropBase
    {
        public TutorialOnceUnlockDice() { }

        /// <summary>
        /// Prop slot 3, passed to the unlock events and to GetPropTrans in the base step.
        /// </summary>
        public override int GetPropIndex()
        {
            return 3;
        }
    }
}
