/*
 * Decides which rat holes show a rat after each board change. Holes register through AddItem.
 * Reset clears the list and reads the level's min and max rat counts. OnCellExplore only sets a
 * flag. Update waits until FallManager reports no item animation running, then clears the flag and
 * calls RanShowRat once. RanShowRat shows a random subset while goal 46 can still be collected and
 * hides every rat otherwise. OnCheckGoal hides them all when that goal is finished.
 */
using System.Collections.Generic;
using UnityEngine;

namespace IxroLia
{
    //老鼠洞管理器
    public class RatHoleManager : SingletonBase<RatHoleManager>
    {
        //关卡配置最小显示数量
        private int min;
        //关卡配置最大显示数量
        private int max;
        //是否需要激活
        bool needRotate;
        List<RatHoleItem> list = new List<RatHoleItem>();

        public void AddItem(RatHoleItem item)
        {
            list.Add(item);
        }

        public void RemoveItem(RatHoleItem item)
        {
            list.Remove(item);
        }
        /// <summary>
        /// 重置
        /// </summary>
        public void Reset()
        {
            // Set true so the first Update after a reset assigns rats.
            needRotate = true;
            list.Clear();
            min = SceneData.Instance.GetSceneDetail(SceneDetailType.RatRateMin);
            max = SceneData.Instance.GetSceneDetail(SceneDetailType.RatRateMax);
        }

        //收集事件
        public void OnCellExplore()
        {
            needRotate = true;
        }

        //随机激活老鼠
        private void RanShowRat()
        {
            int count = list.Count;

            if (count == 0)
            {
                return;
            }

            // The upper bound is max + 1 because the integer Random.Range excludes its upper
            // bound. Example: min 1, max 3 and two holes give 1 to 3, clamped to 2.
            int num = Random.Range(min, max + 1);
            num = (num > count) ? count : num;

            if (LevelManager.Instance.CanBeCollected(46))
            {
                for (int i = 0; i < count; i++)
                {
                    // Partial shuffle: each of the first num slots swaps in a random hole from the
                    // unshuffled tail and shows it, and the rest are hidden. Example: 5 holes and
                    // num 2 show 2 distinct random holes.
                    if (i < num)
                    {
                        int j = Random.Range(i, count);
                        RatHoleItem temp = list[j];
                        list[j] = list[i];
                        list[i] = temp;
                        list[i].SetRatVisable(true);
                    }
                    else
                    {
                        list[i].SetRatVisable(false);
                    }
                }
            }
            else
            {
                for (int i = 0; i < count; i++)
                {
                    list[i].SetRatVisable(false);
                }
            }
        }

        public void OnCheckGoal()
        {
            // Called after each rat lands. Once goal 46 is done, every hole is hidden at once
            // rather than waiting for the next rotation.
            if (!LevelManager.Instance.CanBeCollected(46))
            {
                for (int i = 0; i < list.Count; i++)
                {
                    list[i].SetRatVisable(false);
                }
            }
        }

        //更新
        public void Update()
        {
            if (!needRotate)
            {
                return;
            }

            if (FallManager.Instance.IsItemAnimationRun())
            {
                return;
            }

            needRotate = false;
            RanShowRat();
        }
    }
}
