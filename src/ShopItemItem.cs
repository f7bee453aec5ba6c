/*
 * Fills one bundled-item cell with the item's small icon, its count, and a time-limit badge shown
 * only when the item config has a time icon.
 */
using IxroLia.UIComponent;
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
    public class ShopItemItem : GameUIComponent
    {
        private Image icon;
        private Text countText;
        private Image limitIcon;

        protected override void OnInit()
        {
            icon = GetUIComponentByPath<Image>("icon");
            limitIcon = GetUIComponentByPath<Image>("limit");
            countText = GetUIComponentByPath<Text>("count");
        }

        public void SetData(ConfItem itemTT, int count)
        {
            UITool.ChangeImage(icon, itemTT.minIcon);
            // UnlimitedLife counts are shown with a minutes suffix; every other item shows the
            // bare number.
            if (itemTT.id == (int)EItemType.UnlimitedLife)
            {
                countText.text = string.Format("{0}分钟",count);         
            }
            else
            {
                countText.text = string.Format("{0}", count);
            }
            if (itemTT.timeIcon != string.Empty)
            {
                UITool.ChangeImage(limitIcon, itemTT.timeIcon);
                limitIcon.gameObject.SetActive(true);
            }
            else
            {
                limitIcon.gameObject.SetActive(false);
            }
        }
    }
}
