/*
 * Shows one reward entry. OnInit finds the icon, the count text and the time-limit marker, and
 * UpdateItem fills them from the ConfItem config entry for an item id.
 */
using IxroLia.UIComponent;
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
    /// <summary> 
    /// 通用奖励元素
    /// </summary>
    public class ChineseValentineRewardItem : GameUIComponent
    {
        private Image m_Icon;
        private Text m_Count;
        private GameObject m_Limit;

        protected override void OnInit()
        {
            base.OnInit();
            m_Icon = GetUIComponentByPath<Image>("icon");
            m_Count = GetUIComponentByPath<Text>("count");
            m_Limit = GetGameObjectByPath("Limit");
        }

        /// <summary>
        /// The count is written before the lookup, so for an unknown id it still shows, while the
        /// icon and marker keep their previous state after the error is logged.
        /// </summary>
        public void UpdateItem(int id, int count)
        {
            m_Count.text = count.ToString();
            ConfItem item = ConfItem.Get(id);
            if (item == null)
            {
                Logger.LogError("ConfItem is null:" + id);
                return;
            }

            UITool.ChangeImage(m_Icon, item.minIcon);
            // The limit marker shows for any nonzero timeLimit, including negative values.
            if (item.timeLimit == 0)
            {
                m_Limit.SetActive(false);
            }
            else
            {
                m_Limit.SetActive(true);
            }
        }
    }
}
