/*-----------------------------
 * * 公会图标选择界面                    

 -----------------------------*/

using UnityEngine.UI;
using UnityEngine;

namespace IxroLia
{
    public class SelectBadgePanel : BaseUIPanel
    {

        /// <summary>
        /// Format for badge sprite names; child i of the container shows number i + 2, so child 0
        /// gets guild_logo_2.
        /// </summary>
        private const string STR_ICON = "guild_logo_{0}";
        private Button closedBtn;
        private Transform container;

        protected sealed override void  OnInit()
        {
            closedBtn = GetUIComponentByPath<Button>("closedBtn");
            EventTriggerListener.BindClicked(closedBtn.gameObject, OnClosedBtnClicked);

            container = GetUIComponentByPath<Transform>("bg1/container");
            // Each existing child of the container becomes a badge button, so the number of badges
            // comes from the layout.
            for (int i = 0; i < container.childCount; i++)
            {
                GameObject go = container.GetChild(i).gameObject;
                Image image = go.GetComponent<Image>();
				UITool.ChangeImage(image, string.Format(STR_ICON, i+2));
                EventTriggerListener.BindClicked(go, OnSelectedBtnClicked);
            }
        }

        public sealed override UIConst.UIType GetUIType()
        {
            return UIConst.UIType.PopUp;
        }

        private void OnClosedBtnClicked(GameObject go)
        {
            mUIManager.HideUI((short)UIConst.StagePanelId.SelectBadgePanel, UICollection.EUIParentType.UICanvas);
        }

        private void OnSelectedBtnClicked(GameObject go)
        {
            // The selection is the name of the sprite currently on the clicked child, sent as the
            // GuildEditIcon argument; the panel closes whether or not an Image was found.
            Image image = go.transform.GetComponent<Image>();

            if (image != null)
            {
                string iconName = image.sprite.name;
                Singleton.Instance.TriggerHandler<string>(UIEventDefine.GuildEditIcon, iconName);
            }

            mUIManager.HideUI((short)UIConst.StagePanelId.SelectBadgePanel, UICollection.EUIParentType.UICanvas);
        }
    }
}
