/*
 * Gives the player infinite lives the first time, shown as a guide over whichever panel the player
 * came from. SetEnterType records that source before Step01 runs. Step01 hides the source panel
 * and dims the screen, then shows the life prefab after 0.2 seconds and the dialog 0.8 seconds
 * later, and sets the once-only flag in the bag. Step02 removes the guide and reopens the source
 * panel.
 */
using System.Collections;
using UnityEngine;

namespace IxroLia
{
    public class TutorialSendInfiniteLife : TutorialEntityBase
    {
        /// <summary>
        /// When this stays at None, no panel is hidden or reopened, because neither switch has a
        /// case for it.
        /// </summary>
        private ESendFromType fromType = ESendFromType.None;

        public TutorialSendInfiniteLife() { }

        public void SetEnterType(ESendFromType type)
        {
            this.fromType = type;
        }

        protected override IEnumerator ExcuteStep01()
        {
            tutorialManager.EnterReceiveShowState();
            switch (fromType)
            {
                case ESendFromType.MainUIPlus:
                case ESendFromType.MainUI:
                    break;

                case ESendFromType.PreparePlayPanel:
                case ESendFromType.PreparePlayPanel_ChineseValentine:
                    // Both prepare-panel sources hide the same panel, but Step02 reopens each one
                    // differently.
                    StageManager.getInstance().CurrentStage.UIManager.HideUI((int)UIConst.StagePanelId.PreparePlayPanel);
                    break;

                case ESendFromType.RetryPanel:
                    StageManager.getInstance().CurrentStage.UIManager.HideUI((int)UIConst.StagePanelId.LoseClearPanel);
                    break;
            }
            tutorialManager.ShowBlackWithNone();
            yield return TaskManager.Instance.GetWaitForSecond(0.2f);
            tutorialManager.ShowInfiniteLifePrefab();
            yield return TaskManager.Instance.GetWaitForSecond(0.8f);
            tutorialManager.ShowDialog(new Vector3(0, 460, 0), PackagedLanguage.First_Send_InfiniteLife_Des_toString(), true, false);
            // The flag is set when the dialog appears, not when the life is claimed.
            Bag.Inst.SetTutorialOnceFlag(ETutorialOnceType.Send_InfiniteLifeTutorial, true);
            SDKLogUtil.getInstance().LogGuide("SendInfiniteLife", userLevel.ToString(), "1");
        }

        protected override IEnumerator ExcuteStep02()
        {
            RemoveSelf();
            switch (fromType)
            {
                case ESendFromType.MainUIPlus:
                case ESendFromType.MainUI:
                    break;

                case ESendFromType.PreparePlayPanel:
                    // The current level is reset from the Level item count, with normal entry,
                    // before the prepare panel is shown again.
                    LevelManager.Instance.SetCurLevel(Bag.Inst.GetItemCount(EItemType.Level), LevelEnterType.Normal);
                    StageManager.getInstance().CurrentStage.UIManager.ShowUI((int)UIConst.StagePanelId.PreparePlayPanel, null, UICollection.EUIParentType.MainUI);
                    break;

                case ESendFromType.PreparePlayPanel_ChineseValentine:
                    // The ChineseValentine source takes its level from the static
                    // PreparePlayPanel.pel and passes that same object back as the panel
                    // parameter.
                    LevelManager.Instance.SetCurLevel(PreparePlayPanel.pel.m_Level, LevelEnterType.ChineseValentine);
                    StageManager.getInstance().CurrentStage.UIManager.ShowUI((int)UIConst.StagePanelId.PreparePlayPanel, PreparePlayPanel.pel, UICollection.EUIParentType.MainUI);
                    break;

                case ESendFromType.RetryPanel:
                    StageManager.getInstance().CurrentStage.UIManager.ShowUI((int)UIConst.StagePanelId.LoseClearPanel, null, UICollection.EUIParentType.UI2);
                    break;
            }
            yield break;
        }
    }
}
