/*
 * Popup with two tabbed leaderboards, one of guilds (world) and one of members of the player's
 * guild, each shown in a recycled scroll list. InitLayout wraps the rows already placed under each
 * content object as records. LoopScrollTool reuses those records and calls OnWRefresh or
 * OnURefresh with a list index to fill a row. Showing the panel or switching tabs asks the
 * mediator to load the active list, and the mediator then calls InitWSR/InitUSR or
 * RefreshWSR/RefreshUSR. A once-per-second update writes the activity countdown.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using IxroLia.UIComponent;
using System;
using PUnion;

namespace IxroLia
{
    public class GuildBattlePanel : BaseUIPanel
    {
        /// <summary>
        /// Created in InitService, the last step of OnInit.
        /// </summary>
        private GuildBattleMediator medaitor;
        private GuildBattleActData data;

        private Text txtTime;

        private GameObject tgWorld;
        private GameObject goWorldUp;

        private GameObject tgSelf;
        private GameObject goSelfUp;

        private GameObject btnHelp;
        private GameObject btnClose;

        private ScrollRect wSR;
        private RectTransform wContent;
        private ScrollRect uSR;
        private RectTransform uContent;

        private LoopScrollTool wLoopTool;
        private LinkedList<IScrollRecord> wRecords;
        private LoopScrollTool uLoopTool;
        private LinkedList<IScrollRecord> uRecords;

        private GuildBattleRecord myWRecord;
        private GuildBattleRecord myURecord;

        /// <summary>
        /// Row height and gap passed to both loop tools for row layout.
        /// </summary>
        private float prefabHeight = 104.56f;
        private float spacing = 5;
        const string COMPLETE_STR = "已完成";
        public bool bWInited = false;
        public bool bUInited = false;
        static VoidDelegate pe = null;
        protected override void OnInit()
        {
            InitLayout();
            RegistUIEvent();
            InitService();
        }
        public override UIConst.UIType GetUIType()
        {
            return UIConst.UIType.PopUp;
        }
        protected void InitLayout()
        {
            txtTime = this.GetUIComponentByPath<Text>("frame/timeDes/value");
            tgWorld = this.GetGameObjectByPath("frame/tgWorld");
            goWorldUp = this.GetGameObjectByPath("frame/tgWorld-up");
            tgSelf = this.GetGameObjectByPath("frame/tgSelf");
            goSelfUp = this.GetGameObjectByPath("frame/tgSelf-up");
            btnHelp = this.GetGameObjectByPath("frame/btnHelp");
            btnClose = this.GetGameObjectByPath("btnClose");

            wSR = this.GetUIComponentByPath<ScrollRect>("WScrollView");
            wContent = this.GetUIComponentByPath<RectTransform>("WScrollView/Viewport/Content");
            GameObject contentGo = this.GetGameObjectByPath("WScrollView/Viewport/Content");

            uSR = this.GetUIComponentByPath<ScrollRect>("UScrollView");
            uContent = this.GetUIComponentByPath<RectTransform>("UScrollView/Viewport/Content");


            wRecords = new LinkedList<IScrollRecord>();

            // Each existing child row becomes a record, so the number of prefab rows sets how many
            // records are recycled.
            for (int i = 0; i < wContent.childCount; i++)
            {
                GameObject go = wContent.GetChild(i).gameObject;
                GuildBattleWRecord record = Make<GuildBattleWRecord>(go);
                wRecords.AddLast(record);
            }

            uRecords = new LinkedList<IScrollRecord>();

            for (int i = 0; i < uContent.childCount; i++)
            {
                GameObject go = uContent.GetChild(i).gameObject;
                GuildBattleURecord record = Make<GuildBattleURecord>(go);
                uRecords.AddLast(record);
            }

            wLoopTool = new LoopScrollTool();
            wLoopTool.onRefresh += OnWRefresh;

            uLoopTool = new LoopScrollTool();
            uLoopTool.onRefresh += OnURefresh;

            // Fixed rows outside the scrolling lists that show the player's own guild or own
            // entry.
            myWRecord = Make<GuildBattleWRecord>("WScrollView/self");
            myURecord = Make<GuildBattleURecord>("UScrollView/self");
        }
        protected void RegistUIEvent()
        {
            EventTriggerListener.BindToggle(tgWorld, null, OnToggle_World);
            EventTriggerListener.BindToggle(tgSelf, null, OnToggle_Self);
            EventTriggerListener.BindClicked(btnClose, delegate (GameObject g) { mUIManager.HideUI(mUIId, UICollection.EUIParentType.UICanvas); }); ;
            EventTriggerListener.BindClicked(btnHelp, delegate (GameObject g) { ActivityRulePanel.ShowRule(PackagedLanguage.GUILD_BATTLE_RULE_TIP_toString(), 685); }); ;

        }

        protected void InitService()
        {
            data = ActData.Get<GuildBattleActData>();
            medaitor = new GuildBattleMediator(this, data);
        }

        /// <summary>
        /// Loads only the list whose scroll view is active, so reopening the panel refreshes the
        /// tab that was last viewed.
        /// </summary>
        protected override void OnShow(object param = null)
        {
            if (wSR.gameObject.activeSelf)
            {
                medaitor.LoadWData();
            }
            if (uSR.gameObject.activeSelf)
            {
                medaitor.LoadUData();
            }
           
        }

       
        public override void OnFrameUpdate(float delta)
        {
            base.OnFrameUpdate(delta);
            // Skips the loop tools and the countdown while the panel is hidden.
            if (!mRoot.activeInHierarchy) return;

            wLoopTool.Update();
            uLoopTool.Update();
            UpdateCountDown(delta);
        }
        /// <summary>
        /// Starts at 1, so the first update that adds any time writes the countdown; after that it
        /// is redrawn roughly once per second.
        /// </summary>
        float timer = 1;
        private void UpdateCountDown(float delta)
        {
            timer += delta;
            if (timer > 1)
            {
                // Zero or less means the activity has expired. Otherwise the value, for example
                // 3725, is formatted by FormatTimeLeft with ':' as the separator.
                int count = data.CountDown;
                if (count <= 0)
                {
                    txtTime.text = COMPLETE_STR;
                }
                else
                {
                    txtTime.text = UITool.FormatTimeLeft(count, ":");
                }
                timer = 0;
        	}
        }
        /// <summary>
        /// The world loop tool calls this to bind a recycled row to an index, which must lie within
        /// worldRankList because its Count was passed to Init.
        /// </summary>
        public void OnWRefresh(IScrollRecord record, int index)
        {
            GuildBattleWRecord wRecord = record as GuildBattleWRecord;
            GuildBattleActData data = ActData.Get<GuildBattleActData>();
            wRecord.Refresh(data.worldRankList[index]);
            wRecord.Index = index;

        }
        public void OnURefresh(IScrollRecord record, int index)
        {
            GuildBattleURecord uRecord = record as GuildBattleURecord;
            GuildBattleActData data = ActData.Get<GuildBattleActData>();
            uRecord.Refresh(data.selfRankList[index]);
            uRecord.Index = index;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
        }
        /// <summary>
        /// Acts only when the toggle turns on and the world tab is not already shown, so repeated
        /// toggle events do not reload the list.
        /// </summary>
        private void OnToggle_World(GameObject go,bool value)
        {
            if (value && value != goWorldUp.activeSelf)
            {
                UITool.SetGoActive(false, goSelfUp,uSR.gameObject);
                UITool.SetGoActive(true, goWorldUp, wSR.gameObject);
                medaitor.LoadWData();
            }
        }
        /// <summary>
        /// Full rebuild: fills the own-guild row, resets the loop tool to the current list length
        /// and shows the list from index 0.
        /// </summary>
        public void InitWSR()
        {
            myWRecord.Refresh(data.myGuildData);
            wLoopTool.Init(wRecords, data.worldRankList.Count, wContent,prefabHeight,spacing);
            wLoopTool.SetShowRecordPart(0);
        }
        /// <summary>
        /// Keeps the layout, clamps the scroll position into 0..1 (an overscroll of 1.08 becomes 1)
        /// and rebinds the visible rows.
        /// </summary>
        public void RefreshWSR()
        {
            ResetWSRScroll();
            wLoopTool.OnlyRefreshRecords();
        }
        private void ResetWSRScroll()
        {
            if (wSR.verticalNormalizedPosition < 0 || wSR.verticalNormalizedPosition > 1)
            {
                wSR.verticalNormalizedPosition = Mathf.Clamp(wSR.verticalNormalizedPosition, 0f, 1f);
            }
        }

        private void OnToggle_Self(GameObject go, bool value)
        {
            if (value && value != goSelfUp.activeSelf)
            {
                UITool.SetGoActive(true, goSelfUp, uSR.gameObject);
                UITool.SetGoActive(false, goWorldUp, wSR.gameObject);
                medaitor.LoadUData();
            }
        }
        public void InitUSR()
        {
            myURecord.Refresh(data.myData);
            // Passes an extra -1 to Init that the world list does not pass.
            uLoopTool.Init(uRecords, data.selfRankList.Count, uContent, prefabHeight, spacing,-1);
            uLoopTool.SetShowRecordPart(0);
        }
        public void RefreshUSR()
        {
            ResetUSRScroll();
            uLoopTool.OnlyRefreshRecords();
        }
        private void ResetUSRScroll()
        {
            if (uSR.verticalNormalizedPosition < 0 || uSR.verticalNormalizedPosition > 1)
            {
                uSR.verticalNormalizedPosition = Mathf.Clamp(uSR.verticalNormalizedPosition, 0f, 1f);
            }
        }

    }
}
