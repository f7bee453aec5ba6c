/*
 * Loads the actreward table from an asset bundle into a list and an id-keyed dictionary. The
 * binary layout is an int version, a flag string that must equal the class name, a short column
 * count with a name string and a type string for each column, an int row count, and then the rows.
 * Each row reads id, type, Num and desc by column name and skips any columns between them by their
 * declared types, so the table can carry extra columns. Parse only appends, so Clear must run
 * before a reload, because a repeated id makes Dictionary.Add throw.
 */
using IxroLia;
using System.Collections.Generic;
using System;

namespace IxroLia
{
[Serializable]
public class ConfActReward
{
	public int id;
	public int type;
	public int Num;
	public string desc;

	public ConfActReward() {}
	
	public  ConfActReward(int id, int type, int Num, string desc)
	{
		this.id = id;
		this.type = type;
		this.Num = Num;
		this.desc = desc;
	}

    public static void Load(AssetBundleData data)
    {
        UnityEngine.TextAsset resource = data.getAsset<UnityEngine.TextAsset>("actreward");
        Parse(resource);
    }

	public static bool resLoaded = false;
    public static List<ConfActReward> array = new List<ConfActReward>();
    public static Dictionary<int, ConfActReward> dic = new Dictionary<int, ConfActReward>();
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
        // The version is read only to move the stream past it.
        int version = rs.ReadInt();
		string command = rs.ReadString(true);
        // On a wrong flag the method logs and returns, and resLoaded keeps its old value.
        if (command != "ConfActReward")
		{
			Logger.LogWarn("invalid file flag" + command);
			return;
		}
        data_name_list.Clear();
        data_type_list.Clear();
        short columnCount = rs.ReadShort();
        for(int i = 0; i < columnCount; i++)
        {
            data_name_list.Add(rs.ReadString(true));
            data_type_list.Add(rs.ReadString(true));
        }
        int rowCount = rs.ReadInt();
		for(int i = 0; i < rowCount; i++)
		{
       		Add_ActReward(rs);
		}
		resLoaded = true;
        if (array.Count > 0)
        {
            Logger.Log("data name [" + command + "] last row id = " + array[array.Count - 1].id);
        }
	}

    /// <summary>
    /// A type counts as an array when it contains both brackets, as in "int[]".
    /// </summary>
    private static bool isArrayType(string type)
    {
        return type.Contains("[") && type.Contains("]");
    }

    /// <summary>
    /// Reads one value and discards it. The type is matched by lower-case prefix, so "Int[]" reads
    /// an int, and a type that matches no prefix reads nothing.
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
    /// Skips columns from realIndex up to the one called name and returns that column's index; an
    /// array column is read as a short length followed by that many values. Example: with columns
    /// id, extra (int[]) and type, the search for type starts at 1, skips a length and that many
    /// ints, and returns 2.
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
    /// Returns false, with config left null, when the id is not present.
    /// </summary>
    public static bool GetConfig(int id, out ConfActReward config)
    {
        if (dic.TryGetValue(id, out config))
        {
            return true;
        }
        return false;
    }

   public static ConfActReward Get(int id)
	{
		ConfActReward config;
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



    private static void Add_ActReward(Utils.ReadStream rs)
    {
        int realIndex = 0;

		// Each checkInvalid leaves the stream at the named column, and the increment afterwards
		// steps past the field that was just read.
		realIndex = checkInvalid(rs, realIndex, "id");
		int id = rs.ReadInt();
		realIndex++;

		realIndex = checkInvalid(rs, realIndex, "type");
		int type = rs.ReadInt();
		realIndex++;

		realIndex = checkInvalid(rs, realIndex, "Num");
		int Num = rs.ReadInt();
		realIndex++;

		realIndex = checkInvalid(rs, realIndex, "desc");
		string desc = rs.ReadString(true);
		realIndex++;

        realIndex = checkInvalid(rs, realIndex, "");

        ConfActReward conf = new ConfActReward(id, type, Num, desc);
        dic.Add(id, conf);
        array.Add(conf);
    }

}
}
