/*
 * Fills one slot of the reward popup. OnInit finds the icon, count text and limit marker children,
 * and Refresh shows the item's small icon and formatted count, showing the marker only when the
 * item's timeLimit is nonzero.
 */
using UnityEngine;
using UnityEngine.UI;
using IxroLia.UIComponent;
using IxroLia;

namespace IxroLia
{
    public class CollectStarsRewardItem : GameUIComponent
    {
        public Image imgIcon;
        public Text txtCount;
        public GameObject limitGo;

        protected override void OnInit()
        {
            base.OnInit();
            imgIcon = GetUIComponentByPath<Image>("icon");
            txtCount = GetUIComponentByPath<Text>("count");
            limitGo = GetGameObjectByPath("limitGo");
        }

        public void Refresh(int itemId, int num)
        {
            ConfItem item = ConfItem.Get(itemId);
            UITool.ChangeImage(imgIcon, item.minIcon);
            txtCount.text = StrTools.GetNumStr(num);
            bool isShow = item.timeLimit != 0;
            UITool.SetGoActive(isShow, limitGo);

        }
    }
}
