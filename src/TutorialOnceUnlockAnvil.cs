/*
 * Unlocks the prop at index 1 through the shared prop-unlock guide, which reads this index in its
 * first step.
 */
using UnityEngine;

namespace IxroLia
{
    public class TutorialOnceUnlockAnvil : TutorialOnceUnlockPropBase
    {
        public TutorialOnceUnlockAnvil() { }

        public override int GetPropIndex()
        {
            return 1;
        }
    }
}
