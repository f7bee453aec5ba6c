/*
 * Four-tab panel for players not in a union: the team, create, search and rank parts each have a
 * button under toggleGroup whose HighLight child marks the selected tab. A click switches the
 * highlight and the visible part by the button's GameObject name and refreshes that part. Hiding
 * the panel while its object stays active returns it to the team tab.
 */
using UnityEngine;
using IxroLia.UIComponent;
using UnityEngine.UI;

namespace IxroLia
{
    public class NoJoinPanel : GameUIComponent
    {
        /// <summary>
        /// Must equal the button GameObject names, because OnToggleBtnClicked switches on go.name.
        /// </summary>
        public const string TEAM = "teamBtn";
        public const string CREATE = "createBtn";
        public const string SEARCH = "searchBtn";
		public const string RANK = "rankBtn";

        NoJoinTeamPart _teamPart;

        public NoJoinTeamPart TeamPart
        {
            get
            {
                return _teamPart;
            }
        }

        NoJoinCreatePart createPart;
        NoJoinSearchPart searchPart;
        GuildRankPart rankPart;

        GameObject goTeam;
        GameObject goTeamHightLight;
        GameObject goCreate;
        GameObject goCreateHightLight;
        GameObject goSearch;
        GameObject goSearchHightLight;
        GameObject goRank;
        GameObject goRankHightLight;

        protected sealed override void OnInit()
        {
            base.OnInit();

            // Each part is obtained by its child object's name through Make.
            _teamPart = Make<NoJoinTeamPart>("TeamPart");
            createPart = Make<NoJoinCreatePart>("CreatePart");
            searchPart = Make<NoJoinSearchPart>("SearchPart");
            rankPart = Make<GuildRankPart>("RankPart");
            
            goTeam = GetGameObjectByPath("toggleGroup/teamBtn");
            goTeamHightLight = GetGameObjectByPath("toggleGroup/teamBtn/HighLight");
            goCreate = GetGameObjectByPath("toggleGroup/createBtn");
            goCreateHightLight = GetGameObjectByPath("toggleGroup/createBtn/HighLight");
            goSearch = GetGameObjectByPath("toggleGroup/searchBtn");
            goSearchHightLight = GetGameObjectByPath("toggleGroup/searchBtn/HighLight");
            goRank = GetGameObjectByPath("toggleGroup/rankBtn");
            goRankHightLight = GetGameObjectByPath("toggleGroup/rankBtn/HighLight");
            
            // Click handlers are bound before the default tab is shown.
            RegistEvents();
            DefaultShowTeamPart();
        }

        #region Init

        void RegistEvents()
        {
            EventTriggerListener.BindClicked(goTeam, OnToggleBtnClicked);
            EventTriggerListener.BindClicked(goCreate, OnToggleBtnClicked);
            EventTriggerListener.BindClicked(goSearch, OnToggleBtnClicked);
            EventTriggerListener.BindClicked(goRank, OnToggleBtnClicked);
        }

        public void DefaultShowTeamPart()
        {
            // Shows the team part and its highlight, and hides the other three parts and their
            // highlights.
            UITool.SetGoActive(true, goTeamHightLight, _teamPart.gameObject);
            UITool.SetGoActive(false, goCreateHightLight, createPart.gameObject, goSearchHightLight, searchPart.gameObject,goRankHightLight,rankPart.gameObject);
        }

        #endregion

        #region Refresh Panel

        public void RefreshPanel()
        {
            _teamPart.RefreshPanel();
        }

        #endregion

        /// <summary>
        /// Resets the scroll position of the team, search and rank parts; the create form is left
        /// as it is.
        /// </summary>
        public void ResetAllScrollPos()
        {
            _teamPart.ResetScrollPos();
            searchPart.ResetScrollPos();
            rankPart.ResetScrollPos();
        }

        #region Toggle

        void OnToggleBtnClicked(GameObject go)
        {
            // A name that matches no constant changes nothing.
            switch (go.name)
            {
                case TEAM:
                    UITool.SetGoActive(true, goTeamHightLight, _teamPart.gameObject);
                    UITool.SetGoActive(false, goCreateHightLight, createPart.gameObject, goSearchHightLight, searchPart.gameObject, goRankHightLight, rankPart.gameObject);
                    break;
                case CREATE:
                    UITool.SetGoActive(true, goCreateHightLight, createPart.gameObject);
                    UITool.SetGoActive(false, goTeamHightLight, _teamPart.gameObject, goSearchHightLight, searchPart.gameObject, goRankHightLight, rankPart.gameObject);
                    // The create form is reset every time its tab is chosen; likewise the search
                    // part refreshes and the rank part requests its data on each switch.
                    createPart.ResetPanel();
                    break;
                case SEARCH:
                    UITool.SetGoActive(true, goSearchHightLight, searchPart.gameObject);
                    UITool.SetGoActive(false, goTeamHightLight, _teamPart.gameObject, goCreateHightLight, createPart.gameObject, goRankHightLight, rankPart.gameObject);
                    searchPart.RefreashPanel();
                    break;
                case RANK:
                    UITool.SetGoActive(true, goRankHightLight, rankPart.gameObject);
                    UITool.SetGoActive(false, goTeamHightLight, _teamPart.gameObject, goCreateHightLight, createPart.gameObject, goSearchHightLight, searchPart.gameObject);
                    rankPart.GetRankData();
                    break;
            }
        }

        #endregion

        #region   Remove Event

        /// <summary>
        /// Only the create part's listeners are detached here.
        /// </summary>
        public void RemoveEvent()
        {
            createPart.RemoveEvent();
        }

        #endregion

        public override void OnHide()
        {
            base.OnHide();
            // After base.OnHide the object can still be active; only then is the team tab
            // restored, so the panel reopens on it.
            if (gameObject.activeSelf)
            {
                DefaultShowTeamPart();
            }
        }

    }
}
