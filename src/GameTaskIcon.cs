/*
 * Shows one reward icon in a task's reward list, as either a red gift placeholder or an item with
 * its icon and count. Init must run first to cache the child objects and hide the time-limit
 * marker. After that, SetItemInfo picks the view from the data id.
 */
using UnityEngine;
using IxroLia.UIComponent;
using UnityEngine.UI;

namespace IxroLia {
public class GameTaskIcon : GameUIComponent {
        GameObject m_RedGift;
        GameObject m_OtherGo;
        Image icon;
        Text count;
        Image limitIcon;
        public GameTaskIcon() { }

        public void Init()
        {
            m_RedGift = GetGameObjectByPath("RedGift");
            m_OtherGo = GetGameObjectByPath("Other");
            icon =GetUIComponentByPath<Image>("Other/icon");
            count = GetUIComponentByPath<Text>("Other/countBg/count");
            limitIcon = GetUIComponentByPath<Image>("Other/limitGo");
            // The limit marker starts hidden, and SetItemInfo shows it only for time-limited
            // items.
            limitIcon.gameObject.SetActive(false);
        }

        public void ShowGift()
        {
            // Uses the same visibility as the id -1 branch of SetItemInfo but does not activate
            // the icon's own object.
            m_RedGift.SetActive(true);
            m_OtherGo.SetActive(false);
        }

        public void SetItemInfo(GameTaskData data)
        { 
            gameObject.SetActive(true);
            // An id of -1 is the red gift entry that GameTaskOneRecord.Refresh adds for red gift
            // tasks; it shows no item data.
            if (data.id == -1)
            {
                m_RedGift.SetActive(true);
                m_OtherGo.SetActive(false);
            }
            else
            {
                m_RedGift.SetActive(false);
                m_OtherGo.SetActive(true);
                ConfItem conf = ConfItem.Get(data.id);
                // An id missing from the item config logs an error and returns, leaving the Other
                // group active with whatever icon and count it showed before.
                if (conf == null)
                {
                    Logger.LogError(string.Format("物品表没有找到id为{0}的物品", data.id));
                    return;
                }
                // Only a timeLimit greater than 1 shows the marker; values of 1 or less hide it.
                if (conf.timeLimit > 1)
                {
                    limitIcon.gameObject.SetActive(true);
                }
                else
                {
                    limitIcon.gameObject.SetActive(false);
                }
                UITool.ChangeImage(icon, conf.minIcon);
                count.text = data.num.ToString();
            }
        }


    }
}
