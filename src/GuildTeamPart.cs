/*
 * Shows the player's own guild: header fields come from GuildManager's current guild data, and the
 * member list is drawn by a recycling scroll view that fills one GuildMemberRecord per member.
 * Clicking a member shows a kick menu at that row, but only when the local user is the leader and
 * the row is someone else; the kick button then sends a kick request. Server pushes reach the
 * panel through the GuildTeamPartNetMsgHelper singleton, which this panel links to itself during
 * OnInit. That helper calls back into RefreshPanel, OnlyRefreshScrollView and the public kick
 * fields, so RemoveEvent must be called to stop those callbacks.
 */
using UnityEngine.UI;
using UnityEngine;
using PUnion;

namespace IxroLia
{
    public class GuildTeamPart : UIComponent.GameUIComponent
    {
        private Image teamLogo;
        private Text teamName;
        private Text teamMember;
        private Text teamXuanyanDes;
        private Text idCount;

        private Button guildInfoBtn;

        public GameObject kick;
        public Image kickBackBtn;
        private Image kickBtn;
        public string kickId = null;

        private ExScrollView loopScrollTool;

        /// <summary>
        /// Read again on every access, so each refresh shows whatever guild data the manager holds
        /// at that moment.
        /// </summary>
        private GuildData GuildData => GuildManager.Instance.MyGuildData;

        protected sealed override void OnInit()
        {
            base.OnInit();

            // Layout must run first, because RegisterEvent binds clicks on the buttons that
            // InitLayout finds.
            InitLayout();
            RegisterEvent();
            InitNetMsgHelper();
        }

        private void InitLayout()
        {
            teamName = GetUIComponentByPath<Text>("bg/teamName");
            teamLogo = GetUIComponentByPath<Image>("bg/teamLogo");
            teamMember = GetUIComponentByPath<Text>("bg/member/memberNum");
            teamXuanyanDes = GetUIComponentByPath<Text>("bg/xuanyan/xuanyanDes");

            guildInfoBtn = GetUIComponentByPath<Button>("bg/infoBtn");

            kick = GetGameObjectByPath("kick");
            kickBackBtn = GetUIComponentByPath<Image>("kickBack");
            // The full-screen back catcher starts hidden and is shown only together with the kick
            // menu.
            UITool.SetGoActive(false, kickBackBtn.gameObject);
            kickBtn = GetUIComponentByPath<Image>("kick/Button");

            loopScrollTool = Make<ExScrollView>("ScrollView");

            idCount = GetUIComponentByPath<Text>("bg/idDes/idCount");

            var itemPre = GetGameObjectByPath("ScrollView/Viewport/Content/GuildMemberRecord");
            // The GuildMemberRecord prefab is the item template; OnInitItem wraps each new item
            // once and OnUpdateItem fills it for whichever member index it currently shows.
            loopScrollTool.OnLoadInit(
                itemPre, 
                1,
                OnItemClicked,
                OnUpdateItem,
                null,
                OnInitItem,
                new Vector2(550, 110),
                Vector2.zero,
                new Vector2(0, 12)
                );
        }

        void RegisterEvent()
        {
            EventTriggerListener.BindClicked(guildInfoBtn.gameObject, OnGuildInfoBtnClicked);
            EventTriggerListener.BindClicked(kickBtn.gameObject, OnKickBtnClicked);
            EventTriggerListener.BindClicked(kickBackBtn.gameObject, OnKickBackBtnClick);
        }

        void InitNetMsgHelper()
        {
            // The helper keeps this instance so that its network handlers can refresh this panel.
            SingletonBase<GuildTeamPartNetMsgHelper>.Instance.guildTeamPart = this;
            SingletonBase<GuildTeamPartNetMsgHelper>.Instance.RegisteNetEvents();
        }

        public void RemoveEvent()
        {
            SingletonBase<GuildTeamPartNetMsgHelper>.Instance.RemoveEvents();
        }

        public void HideKickBtn()
        {
            UITool.SetGoActive(false, kick.gameObject);
            UITool.SetGoActive(false, kickBackBtn.gameObject);
        }

        public void RefreshPanel(bool setPos = true, bool changePos = true)
        {
            UITool.ChangeImage(teamLogo, GuildData.icon);
            idCount.text = GuildData.id.ToString();
            teamName.text = GuildData.name;
            // The member count is coloured and shown over a fixed 50, for example
            // "<color=#c76cee>23</color>/50".
            teamMember.text = string.Format("<color=#c76cee>{0}</color>/{1}", GuildData.memberList.Count, 50);
            teamXuanyanDes.text = GuildData.guildAnnounce;

            UITool.SetGoActive(false, kick);

            // If changePos is true the list content is rebuilt; if false it is rebuilt but keeps
            // the current scroll position.
            if (changePos)
            {
                loopScrollTool.ResetContent(GuildData.memberList.Count, 12);
            }else
            {
                loopScrollTool.ResetContentAndGoOldPos(GuildData.memberList.Count, 12);
            }
        }

        private void OnItemClicked(GameObject go)
        {
            var userId = go.GetComponent<EventParam>().GetUI<GuildMemberRecord>().curMemberData.userId.ToString();
            var pos = go.transform.position;
            OnShowKick(pos,userId);
        }

        private void OnInitItem(GameObject go)
        {
            Make<GuildMemberRecord>(go);
        }
        
        public void OnUpdateItem(int index, GameObject go)
        {
            GuildMemberRecord item = go.GetComponent<EventParam>().GetUI<GuildMemberRecord>();
            // The shown rank is one-based: the element at index 0 is displayed as 1.
            item.Refresh(index + 1 , GuildData.memberList[index]);
            item.Index = index;
        }

        public void OnlyRefreshScrollView()
        {
            loopScrollTool.ResetContentAndGoOldPos(GuildData.memberList.Count, 12);
        }

        void OnShowKick(Vector3 pos,string userId )
        {
            bool isSelfKick = userId.Equals(DBCache.Inst.user.UserId);
            bool isLeader = GuildData.leaderId.Equals(DBCache.Inst.user.UserId);

            // Kicking is allowed only when the local user leads the guild and the clicked member
            // is not the local user; otherwise the click does nothing.
            if(isSelfKick || !isLeader)
            {
                return;
            }

            bool flag = true;
            if(flag)
            {
                // Z is cleared so that the menu sits on the UI plane at the row's screen position.
                pos.z = 0;
                kick.gameObject.transform.position = pos;

                // The chosen member is kept here until the kick button sends it; OnKickMember in
                // the helper clears it after a successful kick.
                kickId = userId;
            }
            UITool.SetGoActive(flag, kick);
            UITool.SetGoActive(flag, kickBackBtn.gameObject);
        }

        void OnKickBackBtnClick(GameObject go)
        {
            UITool.SetGoActive(false, kick);
            UITool.SetGoActive(false, kickBackBtn.gameObject);
        }

        void OnKickBtnClicked(GameObject go)
        {
            if (kickId == null)
            {
                Logger.LogRed("kickId is null");
                return;
            }
            // The leader check is repeated at send time because leadership can change while the
            // menu is open.
            if (GuildData.leaderId != DBCache.Inst.user.UserId)
            {
                Logger.LogRed("not leader");
                return;
            }
            // The menu stays open after sending; it is hidden only when the server's kick reply
            // reports success.
            var req = SocialUtils.CreateMsg<PUnion.CTS_KickMember_MSG>();
            req.KickId = kickId;
            SocialSession.GetInst().Send(P.Id.CtsKickMember, req);
        }

        public void ResetScrollPos()
        {
            loopScrollTool.MoveToPos(0);
        }

        void OnGuildInfoBtnClicked(GameObject go)
        {
            LogicHandler.mUIManager.ShowUI((int)UIConst.StagePanelId.TeamInfoPanel, GuildData, UICollection.EUIParentType.MainUI);
        }
    }
}
