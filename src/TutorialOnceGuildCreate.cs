/*
 * Opens the team panel and, after 0.4 s, saves completion. It then points at the skill button and
 * next at the grade button, raising each above the black mask with a dialog. The last step removes
 * the tutorial and formats the grade button again. All three steps log under "GuildCreate".
 */
using System.Collections;
using UnityEngine;

namespace IxroLia {
    public class TutorialOnceGuildCreate : TutorialOnceBase
    {
        TeamPanel _teamPanel;
        Transform _gradeBtn;
        protected override IEnumerator ExcuteStep01()
        {
            tutorialManager.EnterReceiveShowState();
            // Opens the team panel in the main UI parent. Its buttons are read only after the wait
            // that follows.
            _teamPanel = (TeamPanel)StageManager.getInstance().CurrentStage.UIManager.ShowUI((int)UIConst.StagePanelId.TeamPanel, null, UICollection.EUIParentType.MainUI);
            yield return TaskManager.Instance.GetWaitForSecond(0.4f);
            TutorialDataManager.SaveDBTutorialOnce(GetOnceLevelType());
            Transform skillBtn = _teamPanel.openPart.joinPanel.BtnSkillTransform;
            RaiseLevelBtnTop(skillBtn);
            tutorialManager.ShowBlackWithNone();
            tutorialManager.ShowDialog(new Vector3(0,200,0), PackagedLanguage.Tutorial_Guild_Create_01_toString(),true);
            // The hand is offset in world space by (0.08, 0.1) from the button, with a local
            // position of zero.
            tutorialManager.ShowFingerAnimation(skillBtn.position + new Vector3(0.08f,0.1f,0), Vector3.zero, Vector3.one);
            SDKLogUtil.getInstance().LogGuide("GuildCreate", userLevel.ToString(), "1");
        }

        protected override IEnumerator ExcuteStep02()
        {
            // The skill button goes back first because only one saved parent is kept. The mask,
            // dialog and hand are then shown again for the grade button.
            ResetLevelBtn();
            tutorialManager.HideDialog();
            tutorialManager.HideFingerAnimation();
            tutorialManager.HideBlackWithNone();
            _gradeBtn = _teamPanel.openPart.joinPanel.skillPart.BtnGradeTransform;
            // Called with last argument false here and again with true in step 3 for the same
            // button.
            TutorialUtil.FormatButton(_gradeBtn, false, false);
            RaiseLevelBtnTop(_gradeBtn);
            tutorialManager.ShowBlackWithNone();
            tutorialManager.ShowDialog(new Vector3(0,100,0), PackagedLanguage.Tutorial_Guild_Create_02_toString(),true);
            tutorialManager.ShowFingerAnimation(_gradeBtn.position + new Vector3(0.08f, 0.1f, 0), Vector3.zero, Vector3.one);
            SDKLogUtil.getInstance().LogGuide("GuildCreate", userLevel.ToString(), "2");
            yield break;
        }

        protected override IEnumerator ExcuteStep03()
        {
            // RemoveSelf returns the grade button to its parent before the final FormatButton
            // call.
            RemoveSelf();
            TutorialUtil.FormatButton(_gradeBtn, false, true);
            SDKLogUtil.getInstance().LogGuide("GuildCreate", userLevel.ToString(), "3");
            yield break;
        }
        protected override ETutorialOnceType GetOnceLevelType()
        {
            return ETutorialOnceType.Guild_Create;
        }
    }
}
