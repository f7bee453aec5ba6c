/*
 * Hosts a four-tab guild view (chat, team, skill and rank), where each tab pairs a button
 * highlight with a content part. OnInit builds the parts, finds the buttons, binds their clicks to
 * one handler and opens the chat tab first. A click shows the picked part and its highlight and
 * hides the other three, and some tabs also run extra steps. The chat tab is forced back on by
 * skill level-up, by the CoinPanelAskLive client event and by RefreshPanel. RemoveEvent drops the
 * client handler and tells the parts to drop their own handlers.
 */
using IxroLia.UIComponent;
using UnityEngine;

namespace IxroLia
{
    public class JoinPanel : GameUIComponent
    {
        /// <summary>
        /// Exposes the skill button's transform to outside code. It reads goSkill, so it works only
        /// after OnInit.
        /// </summary>
        public Transform BtnSkillTransform { get { return goSkill.transform; } }
        /// <summary>
        /// These constants must match the button GameObject names, because OnToggleBtnClicked
        /// switches on go.name. A button with any other name does nothing.
        /// </summary>
        public const string CHAT = "chatBtn";
        public const string TEAM = "teamBtn";
        public const string SKILL = "skillBtn";
        public const string RANK = "rankBtn";

        /// <summary>
        /// Public and made in OnInit, so they stay null until OnInit has run.
        /// </summary>
        public GuildChatPart chatPart;
        public GuildTeamPart teamPart;
        public GuildSkillPart skillPart;
        public GuildRankPart rankPart;

        private GameObject goChat;
        private GameObject goChatHightLight;
        private GameObject goTeam;
        private GameObject goTeamHightLight;
        private GameObject goSkill;
        private GameObject goSkillHightLight;
        private GameObject goRank;
        private GameObject goRankHightLight;

        sealed protected override void OnInit()
        {
            base.OnInit();
            // The parts are made before the event bindings and DefaultShowChatPart, since the
            // latter reads every part's gameObject.
            chatPart = Make<GuildChatPart>("ChatPart");
            teamPart = Make<GuildTeamPart>("TeamPart");
            skillPart = Make<GuildSkillPart>("SkillPart");
            rankPart = Make<GuildRankPart>("RankPart");

            goChat = GetGameObjectByPath("toggleGroup/chatBtn");
            goChatHightLight = GetGameObjectByPath("toggleGroup/chatBtn/HighLight");

            goTeam = GetGameObjectByPath("toggleGroup/teamBtn");
            goTeamHightLight = GetGameObjectByPath("toggleGroup/teamBtn/HighLight");

            goSkill = GetGameObjectByPath("toggleGroup/skillBtn");
            goSkillHightLight = GetGameObjectByPath("toggleGroup/skillBtn/HighLight");

            goRank = GetGameObjectByPath("toggleGroup/rankBtn");
            goRankHightLight = GetGameObjectByPath("toggleGroup/rankBtn/HighLight");

            skillPart.onSkillLevelUp += SkillPart_onSkillLevelUp;
            RegisteEvent();
            DefaultShowChatPart();
        }

        private void RegisteEvent()
        {
            EventTriggerListener.BindClicked(goChat, OnToggleBtnClicked);
            EventTriggerListener.BindClicked(goTeam, OnToggleBtnClicked);
            EventTriggerListener.BindClicked(goSkill, OnToggleBtnClicked);
            EventTriggerListener.BindClicked(goRank, OnToggleBtnClicked);

            // DefaultShowChatPart is passed as the handler here and as the same method group in
            // RemoveEvent, so the removal can match it.
            Singleton.Instance.AddClientHandler(UIEventDefine.CoinPanelAskLive, this.DefaultShowChatPart);
        }

        private void SkillPart_onSkillLevelUp()
        {
            DefaultShowChatPart();
        }

        /// <summary>
        /// Turns on the chat highlight and part and turns off the other three pairs. The CHAT case
        /// in OnToggleBtnClicked does the same.
        /// </summary>
        private void DefaultShowChatPart()
        {
            UITool.SetGoActive(true, goChatHightLight, chatPart.gameObject);

            UITool.SetGoActive(false,
                goTeamHightLight, teamPart.gameObject,
                goSkillHightLight, skillPart.gameObject,
                goRankHightLight, rankPart.gameObject
            );
        }

        /// <summary>
        /// Fetches data for chat, team and skill. Rank data is fetched only when the rank tab is
        /// clicked.
        /// </summary>
        public void RefreshPanel()
        {
            DefaultShowChatPart();
            chatPart.GetAllChatData();
            // Both arguments are true here. The shown code does not say what the flags mean.
            teamPart.RefreshPanel(true, true);
            skillPart.GetSkillData();
        }

        /// <summary>
        /// Covers the chat, team and rank parts only, and also hides the team kick button.
        /// </summary>
        public void ResetAllScrollPos()
        {
            chatPart.ResetScrollPos();
            teamPart.ResetScrollPos();
            rankPart.ResetScrollPos();

            teamPart.HideKickBtn();
        }

        private void OnToggleBtnClicked(GameObject go)
        {
            switch (go.name)
            {
                case CHAT:
                    {
                        UITool.SetGoActive(true, goChatHightLight, chatPart.gameObject);

                        UITool.SetGoActive(false,
                            goTeamHightLight, teamPart.gameObject,
                            goSkillHightLight, skillPart.gameObject,
                            goRankHightLight, rankPart.gameObject
                        );
                    }
                    break;

                // Besides switching tabs, this case hides the team kick button.
                case TEAM:
                    {
                        UITool.SetGoActive(true, goTeamHightLight, teamPart.gameObject);

                        UITool.SetGoActive(false,
                            goChatHightLight, chatPart.gameObject,
                            goSkillHightLight, skillPart.gameObject,
                            goRankHightLight, rankPart.gameObject
                        );

                        teamPart.HideKickBtn();
                    }
                    break;

                case SKILL:
                    {
                        UITool.SetGoActive(true, goSkillHightLight, skillPart.gameObject);

                        UITool.SetGoActive(false,
                            goChatHightLight, chatPart.gameObject,
                            goTeamHightLight, teamPart.gameObject,
                            goRankHightLight, rankPart.gameObject
                        );
                        // Advances two tutorial flows at the step numbers given, whenever the
                        // skill tab is opened.
                        TutorialUtil.TryNext<TutorialOnceGuildJoin>(3);
                        TutorialUtil.TryNext<TutorialOnceGuildCreate>(1);
                    }
                    break;

                case RANK:
                    {
                        UITool.SetGoActive(true, goRankHightLight, rankPart.gameObject);

                        UITool.SetGoActive(false,
                            goChatHightLight, chatPart.gameObject,
                            goTeamHightLight, teamPart.gameObject,
                            goSkillHightLight, skillPart.gameObject
                        );
                        // Rank data is requested on every click of the rank tab, so it reloads
                        // each time.
                        rankPart.GetRankData();
                    }
                    break;
            }
        }

        /// <summary>
        /// Mirrors RegisteEvent for the client handler only. The button click bindings are not
        /// removed here.
        /// </summary>
        public void RemoveEvent()
        {
            Singleton.Instance.RemoveClientHandler(UIEventDefine.CoinPanelAskLive, this.DefaultShowChatPart);
            chatPart.RemoveEvent();
            teamPart.RemoveEvent();
            skillPart.RemoveEvents();
        }


    }
}
