/*
 * Drives the team gift box popup. On each show it copies the activity's ranking into the player's
 * guild data and sorts the members. It then rebuilds the header, the star progress bar and the
 * member scroll list from that data. A separate record outside the list is kept refreshed with the
 * player's own row and rank. Each frame the remaining activity time is shown, rewritten at most
 * once a second, until time runs out and an ended message replaces it.
 */
using DG.Tweening;
using PUnion;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace IxroLia
{
    public class TeamGiftBoxPanel : BaseUIPanel
    {
        private ExScrollView loopScrollTool;
        private Text teamName;
        private Text activeTime;
        private Image activeTimeIcon;

        private Image teamLogo;
        GameObject guildMemberPrefab;
        Slider collectProgress;
        Text collectProgressText;
        /// <summary>
        /// True while the countdown layout (icon shown, text shifted right) is applied. It is
        /// cleared when time runs out, so the layout is applied again if a countdown resumes.
        /// </summary>
        private bool isUpdateTimePos = false;
        /// <summary>
        /// Holds the Time.time value before which the countdown text is not rewritten.
        /// </summary>
        private float timeInterval = 0f;
        /// <summary>
        /// Set in GetActData during OnShow; OnFrameUpdate depends on it having been set.
        /// </summary>
        TeamGiftBoxActData actData;
        Text collectDes;
        private Button closeBtn;
        private Button ruleBtn;
        public GuildData guildData
        {
            get
            {
                return GuildManager.Instance.MyGuildData;
            }
        }
        protected override void OnInit()
        {
            InitLayout();
            RegistUIEvent();
        }

        /// <summary>
        /// GetActData must run before RefreshPanel, because RefreshPanel sizes the list from
        /// teamMemberList, which GetActData updates and sorts. The reward flag is set to false here
        /// and to true in OnCloseClicked.
        /// </summary>
        protected override void OnShow(object param = null)
        {
            GetActData();
            RefreshPanel();
            ActivityManager.Instance.GetData<TeamGiftBoxActData>().SetReward(false);
        }

        protected void InitLayout()
        {
            ruleBtn = this.GetUIComponentByPath<Button>("hasTeam/TeamPart/bg/ruleBtn");
            closeBtn = this.GetUIComponentByPath<Button>("hasTeam/closeBtn");
            teamName = this.GetUIComponentByPath<Text>("hasTeam/TeamPart/bg/teamName");
            teamLogo = this.GetUIComponentByPath<Image>("hasTeam/TeamPart/bg/teamLogoBg/Image");
            activeTime = this.GetUIComponentByPath<Text>("hasTeam/TeamPart/bg/timeDes/value");
            activeTimeIcon = this.GetUIComponentByPath<Image>("hasTeam/TeamPart/bg/timeDes/icon");
            collectProgress = this.GetUIComponentByPath<Slider>("hasTeam/TeamPart/bg/Slider");
            collectProgressText = this.GetUIComponentByPath<Text>("hasTeam/TeamPart/bg/Slider/Text");
            collectDes = this.GetUIComponentByPath<Text>("hasTeam/TeamPart/des");
            loopScrollTool = Make<ExScrollView>("hasTeam/TeamPart/ScrollView");
            guildMemberPrefab = this.GetGameObjectByPath("hasTeam/TeamPart/GuildMemberRecord");
            // Sets up the pinned record that sits outside the scroll view. GetActData and
            // OnUpdateItem later look it up through its EventParam component.
            this.Make<TeamGiftBoxMemberRecord>(guildMemberPrefab);
            GameObject itemPrefab = GetGameObjectByPath("hasTeam/TeamPart/ScrollView/Viewport/Content/GuildMemberRecord");
            // Hands the scroll view the item prefab along with this panel's click, update and init
            // handlers.
            loopScrollTool.OnLoadInit(itemPrefab, 1, OnItemClicked, OnUpdateItem, null, OnInitItem, new Vector2(596, 110), new Vector2(0, 0), new Vector2(0, 12));
        }

        /// <summary>
        /// Pushes the guild-wide star totals and each member's star count from the activity rank
        /// data into GuildData, then sorts. It fills the collect tip with starSum. Finally it walks
        /// the sorted list to find the player's 1-based position and refreshes the pinned record
        /// with it, so being third in the list gives rank 3.
        /// </summary>
        private void GetActData()
        {
            actData = ActData.Get<TeamGiftBoxActData>();
            var rankV = actData.GetRankData();
            guildData.UpdataTeamGiftStar(rankV.starCount, rankV.starSum);
            foreach (var memberRankData in rankV.GetMembers())
            {
                guildData.UpdataTeamGiftMemberStar(memberRankData.userId, memberRankData.starCount);
            }
            guildData.SortTeamGiftMemberStar();
            collectDes.text = string.Format(PackagedLanguage.GUILD_GIFTBOX_COLLECT_TIP_toString(), rankV.starSum);

            int tempIndex = 0;
            guildData.teamMemberList.ForEach((guildDataTemp)=>
            {
                // The counter is increased before the self check, so positions start at 1.
                tempIndex++;
                if (guildDataTemp.IsSelf())
                {
                    guildMemberPrefab.GetComponent<EventParam>().GetUI<TeamGiftBoxMemberRecord>().Refresh(tempIndex, guildDataTemp);
                    
                }
            });
           

        }

        private void OnItemClicked(GameObject go)
        {

            string userId = go.GetComponent<EventParam>().GetUI<TeamGiftBoxMemberRecord>().curMemberData.userId.ToString();

        }

        private void OnInitItem(GameObject go)
        {
            this.Make<TeamGiftBoxMemberRecord>(go);
        }

        /// <summary>
        /// Scroll indices are 0-based and ranks 1-based, so index 0 is shown as rank 1. When the
        /// row being filled is the player's own, the pinned record is refreshed as well, keeping it
        /// in step with the list.
        /// </summary>
        public void OnUpdateItem(int index, GameObject go)
        {
            var item = go.GetComponent<EventParam>().GetUI<TeamGiftBoxMemberRecord>();
            var guildMember = guildData.teamMemberList[index];
            item.Refresh(index + 1, guildMember);
            item.Index = index;
            if (guildMember.IsSelf())
            {
                guildMemberPrefab.GetComponent<EventParam>().GetUI<TeamGiftBoxMemberRecord>().Refresh(index+1, guildMember);
            }
        }



        protected void RegistUIEvent()
        {
            ruleBtn.onClick.AddListener(() =>
            {
                ActivityRulePanel.ShowRule(PackagedLanguage.GUILD_GIFTBOX_RULE_TIP_toString(), 685);
            });
            EventTriggerListener.BindClicked(closeBtn.gameObject, OnCloseClicked);
        }

        public void RefreshPanel()
        {
            UITool.ChangeImage(teamLogo, guildData.icon);
            teamName.text = guildData.name;
            loopScrollTool.ResetContent(guildData.teamMemberList.Count, 12f);
            // Below the total, this shows count/sum and the ratio, so 30 of 120 gives 0.25. When
            // the count reaches or passes the total, the full label and value 1 are shown instead.
            // This includes the case where both are zero, so a zero starSum with zero stars does
            // not reach the division.
            if (guildData.starCount < guildData.starSum)
            {
                collectProgressText.text = guildData.starCount + "/" + guildData.starSum ;
                collectProgress.value = guildData.starCount * 1.0f / guildData.starSum;
            }
            else
            {
                collectProgressText.text = "已满" ;
                collectProgress.value = 1;
            }
            
        }





        /// <summary>
        /// When leftTime is zero or below, every frame moves the text back to x 0, hides the icon,
        /// shows the ended message and returns. Otherwise, once Time.time passes timeInterval, the
        /// first pass shows the icon and shifts the text to x 23. Each such pass writes the
        /// formatted remaining time and schedules the next rewrite one second later.
        /// </summary>
        public override void OnFrameUpdate(float delta)
        {
            base.OnFrameUpdate(delta);
            int leftTime = actData.LeftActTime();
            if (leftTime <= 0)
            {
                isUpdateTimePos = false;
                activeTime.transform.DOLocalMoveX(0f, 0.01f,false);
                activeTimeIcon.gameObject.SetActive(false);
                activeTime.text = "活动已结束";

                return;
            }

            if (Time.time > timeInterval)
            {
                if (!isUpdateTimePos)
                {
                    isUpdateTimePos = true;
                    activeTimeIcon.gameObject.SetActive(true);
                    activeTime.transform.DOLocalMoveX(23f, 0.01f, false);
                }
              
                activeTime.text = UITool.FormatTimeLeft(leftTime, ":");
                timeInterval = Time.time + 1;
            }
        }



        private void OnCloseClicked(GameObject go)
        {
            // Hides the panel by its own id, then sets the reward flag to true, the opposite of
            // what OnShow sets.
            mUIManager.HideUI(mUIId);
            ActivityManager.Instance.GetData<TeamGiftBoxActData>().SetReward(true);

        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
        }

        public override sealed UIConst.UIType GetUIType()
        {
            return UIConst.UIType.PopUp;
        }
    }
}
