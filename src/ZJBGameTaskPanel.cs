/*
 * Popup with two tabs, daily and game tasks, each a scroll list of GameTaskOneRecord rows filled
 * from DBGameTaskMgr. OnShow destroys all rows and rebuilds them through ReFresgList. It then
 * starts the one-time LimitedTask tutorial, or selects the tab DBGameTaskMgr asks for. ReFresgList
 * reuses rows by index, creates the missing ones from the shared prefab and hides the extras.
 * Event handlers are added in InitLayout and removed in OnDestroy. OnHide fires a one-shot
 * callback that callers set through SetAnimCallback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace IxroLia
{
    public class ZJBGameTaskPanel : BaseUIPanel
    {
        private Button closedBtn;
        
        private GameObject dayBtn;
        private GameObject daySelect;
        private GameObject dayShowGo;
        private RectTransform dayContent;
        /// <summary>
        /// dayTask[i] matches the i-th child created under dayContent. Hidden rows stay in the list
        /// so they can be reused later.
        /// </summary>
        private readonly List<GameTaskOneRecord> dayTask = new List<GameTaskOneRecord>();

        private GameObject gameBtn;
        private GameObject gameSelect;
        private GameObject gameShowGo;
        private RectTransform gameContent;
        private readonly List<GameTaskOneRecord> gameTask = new List<GameTaskOneRecord>();

        private MainPanel mainPanel;
        private GameObject prefab;

        
        /// <summary>
        /// A one-shot callback: SetAnimCallback stores it, and InvokeCallback runs and clears it
        /// when the panel hides.
        /// </summary>
        private Action animCallback;
        
        #region 生周期相关

        protected override void OnInit()
        {
            InitLayout();
            RegistUIEvent();
        }

        public override UIConst.UIType GetUIType()
        {
            return UIConst.UIType.PopUp;
        }

        protected void InitLayout()
        {
            mainPanel = (MainPanel) mUIManager.GetUIPanel((short)UIConst.StagePanelId.MainPanel);

            closedBtn = GetUIComponentByPath<Button>("bg/closedBtn");

            dayBtn = GetGameObjectByPath("bg/frame/dayBtn");
            gameBtn = GetGameObjectByPath("bg/frame/gameBtn");

            daySelect = GetGameObjectByPath("bg/frame/dayBtn/select");
            gameSelect = GetGameObjectByPath("bg/frame/gameBtn/select");

            dayShowGo = GetGameObjectByPath("bg/dayShowGo");
            gameShowGo = GetGameObjectByPath("bg/gameShowGo");

            dayContent = GetUIComponentByPath<RectTransform>("bg/dayShowGo/ScrollView/ViewPort/Content");
            gameContent = GetUIComponentByPath<RectTransform>("bg/gameShowGo/ScrollView/ViewPort/Content");

            // One prefab is loaded once and shared by both lists.
            prefab = AssetBundleManager.GetInstance().LoadAsset("GameTaskOneRecord.prefab") as GameObject;
            

            EventTriggerListener.BindClicked(closedBtn.gameObject, OnClosedBtnClicked);
            EventTriggerListener.BindClicked(dayBtn, OnDayBtnClicked);
            EventTriggerListener.BindClicked(gameBtn, OnGameBtnClicked);

            // These three handlers are added here rather than in RegistUIEvent, and OnDestroy
            // removes the same three.
            Singleton.Instance.AddClientHandler(UIEventDefine.LimtiedTaskProgressChanged, OnProgressChanged);
            Singleton.Instance.AddClientHandler(UIEventDefine.LimitedTaskClaimTask, ReFresgList);
            Singleton.Instance.AddClientHandler<HongBaoParam>(UIEventDefine.HongBaoSuccess,OnGetRedGift);
        }

        protected void RegistUIEvent()
        {
           
        }


        protected override void OnShow(object param = null)
        {
            // Children are destroyed from last to first with DestroyImmediate, so the child
            // indices stay valid and the rebuild starts from an empty Content.
            for (int i = dayContent.childCount; i > 0; i--)
                UnityEngine.Object.DestroyImmediate(dayContent.GetChild(i - 1).gameObject);

            for (int i = gameContent.childCount; i > 0; i--)
                UnityEngine.Object.DestroyImmediate(gameContent.GetChild(i - 1).gameObject);

            // The lists are cleared because their rows were just destroyed. Otherwise ReFresgList
            // would try to reuse destroyed components.
            dayTask.Clear();
            gameTask.Clear();

            Refresh();
            
            if(TutorialDataManager.NeedTutorialOnce(ETutorialOnceType.LimitedTask))
            {
                // The tutorial branch returns early. It skips the tab selection and the level and
                // panel logging below.
                TutorialDataManager.GetTutorialForOnce(ETutorialOnceType.LimitedTask);
                TutorialDataManager.currentTutorial.Next();
                return;
            }
            else
            {
                bool isDayTab = DBGameTaskMgr.Inst.IsOpenDayTap();
                if (isDayTab) OnDayBtnClicked(null);
                else OnGameBtnClicked(null);
            }

            int level = Bag.Inst.GetItemCount(EItemType.Level);
            // The level is the Level item count. Level 6 logs guide step "1" here, and closing and
            // hiding log "3" and "4".
            if (level == 6)
            {
                SDKLogUtil.getInstance().LogGuide("Level", level.ToString(), "1");
            }
            SDKLogUtil.getInstance().LogUserOperate("panel", 11, "1");

        }

        public void Refresh() { ReFresgList(); }
        #endregion
         
        private void OnDayBtnClicked(GameObject go)
        {
            daySelect.SetActive(true);
            gameSelect.SetActive(false);

            dayShowGo.SetActive(true);
            gameShowGo.SetActive(false);
            // The content is put back at the fixed position (30.82, 0) each time the tab is
            // selected.
            dayContent.anchoredPosition = new Vector2(30.82f, 0);
			SDKLogUtil.getInstance().LogUserOperate("button", 1, "1");

        }

        private void OnGameBtnClicked(GameObject go)
        {
            daySelect.SetActive(false);
            gameSelect.SetActive(true);

            dayShowGo.SetActive(false);
            gameShowGo.SetActive(true);

            gameContent.anchoredPosition = new Vector2(30.82f, 0);
			SDKLogUtil.getInstance().LogUserOperate("button", 2, "1");
        }

        private void ReFresgList()
        {
            // GetSortList runs before DataList and GameList are read, and its return value is not
            // used.
            DBGameTaskMgr.Inst.GetSortList();
            List<DBGameTask> dayList = DBGameTaskMgr.Inst.DataList;
            List<DBGameTask> gameList = DBGameTaskMgr.Inst.GameList;

            int i = 0;
            // Example: with 3 existing rows and 5 tasks, rows 0–2 are refreshed and 2 are created.
            // If the list later shrinks to 2 tasks, rows 0–1 are refreshed and rows 2–4 are hidden
            // but kept.
            for (; i < dayList.Count; i++)
            {
                if (i < dayTask.Count)
                {
                    dayTask[i].gameObject.SetActive(true);
                    dayTask[i].Refresh(dayList[i]);
                }
                else
                {
                    GameObject go = UITool.CreateAndSetParent(prefab, dayContent);
                    GameTaskOneRecord comp = Make<GameTaskOneRecord>(go);
                    comp.Init();
                    comp.Refresh(dayList[i]);

                    dayTask.Add(comp);
                }
            }
            while (i < dayTask.Count) dayTask[i++].gameObject.SetActive(false);
			
			
			// The index is reset so the game list goes through the same reuse pattern against
			// gameTask.
			i = 0;
            for (; i < gameList.Count; i++)
            {
                if (i < gameTask.Count)
                {
                    gameTask[i].gameObject.SetActive(true);
                    gameTask[i].Refresh(gameList[i]);
                }
                else
                {
                    GameObject go = UITool.CreateAndSetParent(prefab, gameContent);
                    GameTaskOneRecord comp = Make<GameTaskOneRecord>(go);
                    comp.Init();
                    comp.Refresh(gameList[i]);

                    gameTask.Add(comp);
                }
            }
            while (i < gameTask.Count) gameTask[i++].gameObject.SetActive(false);
        }

        private void OnGetRedGift(HongBaoParam obj)
        {
			// Only quest red-envelope events are handled here.
			if(obj.hbType == PHongBao.HongBaoType.Quest)
			{
				GameTaskOneRecord comp = null;
				// The first daily row whose task id is in paramList is marked, and the game list
				// is searched only when no daily row matched. So at most one row is marked per
				// event.
				comp = dayTask.Find((GameTaskOneRecord v) => { return obj.paramList.Contains(v.task.Id); });
				if (comp != null)
				{
					comp.OnAlreadyGet();
					return;
				}
				comp = gameTask.Find((GameTaskOneRecord v) => { return obj.paramList.Contains(v.task.Id); });
				if (comp != null)
				{
					comp.OnAlreadyGet();
				}

			}
        }

        private void OnClosedBtnClicked(GameObject go)
        {
            mUIManager.HideUI(mUIId);

            int level = Bag.Inst.GetItemCount(EItemType.Level);
            if (level == 6)
            {
                SDKLogUtil.getInstance().LogGuide("Level", level.ToString(), "3");
            }
        }

        protected override void OnDestroy()
        {
            Singleton.Instance.RemoveClientHandler(UIEventDefine.LimtiedTaskProgressChanged, OnProgressChanged);
            Singleton.Instance.RemoveClientHandler(UIEventDefine.LimitedTaskClaimTask, ReFresgList);
            Singleton.Instance.RemoveClientHandler<HongBaoParam>(UIEventDefine.HongBaoSuccess, OnGetRedGift);
            base.OnDestroy();
        }

        private void OnProgressChanged()
        {
        }

        protected override void OnHide()
        {
            // The callback runs before the tutorial break and the logging.
            InvokeCallback();
            TutorialUtil.TryBreak<TutorialOnceLimitedTask>();

            int level = Bag.Inst.GetItemCount(EItemType.Level);
            if (level == 6)
            {
                SDKLogUtil.getInstance().LogGuide("Level", level.ToString(), "4");
            }

			SDKLogUtil.getInstance().LogUserOperate("panel", 11, "2");
            base.OnHide();
        }

        //抱树小子任务
        public void GetGameTaskPart()
        {
            // Switching to the game tab also logs the tab button press.
            OnGameBtnClicked(null);
        }

        public Transform GetGameTaskFirstCanClaimBtn()
        {
            Transform result = null;
            // The result is the first game row whose claim button is active in the hierarchy.
            // activeInHierarchy is false while gameShowGo is hidden, so this returns null unless
            // the game tab is showing.
            for (int i = 0; i < gameTask.Count; i++)
            {
                if(result==null){
                    var btn = gameTask[i].GetClaimBtn();
                    if(btn.gameObject.activeInHierarchy)
                        result = btn;
                }
            }
            return result;
        }

        public void SetAnimCallback(Action action)
        {
            animCallback = action;
        }

        public void InvokeCallback()
        {
            if (animCallback != null)
            {
                animCallback();
                // The field is cleared after the call, so the callback runs at most once per
                // SetAnimCallback.
                animCallback = null;
            }
        }
    }
}
