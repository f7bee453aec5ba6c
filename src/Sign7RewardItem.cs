/*
 * Shows one reward slot: OnInit caches the icon, the count text and a time-limit marker, and
 * Refresh fills them from the item's ConfItem entry. An unknown itemId logs an error and returns,
 * leaving the slot's previous icon and count.
 */
using IxroLia.UIComponent;
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{

    /// <summary>
    /// 奖励物品 UI 显示
    /// </summary>
    public class Sign7RewardItem : GameUIComponent
    {
        public Image imgIcon;
        public Image imgCountBg;
        public Text txtCount;
        public Outline otlCount;
        public GameObject limitGo;

        protected override void OnInit ()
        {
            base.OnInit();

            imgIcon = GetUIComponentByPath<Image>("iconBg/icon");
            imgCountBg = GetUIComponentByPath<Image>("countBg");
            txtCount = GetUIComponentByPath<Text>("countBg/count");
            otlCount = GetUIComponentByPath<Outline>("countBg/count");
            limitGo = GetGameObjectByPath("limitGo");
        }

        // 增加领取后的状态
        public void Refresh (int itemId, int num, bool canSign = false)
        {
            ConfItem item = ConfItem.Get(itemId);
            if (item == null)
            {
                Debug.LogError("找不到 itemId : " + itemId + " 的物品");
                return;
            }
            UITool.ChangeImage(imgIcon, item.minIcon);
            // For item 38 the count is followed by a minutes suffix; other items show the plain
            // formatted number.
            if (itemId == 38)
            {
                txtCount.text = StrTools.GetNumStr(num) + "分钟";
            }
            else
            {
                txtCount.text = StrTools.GetNumStr(num);
            }
            
            
            // The limit marker shows for any item whose timeLimit is nonzero.
            bool limit = item.timeLimit != 0;
            UITool.SetGoActive(limit, limitGo);
        }
    }
}
