/*
 * Maps rows of SQLite's sqlite_master schema table through TableAttribute. Each row exposes its
 * type, name, table name, root page and text as settable properties.
 */
using UnityEngine;

using SQLite.Attribute;

namespace IxroLia
{
    [TableAttribute("sqlite_master")]
    public class sqlite_master : DBHandler
    {
        public sqlite_master()
        {
        }
    
        public string type {get;set;}
        public string name {get;set;}
        public string tbl_name {get;set;}
        public int rootpage {get;set;}
        public string text {get;set;}
    
    
        public void insertDBHandler(){
    
        }
    
        public void saveDBHandler(){
    
        }
    }
}
