/*
 * Collects the dialogue entries of one story group. It keeps them in ascending id order after
 * every add and marks the group skippable once any entry has a skip flag of 1; that flag is never
 * turned back off.
 */
using System.Collections.Generic;
using UnityEngine;

namespace IxroLia
{
    public class StoryDramaGroupData
    {
        public  bool canSkip = false;
        private List<StoryDramaOneData> groupData = new List<StoryDramaOneData>();

        /// <summary>
        /// 获取剧情组内所有的剧情数据
        /// </summary>
        /// <returns></returns>
        public List<StoryDramaOneData> GetGroupData()
        {
            // Returns the live list, so callers see later adds and can modify it.
            return groupData;
        }

        public void AddOneData(StoryDramaOneData data)
        {
            groupData.Add(data);
            groupData.Sort(SortRoleByID);
            if (data.skipFlag == 1)
            {
                canSkip = true;
            }
        }

        private int SortRoleByID(StoryDramaOneData a, StoryDramaOneData b)
        {
            return a.id > b.id ? 1 : -1;
        }
    }
}
