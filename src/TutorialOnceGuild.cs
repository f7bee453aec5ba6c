/*
 * Shows the unlock notice for the guild feature. The goal mask and a dialog frame levelBtn, which
 * ShowLevelTutorial has raised before the first step. Input is blocked for 1 s, then a tap on the
 * receive image advances. Step 2 logs and then uses the base step to restore the button, save
 * completion and remove the tutorial.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
namespace IxroLia {
    /// <summary>
    /// 战队解锁
    /// </summary>
    public class TutorialOnceGuild : TutorialOnceBase
    {
        protected override IEnumerator ExcuteStep01()
        {
            
            tutorialManager.EnterBlockState();
            // levelBtn must already be set through ShowLevelTutorial, which runs before the Next
            // that starts this step.
            tutorialManager.ShowBlackWithGoal(levelBtn, true);
            tutorialManager.ShowDialog(new Vector3(0,-300,0), PackagedLanguage.Tutorial_Unlock_Guild_toString());
            yield return TaskManager.Instance.GetWaitForSecond(1);
            tutorialManager.ExitBlockState();
            tutorialManager.EnterReceiveNextState();
            SDKLogUtil.getInstance().LogGuide("Level", userLevel.ToString(), "1");
            
        }
        
        protected override IEnumerator ExcuteStep02()
        {
            SDKLogUtil.getInstance().LogGuide("Level", userLevel.ToString(), "2");
            // This method has no yield, so the log runs when the step is called. The base iterator
            // is returned for the caller to run.
            return base.ExcuteStep02();
        }

        protected override ETutorialOnceType GetOnceLevelType()
        {
            return ETutorialOnceType.Guild;
        }
    }
}
