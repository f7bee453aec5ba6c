/*
 * Popup listing star-reward tiers from ConfStageFullStarAward. Each tier row can expand a
 * sub-panel of its levels that lack full stars, and a small popup shows a tier's rewards.
 * InitLayout builds 13 pooled row views and 5 reward slots, then hands the rows to
 * CollectStarsLoopScroll, whose onRefresh callback (OnRefresh) binds a config entry by row index.
 * OnShow leads to InitUI, which scrolls to a row: the tier left open earlier, else the first
 * claimable tier, else the first incomplete one. It then sends a request with UpdateStarItemUI as
 * its callback. OnFrameUpdate drives scroll recycling each frame and closes the reward popup on
 * taps elsewhere.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using IxroLia;



namespace IxroLia
{
    public class CollectStarsPanel : BaseUIPanel
    {
        /// <summary>
        /// A tier counts as full when its star sum equals this times its level count, and
        /// ShowExtendItem lists only levels whose amount differs from it.
        /// </summary>
        public static int ONE_LEVEL_MAX_STAR = 3;
        /// <summary>
        /// Static, so the expanded tier survives hiding: InitUI reopens it, and OnRefresh restores
        /// its height when that row is rebound.
        /// </summary>
        private static int openExtendId = -1;//打开的扩展菜单索引
        private static float openExtendHeight = 0;//打开的扩展菜单的高度
        private static float[] stageStar = { 0.3f, 0.6f, 0.999f, 1.0f };//已完成关卡所做出的星级阈值

        /// <summary>
        /// Pool size for tier rows; with fewer tiers than this, the scroll never recycles and
        /// surplus views stay hidden.
        /// </summary>
        private const int MIN_STAR_ITEMS = 13;
        /// <summary>
        /// Collapsed row height, also the row stride given to the scroll tool with spacing 0.
        /// </summary>
        private const int ONE_ITEM_HEIGHT = 140;
        /// <summary>
        /// Height of one line of level entries in the sub-panel, which holds five entries per line.
        /// </summary>
        private const int ONE_LEVEL_ITEM_HEIGHT = 101;

        /// <summary>
        /// Five slots, filled by SetPopRewardData from the five reward columns of a tier config.
        /// </summary>
        private List<CollectStarsRewardItem> m_PopRewardItemlist = new List<CollectStarsRewardItem>();
        /// <summary>
        /// Grown on demand by ShowExtendItem and reused across tiers; the first entry is the
        /// template object itself.
        /// </summary>
        private List<CollectStarsLevelItem> m_LevelItemlist = new List<CollectStarsLevelItem>();

        #region UI组件
        private Button m_BtnClose;
        private GameObject m_Item;
        private GameObject m_ExtendItem;
        private GameObject m_StarLevelItem;
        private GameObject m_StarLevelItemParent;
        private GameObject m_ItemParent;
        private GameObject m_PopRewardItemUIRoot; //奖励物品弹窗根节点
        private Image m_PopRewardItemBg;
        private RectTransform m_ScrollRectRT;
        private RectTransform m_ExtendItemImageRT;
        private RectTransform m_ItemParentRT;

        private Action m_AnimCallback;
        #endregion
        #region 数据
        /// <summary>
        /// Row views shared with loopScrollTool, which rotates this list as it recycles.
        /// </summary>
        private LinkedList<ICollectStarScrollItem> records;//星级窗口条目数据
        private CollectStarsLoopScroll loopScrollTool;//滑动控制工具
        #endregion
        #region 内部数据
        /// <summary>
        /// Button that opened the reward popup: clicking it again closes the popup, and
        /// OnFrameUpdate does not close the popup while it is selected.
        /// </summary>
        private GameObject m_ClickStarItemBtn;//星级窗口点击的按钮(点击拿奖励的)
        private GridLayoutGroup m_PopRewardItemLayout;
        #endregion
        /// <summary>
        /// The layout must exist before the close button gets its listener.
        /// </summary>
        protected override void OnInit()
        {
            InitLayout();
            RegistUIEvent();
        }

        public override UIConst.UIType GetUIType()
        {
            return UIConst.UIType.PopUp;
        }

        #region 初始化操作
        /// <summary>
        /// 初始化UI元素
        /// </summary>
        protected void InitLayout()
        {
            m_BtnClose = GetUIComponentByPath<Button>("Content/btnClose");
            m_ExtendItemImageRT = GetUIComponentByPath<RectTransform>("Content/Scroll View/Viewport/ContentRoot/Content/extendItem/Image");
            m_ScrollRectRT = GetUIComponentByPath<RectTransform>("Content/Scroll View");

            m_Item = GetGameObjectByPath("Content/Scroll View/Viewport/ContentRoot/Content/item");
            m_ExtendItem = GetGameObjectByPath("Content/Scroll View/Viewport/ContentRoot/Content/extendItem");
            m_ItemParent = GetGameObjectByPath("Content/Scroll View/Viewport/ContentRoot/Content");
            m_StarLevelItem = GetGameObjectByPath("Content/Scroll View/Viewport/ContentRoot/Content/extendItem/Image/levelContent/item");
            m_StarLevelItemParent = GetGameObjectByPath("Content/Scroll View/Viewport/ContentRoot/Content/extendItem/Image/levelContent");

            m_PopRewardItemBg = GetUIComponentByPath<Image>("Content/items/bg");
            m_PopRewardItemUIRoot = m_PopRewardItemBg.gameObject;
            var itemPrefab = GetGameObjectByPath("Content/items/bg/Content/Item");
            m_PopRewardItemLayout = GetUIComponentByPath<GridLayoutGroup>("Content/items/bg/Content");
            m_ItemParentRT = m_ItemParent.GetComponent<RectTransform>();

            float designHieght = Screen.height * 750f / Screen.width;

            // The first slot reuses the template and four clones follow, giving indices 0 to 4 to
            // match the config's reward columns.
            for (int i = 0; i < 5; i++)
            {
                GameObject item = null;
                if (i == 0)
                {
                    item = itemPrefab;
                }
                else
                {
                    item = UITool.CreateAndSetParent(itemPrefab, m_PopRewardItemLayout.transform);
                }
                item.transform.name = "item" + i;
                CollectStarsRewardItem tmpItem = Make<CollectStarsRewardItem>(item);

                m_PopRewardItemlist.Add(tmpItem);
            }
            // The template row stays hidden; each clone is activated and stacked 140 units below
            // the previous one.
            m_Item.SetActive(false);
            records = new LinkedList<ICollectStarScrollItem>();
            for (int j = 0; j < MIN_STAR_ITEMS; j++)
            {
                GameObject item = null;
                item = UITool.CreateAndSetParent(m_Item, m_ItemParentRT);
                item.transform.localPosition = new Vector3(m_Item.transform.localPosition.x, -ONE_ITEM_HEIGHT * j, 0);
                item.transform.name = "item" + j;
                item.SetActive(true);

                CollectStarsItem tmpItem = Make<CollectStarsItem>(item);
                tmpItem.RealHeight = ONE_ITEM_HEIGHT;
                records.AddLast(tmpItem);
            }
            loopScrollTool = new CollectStarsLoopScroll();

            // The row count equals the number of tier configs, the viewport height comes from the
            // scroll view, and -1 stacks rows downward. Init also sizes the content.
            loopScrollTool.Init(records, ConfStageFullStarAward.array.Count, m_ItemParentRT, ONE_ITEM_HEIGHT, 0, m_ScrollRectRT.sizeDelta.y, CollectStarsLoopScroll.SCROLL_UP2DOWN);

            // Rows are first bound when InitUI calls SetShowRecordPart, after this subscription.
            loopScrollTool.onRefresh += OnRefresh;
        }


        protected void RegistUIEvent()
        {
            m_BtnClose.onClick.AddListener(OnCloseClicked);
        }
        #endregion

        #region 星星滑动条的行为
        /// <summary>
        /// 展开星星item对应的二级菜单
        /// </summary>
        /// <param name="starItem">对应是星星二级菜单</param>
        /// <param name="minLevel">最小的简易关卡号</param>
        /// <param name="maxLevel">最大的简易关卡号</param>
        public void ShowExtendItem(CollectStarsItem starItem, int minLevel, int maxLevel, Vector3 localPosition, bool down)
        {
            // down true expands starItem's sub-panel and false collapses it; the sub-panel
            // object's active state follows down.
            m_ExtendItem.SetActive(down);
            float height = 0;

            if (down)
            {

                Dictionary<int, ClientLevelInfo> dicLevelInfo = DBStageStar.Inst.LevelInfos;
                // maxItem counts the listed levels. Afterwards height = ((maxItem - 1) / 5 + 1)
                // lines × 101 + 26 - 8. Example: 7 entries give 6 / 5 + 1 = 2 lines, so 2 × 101 +
                // 18 = 220. Zero entries still give one line (119), because -1 / 5 truncates to 0.
                int maxItem = 0;
                for (int i = minLevel; i <= maxLevel; i++)
                {
                    // Lists each level in the tier's range whose info exists and whose star amount
                    // is not the maximum; the running count also indexes the entry pool.
                    if ((dicLevelInfo.ContainsKey(i)) && (dicLevelInfo[i] != null) && (dicLevelInfo[i].Amount != ONE_LEVEL_MAX_STAR))
                    {
                        if (maxItem < m_LevelItemlist.Count)
                        {
                            m_LevelItemlist[maxItem].gameObject.SetActive(true);
                        }
                        else
                        {
                            GameObject item = null;
                            // Only the first entry ever created uses the template; later ones are
                            // clones under the same parent.
                            if (maxItem == 0)
                            {
                                item = m_StarLevelItem;
                            }
                            else
                            {
                                item = UITool.CreateAndSetParent(m_StarLevelItem, m_StarLevelItemParent.transform);
                            }
                            var tmpItem = Make<CollectStarsLevelItem>(item);
                            m_LevelItemlist.Add(tmpItem);
                        }

                        m_LevelItemlist[maxItem].InitData(i);
                        ++maxItem;
                    }
                }

                //计算当前子界面中应该含有的Item个数
                //根据计算判断应该滑动到哪个位置
                height = (((maxItem - 1) / 5) + 1) * ONE_LEVEL_ITEM_HEIGHT + 26 - 8;

                //关闭多余的二级菜单(让其不可见)
                for (int i = maxItem; i < m_LevelItemlist.Count; i++)
                {
                    m_LevelItemlist[i].gameObject.SetActive(false);
                }
            }
            // Runs before the sub-panel is placed, because it restacks the rows and moves
            // starItem. Collapsing passes 0 + 140, which returns every row to normal height.
            loopScrollTool.RefreshItems(starItem, height + ONE_ITEM_HEIGHT);

            if (down)
            {
                // The frame is 8 taller than the computed height and sits 135 below the row; the
                // inner image is centered half its height down, plus 5.
                m_ExtendItem.GetComponent<RectTransform>().sizeDelta = new Vector2(550, height + 8);
                m_ExtendItem.transform.localPosition = starItem.gameObject.transform.localPosition - Vector3.up * 135;
                m_ExtendItemImageRT.sizeDelta = new Vector2(550, height + 8);
                m_ExtendItemImageRT.localPosition = new Vector3(0, -(height / 2) + 5, 0);
                // Saved so that OnRefresh can give this row its expanded height when it scrolls
                // back into view.
                openExtendId = starItem.Index;
                openExtendHeight = height;
                //如果点击另外一个条目时收起之后弹出,其他的星级项收缩
                foreach (var item in records)
                {
                    if (item != starItem)
                    {
                        var tmp = item as CollectStarsItem;
                        // Rows hidden by the scroll are skipped.
                        if (tmp != null && tmp.gameObject.activeInHierarchy)
                        {
                            tmp.SetDown(false, false);
                        }
                    }
                }
            }
            else
            {
                // Only the id is cleared; openExtendHeight is read only when a row's index matches
                // the id.
                openExtendId = -1;
            }

        }

        #endregion

        protected override void OnShow(object param = null)
        {
            // When given, param must be a boxed bool; without one, the show is treated as a
            // first-reward view.
            bool isFistShow = true;
            if (param != null)
                isFistShow = (bool)param;
            InitUI(isFistShow);
        }

        public void InitUI(bool isFirstReward)
        {
            // Both popups start hidden on each show.
            m_ExtendItem.gameObject.SetActive(false);
            m_PopRewardItemUIRoot.SetActive(false);
            if (openExtendId != -1)
            {
                int showIndex = openExtendId;
                // Rows 0 and 1 both jump to the top.
                if (showIndex < 2)
                    showIndex = 0;
                loopScrollTool.SetShowRecordPart(showIndex);

                //打开后如果数据有更新项会出现背景不是最大的情况
                showIndex = openExtendId;
                // The id is cleared only after SetShowRecordPart, because OnRefresh reads it while
                // binding rows to give the open row its height; showIndex keeps the target.
                openExtendId = -1;
                foreach (var item in records)
                {
                    var starItem = item as CollectStarsItem;
                    if (starItem != null && starItem.gameObject.activeInHierarchy)
                    {
                        // Only an active pooled row with that index expands; if none matches,
                        // nothing opens.
                        if (starItem.Index == showIndex)
                        {
                            starItem.SetDown(true, true);
                        }
                    }
                }
            }
            #region 获取可领取的item
            else
            {
                int starCount = Bag.Inst.GetItemCount(EItemType.Level);
                var array = ConfStageFullStarAward.array;
                int canGotItemIndex = -1;//可领取的星级奖励项
                int canPlayIndex = -1;
                // The claimable tier is looked for only on first-reward shows, and it is scrolled
                // to but not expanded. Otherwise, or if none is found, the first tier lacking
                // stars is scrolled to and expanded. Example: tiers 0 to 2 full and claimed and
                // tier 3 not full expands row 3. All tiers full and claimed gives -1, which
                // scrolls to the top and expands nothing.
                if (isFirstReward)
                {
                    canGotItemIndex = GetStarItemCanReward();
                }
                if (canGotItemIndex == -1)
                {
                    canGotItemIndex = GetStarItemCanPlay();
                    canPlayIndex = canGotItemIndex;
                }
                if (canGotItemIndex<2)
                    canGotItemIndex = 0;
                loopScrollTool.SetShowRecordPart(canGotItemIndex);
                foreach (var item in records)
                {
                    var starItem = item as CollectStarsItem;
                    if (starItem != null && starItem.gameObject.activeInHierarchy)
                    {
                        if (starItem.Index == canPlayIndex)
                        {
                            starItem.SetDown(true, true);
                        }
                    }
                }
            }
            #endregion
            // UpdateStarItemUI is handed over as this request's callback.
            SingletonBase<CollectStarsCmd>.Instance.SendStarRewardOpenCmd(null, UpdateStarItemUI);

        }

        /// <summary>
        /// 收到协议更新UI
        /// </summary>
        private void UpdateStarItemUI()
        {
            foreach (var item in records)
            {
                var recode = item as CollectStarsItem;
                // Pooled views never bound have no data and are skipped.
                if (recode != null && recode.GetData() != null)
                {
                    recode.UpdateUI();
                }
            }
        }
        /// <summary>
        /// 查找第一个可以领取的item
        /// </summary>
        /// <returns>可领取item的索引，没有则为-1</returns>
        private int GetStarItemCanReward()
        {
            var array = ConfStageFullStarAward.array;
            // Config ids run from 1 to the array count, and the returned i - 1 is the 0-based row
            // index that OnRefresh uses with array[index]. Claimable means full stars and not yet
            // taken.
            for (int i = 1; i <= array.Count; i++)
            {
                var config = ConfStageFullStarAward.Get(i);
                if (config != null && IsFullStar(config) && !DBCache.Inst.dbStagePhaseAwardMgr.IsGet(config.id))
                {
                    return i - 1;
                }
            }
            return -1;
        }

        private int GetStarItemCanPlay()
        {
            var array = ConfStageFullStarAward.array;
            // Returns -1 when every tier is full.
            for (int i = 1; i <= array.Count; i++)
            {
                var config = ConfStageFullStarAward.Get(i);
                if (config != null && !IsFullStar(config))
                {
                    return i - 1;
                }
            }
            return -1;
        }


        /// <summary>
        /// 是否集齐所有星星
        /// </summary>
        /// <param name="item"> 配置数据</param>
        /// <returns></returns>
        public bool IsFullStar(ConfStageFullStarAward item)
        {
            // Example: levels 11 to 20 give 10 levels, so 30 stars are needed; any other sum,
            // above or below, is not full.
            int stageNum = item.maxLevel - item.minLevel + 1;
            int maxStar = ONE_LEVEL_MAX_STAR * stageNum;
            int haveStarNum = DBStageStar.Inst.SumStarCount(item.minLevel, item.maxLevel);
            return maxStar == haveStarNum;
        }

        #region UI组件事件
        /// <summary>
        /// 关闭窗口
        /// </summary>
        private void OnCloseClicked()
        {
            // Clearing the id makes the next show pick a row afresh instead of reopening the last
            // one.
            openExtendId = -1;
            mUIManager.HideUI(mUIId, UICollection.EUIParentType.UICanvas);
            // Each path that runs the callback clears it afterward, so it runs at most once per
            // SetAnimCallback even if OnHide follows.
            if (m_AnimCallback != null)
            {
                m_AnimCallback();
                m_AnimCallback = null;
            }
        }


        /// <summary>
        /// 更新弹出项的状态控制是否弹出小窗口 不需要弹出小窗口
        /// </summary>
        /// <param name="isShow"></param>
        public void UpdatePopItemState(bool isShow)
        {
            // isShow is ignored; the popup is always hidden.
            m_PopRewardItemUIRoot.SetActive(false);
        }

        /// <summary>
        /// 更新宝箱物品弹出窗口的位置
        /// 为了确保物品的正常显示需要调整ui组建的位置
        /// </summary>
        /// <param name="id">奖励Id</param>
        /// <param name="itemCount">奖励的物品数</param>
        /// <param name="position"></param>
        public void UpdatePopItemUI(int id, int itemCount, Vector3 position, GameObject obj)
        {
            // Clicking the same button while the popup is open closes it again.
            if (m_PopRewardItemUIRoot.activeInHierarchy && m_ClickStarItemBtn == obj)//判断当前窗口激活并且点击的物体相同就直接关闭窗口
            {
                m_PopRewardItemUIRoot.SetActive(false);
                return;
            }

            m_PopRewardItemUIRoot.SetActive(true);
            if (itemCount <= 0)
                return;
            // Placed at the given world position, then shifted (50, -65) locally.
            m_PopRewardItemUIRoot.transform.position = position;
            //奖励的数量小于3那么调整为一排：高度为70
            if (itemCount <= 3)
            {
                // Both layouts use the same offset; only the background height and the grid's y
                // differ.
                m_PopRewardItemUIRoot.transform.localPosition += new Vector3(50, -65, 0);
                m_PopRewardItemBg.rectTransform.sizeDelta = new Vector2(200, 70);
                m_PopRewardItemLayout.transform.localPosition = new Vector3(7, -50, 0);
            }
            else//奖励项数量为大于3那么调整为两行：高度为140
            {
                m_PopRewardItemUIRoot.transform.localPosition += new Vector3(50, -65, 0);
                m_PopRewardItemBg.rectTransform.sizeDelta = new Vector2(200, 140);
                m_PopRewardItemLayout.transform.localPosition = new Vector3(7, -18, 0);
            }
            // Remembered for the repeat-click check above and for OnFrameUpdate.
            m_ClickStarItemBtn = obj;
            var config = ConfStageFullStarAward.Get(id);
            if (config != null)
            {
                // Config reward columns 1 to 5 fill slots 0 to 4.
                SetPopRewardData(0, config.rewardItem1, config.rewardItem1Count);
                SetPopRewardData(1, config.rewardItem2, config.rewardItem2Count);
                SetPopRewardData(2, config.rewardItem3, config.rewardItem3Count);
                SetPopRewardData(3, config.rewardItem4, config.rewardItem4Count);
                SetPopRewardData(4, config.rewardItem5, config.rewardItem5Count);
            }
        }

        /// <summary>
        /// 关闭奖励物品弹窗
        /// </summary>
        private void OnPopRewardItemLayerClose()
        {
            m_PopRewardItemUIRoot.SetActive(false);
        }
        private void SetPopRewardData(int index, int itemId, int num)
        {
            // A slot shows only when both the item id and the count are nonzero.
            if (itemId != 0 && num != 0)
            {
                m_PopRewardItemlist[index].Refresh(itemId, num);
                m_PopRewardItemlist[index].gameObject.SetActive(true);
            }
            else
            {
                m_PopRewardItemlist[index].gameObject.SetActive(false);
            }
        }

        public void SetAnimCallback(Action callback)
        {
            // Replaces any pending callback without running it.
            m_AnimCallback = callback;
        }

        protected override void OnHide()
        {
            base.OnHide();
            // Same once-only rule as in OnCloseClicked.
            if (m_AnimCallback != null)
            {
                m_AnimCallback();
                m_AnimCallback = null;
            }
        }
        #endregion

        public void OnRefresh(ICollectStarScrollItem record, int index)
        {
            // Each pooled record is a CollectStarsItem created in InitLayout, and index is 0-based
            // into the config array.
            var item = record as CollectStarsItem;
            item.InitData(ConfStageFullStarAward.array[index],
                ONE_ITEM_HEIGHT,
                ShowExtendItem,
                UpdatePopItemUI,
                UpdatePopItemState);
            // The scroll tool reads Index to find the neighbouring row, and InitUI matches against
            // it.
            item.Index = index;
            // Only the open row gets a height here, so recycling places its neighbours past the
            // sub-panel.
            if (index == openExtendId)
            {
                item.RealHeight = openExtendHeight + ONE_ITEM_HEIGHT;
            }
        }

        public override void OnFrameUpdate(float delta)
        {
            // Nothing runs while the panel root is inactive.
            if (!mRoot.activeSelf)
            {
                return;
            }
            loopScrollTool.Update();

            // The popup closes when the first touch (mobile) or the mouse (elsewhere) is over a UI
            // object while the popup is shown, and the selected object is not the button that
            // opened it.
            if (Application.isMobilePlatform)
            {
                if (Input.touchCount > 0)
                {
                    if (EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId) && m_PopRewardItemUIRoot.activeSelf)
                    {
                        if (EventSystem.current.currentSelectedGameObject != m_ClickStarItemBtn)
                        {
                            OnPopRewardItemLayerClose();
                        }
                    }
                }
            }
            else
            {
                if (EventSystem.current.IsPointerOverGameObject() && m_PopRewardItemUIRoot.activeSelf)
                {
                    if (EventSystem.current.currentSelectedGameObject != m_ClickStarItemBtn)
                    {
                        OnPopRewardItemLayerClose();
                    }
                }
            }
        }

        protected override void OnDestroy()
        {
            // Unsubscribes, so the scroll tool no longer holds this panel's handler.
            loopScrollTool.onRefresh -= OnRefresh;
        }
    }

}
