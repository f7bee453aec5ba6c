/*
 * Builds a tutorial mask over the level grid. A copy of the template goes on every cell entity;
 * copies on highlighted cells get their image turned off and are recorded in prefabList and the
 * static cellMatrix, while four black RectTransforms are laid out around the grid. All children
 * are then moved under a tempParent placed at the average position of the highlighted cells.
 * HideBlackWithCells reverses this by returning the template and the four masks to this object and
 * destroying tempParent together with the generated copies; prefabList grows across calls to
 * ShowBlackWithCells until Hide clears it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using IxroLia;

namespace IxroLia
{
    public class TutorialBlackBack : IxroLia.UIComponent.GameUIComponent
    {
        public GameObject blackPrefab;
        /// <summary>
        /// A 9 by 9 grid indexed [X][Y], filled only at highlighted cells, so cell coordinates must
        /// lie between 0 and 8.
        /// </summary>
        public static GameObject[][] cellMatrix;
        LevelEntityManager LEM;
        public CellEntity[] cellEntitys;

        public RectTransform leftBlack;
        public RectTransform rightBlack;
        public RectTransform topBlack;
        public RectTransform buttomBlack;

        private GameObject tempParent;

        //存储显示的游戏cell的prefab，用于清缓存，便于下次使用
        public List<TutorialBlackPrefab> prefabList = new List<TutorialBlackPrefab>();
        /// <summary>
        /// minCellGo and maxCellGo are the copies made for the first and last cell entity.
        /// </summary>
        private GameObject minCellGo;
        private GameObject maxCellGo;

        public float timeBlackShow = 1.5f;//黑色背景显示的总过度时间

        protected override void OnInit()
        {
            base.OnInit();

            blackPrefab = GetGameObjectByPath("prefab");
            blackPrefab.SetActive(false);

            leftBlack = GetUIComponentByPath<RectTransform>("left");
            rightBlack = GetUIComponentByPath<RectTransform>("right");
            topBlack = GetUIComponentByPath<RectTransform>("top");
            buttomBlack = GetUIComponentByPath<RectTransform>("buttom");


            LEM = LevelEntityManager.Instance;
           
        }
        /// <summary>
        /// 根据高亮的cell数组来进行黑色背景的显示
        /// 操作过程：
        /// 1、先显示全部cell的背景色
        /// 2、将这些统一上的cell整体上移，按照高亮的cell的中心点进行上移
        /// </summary>
        /// <param name="highLightCellArray"></param>
        public void ShowBlackWithCells(int[] highLightCellArray)
        {
            gameObject.SetActive(true);

            // The matrix is rebuilt empty on every call.
            cellMatrix = new GameObject[9][];
            for (int i = 0; i < cellMatrix.Length; i++)
            {
                cellMatrix[i] = new GameObject[9];
            }

            //设置要高亮的cell，这里是用黑色
            bool isHighLightCell = false;

            cellEntitys = LEM.GetAllCellEntitys();

            for (int i = 0; i < cellEntitys.Length; i++)
            {
                // Each copy sits at its cell's world position with unit scale.
                GameObject tempGC = UITool.CreateAndSetParent(blackPrefab, gameObject.transform);

                //通过位置，位置无缩放情况下无误差
                tempGC.transform.position = cellEntitys[i].transform.position;
                tempGC.transform.localScale = Vector3.one;

                tempGC.name = string.Format("prefab{0}_{1}", cellEntitys[i].curCell.X, cellEntitys[i].curCell.Y);
                tempGC.SetActive(true);

                TutorialBlackPrefab prefabModel = new TutorialBlackPrefab();
                prefabModel.Init(tempGC.transform);

                isHighLightCell = false;

                // minCellGo and maxCellGo are the first and last cell entity, highlighted or not;
                // the mask layout below depends on both.
                if (i == 0)
                {
                    minCellGo = tempGC;
                }
                if (i == cellEntitys.Length - 1)
                {
                    maxCellGo = tempGC;
                }

                //存储需要打亮的cell和最小、最大的cell
                for (int j = 0; j < highLightCellArray.Length; j += 2)
                {
                    // highLightCellArray is a flat list of x, y pairs: x0, y0, x1, y1, and so on.
                    if (cellEntitys[i].curCell.X == highLightCellArray[j] && cellEntitys[i].curCell.Y == highLightCellArray[j + 1])
                    {
                        isHighLightCell = true;
                    }
                }

                if (isHighLightCell)
                {
                    prefabModel.SetPos(cellEntitys[i].curCell.X, cellEntitys[i].curCell.Y);

                    prefabList.Add(prefabModel);

                    // The image is turned off so the highlighted cell shows through the mask.
                    prefabModel.selfImage.enabled = false;

                    cellMatrix[cellEntitys[i].curCell.X][cellEntitys[i].curCell.Y] = tempGC;
                }


            }



            for (int i = 0; i < prefabList.Count; i++)
            {
                prefabList[i].Refresh();
            }

            // Reuses an object already in the scene named tempParent, if there is one.
            tempParent = GameObject.Find("tempParent");
            if (tempParent == null)
                tempParent = new GameObject();
            tempParent.name = "tempParent";
            tempParent.transform.SetParent(gameObject.transform);
            tempParent.transform.localScale = Vector3.one;
            //先遍历整体北镇的中心点
            float xPos = 0;
            float yPos = 0;
            float zPos = 0;

            for (int j = 0; j < highLightCellArray.Length; j += 2)
            {
                CellEntity tempCell = LevelEntityManager.Instance.GetCellEntityByPos(highLightCellArray[j], highLightCellArray[j + 1]);
                xPos += tempCell.transform.position.x;
                yPos += tempCell.transform.position.y;
                zPos += tempCell.transform.position.z;
            }
            //一定要这样设置，防止坐标系统中存在浮点后的小数问题
            double xPos1 = System.Math.Round(xPos / highLightCellArray.Length * 2, 2);
            double yPos1 = System.Math.Round(yPos / highLightCellArray.Length * 2, 2);
            double zPos1 = System.Math.Round(zPos / highLightCellArray.Length * 2, 2);

            tempParent.transform.position = new Vector3((float)xPos1, (float)yPos1, (float)zPos1);
            //遍历点击的cell，将父节点放置到tempObject上面，改变父节点
            for (int i = gameObject.transform.childCount - 1; i >= 0; i--)
            {
                gameObject.transform.GetChild(i).SetParent(tempParent.transform);
            }


            //新的背景黑设置方式
            float cellWidth = LevelManager.Instance.GetWdith();
            float cellHeight = LevelManager.Instance.GetHeight();

            //计算逻辑方式为 出去的黑色背景的中心位置 + 出去的背景大小 正好为合适的黑色背景位置。

            //左边背景图
            leftBlack.transform.localPosition = new Vector3(minCellGo.transform.localPosition.x - 40, minCellGo.transform.localPosition.y - 40, 0);
            // Side masks are 300 wide and cellHeight * 80 - 0.4 tall; a cellHeight of 9 gives
            // 719.6.
            leftBlack.sizeDelta = new Vector2(300, cellHeight * 80 - 0.4f);

            rightBlack.transform.localPosition = new Vector3(maxCellGo.transform.localPosition.x + 40, minCellGo.transform.localPosition.y - 40, 0);
            rightBlack.sizeDelta = new Vector2(300, cellHeight * 80 - 0.4f);

            // The top and bottom masks have fixed sizes and are centered horizontally at x 0.
            topBlack.transform.localPosition = new Vector3(0, maxCellGo.transform.localPosition.y + 40, 0);
            topBlack.sizeDelta = new Vector2(2000, 1000);

            buttomBlack.transform.localPosition = new Vector3(0, minCellGo.transform.localPosition.y - 40, 0);
            buttomBlack.sizeDelta = new Vector2(2000, 500);

            gameObject.transform.localPosition = new Vector3(0, -8, 0);
        }

        /// <summary>
        /// 复位转移的父节点
        /// </summary>
        public void HideBlackWithCells()
        {
            // The list and matrix are cleared even when there is no tempParent to undo.
            prefabList.Clear();
            cellMatrix = null;
            if (tempParent == null)
                return;

            gameObject.SetActive(false);
            gameObject.transform.localPosition = Vector3.zero;
            // The template and masks are moved back first; otherwise they would be destroyed with
            // tempParent along with the cell copies.
            blackPrefab.transform.SetParent(gameObject.transform);
            leftBlack.SetParent(gameObject.transform);
            rightBlack.SetParent(gameObject.transform);
            topBlack.SetParent(gameObject.transform);
            buttomBlack.SetParent(gameObject.transform);
            UnityEngine.Object.Destroy(tempParent);
            tempParent = null;

        }

    }
}
