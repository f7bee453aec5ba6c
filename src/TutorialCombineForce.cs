/*
 * Runs a two-step tutorial for a combined special match, taken from the first entry of
 * MatchInfoManager.comboInfos. Step 1 highlights that match's cells, shows a description for its
 * combo type, points a finger at one of the cells and re-enables board clicks and the settings
 * button. Step 2 removes the tutorial. TutorialEntityBase.Next advances the steps, and each step
 * reports its number through SDKLogUtil.
 */
using System.Collections;
using System.Collections.Generic;

namespace IxroLia
{
    public class TutorialCombineForce : TutorialEntityBase
    {
        /// <summary>
        /// Combo type read in step 1 and used to pick the dialog text.
        /// </summary>
        protected ItemType itemType;

        public  TutorialCombineForce()
        {
        }

        public override void Process(CellEntity clickedCell)
        {
            base.Process(clickedCell);
        }

        /// <summary>
        /// Expects comboInfos to hold at least one entry; GetTutorialForCombineProp creates this
        /// tutorial only in that case.
        /// </summary>
        protected override IEnumerator ExcuteStep01()
        {
            tutorialManager.EnterBlockState();
            tutorialManager.EnterReceiveShowState();
            // Cells are flattened into x,y pairs for ShowBlackWithCells; for example, cells (2,3)
            // and (2,4) give [2,3,2,4].
            List<int> highLight = new List<int>(); ;
            itemType = MatchInfoManager.comboInfos[0].matchType;
            List<Cell> cells = MatchInfoManager.comboInfos[0].cells;
            for (int i = 0; i < cells.Count; i++)
            {
                highLight.Add(cells[i].X);
                highLight.Add(cells[i].Y);
            }
            // dialogPos is filled here, but the dialog below is placed at a fixed position.
            tutorialManager.ShowBlackWithCells(highLight.ToArray(), out dialogPos);
            tutorialManager.ShowDialog(new UnityEngine.Vector3(0, 190, 0), GetCombineDes(itemType), true, true);
            if (cells.Count != 0)
            {
                // GetFingerPosByCells sorts the passed list in place, so it reorders the cells
                // stored in comboInfos[0].
                Cell cell = GetFingerPosByCells(cells);
                if (cell != null)
                {
                    tutorialManager.ShowFingerAnimation(new int[] { cell.X, cell.Y });
                }
                else
                {
                    Logger.LogError("没有找到合适的格子！！！请检查，正常不会走到这里！！！！");
                    // Falls back to the first cell in the list, which is now in sorted order.
                    tutorialManager.ShowFingerAnimation(new int[] { cells[0].X, cells[0].Y });
                }
            }
            // Board clicks and the settings button are enabled before the block state is lifted.
            CellEntity.SetCellCanClicked(true);
            GamePlayPanel gamePanel = (GamePlayPanel)StageManager.getInstance().CurrentStage.UIManager.GetUIPanel(601, UICollection.EUIParentType.UICanvas);
            gamePanel.gameDownPanel.SetSettingCanClicked(true);
            tutorialManager.ExitBlockState();
            tutorialManager.ExitReceieveShowState();
            SDKLogUtil.getInstance().LogGuide("Level", userLevel.ToString(), "2");
            yield break;
        }

        protected override IEnumerator ExcuteStep02()
        {
            RemoveSelf();
            SDKLogUtil.getInstance().LogGuide("Level", userLevel.ToString(), "3");
            yield break;
        }

        /// <summary>
        /// Returns the localized text for RocketAndBomb or DoubleDiscoBall and an empty string for
        /// any other combo type.
        /// </summary>
        private string GetCombineDes(ItemType itemType)
        {
            switch (itemType)
            {
                case ItemType.RocketAndBomb:
                    return PackagedLanguage.Tutorial_Combine_RocketBomb_toString();
                case ItemType.DoubleDiscoBall:
                    return PackagedLanguage.Tutorial_Combine_DoubleDisc_toString();
            }
            return string.Empty;
        }
    }
}
