/*
 * Shows a read-only summary of the player's own guild, read from GuildManager's MyGuildData each
 * time the panel opens, and offers close, leave and edit actions. Leaving goes through a
 * two-button confirmation box and sends the leave request through SocialSession only when OnQuitOK
 * runs. Editing hides this UI and opens another one in its place.
 */
using PUnion;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
    public class TeamInfoPanel : BaseUIPanel
    {
        private Image icon;
        private Text guildName;
        private Text guildDes;
        private Text guildMemberProgress;
        private Text guildScore;
        private Text guildHelps;
        private Text requireLevel;
        private Text guildType;
        private Text idCount;
        private Text txtSkillLevel;
        private Text txtCity;

        private Button closedBtn;
        private Button leaveBtn;
        private Button editBtn;

        /// <summary>
        /// Read afresh on each access, so OnShow reflects whatever MyGuildData holds at that
        /// moment.
        /// </summary>
        private GuildData data
        {
            get
            {
                return GuildManager.Instance.MyGuildData;
            }
        }
        protected override sealed void OnInit()
        {
            InitLayout();
            RegistUIEvent();
        }

        #region UI Init
        protected void InitLayout()
        {
            closedBtn = this.GetUIComponentByPath<Button>("bg/closedBtn");
            icon = this.GetUIComponentByPath<Image>("bgMiddle/iconBg");
            guildName = this.GetUIComponentByPath<Text>("bgMiddle/name");
            guildDes = this.GetUIComponentByPath<Text>("bgMiddle/teamDes");
            guildMemberProgress = this.GetUIComponentByPath<Text>("bgMiddle/memberCount");
            guildScore = this.GetUIComponentByPath<Text>("bgMiddle/score/value");
            guildHelps = this.GetUIComponentByPath<Text>("bgMiddle/weeklyHelps/value");
            requireLevel = this.GetUIComponentByPath<Text>("bgMiddle/requiredLevel/value");
            guildType = this.GetUIComponentByPath<Text>("bgMiddle/teamType/value");
            leaveBtn = this.GetUIComponentByPath<Button>("BtnGrid/leaveBtn");
            editBtn = this.GetUIComponentByPath<Button>("BtnGrid/editBtn");
            idCount = this.GetUIComponentByPath<Text>("bgMiddle/idCount");
            txtSkillLevel = this.GetUIComponentByPath<Text>("bgMiddle/skillLevel/value");
            txtCity = this.GetUIComponentByPath<Text>("bgMiddle/city/value");
        }

        protected void RegistUIEvent()
        {
            EventTriggerListener.BindClicked(closedBtn.gameObject, OnClosedBtnClicked);
            EventTriggerListener.BindClicked(leaveBtn.gameObject, OnLeaveBtnClicked);
            EventTriggerListener.BindClicked(editBtn.gameObject, OnEditBtnClicked);
        }
        #endregion

        protected override sealed void OnShow(object param = null)
        {
            // The edit button is shown only when the guild's leaderId equals the logged-in user's
            // id.
            editBtn.gameObject.SetActive(data.leaderId.Equals(DBCache.Inst.user.UserId));
            UITool.ChangeImage(icon, data.icon);
            idCount.text = data.id.ToString();
            guildName.text = data.name;

            guildDes.text = data.guildAnnounce;
            // Shows the member count, coloured, against a fixed cap of 50.
            guildMemberProgress.text = string.Format("<color=#c76cee>{0}</color>/{1}", data.memberList.Count, 50);
            guildScore.text = StrTools.GetNumStr(data.score);
            guildHelps.text = StrTools.GetNumStr(data.weeklyHelp);
            // The required level number gets a text suffix appended.
            requireLevel.text = StrTools.GetNumStr(data.requiredLv) + "关";
            // An open value of 0 selects the first label, and any other value selects the second.
            guildType.text = data.open == 0 ? "开启" : "关闭";
            txtSkillLevel.text = StrTools.GetNumStr(data.skillLevel);

            // The province and city codes are each turned into names, then joined with a hyphen.
            var province = CityUtil.GetName(data.province);
            var city = CityUtil.GetName(data.city);
            txtCity.text = string.Format("{0}-{1}", province, city);
        }


        private void OnClosedBtnClicked(GameObject go)
        {
            mUIManager.HideUI(607);
        }
        /// <summary>
        /// Hides UI 607 before showing confirm box 662. The box gets OnQuitOK as its only callback,
        /// plus its two button labels.
        /// </summary>
        private void OnLeaveBtnClicked(GameObject go)
        {
            mUIManager.HideUI(607);
            var panel = ((BoxTipPanel)mUIManager.ShowUI(662));
            panel.Refresh(BoxTipPanel.EBoxTipType.TwoBtn, "确定要退出公会吗?"
                , OnQuitOK, null, "");
            panel.SetBtnText("base_btn_txt_qx", "base_btn_txt_qd", "");

        }
        /// <summary>
        /// Builds a leave message with NotNull set to 1 and sends it under CtsLeaveUnion. No local
        /// guild state is changed here.
        /// </summary>
        private void OnQuitOK()
        {
            var msg = SocialUtils.CreateMsg<PUnion.CTS_LeaveUnion_MSG>();
            msg.NotNull = 1;
            SocialSession.GetInst().Send(P.Id.CtsLeaveUnion, msg);
        }

        /// <summary>
        /// Hides UI 607 and opens UI 608 in its place.
        /// </summary>
        private void OnEditBtnClicked(GameObject go)
        {
            mUIManager.HideUI(607);
            mUIManager.ShowUI(608);
        }

        public override sealed UIConst.UIType GetUIType()
        {
            return UIConst.UIType.PopUp;
        }
    }

}
