/*
 * Registers, creates, shows and hides UI panels by short id. RegisterUIPanel only stores a config:
 * the prefab root name, the panel type and the black-click flag. The first GetUIPanel, ShowUI,
 * HideUI or PreLoadPanel for an id then instantiates the prefab, which must already be loaded into
 * UIResourceManager.mUIPrefabs under the lowercased root name. It parents the prefab to a canvas
 * found by name, builds the panel type by reflection and caches it in mStageAllPanelTable. ShowUI
 * and HideUI send PopUp panels through the DialogManager and others through Show/Hide, keeping
 * mAlivePanel, the list DoFrameUpdate ticks, in step. A stack of saved alive lists lets one panel
 * hide the rest and bring them back later, and ClearAllUI destroys every created panel and resets
 * the lists.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace IxroLia
{
    public class UICollection:IUIManager
    {
        /// <summary>
        /// Picks the canvas a panel is parented to when it is first created; GetUICanvas maps each
        /// member that has a case to a scene Canvas by game object name, and None falls back to the
        /// UICanvas cache.
        /// </summary>
        public enum EUIParentType
        {
            None=0,
            UICanvas,
            MainUI,
            MainUITop,
            UILayer,
            UI2,
            UITop,
            UITop2,
            UITutorial,
            UITutorialTop,
            UIShare,
            // Named by ADManager/BodyStrengthAdMediator; no canvas of these names exists, so
            // GetUICanvas falls back to UICanvas.
            LmDownloadCanvas,
            HUDCanvas
        }

        # region 变量
        /// <summary>
        /// Registration table keyed by panel id; an id is added once, later registrations of it are
        /// ignored, and DestoryFromBundle removes it.
        /// </summary>
        private Dictionary<short, UIPanelPrefabConfig> mPanelPrefabConfigTable = new Dictionary<short, UIPanelPrefabConfig>();

        /// <summary>
        /// 在當前場景活著的一切界面
        /// </summary>
        private Dictionary<short,IUIPanel> mStageAllPanelTable = new Dictionary<short,IUIPanel>();

        // 被保存的隱藏界面
        private Stack<List<BaseUIPanel>> mRemberStack = new Stack<List<BaseUIPanel>>();

        /// <summary>
        /// 當前場景活著的一切界面的ID
        /// </summary>
        private List<BaseUIPanel> mAlivePanel = new List<BaseUIPanel>();
        /// <summary>
        /// Pending one-shot callbacks combined into one multicast delegate; DoUIAction runs them
        /// all and then drops them.
        /// </summary>
        private System.Action uiAction;
        private Camera uiCamera;
        /// <summary>
        /// Canvas caches filled lazily by GetUICanvas on the first successful lookup; a failed
        /// lookup leaves the field null, so the scene is searched again on the next call.
        /// </summary>
        private Canvas mUICanvas;
        private Canvas mMainUI, mMainUITop;
        private Canvas mUILayer, mUI2Canvas;
        private Canvas mUITop, mUITop2;
        private Canvas mTutorials;
        private Canvas mTutorialsTop;
        private Canvas mUIShareLayer;//分享層
        /// <summary>
        /// 當前主界面
        /// </summary>
        private SubStage stage;
        #endregion
        //class
        public DialogManager popMgr=new DialogManager();
        #region function
        public UICollection()
        { }

        public SubStage Stage
        {
            set { stage = value; }
            get { return stage; }
        }

        /*注冊每個界面*/
        public T RegisterUIPanel<T>(string rootName, short uiId, bool canClickBlack = true) where T:class, IUIPanel
        {
            // result is never assigned, so both paths return null; the panel object itself is made
            // later by CreateUIPanel from the stored type.
            T result = null;
            if (mPanelPrefabConfigTable.ContainsKey(uiId))
            {
                return result;
            }
            UIPanelPrefabConfig config = new UIPanelPrefabConfig();
            config.RootName = rootName;
            config.UiId = uiId;
            // The recorded type is built with Activator.CreateInstance, so T needs a public
            // parameterless constructor, and it must be a BaseUIPanel because CreateUIPanel casts
            // it to call Init.
            config.TypeT = typeof(T);
            config.CanClickBlack = canClickBlack;
            mPanelPrefabConfigTable.Add(uiId, config);
            return result;
        }

        // Callers also pass ids as int ((int)UIConst.StagePanelId.X); they are the same short ids.
        public T RegisterUIPanel<T>(string rootName, int uiId, bool canClickBlack = true) where T : class, IUIPanel
        {
            return RegisterUIPanel<T>(rootName, (short)uiId, canClickBlack);
        }

        public IUIPanel ShowUI(int uiID, System.Object param = null, EUIParentType parent = EUIParentType.UICanvas)
        {
            return ShowUI((short)uiID, param, parent);
        }

        public IUIPanel HideUI(int uiID, EUIParentType parent = EUIParentType.UICanvas)
        {
            return HideUI((short)uiID, parent);
        }

        public IUIPanel GetUIPanel(int uiID, EUIParentType parent = EUIParentType.UICanvas)
        {
            return GetUIPanel((short)uiID, parent);
        }

        public void PreLoadPanel(int uiId, EUIParentType parent)
        {
            PreLoadPanel((short)uiId, parent);
        }

        /// <summary>
        /// 逐幀刷新
        /// </summary>
        public void DoFrameUpdate(float delta)
        {
            // Only panels in mAlivePanel are ticked, not hidden or preloaded ones; Count is
            // re-read on each pass.
            for (int i = 0; i < mAlivePanel.Count; i++)
                mAlivePanel[i].OnFrameUpdate(delta);
        }

        public void AddUIAction(System.Action action)
        {
            if (action != null)
            {
                // Delegates are chained, so adding the same action twice makes it run twice.
                uiAction += action;
            }
        }

        public void DoUIAction()
        {
            if (uiAction != null)
            {
                uiAction();
                // Cleared after the call so each queued action runs once; actions added later wait
                // for the next DoUIAction.
                uiAction = null;
            }
        }

        /*顯示界面*/
        public IUIPanel ShowUI(short uiID, System.Object param = null, EUIParentType parent = EUIParentType.UICanvas)
        {
            // GetUIPanel creates the panel on first use, so parent only matters the first time an
            // id is fetched; later calls reuse the canvas it was made under.
            BaseUIPanel panel = GetUIPanel(uiID, parent) as BaseUIPanel;
            if (null == panel)
            {
                Debug.LogError("Show : Get or Create Panel Failed " + uiID);
                return null;
            }
            // An alive panel with an active root is returned as is, without being shown again or
            // getting a new depth.
            if (mAlivePanel.Contains(panel) && panel.mRoot.activeSelf)
                return panel;
            // Pop-ups go through the DialogManager, whose return value replaces panel and is what
            // gets tracked as alive.
            if (panel.GetUIType() == UIConst.UIType.PopUp)
                panel = popMgr.ShowDialog(panel, param, true, true, parent);
            else
                panel.Show(param);

            mAlivePanel.Add(panel);
            // Depth is the number of panels ever created in the table, not the alive count: with
            // five created panels, the one shown gets depth 5.
            panel.Depth = mStageAllPanelTable.Count;
            return panel;
        }
        /*隱藏界面*/
        public IUIPanel HideUI(short uiID, EUIParentType parent = EUIParentType.UICanvas)
        {
            // This also goes through GetUIPanel, so hiding an id never created first instantiates
            // it with an active root and then hides it.
            BaseUIPanel panel = GetUIPanel(uiID, parent) as BaseUIPanel;
            if (null == panel)
            {
                Debug.LogError("Hide : Get or Create Panel Failed " + uiID);
                return null;
            }
            // A panel that refuses to close is returned untouched and stays in mAlivePanel.
            if (!panel.CanClose)
                return panel;

            if (panel.GetUIType() == UIConst.UIType.PopUp)
                popMgr.CloseDialog(panel);
            else
                panel.Hide();
            // Removing it stops DoFrameUpdate ticking it and stops IsExistPopPanel counting it.
            if (mAlivePanel.Contains(panel))
                mAlivePanel.Remove(panel);

            return panel;
        }
        /// <summary>
        /// 銷毀此UI
        /// </summary>
        /// <param name="uiId"></param>
        public void DestoryFromBundle(short uiId, string bundleName)
        {
            // Forgets the registration, drops the cached prefab under its lowercased root name and
            // unloads the named bundle; the prefab entry must still be in mUIPrefabs, as the
            // dictionary indexer throws KeyNotFoundException otherwise.
            if (!mPanelPrefabConfigTable.ContainsKey(uiId))
                return;
            UIPanelPrefabConfig config = mPanelPrefabConfigTable[uiId];
            mPanelPrefabConfigTable.Remove(uiId);
            GameObject obj = UIResourceManager.mUIPrefabs[config.RootName.ToLower()];
            UIResourceManager.mUIPrefabs.Remove(config.RootName.ToLower());
            AssetBundleManager.GetInstance().unloadAssetBundle(bundleName);
        }

        public short GetTopDialogID()
        {
            return popMgr.GetTopDialogID();
        }

        /*獲取界面*/
        public IUIPanel GetUIPanel(short uiID, EUIParentType parent = EUIParentType.UICanvas)
        {
            IUIPanel panel = null;
            // A cached panel is returned whatever parent is passed.
            if (mStageAllPanelTable.ContainsKey(uiID))
                panel = mStageAllPanelTable[uiID];
            else
                panel = CreateUIPanel(uiID, parent);
            return panel;
        }

        /*實例化介面*/
        private IUIPanel CreateUIPanel(short uiId, EUIParentType parent, bool rootActive = true)
        {
            /*如果沒有這個ID的話怎返回null      */
            IUIPanel panel = null;
            // An unregistered id, a missing canvas or a prefab not yet loaded each give null,
            // which ShowUI and HideUI log before returning null.
            if (!mPanelPrefabConfigTable.ContainsKey(uiId))
                return panel;
            Canvas canvas = GetUICanvas(parent);
            if (canvas == null)
                return panel;
            UIPanelPrefabConfig config = mPanelPrefabConfigTable[uiId];
            // string.Format with no arguments yields the lowercased root name unchanged, provided
            // the name holds no braces; the result is the key into UIResourceManager.mUIPrefabs.
            string path = string.Format(config.RootName.ToLower(), new object[0]);
            if (!UIResourceManager.mUIPrefabs.ContainsKey(path))
            {
                Logger.LogError("you not pre load prefab ====" + path);
                return null;
            }
            GameObject obj = GameObject.Instantiate<GameObject>(UIResourceManager.mUIPrefabs[path]);
            obj.name = config.RootName;
            // Passing false for worldPositionStays keeps the prefab's local layout relative to the
            // canvas instead of its world position.
            obj.transform.SetParent(canvas.transform, false);
            // rootActive is false only when PreLoadPanel calls, which keeps the new object hidden.
            obj.SetActive(rootActive);
            Type type = config.TypeT;
            panel = Activator.CreateInstance(type) as IUIPanel;
            panel.UIId = config.UiId;
            panel.CanClickedBlack = config.CanClickBlack;
            (panel as BaseUIPanel).Init(obj, this);
            // Added only after Init, so the table holds initialized panels; both callers check the
            // table first, so Dictionary.Add never sees a duplicate id.
            mStageAllPanelTable.Add(uiId, panel);
            return panel;
        }
        /*先在后台创建界面*/
        public void PreLoadPanel(short uiId, EUIParentType parent)
        {
            // A preloaded panel is created hidden and is not added to mAlivePanel, so it gets no
            // frame updates until shown.
            if (mStageAllPanelTable.ContainsKey(uiId))
                return;
            /*后台实例化*/
            CreateUIPanel(uiId, parent, false);
        }

        /// <summary>
        /// 獲取UI機
        /// </summary>
        /// <returns></returns>
        public UnityEngine.Camera GetUICamera()
        {
            //返回UICamera对象的Camera组件
            if (uiCamera == null)
            {
                // GameObject.Find only sees active objects; if none named UICamera exists the
                // cache stays null and the search repeats on the next call.
                GameObject obj = GameObject.Find("UICamera");
                if (obj != null)
                    uiCamera = obj.GetComponent<Camera>();
            }
            return uiCamera;
        }
        //获取UI画布
        public Canvas GetUICanvas(EUIParentType parent)
        {
            Canvas result = null;
            // Each branch scans every loaded Canvas, inactive ones included, for a game object
            // with the matching name, stops at the first match and caches it.
            switch (parent)
            {
                case EUIParentType.None:
                    break;
                case EUIParentType.UICanvas:
                    if (mUICanvas == null)
                    {
                        Canvas[] c1 = Resources.FindObjectsOfTypeAll(typeof(Canvas)) as Canvas[];
                        for (int i = 0; mUICanvas == null && i < c1.Length; i++)
                        {
                            if (c1[i].gameObject.name == "UICanvas")
                            {
                                mUICanvas = c1[i];
                            }
                        }
                    }
                    result = mUICanvas;
                    break;

                case EUIParentType.MainUI:
                    if (mMainUI == null)
                    {
                        Canvas[] mainUICs = Resources.FindObjectsOfTypeAll(typeof(Canvas)) as Canvas[];
                        for (int i = 0; mMainUI == null && i < mainUICs.Length; i++)
                        {
                            if (mainUICs[i].gameObject.name == "MainUI")
                            {
                                mMainUI = mainUICs[i];
                            }
                        }
                    }
                    result = mMainUI;
                    break;
                case EUIParentType.MainUITop:
                    if (mMainUITop == null)
                    {
                        Canvas[] mainUICs = Resources.FindObjectsOfTypeAll(typeof(Canvas)) as Canvas[];
                        for (int i = 0; mMainUITop == null && i < mainUICs.Length; i++)
                        {
                            if (mainUICs[i].gameObject.name == "MainUITop")
                            {
                                mMainUITop = mainUICs[i];
                            }
                        }
                    }
                    result = mMainUITop;
                    break;
                case EUIParentType.UILayer:
                    if (mUILayer == null)
                    {
                        Canvas[] c2 = Resources.FindObjectsOfTypeAll(typeof(Canvas)) as Canvas[];
                        for (int i = 0; mUILayer == null && i < c2.Length; i++)
                        {
                            if (c2[i].gameObject.name == "UILayer")
                            {
                                mUILayer = c2[i];
                            }
                        }
                    }
                    result = mUILayer;
                    break;
                case EUIParentType.UI2:
                    if (mUI2Canvas == null)
                    {
                        Canvas[] c3 = Resources.FindObjectsOfTypeAll(typeof(Canvas)) as Canvas[];
                        for (int i = 0; mUI2Canvas == null && i < c3.Length; i++)
                        {
                            if (c3[i].gameObject.name == "UI2")
                            {
                                mUI2Canvas = c3[i];
                            }
                        }
                    }
                    result = mUI2Canvas;
                    break;
                case EUIParentType.UITop:
                    if (mUITop == null)
                    {
                        Canvas[] c4 = Resources.FindObjectsOfTypeAll(typeof(Canvas)) as Canvas[];
                        for (int i = 0; mUITop == null && i < c4.Length; i++)
                        {
                            if (c4[i].gameObject.name == "UITop")
                            {
                                mUITop = c4[i];
                            }
                        }
                    }
                    result = mUITop;
                    break;
                case EUIParentType.UITop2:
                    if (mUITop2 == null)
                    {
                        Canvas[] c5 = Resources.FindObjectsOfTypeAll(typeof(Canvas)) as Canvas[];
                        for (int i = 0; mUITop2 == null && i < c5.Length; i++)
                        {
                            if (c5[i].gameObject.name == "UITop2")
                            {
                                mUITop2 = c5[i];
                            }
                        }
                    }
                    result = mUITop2;
                    break;
                case EUIParentType.UITutorial:
                    if (mTutorials == null)
                    {
                        Canvas[] c6 = Resources.FindObjectsOfTypeAll(typeof(Canvas)) as Canvas[];
                        for (int i = 0; mTutorials == null && i < c6.Length; i++)
                        {
                            // UITutorial looks for an object named Tutorial, not UITutorial.
                            if (c6[i].gameObject.name == "Tutorial")
                            {
                                mTutorials = c6[i];
                            }
                        }
                    }
                    result = mTutorials;
                    break;
                case EUIParentType.UITutorialTop:
                    // Uses its own cache, separate from the UITutorial one.
                    if (mTutorialsTop == null)
                    {
                        Canvas[] c6 = Resources.FindObjectsOfTypeAll(typeof(Canvas)) as Canvas[];
                        for (int i = 0; mTutorialsTop == null && i < c6.Length; i++)
                        {
                            if (c6[i].gameObject.name == "TutorialTop")
                            {
                                mTutorialsTop = c6[i];
                            }
                        }
                    }
                    result = mTutorialsTop;
                    break;
                case EUIParentType.UIShare:
                    if (mUIShareLayer == null)
                    {
                        Canvas[] c7 = Resources.FindObjectsOfTypeAll(typeof(Canvas)) as Canvas[];
                        for (int i = 0; mUIShareLayer == null && i < c7.Length; i++)
                        {
                            // UIShare looks for an object named ShareWinPanel.
                            if (c7[i].gameObject.name == "ShareWinPanel")
                            {
                                mUIShareLayer = c7[i];
                            }
                        }
                    }
                    result = mUIShareLayer;
                    break;
            }

            // The fallback reads the mUICanvas cache, which stays null until a UICanvas lookup has
            // succeeded; in that case the result is null and CreateUIPanel returns no panel.
            if(result==null)
                result=mUICanvas;
            return result;

        }


        /*清空界面*/
        public void ClearAllUI()
        {
            // Pop-ups are cleared without animation, and the black background reference is
            // dropped, before the panels they hold are destroyed.
            popMgr.ClearStackWithoutAnimation();
            popMgr.blackPanel = null;
            // The keys are copied so the loop does not enumerate the dictionary itself while each
            // panel's Destory runs.
            List<short> keyList = new List<short>(mStageAllPanelTable.Keys);
            foreach (short id in keyList)
            {
                IUIPanel panel = mStageAllPanelTable[id];
                panel.Destory();
            }
            mStageAllPanelTable.Clear();
            mRemberStack.Clear();
            mAlivePanel.Clear();
        }

        /// <summary>
        /// 記憶住傳入的界面其他的界面全部設置成不可見，並把其他的界面存到棧里
        /// </summary>
        /// <param name="expectPanel"></param>
        public void RemberAndHideOtherPanel(BaseUIPanel expectPanel)
        {
            // Example: alive [A, B, C] with expectPanel C hides A and B, pushes the list [A, B]
            // and leaves alive as [C].
            foreach (BaseUIPanel panel in mAlivePanel)
            {
                if (!panel.Equals(expectPanel) && panel.mRoot != null)
                {
                    panel.mRoot.SetActive(false);
                }
            }
            mAlivePanel.Remove(expectPanel); //先移除
            mRemberStack.Push(mAlivePanel);
            // The pushed entry is this same list object, so it has to be replaced rather than
            // cleared, because Clear would empty the saved entry too.
            mAlivePanel = new List<BaseUIPanel>(); //重新new 避免直接清空
            // expectPanel is added even if it was not alive before the call.
            mAlivePanel.Add(expectPanel);
        }

        /// <summary>
        /// 把當前狀態記錄的界面設置為可見並把此界面設置為不可見，
        /// </summary>
        /// <param name="closepanel"></param>
        public void BackShowRemberPanelAndHideThis(BaseUIPanel closepanel)
        {
            // Continuing the example, popping [A, B] reactivates both and appends them, giving [C,
            // A, B], and removing C leaves [A, B]; with an empty stack only closepanel is hidden.
            if (mRemberStack.Count > 0)
            {
                List<BaseUIPanel> remberPanles = mRemberStack.Pop();
                foreach (BaseUIPanel panel in remberPanles)
                {
                    // Panels whose root is gone are skipped and not put back into the alive list.
                    if (panel.mRoot != null)
                    {
                        panel.mRoot.SetActive(true);
                        mAlivePanel.Add(panel);
                    }
                }
            }
            // closepanel must still have a root, since it is deactivated without a null check.
            closepanel.mRoot.SetActive(false); //先设置为不激活
            mAlivePanel.Remove(closepanel);
        }


        /// <summary>
        /// 當前是否存在對話框
        /// </summary>
        /// <returns></returns>
        public bool IsExistPopPanel()
        {
            // Only alive panels are scanned, so hidden or preloaded pop-ups do not count.
            for (int i = 0; i < mAlivePanel.Count; i++)
                if (mAlivePanel[i].GetUIType() == UIConst.UIType.PopUp)
                    return true;
            return false;
        }
        /*關閉此界面前的界面*/
        public bool CloseTopDialog()
        {
            // Returns true when the back request is consumed, even if nothing closes, and false
            // only when the DialogManager reports no open dialog; a showing loading panel swallows
            // the request.
            if (GameLoadingPanel.Instance.isShow)
                return true;
            foreach (BaseUIPanel panel in mAlivePanel)
            {
                // Alive panels are checked in list order, and an OpenRewardPanel is hidden at
                // once.
                if (panel.UIId == (short)UIConst.StagePanelId.OpenRewardPanel)
                {
                    HideUI(panel.UIId, EUIParentType.UICanvas);
                    SoundManager.Instance.Play(SoundType.Play_ClosePanel);
                    // Returning right away also matters because HideUI removes the panel from
                    // mAlivePanel, which would break the foreach enumerator if the loop went on.
                    return true;
                }
                // These result panels block closing: the request is consumed and nothing is
                // hidden.
                if (panel.UIId == (short)UIConst.StagePanelId.WinClearPanel ||
                    panel.UIId == (short)UIConst.StagePanelId.LoseClearPanel||panel.UIId==(short)UIConst.StagePanelId.ExtraFiveStepsPanel)
                    return true;
            }
            short id = GetTopDialogID();
            // The DialogManager returns -1 when no dialog is open.
            if (id == -1) return false;
            var pop = GetUIPanel(id, EUIParentType.UICanvas) as BaseUIPanel;
            if (!pop.CanClose)
                return true;
            // When IsOpenSecond is true only the close sound plays and the dialog stays open.
            if (pop.IsOpenSecond())
            {
                SoundManager.Instance.Play(SoundType.Play_ClosePanel);
                return true;
            }
            HideUI(id, EUIParentType.UICanvas);
            SoundManager.Instance.Play(SoundType.Play_ClosePanel);
            return true;
        }
        #endregion

      
    }
}
