/*
 * Holds the data of one level as a lazily created shared instance. LoadLevel or LoadLevelByAsset
 * fetches the level's text asset, LoadByTextAsset parses its bytes into a root XData record, and
 * SetData copies fixed slots of that record into the public fields. The level number stored by
 * Init decides which asset is named, so LoadLevelByAsset depends on an earlier Init or LoadLevel.
 * Scene details are kept as a flat key/value int list and read through GetSceneDetail. Clear drops
 * the parsed collections but keeps level, so reloading the same level afterwards needs force.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

namespace IxroLia
{
    public class SceneData
    {
        private static SceneData _instance;

        /// <summary>
        /// Starts at 0, so LoadLevel(0) without force returns before loading anything.
        /// </summary>
        public int level = 0;
        public string levelTxt = "";

        //格子数量
        public int width;
        public int height;

        //最大移动数
        public int moveCount;
        //目标数据
        public List<XData> goalDatas;
        //格子数据
        public List<XData> cellDatas;
        //随机生成的方块 组
        public List<XData> groupDatas;

        //火星
        public List<int> stars;
        //关卡类型
        public LevelType levelType;

        public int screenCount = 1;
        public FallMode fallMode;

        /// <summary>
        /// Flat list of key/value pairs: even positions hold SceneDetailType keys and the following
        /// odd positions hold their values.
        /// </summary>
        public List<int> details;
        public int showHeight;

        public XData bossData;

        public SceneCharacter character;

        //难度系数
        public int diffcultyFactor;
        //难度体现
        public int diffcultyShow;

        public XData paths;

        private XData levelData;

        /// <summary>
        /// Slot positions of each field inside the root level record, read by SetData.
        /// </summary>
        private const int Width_Index = 0;
        private const int Height_Index = 1;
        private const int MoveCount_Index = 2;
        private const int Goals_Index = 3;
        private const int Cells_Index = 4;
        private const int Group_Index = 5;
        private const int Star_Index = 6;
        private const int LevelType_Index = 7;
        private const int ScreenCount_Index = 8;
        private const int FallMode_Index = 9;
        private const int SceneDetail_Index = 10;
        private const int ShowHeight_Index = 11;
        private const int Character_Index = 12;
        private const int BossInfo_Index = 13;
        private const int Diff_Index = 14;
        private const int Diff_ShowIndex = 15;
        private const int Paths_Index = 16;

        public SceneData()
        {

        }

        public static SceneData Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new SceneData();
                }
                return _instance;
            }
        }

        public void Init(int _level)
        {
            level = _level;
            levelTxt = SceneDataHelper.GetLevelStr(_level);
        }

        private void SetData(XData data)
        {
            // Each field is taken from its own slot index, so the order of these reads does not
            // matter; enum fields are cast straight from the stored int.
            levelData = data;
            width = data.GetInt(Width_Index);
            height = data.GetInt(Height_Index);

            moveCount = data.GetInt(MoveCount_Index);
            goalDatas = data.GetXDataList(Goals_Index);
            cellDatas = data.GetXDataList(Cells_Index);
            groupDatas = data.GetXDataList(Group_Index);
            stars = data.GetIntList(Star_Index);
            levelType = (LevelType)data.GetInt(LevelType_Index);
            fallMode = (FallMode)data.GetInt(FallMode_Index);

            screenCount = data.GetInt(ScreenCount_Index);
            details = data.GetIntList(SceneDetail_Index);

            showHeight = data.GetInt(ShowHeight_Index);
            character = (SceneCharacter)data.GetInt(Character_Index);
            bossData = data.GetXData(BossInfo_Index);

            diffcultyFactor = data.GetInt(Diff_Index);
            diffcultyShow = data.GetInt(Diff_ShowIndex);

            paths = data.GetXData(Paths_Index);
        }

        /// <summary>
        /// Skips reloading when the requested level is already current unless force is set;
        /// otherwise it records the level and loads the asset named by levelTxt.
        /// </summary>
        public void LoadLevel(int curLevel, bool force = false)
        {
            if (curLevel == level && !force)
            {
                return;
            }
            Init(curLevel);
            TextAsset tData = AssetBundleManager.GetInstance().LoadAsset(levelTxt) as TextAsset;
            LoadByTextAsset(tData);
        }

        public void LoadLevelByAsset(AssetBundleData data)
        {
            // The asset is named from the current level field rather than a parameter, and uses
            // the GetLevelNameStr form, not levelTxt.
            TextAsset tData = data.getAsset<TextAsset>(SceneDataHelper.GetLevelNameStr(level));
            LoadByTextAsset(tData);
        }

        private void LoadByTextAsset(TextAsset tData)
        {
            using (MemoryStream stream = new MemoryStream(tData.bytes))
            {
                XDataReader reader = new XDataReader();
                // The reader gets its element creator from SceneBuilder, so SceneBuilder.Instance
                // must be usable before any level loads.
                reader.Init(stream, SceneBuilder.Instance.GetXDataCreator());
                SetData(reader.ReadXData());
            }
        }

        public int GetScreenMoveCount()
        {
            // A missing TargetMoveCount entry and a stored 0 both arrive here as 0, and both fall
            // back to 2.
            int count = GetSceneDetail(SceneDetailType.TargetMoveCount);
            if (count == 0)
            {
                count = 2;
            }
            return count;
        }

        public int GetSceneDetail(SceneDetailType detailType)
        {
            if (details.IsEmpty())
            {
                return 0;
            }
            return GetDetailByKey((int)detailType);
        }

        /// <summary>
        /// Walks the pairs two at a time and returns the value after the first matching key; e.g.
        /// details [3, 5, 7, 1] with key 7 gives 1, and key 4 gives 0.
        /// </summary>
        private int GetDetailByKey(int key)
        {
            int count = details.Count;
            for (int i = 0; i < count; i += 2)
            {
                if (details[i] == key)
                {
                    return details[i + 1];
                }
            }
            return 0;
        }

        public void Clear()
        {
            // Only the parsed collections and records are released; width, height, counts and
            // level keep their values.
            levelData = null;
            goalDatas.Clear();
            goalDatas = null;
            cellDatas.Clear();
            cellDatas = null;
            groupDatas.Clear();
            groupDatas = null;
            stars.Clear();
            stars = null;
            if (details != null)
            {
                details.Clear();
                details = null;
            }
            bossData = null;

            paths = null;
        }
    }
}
