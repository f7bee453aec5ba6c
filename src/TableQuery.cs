/*
 * Reads every row of one mapped table into DBHandler objects. GenerateCommand builds a select of
 * all columns from the quoted table name with an optional where clause. CreateObj makes one
 * instance of the mapped type per row and sets each column on it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SqlCipher4Unity3D;

namespace IxroLia
{
    public class TableQuery
    {
        public TableQuery(SQLiteConnection conn, Type type)
        {
            Connection = conn;
            IType = type;
            Table = Connection.GetMapping(type);
        }


        public SQLiteConnection Connection { get; private set; }

        public TableMapping Table { get; private set; }

        public Type IType { get; private set; }

        private bool _deferred;

        private string _whereText;

        public List<DBHandler> GetEnumerator()
        {
            SQLiteCommand cmd = GenerateCommand("*");

            return CreateObj(cmd, Table);
        }

        public List<DBHandler> CreateObj(SQLiteCommand cmd, TableMapping map)
        {
            IEnumerator giter = cmd.ExecuteQuery(map).GetEnumerator();

            List<DBHandler> l = new List<DBHandler>();
            
            while (giter.MoveNext())
            {
                // Activator needs a public parameterless constructor on the mapped type, and the
                // type must derive from DBHandler, or the cast below throws.
                object obj = Activator.CreateInstance(map.MappedType);

                // Each row arrives as a dictionary from column to value.
                Dictionary<TableMapping.Column, object> cdd = (Dictionary<TableMapping.Column, object>)giter.Current;

                foreach (KeyValuePair<TableMapping.Column, object> p in cdd)
                {
                    p.Key.SetValue(obj, p.Value);
				}
				
                l.Add((DBHandler)obj);
            }

            return l;
        }

        public void AddWhereText(string text)
        {
            // Replaces any earlier clause rather than adding to it; the text goes into the SQL as
            // written. Example: "id = 3" on table T gives select * from "T" where id = 3.
            _whereText = text;
        }

        private SQLiteCommand GenerateCommand(string selectionList)
        {
            string s = "select " + selectionList + " from " + "\"" + Table.TableName + "\"";
            List<object> objs = new List<object>();

            if (_whereText != null)
            {
                s = s + " where " + _whereText;
            }

            return Connection.CreateCommand(s, objs.ToArray());
        }
    }
}
