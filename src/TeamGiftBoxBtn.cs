/*
 * Home-screen button for the guild gift box activity. It shows the rank held by TeamGiftBoxActData
 * on a numbered icon, and toggles its animator and extra effect object on request. It resets to
 * the plain icon when a leave-guild reply reports success or a missing guild. A click runs
 * network, data and time checks, starts the click cooldown, then either opens the guild prepare
 * panel for a player without a guild or asks the activity data to load the ranking and open a
 * panel.
 */
using UnityEngine;
using UnityEngine.UI;
using PUnion;

namespace IxroLia
{
    public class TeamGiftBoxBtn : ActivityBtn
    {
        string numType = "txt_icon_0";
        private Transform nums;
        private Image btIcon;
        private bool isShowRank;
        private Transform effEx;

        protected override void OnInit()
        {
            base.OnInit();
            btIcon = this.GetUIComponentByPath<Image>("AnimRoot/Icon/icon");
            nums = this.GetUIComponentByPath<Transform>("AnimRoot/Icon/icon/nums");
            effEx = this.GetUIComponentByPath<Transform>("AnimRoot/EX");
            ActId = ActivityConst.TeamGiftBox;
            showPanelId = (short)UIConst.StagePanelId.TeamGiftBoxPanel;
            param = true;
            // The animator starts disabled; showEff turns it on and off together with the effect
            // object.
            anim.enabled = false;
            isShowRank = false;
            SocialSession.GetInst().RegisterListener(P.Id.StcLeaveUnion, OnLeaveGuild);
        }

        protected override void OnShowBtn()
        {
            var data = ActivityManager.Instance.GetData<TeamGiftBoxActData>();
            updateRank(data.oldSelfRank);
        }

        protected override void OnShowEff()
        {
            TaskManager.Instance.CreateTask(ActivityManager.Instance.GetData<TeamGiftBoxActData>().ShowEff(), null);
        }

        public void showEff(bool isShow)
        {
            anim.enabled = isShow;
            effEx.gameObject.SetActive(isShow);
        }

        /// <summary>
        /// A positive rank switches to the numbered icon and draws the digits with the numType set.
        /// Rank 0 restores the plain icon and hides the digits. Negative values, such as the
        /// initial -1, leave the button unchanged. isShowRank is false from OnInit and is not
        /// changed in this class.
        /// </summary>
        public void updateRank(int rank)
        {
            if (!isShowRank && rank > 0)
            {
                UITool.ChangeImage(btIcon, "icon_gift03");
                nums.gameObject.SetActive(true);
                UITool.ChangeNum(nums, rank.ToString(), numType);
            }
            else if (rank == 0)
            {
                UITool.ChangeImage(btIcon, "icon_gift02");
                nums.gameObject.SetActive(false);
            }
        }

        private void OnLeaveGuild(KeyValues<string, object> kv)
        {
            var ret = kv["msg"] as STC_LeaveUnion_MSG;
            switch (ret.ErrorCode)
            {
                case PackagedErrorCode.SUCCESS:
                case PackagedErrorCode.UNION_NOT_EXISTS:
                    updateRank(0);
                    break;
            }
        }

        protected override void OnHideEff()
        {
        }

        protected override void OnBtnClicked(GameObject go)
        {
            if (!NetworkState.IsNetReachable())
            {
                ShowNetTip();
                return;
            }

            // Each failed check shows the net tip and stops. The data and time checks apply only
            // when CheckDataSyned or CheckTimeSyned return true for this button.
            if (CheckDataSyned() && !IsDataSuit())
            {
                ShowNetTip();
                ReLoadData();
                return;
            }

            if (CheckTimeSyned() && !TimeUtil.synSuccess)
            {
                ShowNetTip();
                GameEventManager.Instance.Fire(GameEvent.STORY_TIMING_NET_CHANGE, 0);
                return;
            }
            BeforeBtnClicked();
            ActivityManager.Instance.Click2ShowCd(ActId);
            // Setting countDown makes the activity's CountDown report the remaining activity
            // seconds from this point on.
            ActivityManager.Instance.GetData<TeamGiftBoxActData>().countDown = (int)ClickTimeCD.SECONDS;
            if(GuildManager.Instance.MyGuildData == null)
            {
                //没有所属公会
                LogicHandler.mUIManager.ShowUI((short)UIConst.StagePanelId.GuildBattlePreparePanel, GuildBattlePreparePanelType.TeamGiftBoxPrepare, UICollection.EUIParentType.MainUI);
            }
            else
            {
                var actData = ActivityManager.Instance.GetData<TeamGiftBoxActData>();
                if (actData != null)
                {
                    // Passing true makes the ranking reply open a panel instead of only updating
                    // this button.
                    actData.LoadOpenPanelData(true);
                }
            }
        }

        public override void Dispose()
        {
            // Removes the leave-guild listener added in OnInit before base cleanup.
            SocialSession.GetInst().RemoveListener(P.Id.StcLeaveUnion, OnLeaveGuild);
            base.Dispose();
        }
    }
}
