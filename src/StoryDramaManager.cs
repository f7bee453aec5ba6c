/*
 * Builds the drama script once, on the first read of Instance. Every entry of ConfStoryDrama.dic
 * is wrapped in a StoryDramaOneData and appended to the StoryDramaGroupData for its groupId, in
 * the order the config dictionary enumerates them. Callers then fetch a whole group by id.
 */
using System.Collections.Generic;

namespace IxroLia
{
    /// <summary>
    /// StoryDrama数据解密后转成剧情数据对象类
    /// </summary>
    public class StoryDramaManager
    {

        static StoryDramaManager instance;
        /// <summary>
        /// Filled only by InitData, so a group exists only if at least one config entry names its
        /// id.
        /// </summary>
        private Dictionary<int, StoryDramaGroupData> groupDataDic;//key是groupId

        public static StoryDramaManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new StoryDramaManager();
                    instance.InitData();
                }
                return instance;
            }
        }

        private void InitData()
        {
            groupDataDic = new Dictionary<int, StoryDramaGroupData>();
            var confDic = ConfStoryDrama.dic;
            foreach (var kv in confDic)
            {
                var confData = kv.Value;
                StoryDramaOneData dramaData = new StoryDramaOneData(confData);

                if (groupDataDic.ContainsKey(dramaData.groupId))
                {
                    groupDataDic[dramaData.groupId].AddOneData(dramaData);
                }
                else
                {
                    StoryDramaGroupData groupData = new StoryDramaGroupData();
                    groupData.AddOneData(dramaData);
                    groupDataDic.Add(dramaData.groupId, groupData);
                }
            }

        }

        /// <summary>
        /// Returns null for an id with no entries, so callers must check the result before reading
        /// lines from it.
        /// </summary>
        public StoryDramaGroupData GetGroupData(int groupId)
        {
            if (!groupDataDic.ContainsKey(groupId))
            {
                return null;
            }
            return groupDataDic[groupId];
        }
    }
}
