/*
 * Loads the activity table from an asset bundle into a list and a dictionary keyed by id. The file
 * starts with an int version and a flag string that must equal the class name, followed by a
 * column header of name and type strings and an int row count. Each row's id, type, level, week,
 * startTime, keeptime, duration and desc are found by column name, and other columns are read and
 * discarded according to their declared types, so the column order in the file can differ from the
 * field order here as long as the named columns come in this order. Rows are only ever added, so
 * Clear has to run before loading again, or a repeated id makes Dictionary.Add throw.
 */
using IxroLia;
using System.Collections.Generic;
using System;

namespace IxroLia
{
[Serializable]
public class ConfActivity
{
	public int id;
	public int type;
	public int level;
	public int week;
	public string startTime;
	public int keeptime;
	public int duration;
	public string desc;

	public ConfActivity() {}
	
	public  ConfActivity(int id, int type, int level, int week, string startTime, int keeptime, int duration, string desc)
	{
		this.id = id;
		this.type = type;
		this.level = level;
		this.week = week;
		this.startTime = startTime;
		this.keeptime = keeptime;
		this.duration = duration;
		this.desc = desc;
	}

    public static void Load(AssetBundleData data)
    {
        UnityEngine.TextAsset resource = data.getAsset<UnityEngine.TextAsset>("activity");
        Parse(resource);
    }

	/// <summary>
	/// Becomes true only after a parse reaches its end; Clear sets it back to false.
	/// </summary>
	public static bool resLoaded = false;
    public static List<ConfActivity> array = new List<ConfActivity>();
    public static Dictionary<int, ConfActivity> dic = new Dictionary<int, ConfActivity>();
    private static List<string> data_name_list = new List<string>();
    private static List<string> data_type_list = new List<string>();

	private static void Parse(UnityEngine.TextAsset ta)
	{
		if (ta == null)
		{
			Logger.LogError("text asset is null");
			return;
		}
		byte[] bytes = ta.bytes;
        Utils.ReadStream rs = new Utils.ReadStream(bytes);
        // Read only to move the stream past it.
        int version = rs.ReadInt();
		string command = rs.ReadString(true);
        // When the flag does not match, nothing is parsed and the lists and dictionary keep their
        // earlier content.
        if (command != "ConfActivity")
		{
			Logger.LogWarn("invalid file flag" + command);
			return;
		}
        data_name_list.Clear();
        data_type_list.Clear();
        // The name and type lists are rebuilt for each file, and every row is decoded against
        // them.
        short columnCount = rs.ReadShort();
        for(int i = 0; i < columnCount; i++)
        {
            data_name_list.Add(rs.ReadString(true));
            data_type_list.Add(rs.ReadString(true));
        }
        int rowCount = rs.ReadInt();
		for(int i = 0; i < rowCount; i++)
		{
       		Add_Activity(rs);
		}
		resLoaded = true;
        if (array.Count > 0)
        {
            Logger.Log("data name [" + command + "] last row id = " + array[array.Count - 1].id);
        }
	}

    /// <summary>
    /// An array type is any type string that contains both "[" and "]".
    /// </summary>
    private static bool isArrayType(string type)
    {
        return type.Contains("[") && type.Contains("]");
    }

    /// <summary>
    /// The lower-case prefix decides what is read, so "String[]" reads one string; an unknown type
    /// consumes no bytes.
    /// </summary>
    private static void readInvalid(Utils.ReadStream rs, string type)
    {
        if (type.ToLower().StartsWith("bool"))
        {
            rs.ReadBool();
        }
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

    /// <summary>
    /// Moves forward past each column whose name differs from name, reading and dropping its value,
    /// or its short length and that many values when the column is an array. Returns the index of
    /// the named column, or the column count when no column has that name.
    /// </summary>
    private static int checkInvalid(Utils.ReadStream rs, int realIndex, string name)
    {
        while (realIndex < data_name_list.Count && data_name_list[realIndex] != name)
        {
            string type = data_type_list[realIndex];
            if (isArrayType(data_type_list[realIndex]))
            {
                short len = rs.ReadShort();
                for (int i = 0; i < len; i++)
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


    /// <summary>
    /// On a miss the out value is null and the method returns false.
    /// </summary>
    public static bool GetConfig(int id, out ConfActivity config)
    {
        if (dic.TryGetValue(id, out config))
        {
            return true;
        }
        return false;
    }

   /// <summary>
   /// Returns null when no activity has this id.
   /// </summary>
   public static ConfActivity Get(int id)
	{
		ConfActivity config;
		if (dic.TryGetValue(id, out config))
		{
			return config;
		}
		return null;
	}



    public static void Clear()
    {
        dic.Clear();
        array.Clear();
		resLoaded = false;
    }



    private static void Add_Activity(Utils.ReadStream rs)
    {
        int realIndex = 0;

		realIndex = checkInvalid(rs, realIndex, "id");
		int id = rs.ReadInt();
		realIndex++;

		realIndex = checkInvalid(rs, realIndex, "type");
		int type = rs.ReadInt();
		realIndex++;

		realIndex = checkInvalid(rs, realIndex, "level");
		int level = rs.ReadInt();
		realIndex++;

		realIndex = checkInvalid(rs, realIndex, "week");
		int week = rs.ReadInt();
		realIndex++;

		// startTime is kept as the raw string from the table, without parsing.
		realIndex = checkInvalid(rs, realIndex, "startTime");
		string startTime = rs.ReadString(true);
		realIndex++;

		realIndex = checkInvalid(rs, realIndex, "keeptime");
		int keeptime = rs.ReadInt();
		realIndex++;

		realIndex = checkInvalid(rs, realIndex, "duration");
		int duration = rs.ReadInt();
		realIndex++;

		realIndex = checkInvalid(rs, realIndex, "desc");
		string desc = rs.ReadString(true);
		realIndex++;

        realIndex = checkInvalid(rs, realIndex, "");

        ConfActivity conf = new ConfActivity(id, type, level, week, startTime, keeptime, duration, desc);
        // The same instance goes into both the dictionary and the list, so the list keeps the file
        // order and the dictionary gives lookup by id.
        dic.Add(id, conf);
        array.Add(conf);
    }

}
}
