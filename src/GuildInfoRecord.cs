/*
 * Displays one guild in a guild list and opens the guild detail UI when the row or its join button
 * is clicked. Refresh stores the GuildData that the click handler later passes to ShowUI with id
 * 602. It also disables the join button when the player already has a guild.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using IxroLia.UIComponent;

namespace IxroLia
{
    public class GuildInfoRecord : GameUIComponent, IScrollRecord
    {
        /// <summary>
        /// Kept until the next Refresh and handed to ShowUI when the row is clicked.
        /// </summary>
        public GuildData data;

        private Image bg;
        private Image teamIcon;
        private Text teamName;
        private Text teamMemberCount;
        private Text idCount;

        private Button joinBtn;

        private static Color32 greenOutline = new Color32(78, 137, 28, 255);
        private static Color32 greyOutline = new Color32(92, 92, 92, 255);

        public int Index { get; set; }

        public RectTransform RectTransform
        {
            get
            {
                return this.gameObject.transform as RectTransform;
            }
        }
        protected override sealed void OnInit()
        {

            base.OnInit();

            bg = this.GetComponent<Image>();
            teamIcon = GetUIComponentByPath<Image>("iconBg");
            teamName = GetUIComponentByPath<Text>("name");
            teamMemberCount = GetUIComponentByPath<Text>("member");
            joinBtn = GetUIComponentByPath<Button>("joinBtn");
            idCount = this.GetUIComponentByPath<Text>("idCount");

            // The row background and the button call the same handler, so a click anywhere on the
            // row leads to the same check.
            EventTriggerListener.BindClicked(bg.gameObject, OnJoinBtnClicked);
            EventTriggerListener.BindClicked(joinBtn.gameObject, OnJoinBtnClicked);
        }

        public void Refresh(GuildData data)
        {
            this.data = data;
            UITool.ChangeImage(teamIcon, data.icon);
            teamName.text = data.name;
            idCount.text = data.id.ToString();
            // For example, 12 members shows 12/50 with the count coloured; 50 is a fixed capacity,
            // as in the detail panel.
            teamMemberCount.text = string.Format("<color=#c76cee>{0}</color>/{1}", data.memeberCount, 50);


            if (GuildManager.Instance.HasGuildData)
            {
                joinBtn.interactable = false;
            }
            else
            {
                joinBtn.interactable = true;
            }
        }

        private void OnJoinBtnClicked(GameObject go)
        {
            // This check reads the UnionName item from Bag, not GuildManager.HasGuildData as
            // Refresh does; a non-empty name shows the joined-guild tip and stops.
            var guildName = Bag.Inst.GetItemData(EItemType.UnionName);
            if (!string.IsNullOrEmpty(guildName))
            {
                SimpleTipPanel.Show(PackagedErrorCode.JOINED_GUILD_toString());
                return;
            }
            LogicHandler.mUIManager.ShowUI(602, data, UICollection.EUIParentType.MainUI);
        }


    }
}
