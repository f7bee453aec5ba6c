/*
 * Picks border sprites for every path tile from its neighbour flags. Each tile always fills slots
 * 1, 2 and 4, whose images depend on its down, left and left-down neighbours. Slots 6, 3 and 9 are
 * filled only when there is no right neighbour, and slots 8 and 7 only when there is no top
 * neighbour. The three selectors map flag combinations to indices in BorderImages.
 */
using UnityEngine.EventSystems;
using UnityEngine;
using System.Collections.Generic;
namespace IxroLia
{
    /// <summary>
    /// 边框边缘合并功能：根据相邻格子的情况，为九宫格中的各个位置选择边框图片
    /// </summary>
    public class PathEntityBuilder
    {
        public static void Build(List<PathEntity> allPaths)
        {
            var lvMgr = LevelManager.Instance;
            var realCells = lvMgr.RealCells;
            for (int i = 0; i < allPaths.Count; i++)
            {
                // With the first flag fixed to true, SelectLineGap always returns a sprite here.
                // SelectColumnGap with its second flag true does too, and SelectCorner with
                // rightTop true covers all eight remaining cases, so slots 1, 2 and 4 are never
                // left empty.
                PathEntity pathEntity = allPaths[i];
                //在内部分边角渲染
                pathEntity.FillBorderSpace(2, SelectLineGap(true, pathEntity.HasDown));
                pathEntity.FillBorderSpace(4, SelectColumnGap(pathEntity.HasLeft, true));
                pathEntity.FillBorderSpace(1, SelectCorner(true, pathEntity.HasDown, pathEntity.HasLeft, pathEntity.HasLeftDown));
                //边界渲染
                if (!pathEntity.HasRight)//没有右边邻居
                {
                    // A top-right diagonal neighbour fills this corner as its slot 1.
                    if(pathEntity.HasRightTop == false && pathEntity.HasTop == false)
                    {
                        //填充右上无边
                        pathEntity.FillBorderSpace(9, BorderImages[8]);
                    }
                    // SelectColumnGap(true, false) always yields BorderImages[5] for the right
                    // side.
                    pathEntity.FillBorderSpace(6, SelectColumnGap(true, false));
                    // Example: no right-down neighbour but a down neighbour gives
                    // SelectCorner(false, false, true, true), which returns BorderImages[5].
                    pathEntity.FillBorderSpace(3, SelectCorner(false, pathEntity.HasRightDown, true, pathEntity.HasDown));
                }
                if (!pathEntity.HasTop)
                {
                    // SelectLineGap(false, true) always yields BorderImages[7] for the top side.
                    pathEntity.FillBorderSpace(8, SelectLineGap(false, true));
                    // Example: a left neighbour without a left-top one gives SelectCorner(false,
                    // true, false, true), which returns BorderImages[7].
                    pathEntity.FillBorderSpace(7, SelectCorner(false, true, pathEntity.HasLeftTop, pathEntity.HasLeft));
                }
            }
        }

        /// <summary>
        /// Returns null only when both flags are false; Build never passes that pair.
        /// </summary>
        static string SelectLineGap(bool top, bool bottom)
        {
            if (top && bottom) return BorderImages[4];
            if (bottom && top == false) return BorderImages[7];
            if (top && bottom == false) return BorderImages[1];
            return null;
        }
        /// <summary>
        /// Same rule as SelectLineGap: null only when both flags are false.
        /// </summary>
        static string SelectColumnGap(bool left, bool right)
        {
            if (left && right) return BorderImages[4];
            if (left && right == false) return BorderImages[5];
            if (left == false && right) return BorderImages[3];
            return null;
        }
        /// <summary>
        /// Covers fifteen of the sixteen flag combinations. All four false returns null, and
        /// FillBorderSpace then skips the slot. For slot 1 with a down neighbour but no left or
        /// left-down neighbour, (true, true, false, false) returns BorderImages[3].
        /// </summary>
        static string SelectCorner(bool rightTop, bool rightBottom, bool leftTop, bool leftBottom)
        {
            if (rightTop && rightBottom && leftTop && leftBottom) return BorderImages[4];
            if (rightTop && rightBottom && leftTop && leftBottom == false) return BorderImages[11];
            if (rightTop && rightBottom && leftTop == false && leftBottom) return BorderImages[13];
            if (rightTop && rightBottom && leftTop == false && leftBottom == false) return BorderImages[3];

            if (rightTop && rightBottom == false && leftTop && leftBottom) return BorderImages[12];
            if (rightTop && rightBottom == false && leftTop && leftBottom == false) return BorderImages[1];
            if (rightTop && rightBottom == false && leftTop == false && leftBottom) return BorderImages[10];
            if (rightTop && rightBottom == false && leftTop == false && leftBottom == false) return BorderImages[0];

            if (rightTop == false && rightBottom && leftTop && leftBottom) return BorderImages[14];
            if (rightTop == false && rightBottom && leftTop && leftBottom == false) return BorderImages[9];
            if (rightTop == false && rightBottom && leftTop == false && leftBottom) return BorderImages[7];
            if (rightTop == false && rightBottom && leftTop == false && leftBottom == false) return BorderImages[6];

            if (rightTop == false && rightBottom == false && leftTop && leftBottom) return BorderImages[5];
            if (rightTop == false && rightBottom == false && leftTop && leftBottom == false) return BorderImages[2];
            if (rightTop == false && rightBottom == false && leftTop == false && leftBottom) return BorderImages[8];
            return null;
        }

        /// <summary>
        /// Indices 0 to 14 are all referenced by the selectors, so removing or reordering entries
        /// changes which sprite each case draws.
        /// </summary>
        static readonly string[] BorderImages = new string[]
        {
            "b1.png",  "b2.png",  "b3.png",  "b4.png",  "b5.png",
            "b6.png",  "b7.png",  "b8.png",  "b9.png",  "b21.png",
            "b22.png", "b13.png", "b12.png", "b10.png", "b11.png"
        };
    }
}
