/*
 * Keeps a fixed pool of cell objects under a ScrollRect's content and reuses them as the list
 * scrolls, so a long list needs only about a screenful of objects. OnInit caches the content, the
 * viewport size and the scroll axis. OnLoadInit or InitButToggle then stores the callbacks and
 * builds the pool. ResetContent sizes the content for a cell count and lays out the first window.
 * Each OnUpdate turns the content offset into a first visible index, moves the cells that left the
 * window to the indices that entered it, and calls callBack so the caller fills them with data.
 * MoveToPos and GoPosCallBack scroll by index, and GoPosCallBack also fires a callback once that
 * index has a cell.
 */
using System;
using System.Collections.Generic;
using IxroLia.UIComponent;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
namespace IxroLia
{
    public class ExScrollView : GameUIComponent
    {

        /// <summary>
        /// Every layout formula reads cellSize and space; one step along an axis is cellSize plus
        /// space on that axis.
        /// </summary>
        [Header("每个元素大小")]
        public Vector2 cellSize;
        [Header("元素之间间隔")]
        public Vector2 space;
        /// <summary>
        /// extendZone only enlarges the content rect on both axes; it never moves a cell.
        /// </summary>
        [Header("扩展区域")]
        public Vector2 extendZone;

        GameObject content;
        GameObject cellTemplate;
        int allCellCount;   // the count of cell
        /// <summary>
        /// activityCellCount is the number of pooled objects bound to data at once, covering
        /// indices curIdx up to curIdx + activityCellCount - 1.
        /// </summary>
        int activityCellCount;   // use for show
        /// <summary>
        /// newIdx is the first index derived from the current scroll offset; curIdx is the first
        /// index the cells are currently laid out for.
        /// </summary>
        int newIdx;
        int curIdx;
        private Vector2 scrollViewSize;
        private ScrollRect scrollRect;
        private RectTransform contentRect;
        private VoidDelegate clickedFunction;
        private VoidDelegate initFunction;
        private ToggleDelegate toggleFucntion;
        private Action<int, GameObject> callBack;
        private VoidDelegate setFirstCallBack;
        /// <summary>
        /// Maps a data index to the pooled object showing it; OnUpdate recycles only while it holds
        /// exactly activityCellCount entries.
        /// </summary>
        private Dictionary<int, GameObject> activityCellsDic = new Dictionary<int, GameObject>();
        private List<GameObject> m_PrefabsList = new List<GameObject>();
        /// <summary>
        /// Keys that scrolled out of the window; their objects wait here to be rebound to newly
        /// visible indices.
        /// </summary>
        List<int> unuseKeyList = new List<int>();
        GridLayoutGroup.Axis startAxis = GridLayoutGroup.Axis.Vertical;
        /// <summary>
        /// Content position captured in OnInit; ResetContent restores it, and MoveToPos keeps its
        /// cross-axis component.
        /// </summary>
        private Vector2 remberContentAnPos;
        /// <summary>
        /// Cells per row when scrolling vertically, per column when scrolling horizontally.
        /// </summary>
        int perCount = 1;
        /// <summary>
        /// OnUpdate does nothing while this is false, which is the case before the first
        /// ResetContent and during its reload.
        /// </summary>
        bool useScrollView = false;

        /// <summary>
        /// Extra leading offset set by ResetContent; it lengthens the content and shifts every cell
        /// along the scroll axis.
        /// </summary>
        float dis = 0f;
        /// <summary>
        /// CreatePrefab depends on the content and scrollViewSize cached here. The axis is
        /// horizontal when the ScrollRect allows horizontal scrolling, and vertical otherwise.
        /// </summary>
        protected override void OnInit()
        {
            content = GetComponent<ScrollRect>().content.gameObject;
            scrollViewSize = GetComponent<RectTransform>().rect.size;
            scrollRect = GetComponent<ScrollRect>();
            contentRect = content.GetComponent<RectTransform>();
            startAxis = scrollRect.horizontal ? GridLayoutGroup.Axis.Horizontal : GridLayoutGroup.Axis.Vertical;
            remberContentAnPos = contentRect.anchoredPosition;
        }

        /// <summary>
        /// 滚动列表初始化方法
        /// </summary>
        /// <param name="prefab">列表预制体</param>
        /// <param name="perCount">列表每行元素个数</param>
        /// <param name="clickedFunction">点击回调函数</param>
        /// <param name="callBack">创建布局时回调</param>
        /// <param name="setFirstCallBack">创建第一个布局回调</param>
        /// <param name="InitFunction">初始化回调</param>
        /// <param name="cellSize">每个元素高宽</param>
        /// <param name="space">元素之间间隔</param>
        public void OnLoadInit(GameObject prefab, int perCount, VoidDelegate clickedFunction, Action<int, GameObject> callBack, VoidDelegate setFirstCallBack, VoidDelegate InitFunction, Vector2 cellSize, Vector2 space, Vector2 extendZone)
        {
            // The layout values are stored before CreatePrefab because the pool size and each
            // cell's size are computed from them.
            this.cellTemplate = prefab;
            this.perCount = perCount;
            this.clickedFunction = clickedFunction;
            this.callBack = callBack;
            this.setFirstCallBack = setFirstCallBack;
            this.initFunction = InitFunction;
            this.cellSize = cellSize;
            this.space = space;
            this.extendZone = extendZone;
            CreatePrefab();
        }

        /// <summary>
        /// 滚动列表按钮与单选初始化方法
        /// </summary>
        /// <param name="prefab">列表预制体</param>
        /// <param name="perCount">列表每行元素个数</param>
        /// <param name="callBack">创建布局时回调</param>
        /// <param name="setFirstCallBack">创建第一个布局回调</param>
        /// <param name="InitFunction">初始化方法</param>
        /// <param name="clickedFunction">点击回调函数</param>
        public void InitButToggle(GameObject prefab, int perCount, ToggleDelegate clickedFunction, Action<int, GameObject> callBack, VoidDelegate setFirstCallBack, VoidDelegate InitFunction)
        {
            // Unlike OnLoadInit, this keeps cellSize, space and extendZone at their inspector
            // values and binds toggles instead of clicks.
            this.cellTemplate = prefab;
            this.perCount = perCount;
            this.toggleFucntion = clickedFunction;
            this.callBack = callBack;
            this.setFirstCallBack = setFirstCallBack;
            this.initFunction = InitFunction;
            CreatePrefab();
        }

        public void ResetContent(int cellCount, float dis = 0)
        {
            this.dis = dis;
            useScrollView = false;
            this.allCellCount = cellCount;
            // Scrolls back to the start, because ReloadData lays out indices from 0.
            contentRect.anchoredPosition = this.remberContentAnPos;
            ReloadData();
            useScrollView = true;
        }

        /// <summary>
        /// 重置滚动列表总数，并回到重置前的位置
        /// </summary>
        /// <param name="cellCount">滚动列表总数</param>
        public void ResetContentAndGoOldPos(int cellCount, float dis = 0)
        {
            // newIdx must be read before ResetContent, which sets it to 0.
            var oldPos = this.newIdx;
            ResetContent(cellCount, dis);
            MoveToPos(oldPos);
        }

        /// <summary>
        /// Returns null when idx has no bound cell.
        /// </summary>
        GameObject GetCell(int idx)
        {
            if (activityCellsDic.ContainsKey(idx))
            {
                return activityCellsDic[idx];
            }
            return null;
        }

        private void ReloadData()
        {
            curIdx = newIdx = 0;
            List<int> temp = new List<int>(activityCellsDic.Keys);
            activityCellsDic.Clear();
            activityCellCount = 0;
            if (startAxis == GridLayoutGroup.Axis.Vertical)
            {
                content.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, scrollViewSize.x + extendZone.x);
                // Content length is rows times step, plus dis and extendZone. For example, with 10
                // cells, perCount 3, cell height 100 and space 10: ceil(10/3) = 4 rows, giving 440
                // + dis + extendZone.y.
                content.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, (cellSize.y + space.y) * Mathf.CeilToInt(allCellCount / (float)perCount) + dis + extendZone.y);
                // When the cells overflow the viewport, the window is (int)(viewport/step + 2)
                // lines of perCount. For example, 500/110 + 2 = 6.54 gives 6 lines, which is 18
                // cells for perCount 3. Otherwise every cell is shown. The overflow test
                // multiplies the step by the cell count, not by the row count.
                activityCellCount = (cellSize.y + space.y) * allCellCount > scrollViewSize.y ? (int)(scrollViewSize.y / (cellSize.y + space.y) + 2) * perCount : allCellCount;
            }
            else
            {
                content.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, (cellSize.x + space.x) * Mathf.CeilToInt(allCellCount / (float)perCount) + dis + extendZone.x);
                content.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, scrollViewSize.y + extendZone.y);
                activityCellCount = (cellSize.x + space.x) * allCellCount > scrollViewSize.x ? (int)(scrollViewSize.x / (cellSize.x + space.x) + 2) * perCount : allCellCount;
            }
            // Caps the window at the cell count; for example, 5 cells never get 18 objects.
            if (activityCellCount > allCellCount)
            {
                activityCellCount = allCellCount;
            }
            ResetLoadData();
        }
        
        private void CreatePrefab()
        {
            // Pool size is ceil(viewport/step) + 2 lines times perCount, which is never below the
            // (int)(viewport/step + 2) lines ReloadData binds, provided the layout values are
            // unchanged. For example, 500/110 gives 7 lines, so 21 objects for perCount 3.
            var createCount = 0;
            if (startAxis == GridLayoutGroup.Axis.Vertical)
            {
                createCount = perCount * (Mathf.CeilToInt(scrollViewSize.y / (cellSize.y + space.y)) + 2);
            }
            else
            {
                createCount = perCount * (Mathf.CeilToInt(scrollViewSize.x / (cellSize.x + space.x)) + 2);
            }
            for (var i = 0; i < createCount; i++)
            {
                var go = UnityEngine.Object.Instantiate(cellTemplate) as GameObject;
                go.transform.SetParent(content.transform, false);
                // A click binding takes precedence; a toggle is bound only when no click function
                // was given.
                if (clickedFunction != null)
                {
                    EventTriggerListener.BindClicked(go, clickedFunction);
                }
                else if (toggleFucntion != null)
                {
                    EventTriggerListener.BindToggle(go, null, toggleFucntion);
                }
                if (initFunction != null)
                {
                    initFunction(go);
                }
                var rect = go.GetComponent<RectTransform>();
                // Top-left anchors measure anchoredPosition from the content's top-left corner,
                // which matches the positive x and negative y offsets in the layout formulas.
                rect.anchorMax = rect.anchorMin = new Vector2(0, 1);
                rect.sizeDelta = cellSize;
                // The object stays hidden until ResetLoadData binds it.
                go.SetActive(false);
                m_PrefabsList.Add(go);
            }
        }

        void ResetLoadData()
        {
            // Everything is hidden first, so objects beyond a smaller window stay hidden.
            for (var i = 0; i < m_PrefabsList.Count; i++)
            {
                m_PrefabsList[i].SetActive(false);
            }
            while (activityCellsDic.Count < activityCellCount)
            {
                // The window is filled in order, so pool object i shows index i.
                var loadIndex = activityCellsDic.Count;
                var cell = m_PrefabsList[loadIndex];
                var rect = cellTemplate.GetComponent<RectTransform>();
                rect.anchorMax = rect.anchorMin = new Vector2(0, 1);
                if (startAxis == GridLayoutGroup.Axis.Vertical)
                {
                    // Column is index % perCount, and the ceil of the negated quotient gives minus
                    // the row. For example, index 4 with perCount 3, 100x100 cells and space 10
                    // gives x = 110 + 50 = 160 and y = -110 - 50 - dis.
                    cell.GetComponent<RectTransform>().anchoredPosition = new Vector3((loadIndex % perCount) * (cellSize.x + space.x) + (cellSize.x / 2), Mathf.CeilToInt(-loadIndex / (float)perCount) * (cellSize.y + space.y) - cellSize.y / 2 - dis);
                }
                else
                {
                    // Column is floor(index/perCount). C# keeps -index % perCount non-positive, so
                    // index 4 with perCount 3 gives -1, meaning y = -160 and x = 110 + 50 + dis.
                    cell.GetComponent<RectTransform>().anchoredPosition = new Vector3(Mathf.FloorToInt(loadIndex / (float)perCount) * (cellSize.x + space.x) + (cellSize.x / 2) + dis, (-loadIndex % perCount) * (cellSize.y + space.y) - cellSize.y / 2);
                }
                
                cell.SetActive(true);
                activityCellsDic.Add(loadIndex, cell);
                if (callBack != null)
                {
                    callBack(loadIndex, cell);
                }
                // setFirstCallBack fires only for index 0, after callBack.
                if (loadIndex == 0 && setFirstCallBack != null)
                {
                    setFirstCallBack(cell);
                }
            }
        }

        /// <summary>
        /// Pending callback from GoPosCallBack and the index it waits for; OnUpdate fires it once
        /// that index has a bound cell, then clears it.
        /// </summary>
        private Action<GameObject> m_DelayMoveToCallBack = null;
        private int Pos = -1;

        public override void OnUpdate(float delta)
        {
            base.OnUpdate(delta);
            if (!useScrollView)
            {
                return;
            }
            if (m_DelayMoveToCallBack != null)
            {
                if (activityCellsDic.ContainsKey(Pos))
                {
                    m_DelayMoveToCallBack(activityCellsDic[Pos]);
                    m_DelayMoveToCallBack = null;
                }
            }
            // Recycling starts only once the window is completely filled.
            if (activityCellsDic.Count == activityCellCount)
            {
                if (startAxis == GridLayoutGroup.Axis.Vertical)
                {
                    // Example: content y of 250 with step 110 gives (int)2.27 = 2 rows, so index 6
                    // for perCount 3. Horizontal scrolling moves the content left, so x is negated
                    // there.
                    newIdx = (int)(contentRect.anchoredPosition.y / (cellSize.y + space.y)) * perCount;
                }
                else
                {
                    newIdx = (int)(-contentRect.anchoredPosition.x / (cellSize.x + space.x)) * perCount;
                }
                if (newIdx == curIdx)
                {
                    return;
                }
                // Clamps newIdx to 0..allCellCount - activityCellCount so the window never runs
                // past either end, and returns early when already at that bound.
                if (newIdx < 0)
                {
                    if (curIdx == 0)
                    {
                        return;
                    }
                    newIdx = 0;
                }
                else if (newIdx > allCellCount - activityCellCount)
                {
                    if (curIdx == allCellCount - activityCellCount)
                    {
                        return;
                    }
                    newIdx = allCellCount - activityCellCount;
                }
                curIdx = newIdx;
                // Keys are collected before the next loop rekeys the dictionary, because changing
                // a Dictionary while enumerating its Keys throws.
                foreach (var item in activityCellsDic.Keys)
                {
                    if (item >= newIdx && item < newIdx + activityCellCount)
                    {
                        continue;
                    }
                    if (!unuseKeyList.Contains(item))
                    {
                        unuseKeyList.Add(item);
                    }
                }
                // Each index that entered the window takes the object of the first queued key, is
                // placed with the same formulas as ResetLoadData, and is rebound through callBack.
                for (var index = 0; index < activityCellCount; index++)
                {
                    var newIndex = newIdx + index;
                    if (activityCellsDic.ContainsKey(newIndex))
                    {
                        continue;
                    }
                    var useGo = activityCellsDic[unuseKeyList[0]];
                    activityCellsDic.Remove(unuseKeyList[0]);
                    activityCellsDic.Add(newIndex, useGo);
                    unuseKeyList.RemoveAt(0);
                    if (startAxis == GridLayoutGroup.Axis.Vertical)
                    {
                        useGo.GetComponent<RectTransform>().anchoredPosition = new Vector3((newIndex % perCount) * (cellSize.x + space.x) + (cellSize.x / 2), Mathf.CeilToInt(-newIndex / (float)perCount) * (cellSize.y + space.y) - cellSize.y / 2 - dis);
                    }
                    else
                    {
                        useGo.GetComponent<RectTransform>().anchoredPosition = new Vector3(Mathf.FloorToInt(newIndex / (float)perCount) * (cellSize.x + space.x) + (cellSize.x / 2) + dis, (-newIndex % perCount) * (cellSize.y + space.y) - cellSize.y / 2);
                    }
                    if (callBack != null)
                    {
                        callBack(newIndex, useGo);
                    }
                }
            }
        }

        /// <summary>
        /// Fills any index missing from the window at curIdx from the queued keys and rebinds it
        /// through callBack; it leaves positions as they are.
        /// </summary>
        public void ReCheckStatus()
        {
            for (var index = 0; index < activityCellCount; index++)
            {
                var newIndex = curIdx + index;
                if (activityCellsDic.ContainsKey(newIndex))
                {
                    continue;
                }
                var useGo = activityCellsDic[unuseKeyList[0]];
                activityCellsDic.Remove(unuseKeyList[0]);
                activityCellsDic.Add(newIndex, useGo);
                unuseKeyList.RemoveAt(0);
                if (callBack != null)
                {
                    callBack(newIndex, useGo);
                }
            }
        }

        /// <summary>
        /// 移动滚动列表到指定位置
        /// </summary>
        /// <param name="pos">列表位置</param>
        public void MoveToPos(int pos)
        {
            // Computes the target row and the last row that can be scrolled to the top, clamped to
            // at least 1. For example, 30 cells, perCount 3, viewport 500 and step 110 give 10 - 4
            // = 6. Pos 10 is row 3, so y = 330; pos 20 is row 6, so the content scrolls to its end
            // (height minus viewport).
            int maxPosLine = Mathf.FloorToInt(pos / (float)perCount);
            int lastPosLine = Mathf.FloorToInt(allCellCount / (float)perCount);
            if (startAxis == GridLayoutGroup.Axis.Vertical)
            {
                lastPosLine -= Mathf.FloorToInt(scrollViewSize.y / (cellSize.y + space.y));
                if (lastPosLine <= 0)
                {
                    lastPosLine = 1;
                }
                if (maxPosLine >= lastPosLine)
                {
                    contentRect.anchoredPosition = new Vector2(remberContentAnPos.x, contentRect.sizeDelta.y - scrollViewSize.y);
                }
                else
                {
                    contentRect.anchoredPosition = new Vector2(remberContentAnPos.x, maxPosLine * (cellSize.y + space.y));
                }
            }
            else
            {
                lastPosLine -= Mathf.FloorToInt(scrollViewSize.x / (cellSize.x + space.x));
                if (lastPosLine <= 0)
                {
                    lastPosLine = 1;
                }
                if (maxPosLine >= lastPosLine)
                {
                    // At the end of a horizontal list the offset is negative: viewport width minus
                    // content width.
                    contentRect.anchoredPosition = new Vector2(scrollViewSize.x - contentRect.sizeDelta.x, remberContentAnPos.y);
                }
                else
                {
                    contentRect.anchoredPosition = new Vector2(-maxPosLine * (cellSize.x + space.x), remberContentAnPos.y);
                }
            }
        }
        /// <summary>
        /// 回调指定索引布局但不移动
        /// </summary>
        /// <param name="pos"></param>
        /// <param name="callback"></param>
        public void PosCallBackButWithoutMove(int pos, Action<GameObject> callback)
        {
            // Acts only on an index with a bound cell; for any other index, or a null callback, it
            // logs instead.
            if (activityCellsDic.ContainsKey(pos) && callback != null)
            {
                callback(activityCellsDic[pos]);
            }
            else
            {
                Logger.Log("Don't have pos:" + pos);
            }
        }

        /// <summary>
        /// 滚动列表跳转到指定位置并且在那里触发回调
        /// </summary>
        /// <param name="pos">滚动列表指定位置</param>
        /// <param name="callback">指定位置回调函数</param>
        public void GoPosCallBack(int pos, Action<GameObject> callback)
        {
            // The callback is deferred to OnUpdate because the cell for pos is bound only when
            // recycling follows the move. A later call replaces a pending one.
            MoveToPos(pos);
            Pos = pos;
            m_DelayMoveToCallBack = callback;
        }
    }

    
}
