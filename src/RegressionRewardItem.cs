/*
 * Shows one reward entry. OnInit finds the icon and count views by child path, and RefreshData
 * writes the item number and swaps in the minIcon of the ConfItem found by the item's Pid. OnInit
 * must run before RefreshData.
 */
using System.Timers;
using DG.Tweening;
using IxroLia.UIComponent;
using UnityEngine;
using UnityEngine.UI;
using Timer = System.Timers.Timer;
using PDef;


namespace IxroLia
{
    public class RegressionRewardItem : GameUIComponent
    {
        private Image icon;
        private Text count;
        
        protected override void OnInit()
        {
            base.OnInit();
            icon = GetUIComponentByPath<Image>("iconBg/icon");
            count = GetUIComponentByPath<Text>("countBg/count");
        }
        
        public void RefreshData(DItem items)
        {
            count.text = items.ItemNum.ToString();
            ConfItem itemData = ConfItem.Get(items.Pid);
            UITool.ChangeImage(icon, itemData.minIcon );
        }
    }
}
