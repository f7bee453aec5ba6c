/*
 * Drives a three-step tutorial that points the player at the cells of the first pending special
 * match, then at the special item that match produced, and then removes the guidance. Step one
 * reads MatchInfoManager.specialInfos[0] and turns special checking off. Step two reads
 * clickedCell.curCell.curItem, so a clicked cell holding a special item has to be set before it
 * runs. Step three waits, removes the tutorial and turns special checking back on. Each step
 * reports its progress as guide step 3, 4 or 5 for the current user level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
namespace IxroLia
{
    public class TutorialSpecialRocket: TutorialOnceBase
    {
        public TutorialSpecialRocket():base(){}

        private Item _specialItem;

        
        public override void Process(CellEntity clickedCell)
        {
            base.Process(clickedCell);
        }

        protected override IEnumerator ExcuteStep01()
        {
            // 这一步都按钮是不可以点的
            tutorialManager.EnterBlockState();
            // 关闭特殊元素检测
            MatchInfoManager.specialCheckEnable = false;
            // 显示方向棒面板
            List<int> tempCellPos = new List<int>();
            // The highlight list comes from the first special match info, so specialInfos must
            // hold at least one entry when this step runs.
            List<Cell> highLightCells = MatchInfoManager.specialInfos[0].cells;
            for (int i = 0; i < highLightCells.Count; i++)
            {
                // Coordinates are flattened into an X, Y, X, Y... int array, the form that
                // ShowBlackWithCells and ShowFingerAnimation take.
                tempCellPos.Add(highLightCells[i].X);
                tempCellPos.Add(highLightCells[i].Y);
            }
            this.tutorialManager.ShowBlackWithCells(tempCellPos.ToArray(),out this.dialogPos);
            CellEntity.SetCellCanClicked(true);

            this.tutorialManager.ShowDialog(new Vector3(0, 340, 0), PackagedLanguage.Tutorial_Special_Rocket_01_toString(), true,true);

            // 即将匹配的格子高亮显示
            if (highLightCells.Count != 0)
            {
                // If GetFingerPosByCells finds no cell, the finger falls back to the first
                // highlighted cell.
                Cell clickCell = GetFingerPosByCells(highLightCells);
                if (clickCell != null)
                {
                    tutorialManager.ShowFingerAnimation(new int[] { clickCell.X, clickCell.Y });
                }else
                {
                    Logger.LogError("没有找到合适的格子！！！请检查，正常不会走到这里！！！！");
                    tutorialManager.ShowFingerAnimation(new int[] { highLightCells[0].X, highLightCells[0].Y });
                }
            }
            

            // The block state is lifted only after one frame has passed.
            yield return null;

            

            tutorialManager.ExitBlockState();

            SDKLogUtil.getInstance().LogGuide("Level", this.userLevel.ToString(), "3");
        }
        
        protected override IEnumerator ExcuteStep02()
        {
            // 这一步都按钮是不可以点的
            tutorialManager.EnterBlockState();
            this.tutorialManager.HideBlackWithCells();
            this.tutorialManager.HideFingerAnimation();
            this.tutorialManager.HideDialog();
            // The cast yields null for any item that is not a SpecialItem, and the reads of
            // _specialItem.curCell below need it to be set.
            this._specialItem = this.clickedCell.curCell.curItem as SpecialItem;
            // Input stays blocked for half a second before the guidance moves to the special
            // item's cell.
            yield return TaskManager.Instance.GetWaitForSecond(0.5f);
            tutorialManager.ExitBlockState();
            
            this.tutorialManager.ShowBlackWithCells(new int[] { this._specialItem.curCell.X, this._specialItem.curCell.Y }, out this.dialogPos);
            this.tutorialManager.ShowDialog(new Vector3(0, 232, 0), PackagedLanguage.Tutorial_Special_Rocket_02_toString(), true, true);
            tutorialManager.ShowFingerAnimation(new int[] { this._specialItem.curCell.X, this._specialItem.curCell.Y});
            SDKLogUtil.getInstance().LogGuide("Level", this.userLevel.ToString(), "4");
        }

        protected override IEnumerator ExcuteStep03()
        {
            this.tutorialManager.HideBlackWithCells();
            tutorialManager.HideFingerAnimation();
            this.tutorialManager.HideDialog();
            // The four-second wait runs before RemoveSelf and before special checks are turned
            // back on.
            yield return TaskManager.Instance.GetWaitForSecond(4);
            this.RemoveSelf();
            MatchInfoManager.specialCheckEnable = true;
            SDKLogUtil.getInstance().LogGuide("Level", this.userLevel.ToString(), "5");
        }
    }
}
