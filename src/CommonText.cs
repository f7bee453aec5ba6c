/*
 * Builds one text line from an item's name and a count. SetItemInfo appends the name to str, and
 * SetItemCount appends ":" and the count and then shows the text; str is never reset, so repeated
 * calls keep appending.
 */
using UnityEngine;
using UnityEngine.UI;
using IxroLia.UIComponent;

namespace IxroLia
{
public class CommonText : GameUIComponent
{
    private Text info;
    private string str;

    public void Init()
    {
        info = this.GetComponent<Text>();
        info.enabled = false;
    }

    public void SetItemInfo(int itemId)
    {
        var conf = ConfItem.Get(itemId);
        if (conf == null)
        {
            Logger.LogError(string.Format("物品表没有找到id为{0}的物品", itemId));
            return;
        }

        str += conf.itemName;
    }

    public void SetItemCount(string count)
    {
        info.enabled = true;
        str += ":" + count;
        info.text = str;
    }
}
}
