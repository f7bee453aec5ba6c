/*
 * Lists the guilds the player has not joined, read live from
 * GuildManager.Instance.NoJoinGuildList, in an ExScrollView. It also shows one one-key join
 * button, whose variant (join only, or join and receive) is chosen by SetJoinType. Clicking that
 * button picks the first guild whose CanJoin is true, in list order. It advances the guild-join
 * tutorial and sends a join request through TeamPanelNetMsgHelper. If no guild can be joined, it
 * breaks the tutorial and shows a tip instead. RefreshPanel must be called after the list changes
 * so the scroll view's item count matches it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
    /// <summary>
    /// 未加入队伍
    /// </summary>
    public class NoJoinTeamPart : UIComponent.GameUIComponent
    {
        private ExScrollView infoRecords;
        private Button btnOneKeyJoin;
        private Button btnJoinAndReceive;

        /// <summary>
        /// Decides which join button is visible and which flag SendJoin passes to the server
        /// helper.
        /// </summary>
        private EJoinType joinType = EJoinType.OnlyJoin;
        public enum EJoinType
        {
            /// <summary>
            /// 一键加入
            /// </summary>
            OnlyJoin,
            /// <summary>
            /// 一键加入并领取
            /// </summary>
            JoinAndReceive,
        }

        /// <summary>
        /// Not a copy: each access reads the manager's current list, so indices refer to whatever
        /// it holds now.
        /// </summary>
        private List<GuildData> data { get { return GuildManager.Instance.NoJoinGuildList; } }
        public Transform BtnJoinTransform { get { return btnOneKeyJoin.transform; } }

        protected sealed override void OnInit()
        {
            base.OnInit();
            infoRecords = Make<ExScrollView>("ScrollView");
            var record = GetGameObjectByPath("ScrollView/Viewport/Content/GuildInfoRecord");
            // Template row, one column, 550 by 133.5 item size; the scroll view calls OnInitItem
            // per created row, OnUpdateItem per shown index, and OnItemClicked on clicks.
            infoRecords.OnLoadInit(record, 1, OnItemClicked, OnUpdateItem, null, OnInitItem, new Vector2(550f, 133.5f), Vector2.zero, Vector2.zero);
            btnOneKeyJoin = GetUIComponentByPath<Button>("btnOneKeyJoin");
            btnJoinAndReceive = GetUIComponentByPath<Button>("btnJoinAndReceive");
            SetJoinType(EJoinType.OnlyJoin);
            EventTriggerListener.BindClicked(btnOneKeyJoin.gameObject, OnBtnClicked);
            EventTriggerListener.BindClicked(btnJoinAndReceive.gameObject, OnBtnClicked);
        }

        private void OnInitItem(GameObject go)
        {
            // The local is not kept; OnUpdateItem and OnItemClicked find the record again through
            // the row's EventParam.
            var record = Make<GuildInfoRecord>(go);
        }

        private void OnUpdateItem(int index, GameObject go)
        {
            var guildItem = go.GetComponent<EventParam>().GetUI<GuildInfoRecord>();
            // index comes from the scroll view and is valid only while data.Count matches the
            // count last given to ResetContent.
            guildItem.Refresh(data[index]);
        }

        public void RefreshPanel()
        {
            infoRecords.ResetContent(data.Count);
        }

        public void SetJoinType(EJoinType joinType)
        {
            // Exactly one of the two buttons ends up active; both buttons share OnBtnClicked.
            switch (joinType)
            {
                case EJoinType.OnlyJoin:
                    UITool.SetGoActive(true,btnOneKeyJoin.gameObject);
                    UITool.SetGoActive(false,btnJoinAndReceive.gameObject);
                    break;
                case EJoinType.JoinAndReceive:
                    UITool.SetGoActive(true,btnJoinAndReceive.gameObject);
                    UITool.SetGoActive(false,btnOneKeyJoin.gameObject);
                    break;
            }
            // Stored after the switch so SendJoin later uses the same type as the visible button.
            this.joinType = joinType;
        }

        private void OnBtnClicked(GameObject go)
        {
            // 引导到点击一键加入，包装数据
            foreach (var guild in data)
            {
                // The first joinable guild in list order wins, and the return ensures only one
                // join request is sent per click.
                if (guild.CanJoin())
                {
                    TutorialUtil.TryNext<TutorialOnceGuildJoin>(1);
                    SendJoin(guild);
                    return;
                }
            }
            // 加不到公会的话打破引导
            BreakTurotrial();
            SimpleTipPanel.Show("暂时没有可加入的公会，请以后再加入吧~");
        }

        private void BreakTurotrial()
        {
            TutorialUtil.TryBreak<TutorialOnceGuildJoin>();
        }

        private void SendJoin(GuildData data)
        {
            switch (joinType)
            {
                case EJoinType.OnlyJoin:
                    // The two cases differ only in the last argument: false for join only, true
                    // for join and receive.
                    SingletonBase<TeamPanelNetMsgHelper>.Instance.Send2UnionServerInfo(data.id, TeamPanelNetMsgHelper.AfterLoginOperation.Join, false);
                    break;
                case EJoinType.JoinAndReceive:
                    SingletonBase<TeamPanelNetMsgHelper>.Instance.Send2UnionServerInfo(data.id, TeamPanelNetMsgHelper.AfterLoginOperation.Join, true);
                    break;
            }
        }

        public void ResetScrollPos()
        {
            // Scrolls back to the first item.
            infoRecords.MoveToPos(0);
        }

        private void OnItemClicked(GameObject go)
        {
            EventParam param = go.GetComponent<EventParam>();
            GuildInfoRecord infoRecord = param.GetUI<GuildInfoRecord>();
            if (infoRecord == null)
            {
                Logger.LogRed("teamdev", "record is null!");
                return;
            }
            // No own-guild check is made here, unlike the search panel; any record opens UI 602.
            LogicHandler.mUIManager.ShowUI(602, infoRecord.data, UICollection.EUIParentType.MainUI);
        }
    }
}
