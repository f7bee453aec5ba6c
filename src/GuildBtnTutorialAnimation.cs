/*
 * Runs a one-time guild tutorial step on the main panel. The constructor looks up the main panel's
 * team button, and Process either shows the forced tutorial pointing at it or finishes at once,
 * reporting false to the completion callback either way.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace IxroLia
{
    public class GuildBtnTutorialAnimation : BaseMainPanelAnim
    {
        Transform guildBtn;

        public GuildBtnTutorialAnimation(Action<bool> onComplete) : base(onComplete)
        {
            var mainPanel = (MainPanel)StageManager.getInstance().CurrentStage.UIManager.GetUIPanel(302, UICollection.EUIParentType.UICanvas);
            if (guildBtn == null)
            {
                guildBtn = mainPanel.mainBottomPanel.teamBtn.transform;
            }
        }

        public override void Process()
        {
            if (TutorialDataManager.NeedTutorialOnce(ETutorialOnceType.Guild))
            {
                TutorialPanel.Instance.tutorialForcePart.ShowLevelTutorial(guildBtn, ETutorialOnceType.Guild);
                // The callback is reported only when the tutorial panel closes, so the animation
                // chain waits for the player.
                TutorialPanel.Instance.tutorialForcePart.SetClosedCallBack(() =>
                {
                    if (finishCallBack != null)
                        finishCallBack(false);
                });
            }
            else
            {
                if (finishCallBack != null)
                    finishCallBack(false);
            }
        }
    }
}
