// Stand-in for SqlCipher4Unity3D's attributes (namespace SQLite.Attribute): the game's table and key marks, read by TableMapping.
namespace SQLite.Attribute
{
    [System.AttributeUsage(System.AttributeTargets.Class)]
    public class TableAttribute : System.Attribute
    {
        public string Name { get; set; }

        public TableAttribute(string name) { Name = name; }

        public TableAttribute(string name, string schema) { Name = name; }
    }

    [System.AttributeUsage(System.AttributeTargets.Property)]
    public class PrimaryKeyAttribute : System.Attribute
    {
    }
}
