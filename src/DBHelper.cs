/*
 * Wraps one encrypted SQLite connection per user and exposes table creation plus row insert,
 * update, delete and select for DBHandler types. The connection opens lazily through Inst, but
 * only once DBCache holds a valid user; until then every operation does nothing and counting calls
 * return 0. Queries build a TableQuery and return rows as DBHandler lists. GenSqlCode produces a
 * raw UPDATE statement for OnlyExcuteSql.
 */
namespace IxroLia
{
	using CodeStage.AntiCheat.ObscuredTypes;
	using System;
	using System.Collections.Generic;
	using UnityEngine;
	using System.Linq;
    using SqlCipher4Unity3D;

	public class DBHelper
	{
		/// <summary>
		/// Every access retries OpenDB while dbInited is false, so the database opens on the first
		/// access after a valid user is cached.
		/// </summary>
		public static DBHelper Inst
		{
			get
			{
				if (DBHelper.inst == null)
				{
					DBHelper.inst = new DBHelper();
				}
				if (!DBHelper.dbInited)
				{
					DBHelper.inst.OpenDB();
				}
				return DBHelper.inst;
			}
		}

		public void OpenDB()
		{
			if (DBHelper.dbInited)
			{
				return;
			}
			DBUser user = DBCache.Inst.user;
			if (user == null)
			{
				return;
			}
			if (!user.IsUserValid())
			{
				return;
			}
			// The flag is set before connecting, so a connection that throws is not retried until
			// CloseDB. In that case _connection stays null and the methods below do nothing.
			DBHelper.dbInited = true;
			try
			{
				// Each user id gets its own database file under the persistent data path.
				string text = Application.persistentDataPath + "/privenia_tap_db_" + user.UserId + ".db";
				this._connection = new SQLiteConnection(text, "YOUR_DB_PASSWORD", false);
				this._connection.Trace = true;
				Logger.Log("DataBase Connect:" + text);
			}
			catch (Exception ex)
			{
				Logger.LogError(ex.ToString());
			}
		}

		/// <summary>
		/// Clears the flag so the next Inst access reopens. The disposed connection is no longer
		/// referenced.
		/// </summary>
		public void CloseDB()
		{
			DBHelper.dbInited = false;
			if (this._connection != null)
			{
				this._connection.Dispose();
				this._connection = null;
			}
			Logger.Log("DataBase Closed");
		}

		public void DropTable(Type t)
		{
			if (this._connection != null)
			{
				this._connection.DropTable(t);
			}
		}

		public void DropTable<T>()
		{
			if (this._connection != null)
			{
				this._connection.DropTable(typeof(T));
			}
		}

		/// <summary>
		/// Drops every type listed in tableTypes.
		/// </summary>
		public void DropAllTable(bool close = false)
		{
			for (int i = 0; i < DBHelper.tableTypes.Count; i++)
			{
				this.DropTable(DBHelper.tableTypes[i]);
			}
		}

		public int DeleteTable<T>()
		{
			if (this._connection != null)
			{
				return this._connection.DeleteAll(typeof(T));
			}
			return 0;
		}

		public int CreateOrAlterTable<T>(SqlCipher4Unity3D.CreateFlags createFlags = 0)
		{
			if (this._connection != null)
			{
				return this._connection.CreateTable(typeof(T), createFlags);
			}
			return 0;
		}

		public int Insert(object obj)
		{
			if (this._connection != null)
			{
				return this._connection.Insert(obj, string.Empty, obj.GetType());
			}
			return 0;
		}

		public int Delete(object objectToDelete)
		{
			if (this._connection != null)
			{
				return this._connection.Delete(objectToDelete, objectToDelete.GetType());
			}
			return 0;
		}

		public int DeleteLessThan(object objectToDelete, long lessThanValue)
		{
			if (this._connection != null)
			{
				return this._connection.DeleteLessThan(objectToDelete, objectToDelete.GetType(), lessThanValue);
			}
			return 0;
		}

		/// <summary>
		/// Takes columns and WHERE conditions as name/value pairs, doubles any embedded quotes, and
		/// trims the trailing separators. For table tb_bag, colums amount,5,data,x and options id,3
		/// it yields UPDATE tb_bag SET amount =  "5" , data =  "x"  WHERE id='3' .
		/// </summary>
		public string GenSqlCode(string _tableNmae, object[] colums, params object[] options)
		{
			if (colums == null || colums.Length == 0 || colums.Length % 2 == 1)
			{
				Logger.LogError("colums Length has error!!!");
			}
			if (options == null || options.Length == 0 || options.Length % 2 == 1)
			{
				Logger.LogError("options Length has error!!!");
			}
			System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
			stringBuilder.Append("UPDATE ").Append(_tableNmae).Append(" SET ");
			for (int i = 0; i < colums.Length; i += 2)
			{
				stringBuilder.Append(colums[i]).Append(" =  \"").Append(colums[i + 1].ToString().Replace("\"", "\"\"")).Append("\" , ");
			}
			stringBuilder.Remove(stringBuilder.Length - 2, 2);
			stringBuilder.Append(" WHERE ");
			for (int j = 0; j < options.Length; j += 2)
			{
				stringBuilder.Append(options[j]).Append("='").Append(options[j + 1].ToString().Replace("'", "''")).Append("' AND ");
			}
			stringBuilder.Remove(stringBuilder.Length - 4, 4);
			return stringBuilder.ToString();
		}

		public void OnlyExcuteSql(string sql)
		{
			if (this._connection != null)
			{
				this._connection.Execute(sql, new object[0]);
			}
		}

		public int Update(object obj)
		{
			if (this._connection != null)
			{
				return this._connection.Update(obj, obj.GetType());
			}
			return 0;
		}

		private List<DBHandler> Select(TableQuery table)
		{
			List<DBHandler> result = table.GetEnumerator();
			return result;
		}

		public TableQuery Table<T>() where T : new()
		{
			Debug.Log("TableQuery<T> Table<T>() where T : new():" + typeof(T));
			return new TableQuery(this._connection, typeof(T));
		}

		/// <summary>
		/// Reads every row of T's table; SelectAllWithCondition adds raw WHERE text first.
		/// </summary>
		public List<DBHandler> SelectAll<T>() where T : new()
		{
			TableQuery table = this.Table<T>();
			return this.Select(table);
		}

		public List<DBHandler> SelectAllWithCondition<T>(string text) where T : new()
		{
			TableQuery tableQuery = this.Table<T>();
			tableQuery.AddWhereText(text);
			return this.Select(tableQuery);
		}

		/// <summary>
		/// Uses the Table attribute's name when present, else the class name; for example, DBItem
		/// gives tb_bag.
		/// </summary>
		public string GetTableName<T>()
		{
            Type type = typeof(T);
            SQLite.Attribute.TableAttribute tableAttribute = (SQLite.Attribute.TableAttribute)type.GetCustomAttributes(typeof(SQLite.Attribute.TableAttribute), true).FirstOrDefault();
			string text = (tableAttribute != null) ? tableAttribute.Name : type.Name;
			return text;
		}

		public void Invoke()
		{
		}

		private const string dbName_prefix = "privenia_tap_db_";

		private SqlCipher4Unity3D.SQLiteConnection _connection;

		/// <summary>
		/// The types that DropAllTable drops.
		/// </summary>
		public static List<Type> tableTypes = new List<Type>
		{
			typeof(DBItem),
			typeof(DBGameTask),
			typeof(DBLimitItem),
			typeof(DBNoChargeLive),
			typeof(DBStagePhaseAwardItem),
			typeof(ClientLevelInfo),
			typeof(DBGameLog),
		};

		private static DBHelper inst = null;

		public static bool dbInited = false;
	}
}
