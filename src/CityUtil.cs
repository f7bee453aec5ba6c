/*
 * Builds name-to-id and id-to-name tables for the provinces in ConfProvince.array and the cities
 * in ConfCity.array, along with a province list and a province-to-cities map, once from the static
 * constructor. GetId and GetName read the shared dictionaries and return -1 or an empty string on
 * a miss. GetLocalCity runs a coroutine that fetches LOCAL_CITY_URL, cuts the city and province
 * values out of the reply text, and then sets LocalCity, LocalProvince and isLocalGet.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace IxroLia
{

    public static class CityUtil
    {

        private static Dictionary<string, int> toIdDict = new Dictionary<string, int>();
        private static Dictionary<int, string> toNameDict = new Dictionary<int, string>();
        private static List<string> procinceList = new List<string>();
        private static Dictionary<string, List<string>> procinceToCitysDict = new Dictionary<string, List<string>>();

        public readonly static string LOCAL_CITY_URL = "http://api.map.baidu.com/location/ip?ak=YOUR_BAIDU_AK&coor=bd09ll";//远程读取的地址：百度地图提供的是可免费调用的API

        /// <summary>
        /// Set true once the request finishes, with or without an error, so it marks completion
        /// rather than a found location.
        /// </summary>
        public static bool isLocalGet = false;
        static CityUtil()
        {
            LoadAllCity();
        }

        public static int GetId(string value)
        {
            // TryGetValue writes the default 0 on a miss, so -1 is set again afterwards.
            int result = -1;
            if (!toIdDict.TryGetValue(value, out result))
            {
                result = -1;
            }
            return result;
        }

        public static string GetName(int value)
        {
            string result = string.Empty;
            if (!toNameDict.TryGetValue(value, out result))
            {
                result = string.Empty;
            }
            return result;
        }

        public static List<string> ProvinceList
        {
            get
            {
                return CityUtil.procinceList;
            }
        }

        public static Dictionary<string, List<string>> ProvinceToCitysDict
        {
            get
            {
                return CityUtil.procinceToCitysDict;
            }
        }

        public static string LocalProvince
        {
            get;
            set;
        }

        public static string LocalCity
        {
            get;
            set;
        }

        public static void LoadAllCity()
        {
            // Provinces and cities share toIdDict and toNameDict, and Dictionary.Add throws on a
            // repeated key, so every name and every id must be unique across both tables.
            foreach (ConfProvince item in ConfProvince.array)
            {
                CityUtil.procinceList.Add(item.name);
                CityUtil.toIdDict.Add(item.name, item.id);
                CityUtil.toNameDict.Add(item.id, item.name);
            }

            int index = 0;
            // Walks both arrays in order to assign cities to provinces: the index moves to the
            // next province when a city id is greater than that next province's id. With province
            // ids 10 and 20, city 15 goes to province 10 and city 25 moves on to province 20. The
            // index rises by at most one per city, and once it reaches the last province every
            // remaining city goes there, so both arrays must be sorted by id.
            foreach (ConfCity item in ConfCity.array)
            {
                if (index < ConfProvince.array.Count - 1)
                {
                    int tmp = ConfProvince.array[index + 1].id;

                    if (item.id > tmp)
                    {
                        index++;
                    }

                    string pName = ConfProvince.array[index].name;
                    string cName = item.name;
                    AddP2C(pName, cName);

                }
                else
                {
                    string pName = ConfProvince.array[index].name;
                    string cName = item.name;
                    AddP2C(pName, cName);
                }

                toIdDict.Add(item.name, item.id);
                toNameDict.Add(item.id, item.name);
            }
        }

        private static void AddP2C(string pName, string cName)
        {
            // The city list is created with a province's first city.
            if (procinceToCitysDict.ContainsKey(pName))
            {
                procinceToCitysDict[pName].Add(cName);
            }
            else
            {
                procinceToCitysDict[pName] = new List<string>();
                procinceToCitysDict[pName].Add(cName);
            }
        }

        /// <summary>
        /// 获取地理位置调用
        /// </summary>
        public static void GetLocalCity()
        {
            TaskManager.Instance.CreateTask(LocalCityRequest());
        }

        //利用WWW类型读取远程地址
        static IEnumerator LocalCityRequest()
        {

            WWW www = new WWW(LOCAL_CITY_URL);
            yield return www;

            // On an error, the previous LocalCity and LocalProvince stay unchanged.
            if (string.IsNullOrEmpty(www.error))
            {
                CityUtil.LocalCity = FindProvinceAndCity("city",www.text);
                CityUtil.LocalProvince = FindProvinceAndCity("province", www.text);
            }
            isLocalGet = true;
        }

        //截取字符串
        private static string FindProvinceAndCity(string target, string value)
        {
            //找到所需键之后的值
            string key = "\"" + target + "\"";
            // Skips the quoted key plus two characters (colon and opening quote) to reach the
            // value. A missing key gives an empty result.
            int found = value.IndexOf(key);
            if (found < 0)
            {
                return string.Empty;
            }
            int begin = found + key.Length + 2;
            string result = string.Empty;
            // Collects characters up to the next quote or the end of the text, so an unclosed
            // value runs to the end.
            for (int i = begin; i < value.Length; i++)
            {
                if (value[i] == '"')
                {
                    break;
                }
                result += value[i];
            }

            return UnicodeToString(result);
        }

        public static string UnicodeToString(string str)
        {
            string outStr = "";
            if (!string.IsNullOrEmpty(str))
            {
                string[] strlist = str.Replace("\\", "").Split('u');
                for (int i = 1; i < strlist.Length; i++)
                {
                    //将unicode字符转为10进制整数，然后转为char中文字符  
                    outStr += (char)int.Parse(strlist[i], System.Globalization.NumberStyles.HexNumber);
                }
            }
            return outStr;
        }
    }
}
