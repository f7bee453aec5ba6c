/*
 * Base for shop entries: holds the shared item data and virtual SetData and Refresh hooks that do
 * nothing here.
 */
using DG.Tweening;
using IxroLia.UIComponent;
using UnityEngine;
using UnityEngine.UI;
using PShop;

namespace IxroLia
{
    public class ShopItemBase : GameUIComponent
    {
        public  ShopItemData data;
        public virtual void SetData(ShopItemData itemData)
        {
        }

        public virtual void Refresh()
        {

        }
    }
}
