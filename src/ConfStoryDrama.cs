/*
 * Reads the story script table from the "storydrama" binary asset into static rows, listed in file
 * order and indexed by id. Parse accepts only a file whose header names the table ConfStoryDrama,
 * records the column names and types, and has Add_StoryDrama read each row's twelve fields in
 * order. checkInvalid lines each field up with the header and throws away the bytes of columns
 * this class skips. The ampersand-separated fields are stored as raw strings; nothing here splits
 * them. Clear resets all static state between loads.
 */
using Utils;
using System.Collections.Generic;
using UnityEngine;
using System;


namespace IxroLia
{
    /// <summary>
    /// 剧本表（数据加载表格编写工具自动生成的代码,有修改需要格式化）
    /// </summary>
    [Serializable]
    public class ConfStoryDrama
    {
        /// <summary>
        /// 剧情ID--不同的剧情都是不同的ID 主键
        /// </summary>
        public int id;
        /// <summary>
        /// 剧情组ID--不同的剧情可以分组  相同的Code代表是同一组
        /// </summary>
        public int groupID;
        /// <summary>
        /// 生效开始关卡--0代表一开始就生效
        /// </summary>
        public int beforeLevel;
        /// <summary>
        /// 生效结束关卡；0代表永久生效
        /// </summary>
        public int afterLevel;
        /// <summary>
        /// 是否能跳过不显示剧情1能 0不能
        /// </summary>
        public int skip;
        /// <summary>
        /// 对话位置
        /// 0--左
        /// 1--右
        /// </summary>
        public int position;
        /// <summary>
        /// 需要加载的资源
        /// 用&分隔
        /// red01&red04
        /// </summary>
        public string resources;
        /// <summary>
        /// 角色Y轴值
        /// 用&分隔
        /// </summary>
        public string roleYRot;
        /// <summary>
        /// 角色scale
        /// 用&分隔
        /// </summary>
        public string role0Scale;
        /// <summary>
        /// 角色scale
        /// 用&分隔
        /// </summary>
        public string role1Scale;
        /// <summary>
        /// 剧情Name--对应语言配置表ID
        /// </summary>
        public int StoryName;
        /// <summary>
        /// 剧情对话--对应语言配置表ID
        /// </summary>
        public int StoryText;


        public ConfStoryDrama()
        {
        }
        /// <summary>
        /// Takes the twelve values in column order; int flags such as skip and position are stored
        /// without range checks.
        /// </summary>
        public ConfStoryDrama(int id, int groupID, int beforeLevel, int afterLevel, int skip, int position, string resources, string roleYRot, string role0Scale, string role1Scale, int StoryName, int StoryText)
        {
            this.id = id;
            this.groupID = groupID;
            this.beforeLevel = beforeLevel;
            this.afterLevel = afterLevel;
            this.skip = skip;
            this.position = position;
            this.resources = resources;
            this.roleYRot = roleYRot;
            this.role0Scale = role0Scale;
            this.role1Scale = role1Scale;
            this.StoryName = StoryName;
            this.StoryText = StoryText;
        }

        public static void Load(AssetBundleData data)
        {
            // The asset key is "storydrama".
            TextAsset ta = data.getAsset<TextAsset>("storydrama");
            Parse(ta);
        }
        private static void Parse(TextAsset ta)
        {
            // A null asset only logs an error.
            if (ta == null)
            {
                Logger.LogError("text asset is null");
                return;
            }
            byte[] bytes = ta.bytes;
            ReadStream rs = new ReadStream(bytes);

            int version = rs.ReadInt();
            string data_name = rs.ReadString(true);
            // Any other table name ends the parse with a warning.
            if (data_name != "ConfStoryDrama")
            {
                Logger.LogWarn("invalid file flag" + data_name);
                return;
            }
            // 列名列表
            int name_count = rs.ReadShort();
            // Header entries come as name then type, appended to the parallel lists.
            for (int name_index = 0; name_index < name_count; name_index++)
            {
                data_name_list.Add(rs.ReadString(true));
                data_type_list.Add(rs.ReadString(true));
            }
            // 表数据
            int count = rs.ReadInt();
            // Each row is read sequentially from the same stream.
            for (int i = 0; i < count; i++)
            {
                Add_StoryDrama(rs);
            }

            // Marks the table loaded after the last row.
            resLoaded = true;
            // Logs the final row's id when there is at least one row.
            if (array.Count > 0)
            {
                Logger.Log("data name [" + data_name + "] last row id = " + array[array.Count - 1].id);
            }
        }
        static bool isArrayType(string type)
        {
            // An array type string contains both brackets.
            return type.Contains("[") && type.Contains("]");
        }
        private static void readInvalid(ReadStream rs, string type)
        {
            // Chooses the reader by lowercase type prefix, so "string[]" reads one string per
            // call, and an unknown type reads nothing.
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
            // Moves from realIndex to the header column named name, discarding every column on the
            // way, and returns its index or the header length.
            while (realIndex < data_name_list.Count && data_name_list[realIndex] != name)
            {
                var type = data_type_list[realIndex];

                if (isArrayType(data_type_list[realIndex]))
                {
                    // Array columns hold a short count, then that many elements.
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
        public static List<ConfStoryDrama> array = new List<ConfStoryDrama>();
        /// <summary>
        /// Rows keyed by id, shared with array.
        /// </summary>
        public static Dictionary<int, ConfStoryDrama> dic = new Dictionary<int, ConfStoryDrama>();
        // 列名表
        private static List<string> data_name_list = new List<string>();
        /// <summary>
        /// Type strings matching data_name_list by index.
        /// </summary>
        private static List<string> data_type_list = new List<string>();

        /// <summary>
        /// 获取配置
        /// </summary>
        public static bool GetConfig(int id, out ConfStoryDrama config)
        {
            // config is null whenever false is returned.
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
        public static ConfStoryDrama Get(int id)
        {
            // Unknown ids return null.
            if (dic.TryGetValue(id, out ConfStoryDrama conf))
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
            // Clears rows and header together; a second Load without this would append the header
            // again.
            dic.Clear();
            array.Clear();
            data_name_list.Clear();
            data_type_list.Clear();
            resLoaded = false;
        }

        private static void Add_StoryDrama(ReadStream rs)
        {
            // Start one column before the header's first.
            int realIndex = -1;

            realIndex++; realIndex = checkInvalid(rs, realIndex, "id");
            int var_id= rs.ReadInt();
            realIndex++; realIndex = checkInvalid(rs, realIndex, "groupID");
            int var_groupID= rs.ReadInt();
            realIndex++; realIndex = checkInvalid(rs, realIndex, "beforeLevel");
            int var_beforeLevel= rs.ReadInt();
            realIndex++; realIndex = checkInvalid(rs, realIndex, "afterLevel");
            int var_afterLevel= rs.ReadInt();
            realIndex++; realIndex = checkInvalid(rs, realIndex, "skip");
            int var_skip= rs.ReadInt();
            realIndex++; realIndex = checkInvalid(rs, realIndex, "position");
            int var_position= rs.ReadInt();
            // Header types matter only for skipped columns: resources is always read as a string,
            // whatever type its header entry gives.
            realIndex++; realIndex = checkInvalid(rs, realIndex, "resources");
            string var_resources= rs.ReadString(true);
            realIndex++; realIndex = checkInvalid(rs, realIndex, "roleYRot");
            string var_roleYRot= rs.ReadString(true);
            realIndex++; realIndex = checkInvalid(rs, realIndex, "role0Scale");
            string var_role0Scale= rs.ReadString(true);
            realIndex++; realIndex = checkInvalid(rs, realIndex, "role1Scale");
            string var_role1Scale= rs.ReadString(true);
            // Any extra header column between role1Scale and StoryName is discarded by this call
            // before the int is read.
            realIndex++; realIndex = checkInvalid(rs, realIndex, "StoryName");
            int var_StoryName= rs.ReadInt();
            realIndex++; realIndex = checkInvalid(rs, realIndex, "StoryText");
            int var_StoryText= rs.ReadInt();

            // Unless a column is named "", this discards any trailing columns after StoryText so
            // the next row starts aligned.
            realIndex++; realIndex = checkInvalid(rs, realIndex, ""); // 不存在的字段

            // 构造数据
            ConfStoryDrama row = new ConfStoryDrama(var_id,var_groupID,var_beforeLevel,var_afterLevel,var_skip,var_position,var_resources,var_roleYRot,var_role0Scale,var_role1Scale,var_StoryName,var_StoryText);
            // Dictionary.Add rejects a repeated id with an exception.
            dic.Add(var_id, row);
            // Appends in file order, matching the row logged by Parse.
            array.Add(row);
        }
    }
}
