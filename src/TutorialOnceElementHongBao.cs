/*
 * Masks every cell except three in row y=3 and points the hand at the middle one. Step 2 hides the
 * mask and the hand, and step 3 records the one-shot tutorial as done.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
namespace IxroLia {
    public class TutorialOnceElementHongBao : TutorialOnceBase
    {
        
        protected override IEnumerator ExcuteStep01()
        {
            Vector3 dialogPos;
            // The pairs give cells (3,3), (4,3) and (5,3). The hand at (4,3) is the middle one.
            // The returned dialogPos is not used.
            tutorialManager.ShowBlackWithCells(new int[] { 3, 3, 4, 3, 5, 3 }, out dialogPos);
            tutorialManager.ShowFingerAnimation(new int[] { 4, 3 });
            SDKLogUtil.getInstance().LogGuide("Level", userLevel.ToString(), "3");
            yield break;
        }

        protected override IEnumerator ExcuteStep02()
        {
            tutorialManager.HideBlackWithCells();
            tutorialManager.HideFingerAnimation();
            yield break;
        }
        protected override IEnumerator ExcuteStep03()
        {
            TutorialDataManager.SaveDBTutorialOnce(GetOnceLevelType());
            yield break;
        }

        protected override ETutorialOnceType GetOnceLevelType()
        {
            return ETutorialOnceType.ElementHongBao;
        }
    }
}
