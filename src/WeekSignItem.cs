/*
 * Shows one reward cell. OnUpdateItem fills the icon, amount and time-limit marker from config for
 * a one-based day id. SetStatusShow switches the claimable and claimed overlays.
 */
using IxroLia.UIComponent;
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
    public class WeekSignItem : GameUIComponent
    {
        /// <summary>
        /// State codes for SetStatusShow. ITEM_CAN_UN_GET turns both overlays off.
        /// </summary>
        public const int ITEM_AW_GET = 3;         //已经领取
        public const int ITEM_CAN_GET = 2;        //可以领取了
        public const int ITEM_CAN_UN_GET = 1;     //还未到时间
        //奖励icon
        private Image m_Icon;
        private Text m_Count;
        private GameObject m_Limit;

        private GameObject m_CanGet;
        private GameObject m_AlreadyGet;

        protected override void OnInit()
        {
            base.OnInit();
            m_Icon = GetUIComponentByPath<Image>("MainAwardItem/icon");
            m_Count = GetUIComponentByPath<Text>("MainAwardItem/count");
            m_Limit = GetGameObjectByPath("MainAwardItem/LimitImg");

            m_CanGet = GetGameObjectByPath("CanGet");
            m_AlreadyGet = GetGameObjectByPath("AlreadyGet");
        }

        public void OnUpdateItem(int id)
        {
            // The panel passes ids 1 to 7. Config lookups are used without null checks, so a
            // missing entry throws.
            ConfWeekLeiJiSign sign = ConfWeekLeiJiSign.Get(id);
            ConfItem ci = ConfItem.Get(sign.awardItemId);
            m_Count.text = sign.awardAmount.ToString();

            // Any non-zero timeLimit shows the limit marker.
            bool isLimit = ci.timeLimit != 0;
            UITool.SetGoActive(isLimit, m_Limit);
            //设置Icon
            UITool.ChangeImage(m_Icon, ci.minIcon);
        }

        public void SetStatusShow(int status)
        {
            // Exactly one overlay, or none, is active for any status.
            m_CanGet.SetActive(status == ITEM_CAN_GET);
            m_AlreadyGet.SetActive(status == ITEM_AW_GET);
        }
    }
}
