/*
 * Shows a pop-up with one guild's details and its member list, which is fetched from the server
 * each time the panel is shown. OnInit finds the widgets, sets up the scroll view and listens for
 * message 1204. OnShow stores the GuildData it is given, shows the waiting view and requests the
 * member list. OnOpenUnionMemeberList then builds and level-sorts data.memberList, fills the text
 * fields and resets the scroll view, whose OnUpdateItem reads rows from that list by index. A 1204
 * reply with error code 0 closes the panel when it is the top dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace IxroLia
{


    public class GuildDetailInfoPanel : BaseUIPanel
    {
        private GameObject waitingGo;
        private Text waittingText;

        private GameObject bgMiddleGo;
        private GameObject joinBtnGo;
        private GameObject scrollViewGo;
        private GameObject lineGo;

        /// <summary>
        /// Set by OnShow and shared with the list reply handler and the row updater; its memberList
        /// is replaced on every member-list reply.
        /// </summary>
        private GuildData data;

        private Button closedBtn;
        private Text guildName;
        private Image guildIcon;
        private Text guildMemberProgress;
        private Text guildDes;
        private Text guildScore;
        private Text weeklyHelps;
        private Text requiredLevel;
        private Text type;
        private Button joinBtn;
        private Text idCount;
        private Text txtSkillLevel;
        private Text txtCity;
        private RectTransform content;
        private ExScrollView loopScrollTool;


        public GuildDetailInfoPanel()
        {

        }

        private void RegisteNetEvents()
        {
            // Registered once from OnInit and removed in OnDestroy, so the handler lasts as long
            // as the panel object, not only while it is shown.
            SocialSession.GetInst().RegisterListener(1204, OnJoinGuild, 1);
        }

        protected override sealed void OnInit()
        {
            waitingGo = GetGameObjectByPath("bg1/waitting");
            waittingText = GetUIComponentByPath<Text>("bg1/waitting/Text");

            bgMiddleGo = GetGameObjectByPath("bg1/bgMiddle");
            joinBtnGo = GetGameObjectByPath("bg1/bgMiddle/joinBtn");
            scrollViewGo = GetGameObjectByPath("bg1/bgMiddle/ScrollView");
            lineGo = GetGameObjectByPath("bg1/line");

            this.idCount = this.GetUIComponentByPath<Text>("bg1/bgMiddle/idCount");
            this.txtSkillLevel = this.GetUIComponentByPath<Text>("bg1/bgMiddle/skillLevel/value");
            this.txtCity = this.GetUIComponentByPath<Text>("bg1/bgMiddle/city/value");
            this.guildIcon = GetUIComponentByPath<Image>("bg1/bgMiddle/iconBg");
            this.guildName = GetUIComponentByPath<Text>("bg1/bgMiddle/name");
            this.guildMemberProgress = GetUIComponentByPath<Text>("bg1/bgMiddle/memberCount");
            this.guildDes = GetUIComponentByPath<Text>("bg1/bgMiddle/teamDes");
            this.guildScore = GetUIComponentByPath<Text>("bg1/bgMiddle/score/value");
            this.weeklyHelps = GetUIComponentByPath<Text>("bg1/bgMiddle/weeklyHelps/value");
            this.requiredLevel = GetUIComponentByPath<Text>("bg1/bgMiddle/requiredLevel/value");
            this.type = GetUIComponentByPath<Text>("bg1/bgMiddle/teamType/value");
            this.joinBtn = GetUIComponentByPath<Button>("bg1/bgMiddle/joinBtn");
            this.closedBtn = GetUIComponentByPath<Button>("bg/closedBtn");

            this.content = GetUIComponentByPath<RectTransform>("bg1/ScrollView/Viewport/Content");
            loopScrollTool = Make<ExScrollView>("bg1/bgMiddle/ScrollView");

            var item = GetGameObjectByPath("bg1/bgMiddle/ScrollView/Viewport/Content/GuildDetailMemberRecord");
            // The template row for the scroll view; InitItem and OnUpdateItem are the callbacks
            // that set up and fill its rows.
            loopScrollTool.OnLoadInit(item,
               1,
               null,
               OnUpdateItem,
               null,
               InitItem,
               new Vector2(549.3f, 113.24f),
               Vector2.zero,
               Vector2.zero);

            RegisteNetEvents();

            EventTriggerListener.BindClicked(closedBtn.gameObject, OnClosedBtnClicked);
            EventTriggerListener.BindClicked(joinBtn.gameObject, OnJoinBtnClicked);
        }

        protected override sealed void OnShow(object param = null)
        {
            base.OnShow(param);

            // A missing param, or one that is not a GuildData, logs and returns after base.OnShow,
            // so the previous data and view state stay as they were.
            GuildData guildData = param as GuildData;
            if (guildData == null)
            {
                Logger.LogRed("devuser", "param is not type of GuildData");
                return;
            }

            data = guildData;

            waittingText.text = PackagedErrorCode.WAITING_TEXT_toString();
            // Detail sections stay hidden behind the waiting view until the member-list reply
            // arrives, so fields from a previously shown guild are not on screen meanwhile.
            UITool.SetGoActive(true, waitingGo);
            UITool.SetGoActive(false, bgMiddleGo, joinBtnGo, scrollViewGo, lineGo);

            Send2OpenUnionMemeberList(guildData.id);
        }


        public override sealed UIConst.UIType GetUIType()
        {
            return UIConst.UIType.PopUp;
        }



        /// <summary>
        /// Runs for each row object the scroll view sets up; OnUpdateItem later finds the attached
        /// component through EventParam.GetUI.
        /// </summary>
        private void InitItem(GameObject go)
        {
            this.Make<GuildDetailMemberRecord>(go);
        }

        /// <summary>
        /// index is zero-based into data.memberList, which is sorted by descending level, so the
        /// rank shown is index + 1; for example, the highest-level member at index 0 shows rank 1.
        /// </summary>
        private void OnUpdateItem(int index, GameObject go)
        {
            GuildMemberData memberData = data.memberList[index];
            go.GetComponent<EventParam>().GetUI<GuildDetailMemberRecord>().Refresh(index + 1, memberData);
        }

        private void OnClosedBtnClicked(GameObject go)
        {
            // Hides by the fixed id 602, the same id GuildInfoRecord opens with guild data, rather
            // than by mUIId as TryHideSelf does.
            mUIManager.HideUI(602, UICollection.EUIParentType.UICanvas);
        }

        /// <summary>
        /// A player who already has a guild gets a tip and no request; otherwise the join goes
        /// through Send2UnionServerInfo with the Join operation.
        /// </summary>
        private void OnJoinBtnClicked(GameObject go)
        {
            if (GuildManager.Instance.HasGuildData)
            {
                SimpleTipPanel.Show(PackagedErrorCode.JOINED_GUILD_toString());
                return;
            }
            TeamPanelNetMsgHelper.Instance.Send2UnionServerInfo(data.id, TeamPanelNetMsgHelper.AfterLoginOperation.Join);
        }

        private int SortGuildMemberRule(PUnion.UMember data1, PUnion.UMember data2)
        {
            return int.Parse(data1.Level) > int.Parse(data2.Level) ? -1 : 1;
        }

        /// <summary>
        /// Only error code 0 is handled; any other code leaves the panel open with no message from
        /// here.
        /// </summary>
        private void OnJoinGuild(KeyValues<string, object> kv)
        {
            PUnion.STC_JoinUnion_MSG msg = kv["msg"] as PUnion.STC_JoinUnion_MSG;
            int errorCode = msg.ErrorCode;

            switch (errorCode)
            {
                case 0:
                    TryHideSelf();
                    break;
            }
        }

        /// <summary>
        /// Hides only when this panel is the topmost dialog, so a join reply does not close it
        /// while another dialog is on top.
        /// </summary>
        private void TryHideSelf()
        {
            var topUI = mUIManager.GetTopDialogID();
            if (this.mUIId == topUI)
            {
                mUIManager.HideUI(this.mUIId, UICollection.EUIParentType.UICanvas);
            }
        }

        /// <summary>
        /// Comparison for List.Sort that gives descending numeric level, because b minus a is
        /// negative when a is higher. For example, levels "30" and "12" give 12 - 30 = -18, which
        /// puts "30" first. A level string that is not an integer makes int.Parse throw.
        /// </summary>
        private int SortGuildMember(GuildMemberData a, GuildMemberData b)
        {
            int val1 = int.Parse(a.level);
            int val2 = int.Parse(b.level);

            return val2 - val1;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Pairs with the registration in RegisteNetEvents, so the session no longer calls into
            // a destroyed panel.
            SocialSession.GetInst().RemoveListener(1204, OnJoinGuild);
        }

        /// <summary>
        /// Requests the members of the given guild; the reply or failure comes back in
        /// OnOpenUnionMemeberList.
        /// </summary>
        private void Send2OpenUnionMemeberList(long unionId)
        {
            var request = new OpenUnionMemberListRequest(OnOpenUnionMemeberList);
            var content = (PUnion.CTS_OpenUnionMemberList_MSG)request.baseMessage.MessageData;
            content.UnionId = unionId;

            MsgSender.Instance.Send(request, false);
        }

        private void OnOpenUnionMemeberList(PUnion.STC_OpenUnionMemberList_MSG msg, BackReason reason)
        {
            // On a failed request only a tip is shown, and the waiting view stays up.
            if (reason != BackReason.OnSuccess)
            {
                SimpleTipPanel.Show(PackagedErrorCode.SIGN_BAD_SERVER_toString());
                return;
            }

            List<GuildMemberData> memberData = new List<GuildMemberData>();
            GuildMemberData temp = null;
            foreach (var member in msg.Members)
            {
                // A member counts as leader when its UserId, turned into text, equals the guild's
                // leaderId string.
                var isLeader = member.UserId.ToString().Equals(data.leaderId);
                temp = new GuildMemberData(member,isLeader);
                
                memberData.Add(temp);
            }
            data.memberList = memberData;
            // memberData is the same list object that data.memberList now holds, so sorting it
            // after the assignment also reorders the list that the rows read.
            memberData.Sort(SortGuildMember);

            UITool.ChangeImage(guildIcon, data.icon);
            idCount.text = data.id.ToString();
            guildName.text = data.name;
            // The count is shown against a fixed capacity of 50; for example, 12 members gives
            // 12/50 with the count coloured.
            guildMemberProgress.text = string.Format("<color=#c76cee>{0}</color>/{1}", data.memberList.Count, 50);
            guildDes.text = data.guildAnnounce;
            guildScore.text = StrTools.GetNumStr(data.score);
            weeklyHelps.text = StrTools.GetNumStr(data.weeklyHelp);
            requiredLevel.text = StrTools.GetNumStr(data.requiredLv) + "关";
            // An open value of 0 selects the first label, and any other value selects the second.
            type.text = data.open == 0 ? "开启" : "关闭";
            this.txtSkillLevel.text = StrTools.GetNumStr(data.skillLevel);
            this.txtCity.text = string.Format("{0}-{1}", CityUtil.GetName(data.province), CityUtil.GetName(data.city));

            // The details are revealed and the waiting view hidden only after every field has been
            // filled.
            UITool.SetGoActive(true, bgMiddleGo, joinBtnGo, scrollViewGo, lineGo);
            UITool.SetGoActive(false, waitingGo);

            // The row count is passed after memberList is set, because OnUpdateItem indexes into
            // that list.
            loopScrollTool.ResetContent(data.memberList.Count);
        }
    }
}
