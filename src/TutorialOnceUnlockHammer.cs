/*
 * Teaches the hammer prop in three steps. It grants a temporary hammer and lifts the hammer's slot
 * above the overlay with a dialog and a finger. After that it spotlights a board cell, and finally
 * it restores the slot and removes the guide. The slot's original parent and sibling index are
 * saved in Step01 and restored in both Step02 and ExcuteCallBack2. Step03 does not end the guide
 * itself; it starts ExcuteCallBack2 as a separate task that does the final cleanup.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
    public class TutorialOnceUnlockHammer : TutorialOnceBase
    {
        public TutorialOnceUnlockHammer() { }

        protected override IEnumerator ExcuteStep01()
        {
            tutorialManager.EnterBlockState();
            PropManager.Instance.AddTmpHammer(1);

            var panel = (GamePlayPanel)StageManager.getInstance().CurrentStage.UIManager.GetUIPanel((int)UIConst.StagePanelId.GamePlayPanel, UICollection.EUIParentType.UICanvas);
            levelBtn = panel.gameDownPanel.GetPropTrans(GetPropIndex());
            // The parent and index are recorded before reparenting, so later steps can put the
            // slot back exactly where it was.
            levelBtnParent = levelBtn.parent;
            levelBtnIndex = levelBtn.GetSiblingIndex();
            levelBtn.SetParent(tutorialManager.chestParent);
            tutorialManager.ShowBlackWithGoal(levelBtn, true);
            // The sibling index is set after ShowBlackWithGoal, which makes the slot the second
            // child of chestParent.
            levelBtn.SetSiblingIndex(1);

            // Raycasts on the slot image stay off during the 1.5-second wait so the slot cannot be
            // tapped early. They are turned back on once the dialog and finger appear.
            levelBtn.GetComponent<Image>().raycastTarget = false;
            GameEventManager.Instance.Fire(GameEvent.GameEvent_EnableUsePropCount, GetPropIndex());

            yield return TaskManager.Instance.GetWaitForSecond(1.50f);

            Transform trans = levelBtn.Find("prop");
            // If the slot has no child named prop, the step logs an error and stops. Input then
            // stays blocked and slot raycasts stay off.
            if (trans == null)
            {
                Logger.LogError("没有找到prop");
                yield break;
            }

            tutorialManager.ShowDialog(new Vector3(0, -280, 0), PackagedLanguage.Tutorial_UnLock_Hammer_01_toString(), true, true);
            tutorialManager.ShowFingerAnimation(levelBtn.position, new Vector3(35f, 90, 0), Vector3.one);
            levelBtn.GetComponent<Image>().raycastTarget = true;

            tutorialManager.ExitBlockState();
            tutorialManager.EnterReceiveShowState();

            SDKLogUtil.getInstance().LogGuide("Level", userLevel.ToString(), "3");
        }

        protected override IEnumerator ExcuteStep02()
        {
            tutorialManager.EnterBlockState();
            tutorialManager.ExitReceieveShowState();
            tutorialManager.HideBlackWithGoal();
            tutorialManager.HideDialog();
            tutorialManager.HideFingerAnimation();
            levelBtn.SetParent(levelBtnParent);
            levelBtn.SetSiblingIndex(levelBtnIndex);

            levelBtn.GetComponent<Image>().raycastTarget = true;
            GameEventManager.Instance.Fire(GameEvent.GameEvent_DisableTutorialCanUseProp, 0);
            // The same cell array is given to the overlay and to the finger, so both target one
            // cell. The overlay call also fills dialogPos.
            tutorialManager.ShowBlackWithCells(new int[] { 3, 2 }, out dialogPos);
            tutorialManager.ShowDialog(new Vector3(0, 40, 0), PackagedLanguage.Tutorial_UnLock_Hammer_02_toString(), true, true);
            tutorialManager.ShowFingerAnimation(new int[] { 3, 2 });
            yield return null;
            tutorialManager.ExitBlockState();
            // Cells become clickable only after the input block is lifted.
            tutorialManager.SetCellCanClicked(true);

            SDKLogUtil.getInstance().LogGuide("Level", userLevel.ToString(), "4");
        }

        protected override IEnumerator ExcuteStep03()
        {
            tutorialManager.EnterBlockState();
            tutorialManager.HideBlackWithCells();
            tutorialManager.HideDialog();
            tutorialManager.HideFingerAnimation();
            // Input stays blocked for 1.8 seconds after the hints are hidden, and only then does
            // the final cleanup start.
            yield return TaskManager.Instance.GetWaitForSecond(1.8f);
            levelBtn.GetComponent<Image>().raycastTarget = true;
            tutorialManager.ExitBlockState();
            ExcuteCallback();

            SDKLogUtil.getInstance().LogGuide("Level", userLevel.ToString(), "5");
        }

        private void ExcuteCallback()
        {
            // The cleanup runs as its own task and not inside the step coroutine.
            TaskManager.Instance.CreateTask(ExcuteCallBack2(), null, true, true);
        }

        protected IEnumerator ExcuteCallBack2()
        {

            tutorialManager.EnterBlockState();
            tutorialManager.HideBlackWithGoal();
            tutorialManager.HideDialog();
            tutorialManager.HideFingerAnimation();

            yield return null;

            // The slot is restored again here, after a one-frame wait, before the current tutorial
            // is removed.
            levelBtn.SetParent(levelBtnParent);
            levelBtn.SetSiblingIndex(levelBtnIndex);
            levelBtn.GetComponent<Image>().raycastTarget = true;
            tutorialManager.RemoveCurrentTutorial();

        }

        /// <summary>
        /// The hammer is prop index 0. The same index picks the slot in Step01 and is sent with the
        /// enable event.
        /// </summary>
        protected int GetPropIndex()
        {
            return 0;
        }
    }
}
