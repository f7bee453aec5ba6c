/*
 * Activity data for the guild gift box event and its member ranking. LoadData fetches the end time
 * through an activity request; LoadOpenPanelData asks the social server for the ranking. The
 * ranking reply fills TeamGiftBocRankData with each member's star total and computes the player's
 * rank. Depending on isOpenPanel, the reply opens one of two panels or updates the home-screen
 * button, playing ShowEff when the rank changed. An optional callback set through SetCallback is
 * invoked and cleared on the early exits, when the rank is unchanged, and at the end of ShowEff.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;
using PUnion;
using PDef;
using P;


namespace IxroLia
{
    /// <summary>
    /// One member's id and star total, as listed in the ranking reply.
    /// </summary>
    public class TeamGiftBoxMemberRankData
    {
        public long userId;
        public int starCount;
        public TeamGiftBoxMemberRankData(long userid,int starcount)
        {
            userId = userid;
            starCount = starcount;
        }
    }

    /// <summary>
    /// Holds the guild's star figures and member list. GetMembers returns the live list, so the
    /// in-place sort done by GetSelfRank is visible to callers.
    /// </summary>
    public class TeamGiftBocRankData
    {
        public int starCount { private set; get; }
        public int starSum { private set; get; }
        private List<TeamGiftBoxMemberRankData> memberRank = new List<TeamGiftBoxMemberRankData>();
        public void UpdateStar(int starcount,int starsum)
        {
            starCount = starcount;
            starSum = starsum;
        }

        public void CleanMember()
        {
            memberRank.Clear();
        }

        public void AddMember(long userid, int starcount)
        {
            memberRank.Add(new TeamGiftBoxMemberRankData(userid, starcount));
        }

        /// <summary>
        /// Sorts in place by stars descending, with ties placing the larger userId first, then
        /// returns userid's 1-based position, or 0 if it is absent. For example, A(id 3, 5 stars),
        /// B(9 stars) and C(id 7, 5 stars) sort as B, C, A, so A's rank is 3.
        /// </summary>
        public int GetSelfRank(long userid)
        {
            memberRank.Sort(delegate (TeamGiftBoxMemberRankData data1, TeamGiftBoxMemberRankData data2)
            {
                if(data1.starCount == data2.starCount)
                {
                    return data1.userId > data2.userId ? -1 : 1;
                }
                return data1.starCount > data2.starCount ? -1 : 1;
            });
            int rank = 0;
            foreach (var item in memberRank)
            {
                rank++;
                if(item.userId == userid)
                {
                    return rank;
                }
            }
            return 0;
        }

        public List<TeamGiftBoxMemberRankData> GetMembers()
        {
            return memberRank;
        }
    }

    public class TeamGiftBoxActData : IActivityNetData
    {
        private System.Action callBack;
        public TeamGiftBocRankData rankData = new TeamGiftBocRankData();
        /// <summary>
        /// selfRank is the latest computed rank, and oldSelfRank is the rank the button currently
        /// reflects. Both start at -1 so the first ranking reply can be recognised.
        /// </summary>
        private int selfRank = -1;
        public int oldSelfRank { get; private set; }
        public long endTime;
        private bool isHasReward = true;
        private bool isOpenPanel = false;
        public override int Id 
        { 
            get 
            {
                return ActivityConst.TeamGiftBox;
            } 
        }

        public override string Name 
        {
            get 
            {
                return "公会礼盒"; 
            } 
        }

        public override int OpenLevel { get { return 0; } }

        /// <summary>
        /// Shown only while time remains and the player's Level count has reached the union open
        /// level.
        /// </summary>
        public override bool IsLogicShow {
            get
            {
                int curGameLevel = Bag.Inst.GetItemCount(EItemType.Level);
                return LeftActTime() > 0 && curGameLevel >= PackagedParam.UNION_OPEN_LEVEL();
            }
        }

        /// <summary>
        /// Reading this has a side effect: a true result copies selfRank into oldSelfRank, so two
        /// reads in a row give true, then false.
        /// </summary>
        public override bool HasReward 
        {
            get
            {
                if(isHasReward && selfRank != oldSelfRank)
                {
                    oldSelfRank = selfRank;
                    return true;
                }
                return false;
            }
        }

        public override bool CanShowCD
        {
            get
            {
                return true;
            }
        }

        public override bool ShowCD { get { return true; } set { } }

        public int countDown = 0;
        /// <summary>
        /// 图标按钮频繁点击倒计时
        /// </summary>
        public override int CountDown
        {
            // Returns 0 while countDown is 0. Once the button click sets countDown, it returns the
            // activity's seconds left instead.
            get
            {
                int c = countDown == 0 ? 0 :  LeftActTime();
                return c;
            }
        }

        public override bool NeedReset
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// endTime is divided by 1000 before server time is subtracted; for example, endTime
        /// 1,000,000 with server time 900 gives 100. While endTime is still 0, the result is
        /// negative.
        /// </summary>
        public int LeftActTime()
        {
            long time = TimeUtil.GetServerTime();
            int ct = (int)(endTime / 1000 - time);
            return ct;
        }
        /// <summary>
        /// Both handlers are registered per instance in the constructor.
        /// </summary>
        public TeamGiftBoxActData()
        {
            oldSelfRank = -1;
            SocialSession.GetInst().RegisterListener(P.Id.StcUnionBoxOpenUi, OnTeamGiftBoxResponse);
            Singleton.Instance.AddClientHandler(UIEventDefine.TeamGiftRefreshData, RefreshLoadOpenPanelData);
        }

        /// <summary>
        /// Returns null without a network, so no request is produced. The reply goes to
        /// OnOpenTeamGiftBox, which stores endTime and refreshes the button.
        /// </summary>
        public override ProtocolRequest LoadData()
        {
            if (!NetworkState.IsNetReachable())
                return null;
            Active_OpenTeamGiftBox_Request req = new Active_OpenTeamGiftBox_Request(OnOpenTeamGiftBox);
            var msg = (CTS_UnionBox_Get_Conf_MSG)(req.baseMessage.MessageData);
            msg.NoUse = 1;
            return req;
        }

        /*
         * 用于限时活动中间，共享最新数据
         * */
        void RefreshLoadOpenPanelData()
        {
            LoadOpenPanelData(false);            
        }

        public void LoadOpenPanelData(bool isopenpanel)
        {
            // Without a connection or after the end time, no request is sent and any pending
            // callback is released at once.
            if (!SocialSession.GetInst().Connected || LeftActTime() <= 0)
            {
                if (callBack != null)
                {
                    callBack();
                    callBack = null;
                }
                return;
            }
            // Stored before sending so the asynchronous reply knows whether to open a panel or
            // only update the button.
            isOpenPanel = isopenpanel;
            CTS_UnionBox_Open_UI_MSG msg = SocialUtils.CreateMsg<CTS_UnionBox_Open_UI_MSG>();
            msg.NoUse = 1;
            SocialSession.GetInst().Send(P.Id.CtsUnionBoxOpenUi, msg);
        }
        private void OnOpenTeamGiftBox(STC_UnionBox_Get_Conf_MSG msg, BackReason reason)
        {
            if (reason != BackReason.OnSuccess)
            {
                if(callBack != null)
                {
                    callBack();
                    callBack = null;
                }
                return;
            }
            // On success, the callback is left pending, to be released by a later ranking reply.
            if (msg.ErrorCode != PackagedErrorCode.SUCCESS)
            {
                if (callBack != null)
                {
                    callBack();
                    callBack = null;
                }
                return;
            }
            endTime = msg.EndTime;
            Singleton.Instance.TriggerHandler(UIEventDefine.RedreshTeamGiftBoxBtn);
        }

        /// <summary>
        /// On an error code, a tip is shown and the method returns without releasing the callback.
        /// </summary>
        private void OnTeamGiftBoxResponse(KeyValues<string, object> kv)
        {
            var mainPanel = (MainPanel)StageManager.getInstance().CurrentStage.UIManager.GetUIPanel((int)UIConst.StagePanelId.MainPanel);
            STC_UnionBox_Open_UI_MSG msg = kv["msg"] as STC_UnionBox_Open_UI_MSG;
            if (msg.ErrorCode != PackagedErrorCode.SUCCESS)
            {
                UITool.ShowErrorTip(msg.ErrorCode);
                return;
            }
            rankData.UpdateStar(msg.ExistStar, msg.TotalStar);
            rankData.CleanMember();
            int len = msg.Member.Count;
            for (int i = 0; i < len; i++)
            {
                rankData.AddMember(msg.Member[i].MemberId, msg.Member[i].TotalStar);
            }
            // The stored user id string is parsed to a long to compare with member ids; a player
            // missing from the list gets rank 0.
            selfRank = rankData.GetSelfRank(long.Parse(DBCache.Inst.user.UserId));
            // On the first reply only, the rank is shown immediately and treated as already seen,
            // so no effect plays for it.
            if(oldSelfRank < 0)
            {
                //第一次用存档数据
                oldSelfRank = selfRank;
                mainPanel.homePanel.teamGiftBoxBtn.updateRank(selfRank);
            }
            if (isOpenPanel)
            {  
                // Rank 0 opens the gift box panel in tip mode. A nonzero rank clears isHasReward,
                // which keeps HasReward false, and opens the rank panel.
                if(selfRank == 0)
                {
                    //从图标点击进入或者完成一次后或者没加入公会,显示所有
                    StageManager.getInstance().CurrentStage.UIManager.ShowUI((short)UIConst.StagePanelId.TeamGiftBoxPanel, 
                        GuildBattlePreparePanelType.TeamGiftBoxTip, UICollection.EUIParentType.MainUI);
                }
                else
                {
                    //从战团每日任务进入刷新数据,然后再进入界面
                    isHasReward = false;
                    StageManager.getInstance().CurrentStage.UIManager.ShowUI((int)UIConst.StagePanelId.TeamGiftBoxRankPanel, null, UICollection.EUIParentType.MainUI);
                }
            }
            else
            {
                // The button first shows the previous rank. If the rank changed, oldSelfRank is
                // updated and ShowEff swaps the number after its delay; otherwise the callback is
                // released here.
                mainPanel.homePanel.teamGiftBoxBtn.updateRank(oldSelfRank);
                if(oldSelfRank != selfRank)
                {
                    oldSelfRank = selfRank;
                    TaskManager.Instance.CreateTask(ShowEff(), null);
                }
                else if(callBack != null)
                {
                    callBack();
                    callBack = null;
                }
            }
        }
        public override void ClearCacheData()
        {
            
        }
        public TeamGiftBocRankData GetRankData()
        {
            return rankData;
        }

        public void SetCallback(Action callBack)
        {
            this.callBack = callBack;
        }

        /// <summary>
        /// Runs as a task: it shows the effect, writes the new rank after 0.5 s, then hides the
        /// effect and releases the callback after another 0.5 s, about one second in total.
        /// </summary>
        public System.Collections.IEnumerator ShowEff()
        {
            var mainPanel = (MainPanel)StageManager.getInstance().CurrentStage.UIManager.GetUIPanel((int)UIConst.StagePanelId.MainPanel);
            mainPanel.homePanel.teamGiftBoxBtn.showEff(true);
            yield return TaskManager.Instance.GetWaitForSecond(0.5f);
            mainPanel.homePanel.teamGiftBoxBtn.updateRank(selfRank);
            oldSelfRank = selfRank;
            yield return TaskManager.Instance.GetWaitForSecond(0.5f);
            mainPanel.homePanel.teamGiftBoxBtn.showEff(false);
            if (callBack != null)
            {
                callBack();
                callBack = null;
            }
        }

        /// <summary>
        /// Passing true re-enables the HasReward check after opening the rank panel has cleared it.
        /// </summary>
        public void SetReward(bool reward)
        {
            isHasReward = reward;
        }
    }
}
