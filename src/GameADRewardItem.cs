/*
 * One reward cell in the ad reward list: Refresh looks up the item config by id and shows its
 * small icon, sized to the sprite, next to the count.
 */
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
    public class GameADRewardItem : UIComponent.GameUIComponent
    {
        private Image icon;

        private Text count;

        protected override void OnInit()
        {
            icon = GetUIComponentByPath<Image>("icon");
            count = GetUIComponentByPath<Text>("count");

        }

        public void Refresh(int itemId, int count)
        {
            var confItem = ConfItem.Get(itemId);
            if(confItem==null)
            {
                // With an unknown id, an error is logged and the icon and count keep whatever they
                // showed before.
                Debug.LogError($"找不到 itemId : {itemId} 的物品");
                return;
            }
            UITool.ChangeImage(icon, confItem.minIcon);
            this.icon.SetNativeSize();
            this.count.text = count.ToString();
        }


    }
}
