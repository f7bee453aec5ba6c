using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace IxroLia
{
    /// <summary>
    /// One-dialog lesson for a special piece made by a match (bomb, disc): step 1 highlights the
    /// first pending special match with the piece's message, step 2 clears the lesson once the
    /// match is made. Subclasses give the message and the special level logged with the guide.
    /// </summary>
    public class TutorialSpecialBase : TutorialOnceBase
    {
        public TutorialSpecialBase() : base() { }

        public virtual string GetRealMessage()
        {
            return string.Empty;
        }

        public virtual int GetRealSpecialLevel()
        {
            return 0;
        }

        protected override IEnumerator ExcuteStep01()
        {
            tutorialManager.EnterBlockState();
            MatchInfoManager.specialCheckEnable = false;
            List<Cell> highLightCells = MatchInfoManager.specialInfos[0].cells;
            List<int> tempCellPos = new List<int>();
            for (int i = 0; i < highLightCells.Count; i++)
            {
                tempCellPos.Add(highLightCells[i].X);
                tempCellPos.Add(highLightCells[i].Y);
            }
            tutorialManager.ShowBlackWithCells(tempCellPos.ToArray(), out dialogPos);
            CellEntity.SetCellCanClicked(true);
            tutorialManager.ShowDialog(new Vector3(0, 340, 0), GetRealMessage(), true, true);
            Cell clickCell = GetFingerPosByCells(highLightCells);
            if (clickCell == null)
            {
                clickCell = highLightCells[0];
            }
            tutorialManager.ShowFingerAnimation(new int[] { clickCell.X, clickCell.Y });
            yield return null;
            tutorialManager.ExitBlockState();
            SDKLogUtil.getInstance().LogGuide("Level", userLevel.ToString(), GetRealSpecialLevel().ToString());
        }

        protected override IEnumerator ExcuteStep02()
        {
            tutorialManager.HideBlackWithCells();
            tutorialManager.HideFingerAnimation();
            tutorialManager.HideDialog();
            RemoveSelf();
            MatchInfoManager.specialCheckEnable = true;
            yield break;
        }
    }
}
