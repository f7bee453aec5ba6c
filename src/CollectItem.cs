/*
 * Collect item whose SetSize looks up its entity in LevelEntityManager and resizes it; that entity
 * must be a CollectItemEntity.
 */
using UnityEngine;

namespace IxroLia
{
    public class CollectItem : Item
    {
        public CollectItem()
        {
        }

        public void SetSize(Vector2 size)
        {
            var entity = LevelEntityManager.Instance.GetItemEntity(this) as CollectItemEntity;
            entity.SetSize(size);
        }
    }
}
