/*
 * Points a finger at a caller-supplied button without darkening the screen. When that button is
 * pressed, it returns to its saved parent and sibling slot and the guide removes itself.
 */
using System.Collections;
using UnityEngine;

namespace IxroLia
{
    public class TutorialOnceRetryBtn : TutorialOnceBase
    {
        public TutorialOnceRetryBtn() { }

        protected override IEnumerator ExcuteStep01()
        {
            tutorialManager.EnterReceiveShowState();
            tutorialManager.ShowFingerAnimation(levelBtn.position, new Vector3(32, 80, 0), Vector3.one);
            yield break;
        }

        protected override IEnumerator ExcuteStep02()
        {
            levelBtn.SetParent(levelBtnParent);
            levelBtn.SetSiblingIndex(levelBtnIndex);
            RemoveSelf();
            yield break;
        }
    }
}
