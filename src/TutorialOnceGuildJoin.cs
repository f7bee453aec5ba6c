/*
 * Walks through joining a guild on the team panel in five steps. It points at the join button,
 * clears the overlay, points at the skill button, then at the skill part's get button, and finally
 * restores everything and calls EnterGameUtil.EnterGame. Each raised button goes back through
 * ResetLevelBtn before the next one is raised. Completion is saved after the first 0.4 s wait.
 * Every step logs under "GuildJoin".
 */
using System.Collections;
using UnityEngine;

namespace IxroLia {
    public class TutorialOnceGuildJoin : TutorialOnceBase
    {
        TeamPanel _teamPanel;
        Transform _joinBtn;
        GuildSkillPart _guildSkillPart;
        Transform _getBtn;
        
        protected override IEnumerator ExcuteStep01()
        {
            tutorialManager.EnterReceiveShowState();
            // GetUIPanel reads a team panel that is already open. The create tutorial opens it
            // with ShowUI instead.
            _teamPanel = (TeamPanel)StageManager.getInstance().CurrentStage.UIManager.GetUIPanel((int)UIConst.StagePanelId.TeamPanel);
            yield return TaskManager.Instance.GetWaitForSecond(0.4f);
            TutorialDataManager.SaveDBTutorialOnce(GetOnceLevelType());
            _joinBtn = _teamPanel.openPart.noJoinPanel.TeamPart.BtnJoinTransform;
            // Paired with the call in step 2 that uses last argument true on the same button.
            TutorialUtil.FormatButton(_joinBtn, true, false);
            RaiseLevelBtnTop(_joinBtn);
            tutorialManager.ShowBlackWithNone();
            tutorialManager.ShowDialog(new Vector3(0,0,0), PackagedLanguage.Tutorial_Guild_Join_01_toString(),true);
            tutorialManager.ShowFingerAnimation(_joinBtn.position + new Vector3(0.08f, 0.1f, 0), Vector3.zero, Vector3.one);
            // Set on the team panel during the first step.
            _teamPanel.CanClose = true;
            SDKLogUtil.getInstance().LogGuide("GuildJoin", userLevel.ToString(), "1");
        }

        /// <summary>
        /// Only the receive image from step 1 stays up between this step and step 3.
        /// </summary>
        protected override IEnumerator ExcuteStep02()
        {
            ResetLevelBtn();
            TutorialUtil.FormatButton(_joinBtn, true, true);
            tutorialManager.HideDialog();
            tutorialManager.HideFingerAnimation();
            tutorialManager.HideBlackWithNone();
            SDKLogUtil.getInstance().LogGuide("GuildJoin", userLevel.ToString(), "2");
            yield break;
        }

        protected override IEnumerator ExcuteStep03()
        {
            // In this step the button is read from joinPanel, not from noJoinPanel as in step 1.
            Transform skillBtn = _teamPanel.openPart.joinPanel.BtnSkillTransform;
            RaiseLevelBtnTop(skillBtn);
            tutorialManager.ShowBlackWithNone();
            tutorialManager.ShowDialog(new Vector3(0, 200, 0), PackagedLanguage.Tutorial_Guild_Join_02_toString(),true);
            tutorialManager.ShowFingerAnimation(skillBtn.position + new Vector3(0.08f, 0.1f, 0), Vector3.zero, Vector3.one);
            SDKLogUtil.getInstance().LogGuide("GuildJoin", userLevel.ToString(), "3");
            yield break;
        }
        
        protected override IEnumerator ExcuteStep04()
        {
            ResetLevelBtn();
            tutorialManager.HideDialog();
            tutorialManager.HideFingerAnimation();
            tutorialManager.HideBlackWithNone();
            _guildSkillPart = _teamPanel.openPart.joinPanel.skillPart;
            // Paired with EnterTutorial(false) in step 5.
            _guildSkillPart.EnterTutorial(true);
            _getBtn = _guildSkillPart.BtnGetTransform;
            TutorialUtil.FormatButton(_getBtn, true, false);
            RaiseLevelBtnTop(_getBtn);
            tutorialManager.ShowBlackWithNone();
            tutorialManager.ShowDialog(new Vector3(0, -150, 0), PackagedLanguage.Tutorial_Guild_Join_03_toString(),true);
            tutorialManager.ShowFingerAnimation(_getBtn.position + new Vector3(0.08f, 0.1f, 0), Vector3.zero, Vector3.one);
            SDKLogUtil.getInstance().LogGuide("GuildJoin", userLevel.ToString(), "4");
            yield break;
        }
        
        protected override IEnumerator ExcuteStep05()
        {
            // RemoveSelf hides the overlay and returns the get button before the skill part leaves
            // tutorial mode and EnterGame is called.
            RemoveSelf();
            _guildSkillPart.EnterTutorial(false);
            TutorialUtil.FormatButton(_getBtn, true, true);
            EnterGameUtil.EnterGame();
            SDKLogUtil.getInstance().LogGuide("GuildJoin", userLevel.ToString(), "5");
            yield break;
        }
        protected override ETutorialOnceType GetOnceLevelType()
        {
            return ETutorialOnceType.Guild_Join;
        }
    }
}
