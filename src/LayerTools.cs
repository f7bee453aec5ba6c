/*
 * Adds extension methods on Item that find its ItemEntity and pass a layer change, hide or show
 * request to it. An item with no entity is ignored.
 */
using UnityEngine;

namespace IxroLia
{
    public static class LayerTools
    {
        public static void ChangeLayer(this Item item, GameLayer layer)
        {
            ItemEntity itemEntity = LevelEntityManager.Instance.GetItemEntity(item);
            if (itemEntity != null)
            {
                itemEntity.SetLayer(layer);
            }
        }
        public static void Hiden(this Item item)
        {
            ItemEntity itemEntity = LevelEntityManager.Instance.GetItemEntity(item);
            if (itemEntity != null)
            {
                itemEntity.HidenRender();
            }
        }

        public static void Show(this Item item)
        {
            ItemEntity itemEntity = LevelEntityManager.Instance.GetItemEntity(item);
            if (itemEntity != null)
            {
                itemEntity.ShowRender();
            }
        }
    }
}
