/*
 * Loads the sound-type table from a binary text asset into two static lookups, a list in file
 * order and a dictionary keyed by id, and answers lookups by id. Load fetches the asset and hands
 * it to Parse, which checks the table name, records the column names and types from the header,
 * then builds one row per record through Add_SoundType. The recorded header lets checkInvalid skip
 * columns this class does not read, so each field is read from its own column. All state is static
 * and shared, and Clear must run before a second Load because Parse appends to the header lists.
 */
using Utils;
using System.Collections.Generic;
using UnityEngine;
using System;


namespace IxroLia
{
    /// <summary>
    /// 音效类型配置（数据加载表格编写工具自动生成的代码）
    /// </summary>
    [Serializable]
    public class ConfSoundType
    {
        /// <summary>
        /// 音效类型ID
        /// </summary>
        public int id;
        /// <summary>
        /// 音效名
        /// </summary>
        public string musicName;


        public ConfSoundType()
        {
        }
        /// <summary>
        /// Stores both column values exactly as the parser read them.
        /// </summary>
        public ConfSoundType(int id, string musicName)
        {
            this.id = id;
            this.musicName = musicName;
        }

        /// <summary>
        /// Reads the asset named "soundtype" and parses it into the static tables.
        /// </summary>
        public static void Load(AssetBundleData data)
        {
            TextAsset ta = data.getAsset<TextAsset>("soundtype");
            Parse(ta);
        }
        private static void Parse(TextAsset ta)
        {
            // A null asset logs an error and leaves the tables and resLoaded as they were.
            if (ta == null)
            {
                Logger.LogError("text asset is null");
                return;
            }
            byte[] bytes = ta.bytes;
            ReadStream rs = new ReadStream(bytes);

            int version = rs.ReadInt();
            string data_name = rs.ReadString(true);
            // The second header value must equal the class name; any other table is rejected
            // before the header lists are touched.
            if (data_name != "ConfSoundType")
            {
                Logger.LogWarn("invalid file flag" + data_name);
                return;
            }
            // 列名列表
            int name_count = rs.ReadShort();
            // Each header entry is a name string followed by a type string, so the two lists stay
            // index-aligned.
            for (int name_index = 0; name_index < name_count; name_index++)
            {
                data_name_list.Add(rs.ReadString(true));
                data_type_list.Add(rs.ReadString(true));
            }
            // 表数据
            int count = rs.ReadInt();
            // Rows follow with no separators, so each call must consume exactly one row's bytes or
            // every later row is misread.
            for (int i = 0; i < count; i++)
            {
                Add_SoundType(rs);
            }

            // Set only after every row is parsed; an early return or exception leaves it false.
            resLoaded = true;
            if (array.Count > 0)
            {
                Logger.Log("data name [" + data_name + "] last row id = " + array[array.Count - 1].id);
            }
        }
        /// <summary>
        /// A type counts as an array when it contains both brackets, e.g. "int[]".
        /// </summary>
        static bool isArrayType(string type)
        {
            return type.Contains("[") && type.Contains("]");
        }
        /// <summary>
        /// Reads and discards one value chosen by lowercase prefix, so "int[]" reads an int; an
        /// unrecognised type reads nothing.
        /// </summary>
        private static void readInvalid(ReadStream rs, string type)
        {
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
            // From realIndex, discards each header column whose name differs from name and returns
            // the index of the match, or the column count when none matches.
            while (realIndex < data_name_list.Count && data_name_list[realIndex] != name)
            {
                var type = data_type_list[realIndex];

                if (isArrayType(data_type_list[realIndex]))
                {
                    // Array columns carry a short element count followed by that many elements.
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
        public static List<ConfSoundType> array = new List<ConfSoundType>();
        /// <summary>
        /// Holds the same row objects as array, keyed by id.
        /// </summary>
        public static Dictionary<int, ConfSoundType> dic = new Dictionary<int, ConfSoundType>();
        // 列名表
        private static List<string> data_name_list = new List<string>();
        private static List<string> data_type_list = new List<string>();

        /// <summary>
        /// 获取配置
        /// </summary>
        public static bool GetConfig(int id, out ConfSoundType config)
        {
            // On a miss, config is null and false is returned.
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
        public static ConfSoundType Get(int id)
        {
            // Returns null for an unknown id, so callers must check.
            if (dic.TryGetValue(id, out ConfSoundType conf))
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
            // Empties both lookups and the header lists so the next Load starts from a fresh
            // header.
            dic.Clear();
            array.Clear();
            data_name_list.Clear();
            data_type_list.Clear();
            resLoaded = false;
        }

        private static void Add_SoundType(ReadStream rs)
        {
            // Starts at -1 so the first increment points at header column 0.
            int realIndex = -1;

            // Example: header [id:int, vol:float, musicName:string]; "id" matches at 0, then at 1
            // "vol" is skipped with ReadFloat and "musicName" matches at 2.
            realIndex++; realIndex = checkInvalid(rs, realIndex, "id");
            int var_id= rs.ReadInt();
            realIndex++; realIndex = checkInvalid(rs, realIndex, "musicName");
            string var_musicName= rs.ReadString(true);

            // Unless a column is named "", this skips any trailing columns after musicName,
            // leaving the stream at the next row.
            realIndex++; realIndex = checkInvalid(rs, realIndex, ""); // 不存在的字段

            // 构造数据
            ConfSoundType row = new ConfSoundType(var_id,var_musicName);
            // Dictionary.Add throws on a repeated id, which stops Parse before resLoaded is set.
            dic.Add(var_id, row);
            array.Add(row);
        }
    }
}
