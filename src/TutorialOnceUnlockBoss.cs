/*
 * Introduces the boss in four steps. Step01 shows a boss prefab over a dark overlay and Step02
 * hides it and runs the manager's closed callback. Step03 outlines the boss on the gameplay panel
 * with a dialog, and Step04 resets the boss skill and removes the guide. Steps 01 and 03 block
 * input for 0.2 and 1 second before entering the receive-next state. The gameplay panel is cached
 * in playPanel because Step04 has to take it out of boss tutorial mode.
 */
using System.Collections;
using UnityEngine;

namespace IxroLia
{
    public class TutorialOnceUnlockBoss : TutorialOnceBase
    {
        private GamePlayPanel playPanel;

        public TutorialOnceUnlockBoss() { }

        protected override IEnumerator ExcuteStep01()
        {
            tutorialManager.EnterBlockState();
            tutorialManager.ShowBlackWithNone();
            tutorialManager.ShowBossPrefab();
            yield return TaskManager.Instance.GetWaitForSecond(0.2f);
            tutorialManager.ExitBlockState();
            tutorialManager.EnterReceiveNextState();
            SDKLogUtil.getInstance().LogGuide("Level", userLevel.ToString(), "1");
        }

        protected override IEnumerator ExcuteStep02()
        {
            tutorialManager.ExcuteClosedCallBack();
            tutorialManager.HideBlackWithNone();
            tutorialManager.HideBossPrefab();
            tutorialManager.ExitReceiveNextState();
            // The guide event is logged one frame after the overlay and the prefab are hidden.
            yield return null;
            SDKLogUtil.getInstance().LogGuide("Level", userLevel.ToString(), "2");
        }

        protected override IEnumerator ExcuteStep03()
        {
            tutorialManager.EnterBlockState();
            playPanel = (GamePlayPanel)StageManager.getInstance().GetCurrentStage().UIManager.GetUIPanel((int)UIConst.StagePanelId.GamePlayPanel, UICollection.EUIParentType.UICanvas);
            tutorialManager.ShowBlackWithGoal(playPanel.GetBossOutline(), true);
            playPanel.EnterTutorialBossState();
            tutorialManager.ShowDialog(new Vector3(0, 100, 0), PackagedLanguage.Tutorial_Unlock_Boss_toString(), false, true);
            yield return TaskManager.Instance.GetWaitForSecond(1f);
            tutorialManager.ExitBlockState();
            tutorialManager.EnterReceiveNextState();
            SDKLogUtil.getInstance().LogGuide("Level", userLevel.ToString(), "3");
        }

        protected override IEnumerator ExcuteStep04()
        {
            LevelManager.Instance.ResetBossSkill();
            RemoveSelf();
            // This pairs with EnterTutorialBossState in Step03 and runs after the guide has
            // already removed itself.
            playPanel.ExitTutorialBossState();
            yield return null;
            SDKLogUtil.getInstance().LogGuide("Level", userLevel.ToString(), "4");
        }
    }
}
