/*
 * Drives one cell of a tutorial darkening grid. It holds its grid coordinates and four corner
 * pieces, and it shows a corner when neither of that corner's two sides has a neighbour in
 * TutorialBlackBack.cellMatrix. Call Init first, which finds the corner children and hides them,
 * then SetPos, then Refresh.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
    public class TutorialBlackPrefab
    {
        public Image selfImage;
        private GameObject leftTopGo;
        private GameObject leftButtomGo;
        private GameObject rightTopGo;
        private GameObject rightButtomGo;
        private int xIndex;
        private int yIndex;

        public  TutorialBlackPrefab()
        {
        }

        public void Init(Transform trans)
        {
            selfImage = trans.GetComponent<Image>();
            selfImage.enabled = true;
            leftTopGo = trans.Find("leftTop").gameObject;
            leftTopGo.SetActive(false);
            rightTopGo = trans.Find("rightTop").gameObject;
            rightTopGo.SetActive(false);
            leftButtomGo = trans.Find("leftButtom").gameObject;
            leftButtomGo.SetActive(false);
            rightButtomGo = trans.Find("rightButtom").gameObject;
            rightButtomGo.SetActive(false);
        }

        /// <summary>
        /// Stores the coordinates only; the corners change only when Refresh runs.
        /// </summary>
        public void SetPos(int x, int y)
        {
            xIndex = x;
            yIndex = y;
        }

        /// <summary>
        /// Refresh only switches corners on, so a corner turned on earlier stays on until Init
        /// hides it again.
        /// </summary>
        public void Refresh()
        {
            // Indices 0 through 8 are treated as valid, so a cell on the grid edge counts as
            // having no neighbour on that side; top is y + 1 and bottom is y - 1.
            bool leftFlag = xIndex > 0 && TutorialBlackBack.cellMatrix[xIndex - 1][yIndex] != null;
            bool rightFlag = xIndex < 8 && TutorialBlackBack.cellMatrix[xIndex + 1][yIndex] != null;
            bool topFlag = yIndex < 8 && TutorialBlackBack.cellMatrix[xIndex][yIndex + 1] != null;
            bool buttomFlag = yIndex > 0 && TutorialBlackBack.cellMatrix[xIndex][yIndex - 1] != null;
            // Example: at (0,0), with a neighbour only at (1,0), left, top and bottom are all
            // empty, so leftTop and leftButtom turn on while both right-hand corners stay off.
            if (!leftFlag && !topFlag)
            {
                leftTopGo.SetActive(true);
            }
            if (!rightFlag && !topFlag)
            {
                rightTopGo.SetActive(true);
            }
            if (!leftFlag && !buttomFlag)
            {
                leftButtomGo.SetActive(true);
            }
            if (!rightFlag && !buttomFlag)
            {
                rightButtomGo.SetActive(true);
            }
        }
    }
}
