/*
 * Runs the level 1 tutorial in three steps advanced by TutorialEntityBase.Next. Step 1 reads the
 * ConfTutorials row for the current level, darkens all but its highlight cells, and shows a forced
 * dialog and finger. Step 2 replaces this with a plain dark overlay, goal highlights and a second
 * dialog, and accepts the next tap only after one second. Step 3 hides the goal highlights and
 * removes the tutorial. Each step reports its number through SDKLogUtil.
 */
using System.Collections;
using IxroLia;
using UnityEngine;

namespace IxroLia
{
    public class TutorialEntity001 : TutorialEntityBase
    {
        public  TutorialEntity001()
        {
        }

        public override void Process(CellEntity clickedCell)
        {
            base.Process(clickedCell);
        }

        protected override IEnumerator ExcuteStep01()
        {
            tutorialManager.EnterBlockState();
            tutorialManager.EnterReceiveShowState();
            config = ConfTutorials.Get(Bag.Inst.GetItemCount(EItemType.Level));
            if (config == null)
            {
                Logger.LogError("引导表没有找到本关引导数据。");
                yield break;
            }
            tutorialManager.ShowBlackWithCells(config.highLightCell, out dialogPos);
            // The dialog appears only when the row has comment0 text and dialog cells, but its
            // text comes from PackagedLanguage, not from comment0.
            if (config.comment0 != string.Empty && config.dialogCell0.Length != 0)
            {
                tutorialManager.ShowDialog(new Vector3(20, 300, 0), PackagedLanguage.Tutorial_1_01_toString(), true, true);
            }
            if (config.fingureCell.Length != 0)
            {
                tutorialManager.ShowFingerAnimation(config.fingureCell);
            }
            // Waits one frame before lifting the block and receive-show states.
            yield return null;
            tutorialManager.ExitBlockState();
            tutorialManager.ExitReceieveShowState();
            SDKLogUtil.getInstance().LogGuide("Level", userLevel.ToString(), "1");
        }

        protected override IEnumerator ExcuteStep02()
        {
            // Input is blocked while the cell highlight, finger and first dialog are replaced by
            // the plain overlay.
            tutorialManager.EnterBlockState();
            tutorialManager.HideFingerAnimation();
            tutorialManager.HideBlackWithCells();
            tutorialManager.HideDialog();
            tutorialManager.ShowBlackWithNone();
            tutorialManager.ShowGoalHighlights();
            tutorialManager.ShowDialog(new Vector3(110, 380, 0), PackagedLanguage.Tutorial_1_02_toString(), false, true);
            // The block lasts one second before the next-tap state is entered, so taps in that
            // second do not reach the next step.
            yield return TaskManager.Instance.GetWaitForSecond(1);
            tutorialManager.ExitBlockState();
            tutorialManager.EnterReceiveNextState();
            yield return null;
            SDKLogUtil.getInstance().LogGuide("Level", userLevel.ToString(), "2");
        }

        protected override IEnumerator ExcuteStep03()
        {
            tutorialManager.HideGoalHighlights();
            yield return null;
            // RemoveSelf also hides the overlays and runs any finish callback.
            RemoveSelf();
            SDKLogUtil.getInstance().LogGuide("Level", userLevel.ToString(), "3");
        }
    }
}
