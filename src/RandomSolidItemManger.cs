using System.Collections.Generic;

namespace IxroLia
{
    //无色方块随机颜色统一处理
    public class RandomSolidItemManger
    {
        //单例
        private static RandomSolidItemManger _randomSolidItemManager;
        private List<RandomSolidItem> allItems = new List<RandomSolidItem>();
        //是否需要更新
        private bool needUpdate = false;
        /// <summary>
        /// 禁止外部构造
        /// </summary>
        private RandomSolidItemManger()
        {

        }

        /// <summary>
        /// 生成单例
        /// </summary>
        public static RandomSolidItemManger Instance
        {
            get
            {
                if (_randomSolidItemManager == null)
                {
                    _randomSolidItemManager = new RandomSolidItemManger();
                }
                return _randomSolidItemManager;
            }
        }
        /// <summary>
        /// 重置
        /// </summary>
        public void Reset()
        {
            needUpdate = false;
            allItems.Clear();
        }

        /// <summary>
        /// 增加item
        /// </summary>
        /// <param name="rocketItem"></param>
        public void AddItem(RandomSolidItem rocketItem)
        {
            if (LevelManager.Instance.gameEnd)  //游戏结束了不再添加了
            {
                return;
            }
            allItems.Add(rocketItem);
        }

        /// <summary>
        /// 移除item
        /// </summary>
        /// <param name="rocketItem"></param>
        public void RemoveItem(RandomSolidItem rocketItem)
        {
            allItems.Remove(rocketItem);
        }

        /// <summary>
        /// 当关卡爆破
        /// </summary>
        public void OnCellExplore()
        {
            needUpdate = true;
        }

        /// <summary>
        /// 更新
        /// </summary>
        public void Update()
        {
            if (!needUpdate)
            {
                return;
            }

            // Wait while item animations run or something is still falling; recolouring is
            // only allowed once the board is settled.
            if (FallManager.Instance.IsItemAnimationRun() || FallManager.Instance.AreThereFallingItems())
            {
                return;
            }

            // Cleared before the empty check, so one explosion triggers at most one recolour pass
            // even if no items are registered.
            needUpdate = false;

            int count = allItems.Count;
            if (count == 0)
            {
                return;
            }

            //强制更新颜色
            count = allItems.Count;
            for (int i = 0; i < count; i++)
            {
                RandomSolidItem item = allItems[i];
                // Every registered neutral block is recoloured in one pass, then matches are
                // recomputed once for the whole board.
                item.RandomColor(true);
            }

            //更新匹配
            LevelMatchManager.Instance.ForceUpdate();
        }
    }
}
