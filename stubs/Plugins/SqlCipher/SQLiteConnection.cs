// Stand-in for SqlCipher4Unity3D (SQLiteConnection, TableMapping, SQLiteCommand): the calls the game makes, handed on to sqlite-net-pcl; the cipher password is accepted and not applied.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using SQLitePCL;
using Sqlite3 = SQLite.SQLite3;

namespace SqlCipher4Unity3D
{
    public enum CreateFlags
    {
        None = 0,
    }

    public class SQLiteConnection : IDisposable
    {
        static SQLiteConnection() { Batteries_V2.Init(); }

        readonly SQLite.SQLiteConnection _db;
        readonly Dictionary<Type, TableMapping> _mappings = new Dictionary<Type, TableMapping>();

        public SQLiteConnection(string databasePath, string password, bool storeDateTimeAsTicks = false)
        {
            _db = new SQLite.SQLiteConnection(databasePath, storeDateTimeAsTicks);
        }

        public bool Trace { get => _db.Trace; set => _db.Trace = value; }

        public TableMapping GetMapping(Type type)
        {
            if (!_mappings.TryGetValue(type, out var map))
                _mappings[type] = map = new TableMapping(type);
            return map;
        }

        // Creates the table, or adds the columns an existing one lacks. Returns 0 when created, 1 when migrated.
        public int CreateTable(Type type, CreateFlags createFlags = CreateFlags.None)
        {
            var map = GetMapping(type);
            var existing = _db.GetTableInfo(map.TableName).Select(c => c.Name).ToList();
            if (existing.Count == 0)
            {
                var cols = map.Columns.Select(c => Quote(c.Name) + " " + c.SqlType + (c.IsPK ? " primary key not null" : ""));
                _db.Execute("create table if not exists " + Quote(map.TableName) + "(" + string.Join(", ", cols) + ")");
                return 0;
            }
            foreach (var c in map.Columns.Where(c => !existing.Contains(c.Name, StringComparer.OrdinalIgnoreCase)))
                _db.Execute("alter table " + Quote(map.TableName) + " add column " + Quote(c.Name) + " " + c.SqlType);
            return 1;
        }

        public int DropTable(Type type) => _db.Execute("drop table if exists " + Quote(GetMapping(type).TableName));

        public int DeleteAll(Type type) => _db.Execute("delete from " + Quote(GetMapping(type).TableName));

        public int Insert(object obj, string extra, Type objType)
        {
            if (obj == null) return 0;
            var map = GetMapping(objType);
            var sql = "insert " + extra + " into " + Quote(map.TableName) + "(" + string.Join(",", map.Columns.Select(c => Quote(c.Name)))
                + ") values (" + string.Join(",", map.Columns.Select(c => "?")) + ")";
            return _db.Execute(sql, map.Columns.Select(c => c.GetValue(obj)).ToArray());
        }

        public int Update(object obj, Type objType)
        {
            if (obj == null) return 0;
            var map = GetMapping(objType);
            var pk = RequirePK(map);
            var cols = map.Columns.Where(c => !c.IsPK).ToList();
            if (cols.Count == 0) return 0;
            var sql = "update " + Quote(map.TableName) + " set " + string.Join(",", cols.Select(c => Quote(c.Name) + " = ?")) + " where " + Quote(pk.Name) + " = ?";
            return _db.Execute(sql, cols.Select(c => c.GetValue(obj)).Append(pk.GetValue(obj)).ToArray());
        }

        public int Delete(object obj, Type objType)
        {
            var map = GetMapping(objType);
            var pk = RequirePK(map);
            return _db.Execute("delete from " + Quote(map.TableName) + " where " + Quote(pk.Name) + " = ?", pk.GetValue(obj));
        }

        // Deletes the rows of obj's table whose primary key is below the value.
        public int DeleteLessThan(object obj, Type objType, long lessThan)
        {
            var map = GetMapping(objType);
            return _db.Execute("delete from " + Quote(map.TableName) + " where " + Quote(RequirePK(map).Name) + " < ?", lessThan);
        }

        // Without arguments the text may hold several statements separated by ';'; all run.
        public int Execute(string query, params object[] args)
        {
            if (args != null && args.Length > 0) return _db.Execute(query, args);
            int rc = raw.sqlite3_exec(_db.Handle, query);
            if (rc != raw.SQLITE_OK) throw SQLite.SQLiteException.New((SQLite.SQLite3.Result)rc, Sqlite3.GetErrmsg(_db.Handle));
            return raw.sqlite3_changes(_db.Handle);
        }

        public SQLiteCommand CreateCommand(string cmdText, params object[] args) => new SQLiteCommand(_db, cmdText, args);

        public void Dispose() => _db.Dispose();

        static TableMapping.Column RequirePK(TableMapping map) =>
            map.PK ?? throw new NotSupportedException("Cannot change " + map.TableName + ": it has no PK");

        internal static string Quote(string name) => "\"" + name.Replace("\"", "\"\"") + "\"";
    }

    public class TableMapping
    {
        public Type MappedType { get; }
        public string TableName { get; }
        public Column[] Columns { get; }
        public Column PK { get; }

        public TableMapping(Type type)
        {
            MappedType = type;
            var table = type.GetCustomAttribute<SQLite.Attribute.TableAttribute>(true);
            TableName = table != null && !string.IsNullOrEmpty(table.Name) ? table.Name : type.Name;
            // Every public read-write property becomes a column, with the property name as column
            // name; sqlite-net's Ignore and Column attributes have no effect here.
            Columns = type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0)
                .Select(p => new Column(p)).ToArray();
            PK = Columns.FirstOrDefault(c => c.IsPK);
        }

        public Column FindColumn(string name) => Columns.FirstOrDefault(c => string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase));

        public class Column
        {
            readonly PropertyInfo _prop;

            public string Name => _prop.Name;
            public Type ColumnType { get; }
            public bool IsPK { get; }

            internal Column(PropertyInfo prop)
            {
                _prop = prop;
                ColumnType = Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType;
                IsPK = prop.IsDefined(typeof(SQLite.Attribute.PrimaryKeyAttribute), true);
            }

            internal string SqlType =>
                ColumnType == typeof(string) ? "varchar" :
                ColumnType == typeof(long) ? "bigint" :
                ColumnType == typeof(float) || ColumnType == typeof(double) ? "float" :
                ColumnType == typeof(byte[]) ? "blob" : "integer";

            public void SetValue(object obj, object val) => _prop.SetValue(obj, val);

            public object GetValue(object obj) => _prop.GetValue(obj);

            // Reads result column i of the statement as this column's type.
            internal object Read(sqlite3_stmt stmt, int i)
            {
                if (Sqlite3.ColumnType(stmt, i) == Sqlite3.ColType.Null) return null;
                var t = ColumnType;
                if (t == typeof(string)) return Sqlite3.ColumnString(stmt, i);
                if (t == typeof(int)) return Sqlite3.ColumnInt(stmt, i);
                if (t == typeof(long)) return Sqlite3.ColumnInt64(stmt, i);
                if (t == typeof(bool)) return Sqlite3.ColumnInt(stmt, i) != 0;
                if (t == typeof(double)) return Sqlite3.ColumnDouble(stmt, i);
                if (t == typeof(float)) return (float)Sqlite3.ColumnDouble(stmt, i);
                if (t.IsEnum) return Enum.ToObject(t, Sqlite3.ColumnInt64(stmt, i));
                if (t == typeof(byte[])) return Sqlite3.ColumnByteArray(stmt, i);
                return Convert.ChangeType(Sqlite3.ColumnString(stmt, i), t);
            }
        }
    }

    public class SQLiteCommand
    {
        readonly SQLite.SQLiteConnection _db;
        readonly string _text;
        readonly object[] _args;

        internal SQLiteCommand(SQLite.SQLiteConnection db, string text, object[] args)
        {
            _db = db;
            _text = text;
            _args = args ?? new object[0];
        }

        // One dictionary per row: each result column that the mapping knows, with its value.
        public List<Dictionary<TableMapping.Column, object>> ExecuteQuery(TableMapping map)
        {
            var rows = new List<Dictionary<TableMapping.Column, object>>();
            var stmt = Sqlite3.Prepare2(_db.Handle, _text);
            try
            {
                for (int i = 0; i < _args.Length; i++) Bind(stmt, i + 1, _args[i]);
                var cols = new TableMapping.Column[Sqlite3.ColumnCount(stmt)];
                for (int i = 0; i < cols.Length; i++) cols[i] = map.FindColumn(Sqlite3.ColumnName16(stmt, i));
                Sqlite3.Result r;
                while ((r = Sqlite3.Step(stmt)) == Sqlite3.Result.Row)
                {
                    var row = new Dictionary<TableMapping.Column, object>();
                    for (int i = 0; i < cols.Length; i++)
                        if (cols[i] != null) row[cols[i]] = cols[i].Read(stmt, i);
                    rows.Add(row);
                }
                if (r != Sqlite3.Result.Done) throw SQLite.SQLiteException.New(r, Sqlite3.GetErrmsg(_db.Handle));
            }
            finally
            {
                Sqlite3.Finalize(stmt);
            }
            return rows;
        }

        static void Bind(sqlite3_stmt stmt, int i, object v)
        {
            switch (v)
            {
                case null: raw.sqlite3_bind_null(stmt, i); break;
                case string s: raw.sqlite3_bind_text(stmt, i, s); break;
                case bool b: raw.sqlite3_bind_int64(stmt, i, b ? 1 : 0); break;
                case float or double: raw.sqlite3_bind_double(stmt, i, Convert.ToDouble(v)); break;
                case byte[] bytes: raw.sqlite3_bind_blob(stmt, i, bytes); break;
                default: raw.sqlite3_bind_int64(stmt, i, Convert.ToInt64(v)); break;
            }
        }
    }
}
