/*
 * Highlights a button chosen by the caller, then puts it back and ends the guide once it is
 * pressed. levelBtn, levelBtnParent and levelBtnIndex are never assigned here, so they must be set
 * before Step01 runs.
 */
using System.Collections;
using UnityEngine;

namespace IxroLia
{
    public class TutorialOncePrepare : TutorialOnceBase
    {

        public TutorialOncePrepare() { }

        protected override IEnumerator ExcuteStep01()
        {
            tutorialManager.EnterReceiveShowState();
            tutorialManager.ShowBlackWithGoal(levelBtn.transform, true);
            tutorialManager.ShowFingerAnimation(levelBtn.position, new Vector3(32f, 80, 0), Vector3.one);

            // Only level 2 sends a guide event. Every other level skips logging.
            switch (userLevel)
            {
                case 2:
                    SDKLogUtil.getInstance().LogGuide("Level", userLevel.ToString(), "1");
                    break;

                default:
                    break;
            }

            yield break;
        }

        protected override IEnumerator ExcuteStep02()
        {
            // The button goes back to its saved parent and sibling position before the guide is
            // removed, which takes it out of the overlay layout.
            levelBtn.SetParent(levelBtnParent);
            levelBtn.SetSiblingIndex(levelBtnIndex);
            tutorialManager.RemoveCurrentTutorial();

            switch (userLevel)
            {
                case 2:
                    SDKLogUtil.getInstance().LogGuide("Level", userLevel.ToString(), "2");
                    break;

                default:
                    break;
            }

            yield break;
        }
    }
}
