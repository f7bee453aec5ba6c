/*
 * Static helpers that build SQL text for DBHelper: column-add statements, escaping of
 * double-quoted values, and table existence checks against sqlite_master.
 */
using SQLite.Attribute;
using System.Text;
using System.Collections.Generic;
using System;

namespace IxroLia
{
	public class DBUtils
	{
		public DBUtils()
		{
		}

		public static string AddTableColumn(string tableName, string filedName, string fieldType)
		{
			StringBuilder sb = new StringBuilder("ALTER TABLE ");
			sb.Append(tableName);
			sb.Append(" ADD ");
			sb.Append(filedName);
			sb.Append(" ");
			// A fieldType containing "String" becomes a TEXT column defaulting to '', anything
			// else INTEGER defaulting to 0; e.g. ("tb_x", "Name", "System.String") gives ALTER
			// TABLE tb_x ADD Name TEXT default '' .
			sb.Append(fieldType.Contains("String")?"TEXT default ''":"INTEGER default '0'");
			sb.Append(" ");
			string sql = sb.ToString();
			return sql;
		}

		/// <summary>
		/// 转义放在双引号中的条件值
		/// </summary>
		public static string EscapeSqlString(string value)
		{
			if (value == null) {
				return null;
			}
			// Doubles each double quote, e.g. a"b becomes a""b.
			return value.Replace("\"", "\"\"");
		}

		/// <summary> 查询表是否存在 
		/// 引申用法：1. string sql1 = "select name from sqlite_master where type='table';";
		/// 2. 此上的where语句可以方便的实现： 删除数据表/ 判定数据表是否存在/ 创建索引 等操作
		/// </summary>
		public static bool exist<T> () {
			if (!DBHelper.tableTypes.Contains (typeof(T))) {
				// Only logs; the lookup still runs for a type that is not registered.
				Logger.LogError ("没有注册此表，在DBHelper中注册");
			}
			string tableName = DBHelper.Inst.GetTableName<T>();
            List<DBHandler> list = DBHelper.Inst.SelectAllWithCondition<sqlite_master>("name == \"" + EscapeSqlString(tableName) + "\"");
            return !isEmpty (list);
		}

        public static bool isEmpty(List<DBHandler> list)
        {
			if (list == null || list.Count == 0) {
				UnityEngine.Debug.Log ("isEmpty true");
				return true;
			} else {
				UnityEngine.Debug.Log ("isEmpty false");
				return false;
			}
        }
	}
}
