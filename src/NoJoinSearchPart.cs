/*
 * Guild search panel. The search button clears the old results and, if the name box is not empty,
 * sends a query request. A successful reply with error code 0 is turned into GuildData entries in
 * searchList. LoopScrollTool then shows those entries by recycling the five row records built in
 * OnInit. OnRefresh is the tool's callback that binds a recycled record to searchList[index].
 * OnUpdate drives the tool each frame while the panel is active in the hierarchy.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{

    /// <summary>
    /// 队伍搜索
    /// </summary>
    public class NoJoinSearchPart : UIComponent.GameUIComponent
    {
        private InputField teamNameInput;
        private Button searchBtn;
        private ScrollRect scrollRect;
        private RectTransform content;

        /// <summary>
        /// Row height passed to LoopScrollTool; with spacing 0 the rows sit directly against each
        /// other.
        /// </summary>
        private float prefabHeight = 133.5f;
        private float spacing = 0;
        private LoopScrollTool loopScrollTool;
        /// <summary>
        /// Fixed pool of row records the scroll tool reuses, however many guilds are found.
        /// </summary>
        private LinkedList<IScrollRecord> infoRecords;
        private List<GuildData> searchList;

        protected sealed override void OnInit()
        {
            base.OnInit();
            teamNameInput = GetUIComponentByPath<InputField>("InputField");
            searchBtn = GetUIComponentByPath<Button>("searchBtn");
            searchList = new List<GuildData>();
            scrollRect = GetUIComponentByPath<ScrollRect>("ScrollView");
            content = GetUIComponentByPath<RectTransform>("ScrollView/Viewport/Content");
            infoRecords = new LinkedList<IScrollRecord>();
            // Content needs at least five child rows, because these children become the whole
            // recycled pool.
            for (var i = 0; i < 5; i++)
            {
                GameObject itemGO = content.GetChild(i).gameObject;
                var record = Make<GuildInfoRecord>(itemGO);
                infoRecords.AddLast(record);
            }
            loopScrollTool = new LoopScrollTool();
            // Subscribed once here; each row the tool brings into view is filled through
            // OnRefresh.
            loopScrollTool.onRefresh += OnRefresh;
            EventTriggerListener.BindClicked(searchBtn.gameObject, OnSearchBtnClicked);
        }

        public void ResetScrollPos()
        {
            // Clamps only an out-of-range position, for example -0.2 becomes 0 and 1.3 becomes 1;
            // values inside [0,1] are left alone.
            if (scrollRect.verticalNormalizedPosition < 0 || scrollRect.verticalNormalizedPosition > 1)
            {
                scrollRect.verticalNormalizedPosition = Mathf.Clamp(scrollRect.verticalNormalizedPosition, 0, 1);
            }
        }

        private void ResetLoopScroll()
        {
            // Must run after every change to searchList so the tool's item count matches the list
            // it indexes.
            loopScrollTool.Init(infoRecords, searchList.Count, content, prefabHeight, spacing);
        }

        public void OnRefresh(IScrollRecord record, int index)
        {
            // The cast assumes every pooled record is a GuildInfoRecord; index must be below
            // searchList.Count, as given to Init.
            GuildInfoRecord infoRecord = record as GuildInfoRecord;
            infoRecord.Refresh(searchList[index]);
            infoRecord.Index = index;
        }

        public override sealed void OnUpdate(float delta)
        {
            base.OnUpdate(delta);
            // The tool is not updated while the panel is hidden.
            if (gameObject.activeInHierarchy)
            {
                loopScrollTool.Update();
            }
        }

        public void RefreashPanel()
        {
            teamNameInput.text = string.Empty;
            UITool.SetGoActive(false,content.gameObject);
        }

        /// <summary>
        /// 搜索按钮点击
        /// </summary>
        /// <param name="go"></param>
        private void OnSearchBtnClicked(GameObject go)
        {
            // Results are cleared and the view reset before validation, so an empty-name search
            // still leaves an empty list at the top.
            searchList.Clear();
            ResetLoopScroll();
            loopScrollTool.SetShowRecordPart(0);
            if (string.IsNullOrEmpty(teamNameInput.text))
            {
                SimpleTipPanel.Show(PackagedErrorCode.GUILD_NAME_NULL_toString());
                return;
            }
            Send2QueryUnion(teamNameInput.text);
        }

        /// <summary>
        /// 请求搜索公会
        /// </summary>
        /// <param name="name"></param>
        private void Send2QueryUnion(string name)
        {
            var request = new QueryUnionRequest(OnQueryUnionRequest);
            var protocol = request.baseMessage.MessageData as PUnion.CTS_QueryUnion_MSG;
            protocol.SearchName = name;
            MsgSender.Instance.Send(request, false);
        }

        private void OnQueryUnionRequest(PUnion.STC_QueryUnion_MSG msg, BackReason reason)
        {
            // A failed or timed-out reply is ignored; the list cleared by the click stays empty.
            if (reason != BackReason.OnSuccess)
            {
                return;
            }
            int errorCode = (int)msg.ErrorCode;
            if (errorCode == 0)
            {
                UITool.SetGoActive(true,content.gameObject);
                // Cleared again so that only this reply's guilds are shown.
                searchList.Clear();
                foreach (var unionInfo in msg.UnionList)
                {
                    searchList.Add(new GuildData(unionInfo));
                }
                ResetLoopScroll();
                // Shows the new results from the first row.
                loopScrollTool.SetShowRecordPart(0);
            }
            else
            {
                //处理不同错误码，弹错误提示
                UITool.ShowErrorTip(msg.ErrorCode);
                // On a server error the typed name is cleared as well as the tip being shown.
                teamNameInput.text = string.Empty;
                Logger.LogRed("teamdev", " OnCreateGuild errorCode = " + msg.ErrorCode);
            }

        }

        private void OnItemClicked(GameObject go)
        {
            EventParam param = go.GetComponent<EventParam>();
            GuildInfoRecord infoRecord = param.GetUI<GuildInfoRecord>();
            if (infoRecord == null) return;
            // Clicking the player's own guild, where the leader is the current user, does nothing;
            // any other guild opens UI 602 with its data.
            if (infoRecord.data.leaderId.Equals(DBCache.Inst.user.UserId))
            {
                return;
            }
            LogicHandler.mUIManager.ShowUI(602, infoRecord.data, UICollection.EUIParentType.MainUI);
        }
    }
}
