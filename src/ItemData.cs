/*
 * ItemData carries an item's type, tile id, ratio, group id and optional ItemDetail. ItemDetail
 * stores extra editor values in one flat list of key and value pairs, with keys at even positions
 * and values right after them. Lookups scan the keys linearly, and GetValue returns 0 both for a
 * missing key and for a stored 0.
 */
using System.Collections.Generic;

namespace IxroLia
{
    public class ItemData
    {
        public ItemType type;
        public TileId tileId;
        public int ratio;
        public int groupId;
        public ItemDetail detail;

        public ItemData()
        {
        }

        public ItemData(ItemType _itemType, TileId _tileId, int _groupId)
        {
            type = _itemType;
            tileId = _tileId;
            groupId = _groupId;
        }
    }

    public class ItemDetail
    {
        //高级编辑器如果有多种信息则记录到此处
        public List<int> detailData;

        public bool HasKey(int key)
        {
            if (detailData == null) return false;

            // Only even positions are compared as keys: for [0,5,3,7], HasKey(3) is true,
            // GetValue(3) is 7 and GetValue(4) is 0.
            for (int i = detailData.Count, j = 0; j < i; j += 2)
            {
                if (detailData[j] == key) return true;
            }
            return false;
        }

        public int GetValue(int key)
        {
            if (detailData == null) return 0;

            for (int i = detailData.Count, j = 0; j < i; j += 2)
            {
                if (detailData[j] == key) return detailData[j + 1];
            }
            return 0;
        }

        public bool HasFrame()
        {
            return GetValue(0) != 0;
        }

        public void MergeDetail(ItemDetail detail2)
        {
            List<int> list2 = detail2.detailData;
            for (int j = list2.Count, k = 0; k < j; k += 2)
            {
                int key2 = list2[k];
                // Existing keys keep their values and only missing pairs are appended: merging
                // [1,9,4,6] into [1,2] gives [1,2,4,6]; both lists must already exist.
                if (!HasKey(key2))
                {
                    detailData.Add(key2);
                    detailData.Add(list2[k + 1]);
                }
            }
        }
    }
}
