/*
 * Drives the guild panel's network flow. Send2OpenUnion first checks the player's level and asks
 * for the player's union state over a request/callback channel. A player who owns a guild then
 * gets a host lookup, opens a SocialSession to that host and logs in with the SDK id and token;
 * the login reply continues with a join or an info request. The fields operation, tmpGuildId and
 * receiveSkill are set before the session opens, are read by the login, info and close handlers,
 * and are cleared by Reset. Replies update GuildManager data and the Bag entries that cache guild
 * id, name and icon, and switch the TeamPanel between its views.
 */
using System;
using System.Collections.Generic;
using Google.Protobuf.Collections;
using DG.Tweening;
using IxroLia.UIComponent;
using GuildHelper = IxroLia.GuildManager;

namespace IxroLia
{
    public class TeamPanelNetMsgHelper : SingletonBase<TeamPanelNetMsgHelper>
    {
        #region 重置
        /// <summary>
        /// Returns the pending state to idle so a later connection cannot reuse an old guild id,
        /// skill flag or operation. It runs after a flow succeeds, fails or closes.
        /// </summary>
        private void Reset()
        {
            receiveSkill = false;
            tmpGuildId = -1;
            operation = AfterLoginOperation.None;
        }
        #endregion

        #region 界面交互
        /// <summary>
        /// Every handler calls into this panel without a null check, so it must be assigned before
        /// any request is sent. TeamPanel_Open.InitNetHelper assigns it.
        /// </summary>
        public TeamPanel TeamPanel { get; set; }
        #endregion

        #region 注册和删除网络消息
        /// <summary>
        /// Subscribes the socket lifecycle events and the union server replies. RemoveEvents
        /// detaches the same eight handlers.
        /// </summary>
        public void RegisteNetEvents()
        {
            SocialSession.GetInst().RegisterListener((int) P.Id.CsOpen, OnOpen);
            SocialSession.GetInst().RegisterListener((int) P.Id.CsClose, OnClose);
            SocialSession.GetInst().RegisterListener((int) P.Id.CsError, OnError);
            SocialSession.GetInst().RegisterListener((int) P.Id.StcUnionLogin, OnUnionLogin);
            SocialSession.GetInst().RegisterListener((int) P.Id.StcUnionInfo, OnUnionInfo);
            SocialSession.GetInst().RegisterListener((int) P.Id.StcJoinUnion, OnJoinGuild);
            SocialSession.GetInst().RegisterListener((int) P.Id.StcLeaveUnion, OnLeaveGuild);
            SocialSession.GetInst().RegisterListener((int) P.Id.StcMemberKicked, OnUnionMemberKicked);
        }

        public void RemoveEvents()
        {
            SocialSession.GetInst().RemoveListener((int) P.Id.CsOpen, OnOpen);
            SocialSession.GetInst().RemoveListener((int) P.Id.CsClose, OnClose);
            SocialSession.GetInst().RemoveListener((int) P.Id.CsError, OnError);
            SocialSession.GetInst().RemoveListener((int) P.Id.StcUnionLogin, OnUnionLogin);
            SocialSession.GetInst().RemoveListener((int) P.Id.StcUnionInfo, OnUnionInfo);
            SocialSession.GetInst().RemoveListener((int) P.Id.StcJoinUnion, OnJoinGuild);
            SocialSession.GetInst().RemoveListener((int) P.Id.StcLeaveUnion, OnLeaveGuild);
            SocialSession.GetInst().RemoveListener((int) P.Id.StcMemberKicked, OnUnionMemberKicked);
        }

        /// <summary>
        /// How a close is handled depends on operation. After Leave or BeKick the no-join view is
        /// shown. After Join the state is only cleared. Any other value, including None, Info and
        /// Create, is handled as a connection failure through OnError. In every case the guild
        /// tutorials are then broken off.
        /// </summary>
        private void OnClose(KeyValues<string, object> kv)
        {
            switch (operation)
            {
                case AfterLoginOperation.Leave:
                case AfterLoginOperation.BeKick:
                    TeamPanel.ShowNoJoinPanel();
                    Reset();
                    break;
                case AfterLoginOperation.Join:
                    Reset();
                    break;
                default:
                    OnError(kv);
                    break;
            }

            TryBreakTutorial();
        }

        /// <summary>
        /// Failure path: shows the no-network view, hides the spinner and clears pending state. The
        /// HTTP callbacks call it with a null kv, which is safe because kv is never read here.
        /// </summary>
        private void OnError(KeyValues<string, object> kv)
        {
            TeamPanel.ShowNoNetPanel();
            TeamPanel.SetWaitingActive(false);
            Reset();

            TryBreakTutorial();
        }


        /// <summary>
        /// Ends both one-time guild tutorials, join and create, so neither stays waiting on a flow
        /// that was cut short.
        /// </summary>
        private void TryBreakTutorial()
        {
            TutorialUtil.TryBreak<TutorialOnceGuildJoin>();
            TutorialUtil.TryBreak<TutorialOnceGuildCreate>();
        }

        /// <summary>
        /// Login is sent as soon as the socket opens; the login reply then carries on with the
        /// pending operation.
        /// </summary>
        private void OnOpen(KeyValues<string, object> kv)
        {
            Send2Login();
        }
        #endregion

        #region 登录成功后的处理

        private void Send2Login()
        {
            PUnion.CTS_UnionLogin_MSG msg = SocialUtils.CreateMsg<PUnion.CTS_UnionLogin_MSG>();
            msg.GameId = SDKData.Instance.SDKUserId;
            msg.GameToken = SDKData.Instance.SDKToken;
            SocialSession.GetInst().Send(P.Id.CtsUnionLogin, msg);
        }

        /// <summary>
        /// A nonzero error closes the session, so OnClose then decides the view: a pending Join
        /// resets quietly, while Info or Create falls through to the no-network view. On success,
        /// Join sends the join request with the stored id and skill flag, and Info and Create both
        /// request guild details. Leave, BeKick and None send nothing.
        /// </summary>
        private void OnUnionLogin(KeyValues<string, object> kv)
        {
            PUnion.STC_UnionLogin_MSG msg = kv["msg"] as PUnion.STC_UnionLogin_MSG;
            if (msg.ErrorCode != 0)
            {
                SocialSession.GetInst().Close();
                UITool.ShowErrorTip(msg.ErrorCode);
                return;
            }

            switch (operation)
            {
                case AfterLoginOperation.Join:
                    Send2JoinUnion(tmpGuildId, receiveSkill);
                    break;
                case AfterLoginOperation.Info:
                case AfterLoginOperation.Create:
                    Send2UnionInfo(tmpGuildId);
                    break;
            }
        }

        private void Send2UnionInfo(long unionId)
        {
            PUnion.CTS_UnionInfo_MSG msg = SocialUtils.CreateMsg<PUnion.CTS_UnionInfo_MSG>();
            msg.UnionId = unionId;
            SocialSession.GetInst().Send(P.Id.CtsUnionInfo, msg);
        }

        /// <summary>
        /// On success this stores the ask-life cooldown, replaces MyGuildData and shows the joined
        /// view. CheckTutorial and CheckCreate both read operation, so they must run before Reset
        /// clears it.
        /// </summary>
        private void OnUnionInfo(KeyValues<string, object> kv)
        {
            PUnion.STC_UnionInfo_MSG msg = kv["msg"] as PUnion.STC_UnionInfo_MSG;
            if (msg.ErrorCode != 0)
            {
                SocialSession.GetInst().Close();
                UITool.ShowErrorTip(msg.ErrorCode);
                Logger.LogRed("OnUnionInfo errorCode = " + msg.ErrorCode);
                return;
            }

            SaveCDAskLiveTime(msg.LifeAskCD);
            var data = GetOrCreateGuildData(msg.Union, msg.Members);
            GuildHelper.Instance.MyGuildData = data;
            TeamPanel.ShowJoinPanel();
            TeamPanel.SetWaitingActive(false);
            CheckTutorial();
            CheckCreate();
            Reset();
        }

        private void CheckCreate()
        {
            if (operation == AfterLoginOperation.Create)
            {
                GuildLogUtil.LogCreate();
            }
        }

        /// <summary>
        /// Only after a guild creation, and only if the one-time create tutorial is still due,
        /// fetches that tutorial and advances it a step.
        /// </summary>
        private void CheckTutorial()
        {
            if (operation == AfterLoginOperation.Create
                && TutorialDataManager.NeedTutorialOnce(ETutorialOnceType.Guild_Create))
            {
                TutorialDataManager.GetTutorialForOnce(ETutorialOnceType.Guild_Create);
                TutorialDataManager.currentTutorial.Next();
            }
        }

        /// <summary>
        /// Writes the cooldown timestamp to the bag only when it differs from the stored value.
        /// </summary>
        private void SaveCDAskLiveTime(long timeStamp)
        {
            if (!Bag.Inst.GetLongItemData(EItemType.CD_AskLive).Equals(timeStamp))
            {
                Bag.Inst.SetItemData(EItemType.CD_AskLive, timeStamp);
            }
        }

        /// <summary>
        /// Caches the guild's id, name and icon first, then wraps each member. The leader test
        /// compares the member's numeric UserId as a string against union.LeaderId; for example,
        /// UserId 1234 matches LeaderId "1234".
        /// </summary>
        private GuildData GetOrCreateGuildData(PUnion.Union union, RepeatedField<PUnion.UMember> uMembers)
        {
            SaveGuildInfo(union.Id, union.Name, union.Icon);

            List<GuildMemberData> memberList = new List<GuildMemberData>();

            GuildMemberData data = null;
            foreach (var u in uMembers)
            {
                bool isLead = u.UserId.ToString().Equals(union.LeaderId);
                data = new GuildMemberData(u, isLead);
                memberList.Add(data);
            }

            var guildData = new GuildData(union, memberList);
            return guildData;
        }

        /// <summary>
        /// A positive num saves the item and plays a coin-collect animation on main panel 302. The
        /// coin amount shown and stored in DelayedCoins comes from the configured first-join
        /// reward, not from num. A negative num uses the item. A num of zero does nothing.
        /// </summary>
        public void UpdateItems(EItemType itemType, long itemId, int itemPid, int num, string reason = "加入工会")
        {
            if (num > 0)
            {
                int coin = PackagedParam.UNION_FIRST_JOIN_ADD_COINS();
                //修改服务器的
                DBCache.Inst.bag.DelayedCoins = coin;
                RealBagUtil.SaveItem(itemType, itemId, itemPid, num, reason);

                MainPanel hostPanel =
                    (MainPanel) (StageManager.getInstance().CurrentStage.UIManager.GetUIPanel(302,
                        UICollection.EUIParentType.UICanvas));
                MainPanelCollectMgr m_MainPanelAnimMgr = hostPanel.mainPanelAnimMgr;
                m_MainPanelAnimMgr.StartCoinCollectAnimation(coin, 10, HomePanel.CoinAnimationStartPosition);
            }

            if (num < 0)
                RealBagUtil.UseItem(itemType, num, reason);
        }

        /// <summary>
        /// Callers pass -1 and two empty strings to record that the player has no guild.
        /// </summary>
        private void SaveGuildInfo(long id, string name, string iconName)
        {
            SaveGuildId(id);
            SaveGuildName(name);
            SaveGuildIconName(iconName);
        }

        /// <summary>
        /// SaveGuildId, SaveGuildName and SaveGuildIconName each read the stored bag value and
        /// write only when it changed.
        /// </summary>
        private void SaveGuildId(long id)
        {
            long itemId = Bag.Inst.GetLongItemData(EItemType.UnionId);
            if (!id.Equals(itemId))
            {
                Bag.Inst.SetItemData(EItemType.UnionId, id);
            }
        }

        private void SaveGuildName(string name)
        {
            string itemId = Bag.Inst.GetItemData(EItemType.UnionName);
            if (!name.Equals(itemId))
            {
                Bag.Inst.SetItemData(EItemType.UnionName, name);
            }
        }

        private void SaveGuildIconName(string name)
        {
            string itemId = Bag.Inst.GetItemData(EItemType.UnionIconName);
            if (!name.Equals(itemId))
            {
                Bag.Inst.SetItemData(EItemType.UnionIconName, name);
            }
        }
        #endregion

        #region 操作和错误码

        /// <summary>
        /// The step to take once the socket login succeeds. It also decides how OnClose reacts.
        /// </summary>
        private AfterLoginOperation operation = AfterLoginOperation.None;

        public enum AfterLoginOperation
        {
            None,
            Join,
            Info,
            Create,
            Leave,
            BeKick
        }

        #endregion

        #region 加入工会

        /// <summary>
        /// Guild id and skill flag stored by Send2UnionServerInfo for use after login; -1 means no
        /// guild.
        /// </summary>
        private long tmpGuildId = -1;
        private bool receiveSkill = false;

        /// <summary>
        /// The parameter shadows the field of the same name; callers pass the stored field.
        /// </summary>
        private void Send2JoinUnion(long unionId, bool receiveSkill)
        {
            PUnion.CTS_JoinUnion_MSG msg = SocialUtils.CreateMsg<PUnion.CTS_JoinUnion_MSG>();
            msg.UnionId = unionId;
            msg.ReceiveSkill = receiveSkill;
            SocialSession.GetInst().Send(P.Id.CtsJoinUnion, msg);
        }

        /// <summary>
        /// Code 0 applies the join. Code 1032 is ignored: no view change, and the pending state is
        /// kept. Any other code closes the session, which makes OnClose reset the state because
        /// operation is still Join, and shows an error tip.
        /// </summary>
        private void OnJoinGuild(KeyValues<string, object> kv)
        {
            PUnion.STC_JoinUnion_MSG msg = kv["msg"] as PUnion.STC_JoinUnion_MSG;
            switch (msg.ErrorCode)
            {
                case 0:
                    var data = GetOrCreateGuildData(msg.Union, msg.Members);
                    GuildHelper.Instance.MyGuildData = data;
                    TeamPanel.ShowJoinPanel();
                    TeamPanel.SetWaitingActive(false);

                    // Each granted skill is stored twice: a fresh instance goes to AddSelfSkill
                    // and another goes into the list that replaces SelfSkillList. The tip shows
                    // the first skill, which exists inside this branch.
                    bool hasSkill = msg.Skills.Count > 0;
                    if (hasSkill)
                    {
                        List<GuildSkillData> datas = new List<GuildSkillData>();
                        foreach (var uSkill in msg.Skills)
                        {
                            datas.Add(new GuildSkillData(uSkill));

                            GuildSkillData cur = new GuildSkillData(uSkill);
                            GuildHelper.Instance.AddSelfSkill(cur);
                        }

                        GuildHelper.Instance.SelfSkillList = datas;
                        GuildSkillTipPanel.Tip(GuildSkillTipPanel.ESkillTipType.ReceiveSKill, datas[0]);
                    }

                    foreach (var item in msg.Updates)
                    {
                        // Each update's Pid serves as both the item type and the pid.
                        UpdateItems((EItemType) item.Pid, item.Id, item.Pid, item.ItemNum);
                    }
                    
                    GuildLogUtil.LogJoin();
                    Reset();
                    break;
                case 1032:
                    break;
                default:
                    SocialSession.GetInst().Close();
                    UITool.ShowErrorTip(msg.ErrorCode);
                    Logger.LogRed("OnJoinGuild errorCode = " + msg.ErrorCode);
                    break;
            }
        }
        #endregion

        #region 离开工会
            
        /// <summary>
        /// Codes 0 and 1014 are both handled as a completed leave. operation is set to Leave before
        /// the session is closed, so the close event shows the no-join view.
        /// </summary>
        private void OnLeaveGuild(KeyValues<string, object> kv)
        {
            PUnion.STC_LeaveUnion_MSG msg = kv["msg"] as PUnion.STC_LeaveUnion_MSG;
            switch (msg.ErrorCode)
            {
                case 0:
                case 1014:
                    GuildLogUtil.LogExit();
                    operation = AfterLoginOperation.Leave;
                    OnLeaveGuild(msg.UnionList);
                    break;
                default:
                    UITool.ShowErrorTip(msg.ErrorCode);
                    Logger.LogRed("devuser", (" OnLeaveGuild errorCode = " + msg.ErrorCode));
                    break;
            }
        }

        /// <summary>
        /// Server-pushed kick. operation becomes BeKick so that the close that follows shows the
        /// no-join view.
        /// </summary>
        private void OnUnionMemberKicked(KeyValues<string, object> kv)
        {
            GuildLogUtil.LogBeKick();
            PUnion.STC_UnionMember_Kicked_MSG msg = kv["msg"] as PUnion.STC_UnionMember_Kicked_MSG;
            SimpleTipPanel.Show(PackagedErrorCode.UNION_BE_KICKED_toString());
            operation = AfterLoginOperation.BeKick;
            OnLeaveGuild(msg.UnionList);
        }

        /// <summary>
        /// Closes the socket, clears MyGuildData and replaces the joinable list with the server's
        /// list. It does not reset operation; OnClose does that after using it.
        /// </summary>
        private void OnLeaveGuild(RepeatedField<PUnion.Union> serverUnionList)
        {
            SocialSession.GetInst().Close();
            var datas = GetGuildDataList(serverUnionList);
            GuildHelper.Instance.MyGuildData = null;
            GuildHelper.Instance.NoJoinGuildList = datas;
            SaveGuildInfo(-1, string.Empty, string.Empty);
        }
        #endregion

        #region 独有的获得服务器地址

        /// <summary>
        /// Does nothing below the configured open level, and leaves the panel as it is. When
        /// showWaitting is true, all content views are hidden and the spinner is shown until a
        /// callback settles the view.
        /// </summary>
        public void Send2OpenUnion(bool showWaitting= true)
        {
            int level = Bag.Inst.GetItemCount(EItemType.Level);
            if (level < PackagedParam.UNION_OPEN_LEVEL())
            {
                return;
            }

            if (showWaitting)
            {
                TeamPanel.HideAllPanel();
                TeamPanel.SetWaitingActive(true);
            }

            OpenUnionRequest req = new OpenUnionRequest(OnOpenUnionCallback);
            PUnion.CTS_OpenUnion_MSG msg = (PUnion.CTS_OpenUnion_MSG) req.baseMessage.MessageData;
            msg.NotNull = 1;
            MsgSender.Instance.Send(req, false);
        }

        /// <summary>
        /// A transport failure or a nonzero error goes to OnError. If the player owns a guild, a
        /// host lookup follows with operation Info. Otherwise the received unions fill the no-join
        /// view and the cached guild info is cleared.
        /// </summary>
        private void OnOpenUnionCallback(PUnion.STC_OpenUnion_MSG msg, BackReason reason)
        {
            if (reason != BackReason.OnSuccess)
            {
                OnError(null);
                return;
            }

            if (msg.ErrorCode != 0)
            {
                OnError(null);
                UITool.ShowErrorTip(msg.ErrorCode);
                return;
            }

            if (msg.OwnMyself)
            {
                Send2UnionServerInfo(msg.UnionId, AfterLoginOperation.Info, false);
            }
            else
            {
                var datas = GetGuildDataList(msg.Union);
                GuildHelper.Instance.NoJoinGuildList = datas;
                TeamPanel.ShowNoJoinPanel();
                TeamPanel.SetWaitingActive(false);
                SaveGuildInfo(-1, string.Empty, string.Empty);
            }
        }

        /// <summary>
        /// Wraps each union in order; an empty list in gives an empty list out.
        /// </summary>
        private List<GuildData> GetGuildDataList(RepeatedField<PUnion.Union> unions)
        {
            List<GuildData> datas = new List<GuildData>();
            foreach (var union in unions)
            {
                GuildData data = new GuildData(union);
                datas.Add(data);
            }

            return datas;
        }
        #endregion

        #region 获得正常的服务器地址
        /// <summary>
        /// Each call overwrites tmpGuildId, operation and receiveSkill. A second call before the
        /// first flow ends replaces the first call's pending operation.
        /// </summary>
        public void Send2UnionServerInfo(long unionId, AfterLoginOperation operation, bool receiveSkill = false)
        {
            UnionServerInfoRequest req = new UnionServerInfoRequest(OnUnionServerInfoCallback);
            PAccount.CTS_UnionServer_Info_MSG msg = (PAccount.CTS_UnionServer_Info_MSG) req.baseMessage.MessageData;
            msg.UnionId = unionId;
            MsgSender.Instance.Send(req, false);

            tmpGuildId = unionId;
            this.operation = operation;
            this.receiveSkill = receiveSkill;
        }

        /// <summary>
        /// On a transport failure this goes to OnError. Status 1 shows the no-network view plus a
        /// bad-server tip. Any status other than 0 or 1 is ignored.
        /// </summary>
        private void OnUnionServerInfoCallback(PAccount.STC_UnionServer_Info_MSG msg, BackReason reason)
        {
            if (reason != BackReason.OnSuccess)
            {
                OnError(null);
                return;
            }

            switch (msg.Status)
            {
                case 0:
                    // msg.Host is used as a format string: {0} receives the user id and {1} the
                    // pending guild id.
                    string host = string.Format(msg.Host, DBCache.Inst.user.UserId, tmpGuildId);
                    if (string.IsNullOrEmpty(host))
                    {
                        Logger.LogError("服务器发来的 Host 为空！");
                        return;
                    }

                    SocialSession.GetInst().Open(host);
                    break;
                case 1:
                    OnError(null);
                    SimpleTipPanel.Show(PackagedErrorCode.GUILD_CONN_BAD_SERVER_toString());
                    break;
            }
        }
        #endregion

        #region 创建工会
        public void Send2CreateUnion(string name, string icon, PUnion.UnionInfo info, int province, int city)
        {
            CreateUnionRequest req = new CreateUnionRequest(OnCreateGuild);
            PUnion.CTS_CreateUnion_MSG msg = (PUnion.CTS_CreateUnion_MSG) req.baseMessage.MessageData;
            msg.Name = name;
            msg.Icon = icon;
            msg.Info = info;
            msg.Province = province;
            msg.City = city;
            MsgSender.Instance.Send(req, false);
        }

        /// <summary>
        /// A transport failure goes to OnError. A server error only shows a tip and leaves the
        /// panel as it is. On success, operation Create makes the later info reply run the create
        /// tutorial and log.
        /// </summary>
        private void OnCreateGuild(PUnion.STC_CreateUnion_MSG msg, BackReason reason)
        {
            if (reason != BackReason.OnSuccess)
            {
                OnError(null);
                return;
            }

            if (msg.ErrorCode != 0)
            {
                UITool.ShowErrorTip(msg.ErrorCode);
                return;
            }
            
            //1、扣除创建工会消耗的缘币
            ReduceCoins();
            //2、重连新的公会服务器
            Send2UnionServerInfo(msg.UnionId, AfterLoginOperation.Create, false);
            //3、给创建者一些奖励物品
            foreach (var item in msg.Updates)
            {
                UpdateItems((EItemType) item.Pid, item.Id, item.Pid, item.ItemNum);
            }
        }

        /// <summary>
        /// Deducts the configured creation cost from the player's coins.
        /// </summary>
        private void ReduceCoins()
        {
            Bag.Inst.ReduceItemCount(EItemType.Coins, PackagedParam.UNION_CREATE_COINS(), "创建工会");
        }
        #endregion
    }
}
