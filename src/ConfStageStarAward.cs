/*
 * Turns the binary asset "stagestaraward" into ConfStageStarAward rows of nine int columns, kept
 * in a static list in file order and a static dictionary by id. Parse checks the table name,
 * records each column's name and type from the header, then reads every row with
 * Add_StageStarAward. Before each field, checkInvalid compares the expected column name with the
 * header and discards the bytes of columns the class does not read, so extra columns in the file
 * do not shift later values. All members are static; Clear empties everything and must precede a
 * second Load.
 */
using Utils;
using System.Collections.Generic;
using UnityEngine;
using System;


namespace IxroLia
{
    /// <summary>
    /// 关卡星级奖励表
    /// </summary>
    [Serializable]
    public class ConfStageStarAward
    {
        /// <summary>
        /// StarRewards表主键ID,必须是6位同前5位必须是stagestaraward关卡ID，第6位必须是对应的星级
        /// </summary>
        public int id;
        /// <summary>
        /// 宝箱类型：1-》 单关普通宝箱  2-》 单关卡超级宝箱 3-》13关宝箱
        /// </summary>
        public int starType;
        /// <summary>
        /// 星星数量
        /// </summary>
        public int starCount;
        /// <summary>
        /// 物品1ID
        /// </summary>
        public int rewardItem1;
        /// <summary>
        /// 物品1数量
        /// </summary>
        public int rewardItem1Count;
        /// <summary>
        /// 物品2ID
        /// </summary>
        public int rewardItem2;
        /// <summary>
        /// 物品2数量
        /// </summary>
        public int rewardItem2Count;
        /// <summary>
        /// 物品3ID
        /// </summary>
        public int rewardItem3;
        /// <summary>
        /// 物品3数量
        /// </summary>
        public int rewardItem3Count;


        public ConfStageStarAward()
        {
        }
        /// <summary>
        /// id is kept as read, so the six-digit layout described above rests on the table data
        /// alone.
        /// </summary>
        public ConfStageStarAward(int id, int starType, int starCount, int rewardItem1, int rewardItem1Count, int rewardItem2, int rewardItem2Count, int rewardItem3, int rewardItem3Count)
        {
            this.id = id;
            this.starType = starType;
            this.starCount = starCount;
            this.rewardItem1 = rewardItem1;
            this.rewardItem1Count = rewardItem1Count;
            this.rewardItem2 = rewardItem2;
            this.rewardItem2Count = rewardItem2Count;
            this.rewardItem3 = rewardItem3;
            this.rewardItem3Count = rewardItem3Count;
        }

        public static void Load(AssetBundleData data)
        {
            // The asset key is the lowercase table name.
            TextAsset ta = data.getAsset<TextAsset>("stagestaraward");
            Parse(ta);
        }
        private static void Parse(TextAsset ta)
        {
            // Nothing is parsed from a null asset; the error log is the only effect.
            if (ta == null)
            {
                Logger.LogError("text asset is null");
                return;
            }
            byte[] bytes = ta.bytes;
            ReadStream rs = new ReadStream(bytes);

            int version = rs.ReadInt();
            string data_name = rs.ReadString(true);
            // Only a file whose embedded name is "ConfStageStarAward" is accepted.
            if (data_name != "ConfStageStarAward")
            {
                Logger.LogWarn("invalid file flag" + data_name);
                return;
            }
            // 列名列表
            int name_count = rs.ReadShort();
            // name_count pairs follow, each a column name then a type string.
            for (int name_index = 0; name_index < name_count; name_index++)
            {
                data_name_list.Add(rs.ReadString(true));
                data_type_list.Add(rs.ReadString(true));
            }
            // 表数据
            int count = rs.ReadInt();
            // count rows follow the header with no separators between them.
            for (int i = 0; i < count; i++)
            {
                Add_StageStarAward(rs);
            }

            // Set once the loop finishes; Get and GetConfig answer from dic whether or not it is
            // set.
            resLoaded = true;
            if (array.Count > 0)
            {
                Logger.Log("data name [" + data_name + "] last row id = " + array[array.Count - 1].id);
            }
        }
        static bool isArrayType(string type)
        {
            // Both brackets must appear; "int[" alone is not an array.
            return type.Contains("[") && type.Contains("]");
        }
        private static void readInvalid(ReadStream rs, string type)
        {
            // Skips one value; the lowercase prefix test means "String" and "string[]" both read a
            // string, while unknown type names leave the stream where it was.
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
            // Stops at the first column at or after realIndex whose name equals name, or at the
            // header's end, passing each skipped column to readInvalid.
            while (realIndex < data_name_list.Count && data_name_list[realIndex] != name)
            {
                var type = data_type_list[realIndex];

                if (isArrayType(data_type_list[realIndex]))
                {
                    // For array columns the count comes first as a short, then cn single values
                    // are skipped.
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

            return realIndex;
        }
        // 加载状态
        public static bool resLoaded = false;

        // 全量配置表
        public static List<ConfStageStarAward> array = new List<ConfStageStarAward>();
        /// <summary>
        /// Keyed by id and sharing the row instances in array.
        /// </summary>
        public static Dictionary<int, ConfStageStarAward> dic = new Dictionary<int, ConfStageStarAward>();
        // 列名表
        private static List<string> data_name_list = new List<string>();
        /// <summary>
        /// Index-aligned with data_name_list: entry i is the type of column i.
        /// </summary>
        private static List<string> data_type_list = new List<string>();

        /// <summary>
        /// 获取配置
        /// </summary>
        public static bool GetConfig(int id, out ConfStageStarAward config)
        {
            // Wraps TryGetValue; on a miss config is left null.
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
        public static ConfStageStarAward Get(int id)
        {
            if (dic.TryGetValue(id, out ConfStageStarAward conf))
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
            // Also clears the header lists, which Parse otherwise keeps appending to.
            dic.Clear();
            array.Clear();
            data_name_list.Clear();
            data_type_list.Clear();
            resLoaded = false;
        }

        private static void Add_StageStarAward(ReadStream rs)
        {
            // -1 plus the increment below gives 0 for the first lookup.
            int realIndex = -1;

            // With header [id, starType, ...] the loop doesn't run and 0 comes back; after
            // ReadInt, the next increment makes 1 the start for "starType".
            realIndex++; realIndex = checkInvalid(rs, realIndex, "id");
            int var_id= rs.ReadInt();
            realIndex++; realIndex = checkInvalid(rs, realIndex, "starType");
            int var_starType= rs.ReadInt();
            realIndex++; realIndex = checkInvalid(rs, realIndex, "starCount");
            int var_starCount= rs.ReadInt();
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

            // Consumes any header columns after rewardItem3Count so the next row begins at its own
            // id.
            realIndex++; realIndex = checkInvalid(rs, realIndex, ""); // 不存在的字段

            // 构造数据
            ConfStageStarAward row = new ConfStageStarAward(var_id,var_starType,var_starCount,var_rewardItem1,var_rewardItem1Count,var_rewardItem2,var_rewardItem2Count,var_rewardItem3,var_rewardItem3Count);
            // A duplicate id throws from Dictionary.Add and aborts the remaining rows.
            dic.Add(var_id, row);
            // Keeps file order; array[array.Count - 1] is the row Parse logs.
            array.Add(row);
        }
    }
}
