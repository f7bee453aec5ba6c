/*
 * Shows a new-element panel over a plain black mask. Step 1 blocks input for the 0.2 s start of
 * the panel's pop-in, then lets a tap on the receive image advance. Step 2 removes the tutorial.
 * Both steps log guide progress under "Level", and level 5 uses its own codes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
namespace IxroLia
{
    public class TutorialNewElement : TutorialEntityBase
    {
       
        protected override IEnumerator ExcuteStep01()
        {
            
            tutorialManager.EnterBlockState();
            tutorialManager.ShowBlackWithNone();
            tutorialManager.ShowElementPrefab();
            yield return TaskManager.Instance.GetWaitForSecond(0.2f);
            tutorialManager.ExitBlockState();
            tutorialManager.EnterReceiveNextState();
            // Level 5 logs "3" here, and every other level logs "1".
            if (userLevel == 5)
            {
                SDKLogUtil.getInstance().LogGuide("Level", userLevel.ToString(), "3");
            }
            else
            {
                SDKLogUtil.getInstance().LogGuide("Level", userLevel.ToString(), "1");
            }
        }

        protected override IEnumerator ExcuteStep02()
        {
            RemoveSelf();
            // At level 5, "4" is logged first and then "2" as well, so that level records both
            // codes.
            if (userLevel == 5)
            {
                SDKLogUtil.getInstance().LogGuide("Level", userLevel.ToString(), "4");
            }
            SDKLogUtil.getInstance().LogGuide("Level", userLevel.ToString(), "2");
            yield return null;
        }
    }
}
