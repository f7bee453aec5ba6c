/*
 * Holds a page of four PrepareLevelView nodes and moves the page sideways through its
 * RectTransform. Refresh maps a page index to four consecutive level numbers and pushes each
 * level, its fill and its difficulty into the matching node.
 */
using UnityEngine;

namespace IxroLia
{
    public class PrepareScrollView : UIComponent.GameUIComponent
    {
        /// <summary>
        /// One view for each child of this object, in child order.
        /// </summary>
        PrepareLevelView[] levels;
        private const int LEVEL_COUNT = 4;
        private RectTransform rectTransform;
        private int index;
        protected override void OnInit()
        {
            rectTransform = GetComponent<RectTransform>();
            levels = new PrepareLevelView[LEVEL_COUNT];
            // Uses the number of children, not LEVEL_COUNT, to decide how many views to make.
            for (int i = 0; i < gameObject.transform.childCount; i++)
            {
                GameObject o = gameObject.transform.GetChild(i).gameObject;
                levels[i] = Make<PrepareLevelView>(o);
            }
        }

        public void SetAnchoredPosX(float x)
        {
            // Changes only x and keeps the current y.
            rectTransform.anchoredPosition = new Vector2(x, rectTransform.anchoredPosition.y);
        }

        public float GetAnchoredPosX()
        {
            return rectTransform.anchoredPosition.x;
        }

        public int GetIndex()
        {
            return index;
        }
        public void Refresh(int index)
        {
            // The index is stored even when it is negative, so GetIndex returns it, but no node is
            // updated.
            this.index = index;

            if (index < 0)
            {
                return;
            }

            // Page index 2 gives levelStart 9, so the nodes show levels 9 to 12.
            int levelStart = index * LEVEL_COUNT + 1;
            for (int i = 0; i < LEVEL_COUNT; i++)
            {
                var level = levelStart + i;
                levels[i].SetLevel(level);

                ConfLevelShow confLevelShow = ConfLevelShow.Get(level);
                if (confLevelShow == null)
                {

                    Logger.Log("devuser", "没有找到关卡" + level + "的配置信息！");
                    // Stops at the first level with no config; that node and the later ones keep
                    // their new level number, but not their fill or difficulty.
                    return;
                }

                levels[i].UpdateFill();
                levels[i].ChangeDiff(confLevelShow.diff);
            }

        }
    }
}
