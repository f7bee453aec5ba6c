/*
 * Guides a choice of prop before the level, then the play button. Step01 spotlights a prop button
 * supplied by the caller with a dialog and a finger. Step02 returns that button to its saved slot
 * and moves the spotlight to the PreparePlayPanel play button, saving that button's parent and
 * index first. Step03 restores the play button and removes the guide. Subclasses pick the dialog
 * text and the item type, and the type sets the finger offset.
 */
using System.Collections;
using UnityEngine;

namespace IxroLia
{
    public class TutorialOutPropBase : TutorialOnceBase
    {
        public TutorialOutPropBase() { }

        protected override IEnumerator ExcuteStep01()
        {
            tutorialManager.EnterBlockState();
            tutorialManager.ShowBlackWithGoal(levelBtn, true);
            yield return TaskManager.Instance.GetWaitForSecond(1.50f);
            tutorialManager.ShowDialog(new Vector3(0, 300, 0), GetDialog(), true, true);
            Vector3 localPos = Vector3.zero;
            // Only Rocket and Bomb have offsets. Any other type, including the base None, leaves
            // the finger at a zero local offset.
            switch (GetUnlockType())
            {
                case EItemType.Rocket:
                    localPos = new Vector3(32, 82, 0);
                    break;

                case EItemType.Bomb:
                    localPos = new Vector3(32, 52, 0);
                    break;
            }
            // The finger is drawn at 0.8 scale here and in Step02.
            tutorialManager.ShowFingerAnimation(levelBtn.position, localPos, Vector3.one * 0.8f);
            yield return null;
            tutorialManager.ExitBlockState();
            tutorialManager.EnterReceiveShowState();
            SDKLogUtil.getInstance().LogGuide("Level", userLevel.ToString(), "1");
        }

        protected override IEnumerator ExcuteStep02()
        {
            tutorialManager.EnterBlockState();
            tutorialManager.HideDialog();
            tutorialManager.HideFingerAnimation();
            tutorialManager.HideBlackWithGoal();
            // The prop button is returned before levelBtn is reused. After the reassignment below,
            // the saved parent and index describe the play button instead.
            levelBtn.SetParent(levelBtnParent);
            levelBtn.SetSiblingIndex(levelBtnIndex);
            var panel = (PreparePlayPanel)StageManager.getInstance().CurrentStage.UIManager.GetUIPanel((int)UIConst.StagePanelId.PreparePlayPanel, UICollection.EUIParentType.UICanvas);
            levelBtn = panel.GetPlayBtn();
            levelBtnParent = levelBtn.parent;
            levelBtnIndex = levelBtn.GetSiblingIndex();
            levelBtn.SetParent(tutorialManager.chestParent);
            tutorialManager.ShowBlackWithGoal(levelBtn, true);
            tutorialManager.ShowFingerAnimation(levelBtn.position, new Vector3(32f, 50, 0), Vector3.one * 0.8f);
            yield return null;
            tutorialManager.ExitBlockState();
            tutorialManager.EnterReceiveShowState();
            SDKLogUtil.getInstance().LogGuide("Level", userLevel.ToString(), "2");
        }

        protected override IEnumerator ExcuteStep03()
        {
            levelBtn.SetParent(levelBtnParent);
            levelBtn.SetSiblingIndex(levelBtnIndex);
            RemoveSelf();
            SDKLogUtil.getInstance().LogGuide("Level", userLevel.ToString(), "3");
            yield break;
        }

        /// <summary>
        /// The base returns an empty string, and the Bomb and Rocket subclasses supply localized
        /// text.
        /// </summary>
        protected virtual string GetDialog()
        {
            return string.Empty;
        }

        protected virtual EItemType GetUnlockType()
        {
            return EItemType.None;
        }
    }
}
