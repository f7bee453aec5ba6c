/*
 * Plain pair of an item id and the number of ad plays left for it.
 */
namespace IxroLia
{
    public class ADAddItemData
    {
        public int itemId;
        public int leftADCount;
        public ADAddItemData(int itemId, int leftCount)
        {
            this.itemId = itemId;
            this.leftADCount = leftCount;
        }
    }
}
