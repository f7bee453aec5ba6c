/*
 * Parses the "stagestarworth" binary asset into static ConfStageStarWorth rows of five ints, kept
 * both as a list in file order and as a dictionary keyed by id. Parse validates the table name,
 * stores the header's column names and types, then reads each row field by field through
 * Add_StageStarWorth, using checkInvalid to step over columns the class doesn't read. Get and
 * GetConfig read the dictionary directly, and Clear resets every static before a reload.
 */
using Utils;
using System.Collections.Generic;
using UnityEngine;
using System;


namespace IxroLia
{
    /// <summary>
    /// 关卡星星价值表
    /// </summary>
    [Serializable]
    public class ConfStageStarWorth
    {
        /// <summary>
        /// 主建Id
        /// </summary>
        public int id;
        /// <summary>
        /// 最小关卡
        /// </summary>
        public int minStage;
        /// <summary>
        /// 最大关卡
        /// </summary>
        public int maxStage;
        /// <summary>
        /// 星星价值
        /// </summary>
        public int starWorth;
        /// <summary>
        /// 补偿钻石
        /// </summary>
        public int adadddiamond;


        public ConfStageStarWorth()
        {
        }
        /// <summary>
        /// Fills the five fields in column order; minStage and maxStage are not compared here.
        /// </summary>
        public ConfStageStarWorth(int id, int minStage, int maxStage, int starWorth, int adadddiamond)
        {
            this.id = id;
            this.minStage = minStage;
            this.maxStage = maxStage;
            this.starWorth = starWorth;
            this.adadddiamond = adadddiamond;
        }

        public static void Load(AssetBundleData data)
        {
            // Loads by the key "stagestarworth".
            TextAsset ta = data.getAsset<TextAsset>("stagestarworth");
            Parse(ta);
        }
        private static void Parse(TextAsset ta)
        {
            // Returns without parsing when the asset is null.
            if (ta == null)
            {
                Logger.LogError("text asset is null");
                return;
            }
            byte[] bytes = ta.bytes;
            ReadStream rs = new ReadStream(bytes);

            int version = rs.ReadInt();
            string data_name = rs.ReadString(true);
            // The header's table name must match exactly, case included.
            if (data_name != "ConfStageStarWorth")
            {
                Logger.LogWarn("invalid file flag" + data_name);
                return;
            }
            // 列名列表
            int name_count = rs.ReadShort();
            // Reads name/type pairs into the two header lists.
            for (int name_index = 0; name_index < name_count; name_index++)
            {
                data_name_list.Add(rs.ReadString(true));
                data_type_list.Add(rs.ReadString(true));
            }
            // 表数据
            int count = rs.ReadInt();
            // Each iteration parses one row and adds it to both collections.
            for (int i = 0; i < count; i++)
            {
                Add_StageStarWorth(rs);
            }

            resLoaded = true;
            if (array.Count > 0)
            {
                Logger.Log("data name [" + data_name + "] last row id = " + array[array.Count - 1].id);
            }
        }
        static bool isArrayType(string type)
        {
            // Bracket test that checkInvalid uses to decide whether a count precedes the values.
            return type.Contains("[") && type.Contains("]");
        }
        private static void readInvalid(ReadStream rs, string type)
        {
            // Consumes one value whose reader is chosen by the type's lowercase prefix: "double"
            // reads a double, "Long[]" a long, anything else nothing.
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
            // Returns the header index of name after discarding every column before it, or the
            // header length if it never appears.
            while (realIndex < data_name_list.Count && data_name_list[realIndex] != name)
            {
                var type = data_type_list[realIndex];

                if (isArrayType(data_type_list[realIndex]))
                {
                    // A short element count precedes an array column's values.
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
        public static List<ConfStageStarWorth> array = new List<ConfStageStarWorth>();
        /// <summary>
        /// Shares its rows with array, indexed by id instead of position.
        /// </summary>
        public static Dictionary<int, ConfStageStarWorth> dic = new Dictionary<int, ConfStageStarWorth>();
        // 列名表
        private static List<string> data_name_list = new List<string>();
        private static List<string> data_type_list = new List<string>();

        /// <summary>
        /// 获取配置
        /// </summary>
        public static bool GetConfig(int id, out ConfStageStarWorth config)
        {
            // Returns false and a null config for an unknown id.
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
        public static ConfStageStarWorth Get(int id)
        {
            // null marks an absent id.
            if (dic.TryGetValue(id, out ConfStageStarWorth conf))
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
            // Resets the tables and header so another Parse starts from scratch.
            dic.Clear();
            array.Clear();
            data_name_list.Clear();
            data_type_list.Clear();
            resLoaded = false;
        }

        private static void Add_StageStarWorth(ReadStream rs)
        {
            // So that the first increment lands on header index 0.
            int realIndex = -1;

            realIndex++; realIndex = checkInvalid(rs, realIndex, "id");
            int var_id= rs.ReadInt();
            // If the header holds exactly [id, minStage, maxStage, starWorth, adadddiamond], every
            // call returns at once and no bytes are skipped.
            realIndex++; realIndex = checkInvalid(rs, realIndex, "minStage");
            int var_minStage= rs.ReadInt();
            realIndex++; realIndex = checkInvalid(rs, realIndex, "maxStage");
            int var_maxStage= rs.ReadInt();
            realIndex++; realIndex = checkInvalid(rs, realIndex, "starWorth");
            int var_starWorth= rs.ReadInt();
            realIndex++; realIndex = checkInvalid(rs, realIndex, "adadddiamond");
            int var_adadddiamond= rs.ReadInt();

            // Unless a column is named "", any columns past adadddiamond are read off here.
            realIndex++; realIndex = checkInvalid(rs, realIndex, ""); // 不存在的字段

            // 构造数据
            ConfStageStarWorth row = new ConfStageStarWorth(var_id,var_minStage,var_maxStage,var_starWorth,var_adadddiamond);
            // Throws on a repeated id; earlier rows remain in both collections.
            dic.Add(var_id, row);
            array.Add(row);
        }
    }
}
