/*
 * Guides the player through the red-packet panel shown after a level win: its open button, then
 * its close button, then the confirm button of the win panel. Each target is raised above the
 * black mask with the hand pointing at it. The receive image is shown in show mode, which catches
 * stray taps without advancing. Completion is saved in step 1, so stopping partway still counts as
 * done.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
namespace IxroLia {
    public class TutorialOnceFinishLevelHongBao : TutorialOnceBase
    {
        private HongBaoPanel panel;
        private WinClearPanel winClearPanel;
        protected override IEnumerator ExcuteStep01()
        {
            tutorialManager.EnterBlockState();
            // Input is blocked for 0.4 s before anything is shown.
            yield return TaskManager.Instance.GetWaitForSecond(0.4f);
            tutorialManager.ExitBlockState();
            tutorialManager.EnterReceiveShowState();

            TutorialPanel tutorialPanel = (TutorialPanel)StageManager.getInstance().CurrentStage.UIManager.GetUIPanel((int)UIConst.StagePanelId.TutorialPanel);
            RectTransform rectTrans = tutorialPanel.GetSelf().GetComponent<RectTransform>();
            rectTrans.anchoredPosition = new Vector2(0, 1904);

            tutorialManager.ShowBlackWithNone();
            panel = (HongBaoPanel)StageManager.getInstance().CurrentStage.UIManager.GetUIPanel((int)UIConst.StagePanelId.HongBaoPanel);
            levelBtn = panel.GetOpenBtn();
            // Raises the open button into goalParent and remembers its place for ResetLevelBtn.
            RaiseLevelBtnTop(levelBtn);
            tutorialManager.ShowFingerAnimation(levelBtn.position, new Vector3(32, 80, 0),Vector3.one);
            TutorialDataManager.SaveDBTutorialOnce(GetOnceLevelType());
            SDKLogUtil.getInstance().LogGuide("Level", userLevel.ToString(), "4");
            yield break;
        }

        protected override IEnumerator ExcuteStep02()
        {
            tutorialManager.ExitReceieveShowState();
            tutorialManager.HideBlackWithNone();
            // Step 2 returns the open button and clears the mask and hand. Step 3 then shows them
            // again for the close button.
            ResetLevelBtn();
            tutorialManager.HideFingerAnimation();
            yield break;
        }

        protected override IEnumerator ExcuteStep03()
        {
            tutorialManager.EnterReceiveShowState();
            tutorialManager.ShowBlackWithNone();
            levelBtn = panel.GetClosedBtn();
            RaiseLevelBtnTop(levelBtn);
            tutorialManager.ShowFingerAnimation(levelBtn.position, new Vector3(32, 80, 0), Vector3.one);
            // Mirrors the hand around Y and moves it to x -38 so it points from the other side.
            // The ShowFingerAnimation call in step 4 resets this rotation to zero.
            tutorialManager.fingureAnim.transform.localEulerAngles = new Vector3(0,-180,0);
            tutorialManager.fingureAnim.transform.localPosition = new Vector3(-38, 80, 0);
            SDKLogUtil.getInstance().LogGuide("Level", userLevel.ToString(), "5");
            yield break;
        }

        protected override IEnumerator ExcuteStep04()
        {
            // The mask from step 3 stays up. The close button is returned before the confirm
            // button is raised, because only one saved parent is kept.
            ResetLevelBtn();
            tutorialManager.HideFingerAnimation();
            winClearPanel = (WinClearPanel)StageManager.getInstance().CurrentStage.UIManager.GetUIPanel((int)UIConst.StagePanelId.WinClearPanel);
            levelBtn = winClearPanel.normalPart.GetSureBtn();
            RaiseLevelBtnTop(levelBtn);
            tutorialManager.ShowFingerAnimation(levelBtn.position, new Vector3(32, 80, 0), Vector3.one);
            SDKLogUtil.getInstance().LogGuide("Level", userLevel.ToString(), "6");
            yield break;
        }

        protected override IEnumerator ExcuteStep05()
        {
            // RemoveSelf goes through the TutorialOnceBase override, which returns the confirm
            // button raised in step 4.
            RemoveSelf();
            SDKLogUtil.getInstance().LogGuide("Level", userLevel.ToString(), "7");
            yield break;
        }

        protected override ETutorialOnceType GetOnceLevelType()
        {
            return ETutorialOnceType.FinishLevelHongBao;
        }
    }
}
