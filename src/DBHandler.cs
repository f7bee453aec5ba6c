namespace IxroLia
{
    /// <summary>A local row (DBItem, DBUser, ...): written to its table on insert and on save.</summary>
    public interface DBHandler
    {
        void insertDBHandler();
        void saveDBHandler();
    }
}
