/*
 * Reads the full-star award table, thirteen int columns per row, from a binary asset into a static
 * list that keeps file order and a static dictionary keyed by id. Load passes the asset to Parse;
 * Parse validates the table name, stores the header's column names and types in two parallel
 * lists, and calls Add_StageFullStarAward once per row. Each row read aligns itself against the
 * stored header with checkInvalid, which discards the bytes of any column this class does not
 * read. Lookups go through GetConfig or Get, and Clear resets every static so a reload starts
 * empty.
 */
using Utils;
using System.Collections.Generic;
using UnityEngine;
using System;


namespace IxroLia
{
    /// <summary>
    /// 关卡满星奖励表
    /// </summary>
    [Serializable]
    public class ConfStageFullStarAward
    {
        /// <summary>
        ///  关卡类型
        /// </summary>
        public int id;
        /// <summary>
        /// 最低关卡--等于最高关卡code时只执行一次
        /// </summary>
        public int minLevel;
        /// <summary>
        ///  最高关卡--等于最高关卡code时只执行一次
        /// </summary>
        public int maxLevel;
        /// <summary>
        /// 奖励道具1id
        /// </summary>
        public int rewardItem1;
        /// <summary>
        /// 奖励道具1数量
        /// </summary>
        public int rewardItem1Count;
        /// <summary>
        /// 奖励道具2id
        /// </summary>
        public int rewardItem2;
        /// <summary>
        /// 奖励道具2数量
        /// </summary>
        public int rewardItem2Count;
        /// <summary>
        /// 奖励道具3ID
        /// </summary>
        public int rewardItem3;
        /// <summary>
        /// 奖励道具3数量
        /// </summary>
        public int rewardItem3Count;
        /// <summary>
        /// 奖励道具4id
        /// </summary>
        public int rewardItem4;
        /// <summary>
        /// 奖励道具4数量
        /// </summary>
        public int rewardItem4Count;
        /// <summary>
        /// 奖励道具5ID
        /// </summary>
        public int rewardItem5;
        /// <summary>
        /// 奖励道具5数量
        /// </summary>
        public int rewardItem5Count;


        public ConfStageFullStarAward()
        {
        }
        /// <summary>
        /// Copies the thirteen values in the order Add_StageFullStarAward reads them; minLevel and
        /// maxLevel are not compared here.
        /// </summary>
        public ConfStageFullStarAward(int id, int minLevel, int maxLevel, int rewardItem1, int rewardItem1Count, int rewardItem2, int rewardItem2Count, int rewardItem3, int rewardItem3Count, int rewardItem4, int rewardItem4Count, int rewardItem5, int rewardItem5Count)
        {
            this.id = id;
            this.minLevel = minLevel;
            this.maxLevel = maxLevel;
            this.rewardItem1 = rewardItem1;
            this.rewardItem1Count = rewardItem1Count;
            this.rewardItem2 = rewardItem2;
            this.rewardItem2Count = rewardItem2Count;
            this.rewardItem3 = rewardItem3;
            this.rewardItem3Count = rewardItem3Count;
            this.rewardItem4 = rewardItem4;
            this.rewardItem4Count = rewardItem4Count;
            this.rewardItem5 = rewardItem5;
            this.rewardItem5Count = rewardItem5Count;
        }

        public static void Load(AssetBundleData data)
        {
            // The asset is looked up by the lowercase name "stagefullstaraward".
            TextAsset ta = data.getAsset<TextAsset>("stagefullstaraward");
            Parse(ta);
        }
        private static void Parse(TextAsset ta)
        {
            // With no asset, an error is logged and nothing else changes, so resLoaded keeps its
            // prior value.
            if (ta == null)
            {
                Logger.LogError("text asset is null");
                return;
            }
            byte[] bytes = ta.bytes;
            ReadStream rs = new ReadStream(bytes);

            int version = rs.ReadInt();
            // The table name sits in the file right after the leading int.
            string data_name = rs.ReadString(true);
            // Keeps another table's bytes out of this parser; a mismatch only warns and returns.
            if (data_name != "ConfStageFullStarAward")
            {
                Logger.LogWarn("invalid file flag" + data_name);
                return;
            }
            // 列名列表
            int name_count = rs.ReadShort();
            // The header count is a short; each pass appends a name then its type, keeping both
            // lists at the same index.
            for (int name_index = 0; name_index < name_count; name_index++)
            {
                data_name_list.Add(rs.ReadString(true));
                data_type_list.Add(rs.ReadString(true));
            }
            // 表数据
            int count = rs.ReadInt();
            // Rows are read back to back with no length prefix, so each call must consume exactly
            // the bytes of one row.
            for (int i = 0; i < count; i++)
            {
                Add_StageFullStarAward(rs);
            }

            // Reached only when every row parsed without an exception.
            resLoaded = true;
            // Logs the id of the last row in file order; an empty table logs nothing.
            if (array.Count > 0)
            {
                Logger.Log("data name [" + data_name + "] last row id = " + array[array.Count - 1].id);
            }
        }
        /// <summary>
        /// True for type strings holding both "[" and "]".
        /// </summary>
        static bool isArrayType(string type)
        {
            return type.Contains("[") && type.Contains("]");
        }
        private static void readInvalid(ReadStream rs, string type)
        {
            // Prefix matches on the lowercased type pick the reader, so "Int[]" and "int" both
            // call ReadInt; a type outside these eight prefixes consumes no bytes.
            if (type.ToLower().StartsWith("bool"))
                rs.ReadBool();
            else if (type.ToLower().StartsWith("byte"))
                rs.ReadByte();
            else if (type.ToLower().StartsWith("short"))
                rs.ReadShort();
            else if (type.ToLower().StartsWith("int"))
                rs.ReadInt();
            else if (type.ToLower().StartsWith("long"))
                rs.ReadLong();
            else if (type.ToLower().StartsWith("float"))
                rs.ReadFloat();
            else if (type.ToLower().StartsWith("double"))
                rs.ReadDouble();
            else if (type.ToLower().StartsWith("string"))
                rs.ReadString(true);
        }

        // 让配置数据适应不同版本，自动检查旧版本数据
        private static int checkInvalid(ReadStream rs, int realIndex, string name)
        {
            // Walks forward from realIndex until the column at that index is named name,
            // discarding each column passed over, and returns that index; with no later match it
            // returns data_name_list.Count.
            while (realIndex < data_name_list.Count && data_name_list[realIndex] != name)
            {
                // The type comes from the parallel list at the same index as the name.
                var type = data_type_list[realIndex];

                if (isArrayType(data_type_list[realIndex]))
                {
                    // An array column is stored as a short count followed by that many elements of
                    // the element type.
                    int cn = rs.ReadShort();
                    for (int i = 0; i < cn; i++)
                    {
                        readInvalid(rs, type);
                    }
                }
                else
                {
                    readInvalid(rs, type);
                }

                realIndex++;
            }

            // Callers add one to this value before the next field, so it first points at the
            // column just read.
            return realIndex;
        }
        // 加载状态
        public static bool resLoaded = false;

        // 全量配置表
        public static List<ConfStageFullStarAward> array = new List<ConfStageFullStarAward>();
        /// <summary>
        /// Holds the same instances as array and serves GetConfig and Get.
        /// </summary>
        public static Dictionary<int, ConfStageFullStarAward> dic = new Dictionary<int, ConfStageFullStarAward>();
        // 列名表
        private static List<string> data_name_list = new List<string>();
        /// <summary>
        /// Filled by Parse in header order, parallel to data_name_list, and read only by
        /// checkInvalid.
        /// </summary>
        private static List<string> data_type_list = new List<string>();

        /// <summary>
        /// 获取配置
        /// </summary>
        public static bool GetConfig(int id, out ConfStageFullStarAward config)
        {
            // config is null whenever the id is absent, matching the false result.
            bool ret = dic.TryGetValue(id, out config);
            if (ret)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 获取配置
        /// </summary>
        public static ConfStageFullStarAward Get(int id)
        {
            // A missing id yields null rather than an exception.
            if (dic.TryGetValue(id, out ConfStageFullStarAward conf))
            {
                return conf;
            }
            return null;
        }
        /// <summary>
        /// 清空
        /// </summary>
        public static void Clear()
        {
            dic.Clear();
            array.Clear();
            data_name_list.Clear();
            data_type_list.Clear();
            // The flag drops to false together with the emptied tables.
            resLoaded = false;
        }

        private static void Add_StageFullStarAward(ReadStream rs)
        {
            // Begins one before column 0; each "realIndex++" then moves past the column just
            // consumed.
            int realIndex = -1;

            // Example: header [id, note:string, minLevel, ...]; realIndex 0 matches "id"; after
            // ReadInt it becomes 1, checkInvalid skips "note" with ReadString and stops at 2 for
            // "minLevel".
            realIndex++; realIndex = checkInvalid(rs, realIndex, "id");
            int var_id= rs.ReadInt();
            realIndex++; realIndex = checkInvalid(rs, realIndex, "minLevel");
            int var_minLevel= rs.ReadInt();
            realIndex++; realIndex = checkInvalid(rs, realIndex, "maxLevel");
            int var_maxLevel= rs.ReadInt();
            realIndex++; realIndex = checkInvalid(rs, realIndex, "rewardItem1");
            int var_rewardItem1= rs.ReadInt();
            realIndex++; realIndex = checkInvalid(rs, realIndex, "rewardItem1Count");
            int var_rewardItem1Count= rs.ReadInt();
            realIndex++; realIndex = checkInvalid(rs, realIndex, "rewardItem2");
            int var_rewardItem2= rs.ReadInt();
            realIndex++; realIndex = checkInvalid(rs, realIndex, "rewardItem2Count");
            int var_rewardItem2Count= rs.ReadInt();
            realIndex++; realIndex = checkInvalid(rs, realIndex, "rewardItem3");
            int var_rewardItem3= rs.ReadInt();
            realIndex++; realIndex = checkInvalid(rs, realIndex, "rewardItem3Count");
            int var_rewardItem3Count= rs.ReadInt();
            realIndex++; realIndex = checkInvalid(rs, realIndex, "rewardItem4");
            int var_rewardItem4= rs.ReadInt();
            realIndex++; realIndex = checkInvalid(rs, realIndex, "rewardItem4Count");
            int var_rewardItem4Count= rs.ReadInt();
            realIndex++; realIndex = checkInvalid(rs, realIndex, "rewardItem5");
            int var_rewardItem5= rs.ReadInt();
            realIndex++; realIndex = checkInvalid(rs, realIndex, "rewardItem5Count");
            // The fields must be read in this exact column order because the stream is sequential.
            int var_rewardItem5Count= rs.ReadInt();

            // Unless a header column is named "", this runs to the end of the header and discards
            // any columns after rewardItem5Count.
            realIndex++; realIndex = checkInvalid(rs, realIndex, ""); // 不存在的字段

            // 构造数据
            ConfStageFullStarAward row = new ConfStageFullStarAward(var_id,var_minLevel,var_maxLevel,var_rewardItem1,var_rewardItem1Count,var_rewardItem2,var_rewardItem2Count,var_rewardItem3,var_rewardItem3Count,var_rewardItem4,var_rewardItem4Count,var_rewardItem5,var_rewardItem5Count);
            // A repeated id makes Dictionary.Add throw, ending the parse with resLoaded still
            // false; rows read before it stay in both collections.
            dic.Add(var_id, row);
            // Appended in file order, so a row's position in array is unrelated to its id.
            array.Add(row);
        }
    }
}
