/*
 * Creates item data and detail objects, and resolves a group placeholder tile into a concrete tile
 * picked at random from that group's items.
 */
namespace IxroLia
{
    public static class ItemDataFactory
    {
        public static ItemData GetItemData()
        {
            return new ItemData();
        }

        public static ItemData GetItemData(ItemType itemType, TileId tileId, int groupId = 0)
        {
            return new ItemData(itemType, tileId, groupId);
        }
        public static ItemDetail GetItemDetail()
        {
            return new ItemDetail();
        }

        public static void RecyleItemData(ItemData itemData)
        {
        }

        /// <summary>
        /// Extension method that changes the data only when its tile id's integer value passes
        /// EnumTools.isGroupId and the level data returns a group for it. In that case it takes the
        /// tile id from a random group item and derives the type from that tile id, not from the
        /// random item's own type. If that item has a detail, the detail is merged in, and a detail
        /// with an empty list is created first when the target has none.
        /// </summary>
        public static void FixByGroupInfo(this ItemData itemData)
        {
            int tileValue = (int)itemData.tileId;
            if (EnumTools.isGroupId(tileValue))
            {
                var group = LevelDataManager.Instance.GetGroup(tileValue);
                if (group != null)
                {
                    ItemData tmp = group.GetRandomItem();
                    if (itemData != null)
                    {
                        itemData.tileId = tmp.tileId;
                        itemData.type = tmp.tileId.ToItemType();
                        if (tmp.detail != null)
                        {
                            if (itemData.detail == null)
                            {
                                itemData.detail = GetItemDetail();
                                itemData.detail.detailData = new System.Collections.Generic.List<int>();
                            }
                            itemData.detail.MergeDetail(tmp.detail);
                        }
                    }
                }
            }
        }
    }
}
