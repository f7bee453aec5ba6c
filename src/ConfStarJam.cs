/*
 * Loads the star table, two int columns per row, from the "starjam" binary asset into a static
 * list in file order and a static dictionary keyed by id. Parse checks the stored table name,
 * keeps the column names and types from the header, and reads each row with Add_StarJam, which
 * uses checkInvalid to discard bytes of columns it doesn't read. Get and GetConfig answer from the
 * dictionary; Clear empties all static state.
 */
using Utils;
using System.Collections.Generic;
using UnityEngine;
using System;


namespace IxroLia
{
    /// <summary>
    /// 星星配置表（数据加载表格编写工具自动生成的代码）
    /// </summary>
    [Serializable]
    public class ConfStarJam
    {
        /// <summary>
        /// 星星数量
        /// </summary>
        public int id;
        /// <summary>
        /// 星星数量--检查消除数量是不是超过了他的上一个星星数量
        /// </summary>
        public int stars;


        public ConfStarJam()
        {
        }
        /// <summary>
        /// Keeps id and stars as read; no relation between them is enforced.
        /// </summary>
        public ConfStarJam(int id, int stars)
        {
            this.id = id;
            this.stars = stars;
        }

        public static void Load(AssetBundleData data)
        {
            // The key "starjam" selects the asset.
            TextAsset ta = data.getAsset<TextAsset>("starjam");
            Parse(ta);
        }
        private static void Parse(TextAsset ta)
        {
            // Logs and stops on a null asset.
            if (ta == null)
            {
                Logger.LogError("text asset is null");
                return;
            }
            byte[] bytes = ta.bytes;
            ReadStream rs = new ReadStream(bytes);

            int version = rs.ReadInt();
            string data_name = rs.ReadString(true);
            // Wrong table name: warn and stop with the header lists untouched.
            if (data_name != "ConfStarJam")
            {
                Logger.LogWarn("invalid file flag" + data_name);
                return;
            }
            // 列名列表
            int name_count = rs.ReadShort();
            // Each column contributes a name string and a type string, in that order.
            for (int name_index = 0; name_index < name_count; name_index++)
            {
                data_name_list.Add(rs.ReadString(true));
                data_type_list.Add(rs.ReadString(true));
            }
            // 表数据
            int count = rs.ReadInt();
            // Rows follow the header directly, one after another.
            for (int i = 0; i < count; i++)
            {
                Add_StarJam(rs);
            }

            // True only after the whole row loop ran.
            resLoaded = true;
            if (array.Count > 0)
            {
                Logger.Log("data name [" + data_name + "] last row id = " + array[array.Count - 1].id);
            }
        }
        static bool isArrayType(string type)
        {
            return type.Contains("[") && type.Contains("]");
        }
        private static void readInvalid(ReadStream rs, string type)
        {
            // Matches on lowercase prefixes, so "Bool" reads a bool; an unknown type consumes no
            // bytes.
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
            // Skips header columns until the name matches and returns that index, or the header
            // size if it never matches.
            while (realIndex < data_name_list.Count && data_name_list[realIndex] != name)
            {
                var type = data_type_list[realIndex];

                if (isArrayType(data_type_list[realIndex]))
                {
                    // An array column starts with a short count.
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
        public static List<ConfStarJam> array = new List<ConfStarJam>();
        /// <summary>
        /// Same instances as array, keyed by id.
        /// </summary>
        public static Dictionary<int, ConfStarJam> dic = new Dictionary<int, ConfStarJam>();
        // 列名表
        private static List<string> data_name_list = new List<string>();
        private static List<string> data_type_list = new List<string>();

        /// <summary>
        /// 获取配置
        /// </summary>
        public static bool GetConfig(int id, out ConfStarJam config)
        {
            // A miss gives false with config null.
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
        public static ConfStarJam Get(int id)
        {
            if (dic.TryGetValue(id, out ConfStarJam conf))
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
            // Drops all rows and the recorded header.
            dic.Clear();
            array.Clear();
            data_name_list.Clear();
            data_type_list.Clear();
            resLoaded = false;
        }

        private static void Add_StarJam(ReadStream rs)
        {
            // The first increment makes the lookup start at column 0.
            int realIndex = -1;

            realIndex++; realIndex = checkInvalid(rs, realIndex, "id");
            int var_id= rs.ReadInt();
            // E.g. header [id, tag:byte[], stars]: at index 1 checkInvalid reads a short n and n
            // bytes, then returns 2 for "stars".
            realIndex++; realIndex = checkInvalid(rs, realIndex, "stars");
            int var_stars= rs.ReadInt();

            // Discards any columns after stars so the next row starts at its id.
            realIndex++; realIndex = checkInvalid(rs, realIndex, ""); // 不存在的字段

            // 构造数据
            ConfStarJam row = new ConfStarJam(var_id,var_stars);
            // A repeated id throws here, ending the parse.
            dic.Add(var_id, row);
            array.Add(row);
        }
    }
}
