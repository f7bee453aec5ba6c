/*
 * Shows an item's icon from the item table, with a time-limit badge, an optional mask and a count
 * label. Init must run first: it finds the child widgets and hides the icon, the count and the
 * badge until data is set.
 */
using UnityEngine;
using UnityEngine.UI;
using IxroLia.UIComponent;

namespace IxroLia
{
public class CommonIconItem : GameUIComponent
{
    private Image icon;
    private Text count;
    private Image limitIcon;
    private GameObject maskGo;   


    public void Init()
    {
        icon = GetUIComponentByPath<Image>("icon") ;
        count = GetUIComponentByPath<Text>("countBg/count");
        limitIcon = GetUIComponentByPath<Image>("limitGo");
        maskGo = GetGameObjectByPath("mask");
        limitIcon.gameObject.SetActive(false);
        icon.enabled = false;
        count.enabled = false;
    }

    public void SetItemInfo(int itemId, bool setNativeSize = false)
    {
        var conf = ConfItem.Get(itemId);
        // An unknown id is logged and the widget is left as it was.
        if (conf == null)
        {
            Logger.LogError(string.Format("物品表没有找到id为{0}的物品",itemId));
            return;
        }
        // The badge appears only when timeLimit is greater than 1.
        if (conf.timeLimit > 1)
        {
            limitIcon.gameObject.SetActive(true);
        }
        else
        {
            limitIcon.gameObject.SetActive(false);
        }        
        icon.enabled = true;

        // The small icon named in the item table is used.
        UITool.ChangeImage(icon, conf.minIcon);
        if (setNativeSize)
        {
            icon.SetNativeSize();  
        }      
    }

    //显示蒙版
    public void SetMask(bool mask)
    {
        maskGo.SetActive(mask);
    }

    //设置物品数量
    public void SetItemCount(string count)
    {
        this.count.enabled = true;
        this.count.text = count;
    }
}
}
