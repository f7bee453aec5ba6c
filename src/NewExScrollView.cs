/*
 * Virtual scrolling for a ScrollRect: a fixed pool of cell objects is made from a template and
 * reused, so only about a viewport's worth of cells exist however many items the list has. OnInit
 * (or InitButToggle) caches the content and the viewport size, OnLoadInit or InitButToggle builds
 * the pool, and ResetContent sizes the content for an item count and binds the first cells. Each
 * LateUpdate maps the scroll offset to the first visible item index and moves cells that left the
 * window to the indices now needed, calling the update callback so the caller fills them.
 * MoveToPos and GoPosCallBack jump the content to an item.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using IxroLia;
using IxroLia.UIComponent;

[RequireComponent(typeof(ScrollRect))]
public class NewExScrollView : GameUIComponent {

    [Header("每个元素大小")]
    public Vector2 cellSize;
    [Header("元素之间间隔")]
    public Vector2 space;
    /// <summary>
    /// Extra length that ReloadData adds to the content on each axis, beyond the space the cells
    /// themselves take.
    /// </summary>
    [Header("扩展区域")]
    public Vector2 extendZone;


    //生成该元素模版
    GameObject content;
    /// <summary>
    /// Template instantiated by CreatePrefab; ResetLoadData also sets this template's anchors to
    /// the top-left corner.
    /// </summary>
    GameObject cellTemplate;

    //所有数量
    int allCellCount = 0;
    //设置生成的元素数量
    int activityCellCount = 0;
    //当前的新索引
    int newIdx = 0;
    //当前的索引
    int curIdx = 0;
    /// <summary>
    /// 记录当前下标对应生成的cell
    /// </summary>
    Dictionary<int, GameObject> activityCellsDic = new Dictionary<int, GameObject>();
    /// <summary>
    /// 使用预制物
    /// </summary>
    List<GameObject> m_PrefabsList = new List<GameObject>();
    /// <summary>
    /// 不使用的key列表
    /// </summary>
    List<int> unuseKeyList = new List<int>();
    /// <summary>
    /// 设置ScrollView大小
    /// </summary>
    Vector2 scrollViewSize;
    ScrollRect scrollRect;
    //rect组件
    RectTransform contentRect;
    /// <summary>
    /// 起始布局位置
    /// </summary>
    GridLayoutGroup.Axis startAxis = GridLayoutGroup.Axis.Vertical;

    //每排个数
    int perCount = 1;
    //点击回调方法
    VoidDelegate clickedFunction;
    /// <summary>
    /// Called once for each pooled object right after it is instantiated and bound, before it is
    /// resized and hidden.
    /// </summary>
    VoidDelegate initFunction;

    /// <summary>
    /// Bound only when clickedFunction is null, because CreatePrefab gives the click delegate
    /// precedence.
    /// </summary>
    ToggleDelegate toggleFucntion;
    //第一个预制体需要处理的回调
    VoidDelegate setFirstCallBack;
    //更新回调
    Action<int, GameObject> callBack;

    /// <summary>
    /// False while ResetContent rebuilds the cells, so LateUpdate does not recycle a half-filled
    /// dictionary.
    /// </summary>
    bool useScrollView = false;

    /// <summary>
    /// Extra offset along the scroll axis: it lengthens the content and shifts every cell down
    /// (vertical) or right (horizontal) by this amount.
    /// </summary>
    float dis = 0;

    /// <summary>
    /// 记住初始contentrect的位置
    /// </summary>
    Vector2 remberContentAnPos;

    /// <summary>
    /// 跳转回调
    /// </summary>
    private Action<GameObject> m_DelayMoveToCallBack = null;

    /// <summary>
    /// Item index that a GoPosCallBack jump waits for; stays -1 until a jump is requested.
    /// </summary>
    private int Pos = -1;

    /// <summary>
    /// Must run before OnLoadInit, which relies on the cached content and viewport size. The
    /// content's starting anchored position is kept so ResetContent can return to it.
    /// </summary>
    protected override void OnInit()
    {
        //初始化方法
        content = GetComponent<ScrollRect>().content.gameObject;
        scrollViewSize = GetComponent<RectTransform>().rect.size;
        scrollRect = GetComponent<ScrollRect>();
        contentRect = content.GetComponent<RectTransform>();
        // Direction comes from the ScrollRect's horizontal flag: horizontal gives a horizontal
        // layout, and anything else gives a vertical one.
        startAxis = scrollRect.horizontal ? GridLayoutGroup.Axis.Horizontal : GridLayoutGroup.Axis.Vertical;
        remberContentAnPos = contentRect.anchoredPosition;

    }
    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="prefab">预制物</param>
    /// <param name="perCount">设置每行/列数量</param>
    /// <param name="clickedFunction">预制物点击事件方法</param>
    /// <param name="callBack">回调方法</param>
    /// <param name="setFirstCallBack">第一个预制物帮定方法</param>
    public void OnLoadInit(GameObject prefab, int perCount, VoidDelegate clickedFunction, Action<int, GameObject> callBack, VoidDelegate setFirstCallBack
        , VoidDelegate InitFunction, Vector2 cellSize, Vector2 space, Vector2 extendZone)
    {
        cellTemplate = prefab;
        this.perCount = perCount;
        this.clickedFunction = clickedFunction;
        this.callBack = callBack;
        this.setFirstCallBack = setFirstCallBack;
        this.initFunction = InitFunction;
        this.cellSize = cellSize;
        this.space = space;
        this.extendZone = extendZone;
        // Pool size depends on the viewport size cached in OnInit and on the sizes assigned above,
        // so they must be set first. Each call adds another set of objects to the pool.
        CreatePrefab();
    }

    /// <summary>
    /// Does the same caching as OnInit and then builds the pool with toggle binding; cellSize,
    /// space and extendZone keep their inspector values here.
    /// </summary>
    public void InitButToggle(GameObject prefab, int perCount, ToggleDelegate clickedFunction, Action<int, GameObject> callBack,
        VoidDelegate setFirstCallBack, VoidDelegate InitFunction)
    {
        //初始化方法
        content = GetComponent<ScrollRect>().content.gameObject;
        scrollViewSize = GetComponent<RectTransform>().rect.size;
        scrollRect = GetComponent<ScrollRect>();
        contentRect = content.GetComponent<RectTransform>();
        startAxis = scrollRect.horizontal ? GridLayoutGroup.Axis.Horizontal : GridLayoutGroup.Axis.Vertical;

        cellTemplate = prefab;
        this.perCount = perCount;
        this.toggleFucntion = clickedFunction;
        this.callBack = callBack;
        this.setFirstCallBack = setFirstCallBack;
        this.initFunction = InitFunction;
        remberContentAnPos = contentRect.anchoredPosition;
        CreatePrefab();
    }

    /// <summary>
    /// 重新加载ScrollRect
    /// </summary>
    public void ResetContent(int cellCount, float dis = 0)
    {
        this.dis = dis;
        // LateUpdate is paused while the anchored position is reset and the cells are rebuilt,
        // then resumed once the map is full again.
        useScrollView = false;
        allCellCount = cellCount;
        // 位置归位
        contentRect.anchoredPosition = remberContentAnPos;
        ReloadData();
        useScrollView = true;
    }

    /// <summary>
    /// 刷新, 但不切换页面
    /// </summary>
    /// <param name="cellCount"></param>
    /// <param name="dis"></param>
    public void ResetContentAndGoOldPos(int cellCount, float dis = 0)
    {
        // newIdx is read before ResetContent because ReloadData sets it back to 0; the list is
        // then scrolled back to roughly that item.
        int pos = newIdx;
        this.ResetContent(cellCount, dis);
        this.MoveToPos(pos);
    }

    /// <summary>
    /// 通过下标获取对应的物体
    /// </summary>
    /// <param name="idx"></param>
    /// <returns></returns>
    GameObject GetCell(int idx)
    {
        // Returns the pooled object currently bound to idx, or null when that index is outside the
        // active window.
        if (activityCellsDic.ContainsKey(idx))
        {
            return activityCellsDic[idx];
        }
        return null;
    }

    void ReloadData()
    {
        // Indices and the index-to-object map start empty; ResetLoadData refills the map from
        // index 0.
        curIdx = 0;
        newIdx = 0;
        activityCellsDic.Clear();
        activityCellCount = 0;

        if (startAxis == GridLayoutGroup.Axis.Vertical)
        {
            //设置content大小 用返回去的item
            content.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, scrollViewSize.x + extendZone.x);
            // Content height covers every row plus dis and extendZone.y: 20 items, perCount 2 and
            // a step of 110 give 10 rows, so 1100 + dis + extendZone.y.
            content.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, (cellSize.y + space.y) *
                                                                                                         Mathf.CeilToInt((float)allCellCount / (float)perCount) + dis + extendZone.y);

            // When the items would overflow the viewport, the active count is the rows that fit
            // plus two, times perCount. For example, viewport 500 and step 110 give (int)(4.54 +
            // 2) = 6 rows, or 12 cells for perCount 2. Otherwise every item is active.
            activityCellCount = (cellSize.y + space.y) * allCellCount > scrollViewSize.y ? (int)(scrollViewSize.y / (cellSize.y + space.y) + 2) * perCount : allCellCount;
        }
        else
        {
            //设置content大小 用返回去的item
            content.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, (cellSize.x + space.x) * Mathf.CeilToInt((float)allCellCount / (float)perCount) + dis + extendZone.x);
            content.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, scrollViewSize.y + extendZone.y);
            // Same rule along x for horizontal scrolling, using the viewport width and cellSize.x
            // plus space.x.
            activityCellCount = (cellSize.x + space.x) * allCellCount > scrollViewSize.x ? (int)(scrollViewSize.x / (cellSize.x + space.x) + 2) * perCount : allCellCount;
        }
        
        //判断活动对象数量是否小于总数量
        if (activityCellCount > allCellCount)
        {
            // Caps the count for short lists, so ResetLoadData never binds indices past the last
            // item.
            activityCellCount = allCellCount;
        }
        ResetLoadData();
    }

    /// <summary>
    /// 创建预制物
    /// </summary>
    void CreatePrefab()
    {
        int prefabCount = 0;
        if (startAxis == GridLayoutGroup.Axis.Vertical)
        {
            // Pool holds the rows that can be partly visible plus two, times perCount:
            // CeilToInt(500 / 110) = 5, so 7 rows and 14 objects for perCount 2. The active count
            // truncates where this rounds up, so for the same sizes the pool is at least as large
            // as activityCellCount.
            prefabCount = perCount * (Mathf.CeilToInt(scrollViewSize.y / (cellSize.y + space.y)) + 2);
        }
        else
        {
            prefabCount = perCount * (Mathf.CeilToInt(scrollViewSize.x / (cellSize.x + space.x)) + 2);
        }

        for (int i = 0; i < prefabCount; ++i)
        {
            GameObject obj = GameObject.Instantiate(cellTemplate);
            obj.transform.SetParent(content.transform, false);

            //如果点击类型不为空
            if (clickedFunction != null)
            {
                // The click delegate takes precedence; the toggle delegate is bound only when no
                // click delegate was given.
                EventTriggerListener.BindClicked(obj, clickedFunction);
            }
            else if (toggleFucntion != null)
            {
                EventTriggerListener.BindToggle(obj, null, toggleFucntion);
            }

            if (initFunction != null)
            {
                initFunction(obj);
            }

            //对预制物初始化
            RectTransform objRect = obj.GetComponent<RectTransform>();
            // Anchors at the content's top-left corner, so the anchoredPosition values set later
            // are offsets from that corner: x grows to the right and y goes negative downwards.
            objRect.anchorMax = objRect.anchorMin = new Vector2(0, 1);
            objRect.sizeDelta = cellSize;
            // Objects start hidden; ResetLoadData activates only as many as are needed.
            obj.SetActive(false);

            //添加到预制物集合中
            m_PrefabsList.Add(obj);
        }
    }

    /// <summary>
    /// 重新加载数据
    /// </summary>
    void ResetLoadData()
    {
        // Every pooled object is hidden first, so objects beyond the new active count stay
        // invisible.
        for (int i = 0; i < m_PrefabsList.Count; ++i)
        {
            m_PrefabsList[i].SetActive(false);
        }

        // Keys are filled in order 0, 1, 2 and so on, and each key takes the pool object with the
        // same index, so the pool must hold at least activityCellCount objects.
        while (activityCellsDic.Count < activityCellCount)
        {
            int key = activityCellsDic.Count;

            GameObject obj = m_PrefabsList[key];
            RectTransform tempRect = cellTemplate.GetComponent<RectTransform>();
            tempRect.anchorMax = tempRect.anchorMin = new Vector2(0, 1);

            //对活动对象进行赋值
            if (startAxis == GridLayoutGroup.Axis.Vertical)
            {
                // Column is key % perCount. The row comes from CeilToInt of the negated quotient,
                // which equals minus the floored row. Key 5 with perCount 2 gives -2.5, ceiling
                // -2, so column 1 and y = -2 × step - dis.
                obj.GetComponent<RectTransform>().anchoredPosition = new Vector3(key % perCount * (cellSize.x + space.x),
                    Mathf.CeilToInt(-key / (float)perCount) * (cellSize.y + space.y) - dis);
            }
            else
            {
                // Horizontal layout swaps the roles: column is the floored quotient shifted right
                // by dis, and the row comes from (-key) % perCount, which is zero or negative. Key
                // 5 with perCount 2 gives x = 2 × step + dis and y = -1 × step.
                obj.GetComponent<RectTransform>().anchoredPosition = new Vector3(Mathf.FloorToInt(key / (float)perCount) * (cellSize.x + space.x) + dis,
                    -key % perCount * (cellSize.y + space.y));
            }

            obj.SetActive(true);
            //添加到key映射数组中
            activityCellsDic.Add(key, obj);

            //如果回调数量不为空则调用回调方法
            if (callBack != null)
            {
                // The caller fills the cell for this item index; the object may have shown a
                // different index before.
                callBack(key, obj);
            }

            // setFirstCallBack gets the object bound to index 0 only during a full reload, not
            // when index 0 is later recycled back into view.
            if (key == 0)
            {
                if (setFirstCallBack != null)
                {
                    setFirstCallBack(obj);
                }
            }
        }
    }

    public void LateUpdate()
    {
        if (!useScrollView)
        {
            return;
        }
        //跳转目标已生成，执行跳转回调
        if (m_DelayMoveToCallBack != null && activityCellsDic.ContainsKey(Pos))
        {
            // A pending GoPosCallBack target fires once its index is among the active cells, then
            // is cleared so it runs only once.
            m_DelayMoveToCallBack(activityCellsDic[Pos]);
            m_DelayMoveToCallBack = null;
        }


        // Recycling waits until the map holds the full active set, which ResetLoadData provides
        // after a reload.
        if (activityCellsDic.Count == activityCellCount)
        {
            //判断是什么样的布局方式来生成Item位置
            if (startAxis == GridLayoutGroup.Axis.Vertical)
            {
                // First visible row from the content offset, truncated toward zero, times
                // perCount: y 350 with step 110 gives row 3, index 6 for perCount 2. Offsets
                // between -110 and 0 also give 0.
                newIdx = ((int)(contentRect.anchoredPosition.y / (cellSize.y + space.y))) * perCount;
            }
            else
            {
                // Horizontal content moves to negative x as it scrolls, so the offset is negated.
                newIdx = ((int)(-contentRect.anchoredPosition.x / (cellSize.x + space.x))) * perCount;
            }
            //判断是否不相等
            if (newIdx == curIdx)
            {
                return;
            }
            //容错判断
            if (newIdx < 0)
            {
                // Overscroll past the start clamps to 0; if the window is already at 0, nothing
                // changes.
                if (curIdx == 0)
                {
                    return;
                }
                newIdx = 0;
            }
            else if (newIdx > allCellCount - activityCellCount)
            {
                // Upper bound keeps the window inside the list: 20 items with 12 active allow a
                // first index of at most 8.
                if (curIdx == allCellCount - activityCellCount)
                {
                    return;
                }
                newIdx = allCellCount - activityCellCount;
            }
            curIdx = newIdx;

            //把不在索引里的给还回去
            foreach (var key in activityCellsDic.Keys)
            {
                // Keys outside [newIdx, newIdx + activityCellCount) are queued for reuse. The map
                // holds exactly activityCellCount keys here, so the keys queued in this pass match
                // the gaps filled below.
                if (key < newIdx || key >= newIdx + activityCellCount)
                {
                    // Prevents the same key from being queued twice across frames.
                    if (!unuseKeyList.Contains(key))
                        unuseKeyList.Add(key);
                }
            }

            //给需要的索引补充
            for (var i = 0; i < activityCellCount; ++i)
            {
                // Indices already showing keep their object and are not bound again.
                var keyIdx = newIdx + i;
                if (activityCellsDic.ContainsKey(keyIdx))
                {
                    continue;
                }

                //取完之后重复赋值不同的索引键即可 
                GameObject objUsed = activityCellsDic[unuseKeyList[0]];

                // The object changes key in place: the oldest queued key is dropped and the object
                // is stored under the new index. It is then repositioned with the same formulas as
                // ResetLoadData.
                activityCellsDic.Remove(unuseKeyList[0]);

                activityCellsDic.Add(keyIdx, objUsed);

                unuseKeyList.RemoveAt(0);

                //设置对应的坐标
                if (startAxis == GridLayoutGroup.Axis.Vertical)
                {
                    objUsed.GetComponent<RectTransform>().anchoredPosition = new Vector3(keyIdx % perCount * (cellSize.x + space.x), Mathf.CeilToInt(-keyIdx / (float)perCount) * (cellSize.y + space.y) - dis);
                }
                else
                {
                    objUsed.GetComponent<RectTransform>().anchoredPosition = new Vector3(Mathf.FloorToInt(keyIdx / (float)perCount) * (cellSize.x + space.x) + dis, -keyIdx % perCount * (cellSize.y + space.y));
                }

                if (callBack != null)
                {
                    callBack(keyIdx, objUsed);
                }
            }
        }
    }

    /// <summary>
    /// 重检测状态
    /// </summary>
    public void ReCheckStatus()
    {
        //给需要的索引补充
        for (var i = 0; i < activityCellCount; ++i)
        {
            // Fills gaps in the window that starts at curIdx without recomputing it from the
            // scroll offset, taking objects from keys already queued in unuseKeyList. If every
            // index in the window is present, nothing happens.
            var keyIdx = curIdx + i;
            if (activityCellsDic.ContainsKey(keyIdx))
            {
                continue;
            }

            //取完之后重复赋值不同的索引键即可 
            GameObject objUsed = activityCellsDic[unuseKeyList[0]];

            activityCellsDic.Remove(unuseKeyList[0]);

            activityCellsDic.Add(keyIdx, objUsed);

            unuseKeyList.RemoveAt(0);

            //设置对应的坐标
            if (startAxis == GridLayoutGroup.Axis.Vertical)
            {
                objUsed.GetComponent<RectTransform>().anchoredPosition = new Vector3(keyIdx % perCount * (cellSize.x + space.x), Mathf.CeilToInt(-keyIdx / (float)perCount) * (cellSize.y + space.y) - dis);
            }
            else
            {
                objUsed.GetComponent<RectTransform>().anchoredPosition = new Vector3(Mathf.FloorToInt(keyIdx / (float)perCount) * (cellSize.x + space.x) + dis, -keyIdx % perCount * (cellSize.y + space.y));
            }
            if (callBack != null)
            {
                callBack(keyIdx, objUsed);
            }
        }
    }

    /// <summary>
    /// 跳转到某个位置
    /// </summary>
    /// <param name="pos"></param>
    public void MoveToPos(int pos)
    {
        // Only the content position changes here; LateUpdate rebinds the cells afterwards. Row (or
        // column) of the target: pos 15 with perCount 2 gives 7.
        int offX = Mathf.FloorToInt((float)pos / (float)perCount);
        int maxItemNum = Mathf.CeilToInt((float)allCellCount / perCount);
        
        if (startAxis == GridLayoutGroup.Axis.Vertical)
        {
            // maxItemNum becomes the total rows minus the rows that fit completely, with a minimum
            // of 1. Ten rows and a 500 viewport with step 110 leave 10 - 4 = 6.
            maxItemNum -= Mathf.FloorToInt(scrollViewSize.y / (cellSize.y + space.y));
            if (maxItemNum <= 0) maxItemNum = 1;
            if (offX >= maxItemNum)
            {
                // Targets at or past that row scroll to the end, content height minus viewport
                // height, so the last row sits at the bottom. Pos 15 lands here, while pos 9 (row
                // 4) scrolls to 4 × 110 = 440.
                contentRect.anchoredPosition = new Vector2(remberContentAnPos.x, contentRect.sizeDelta.y - scrollViewSize.y);
            }
            else
            {
                contentRect.anchoredPosition = new Vector2(remberContentAnPos.x, offX * (cellSize.y + space.y));
            }
        }
        else
        {
            maxItemNum -= Mathf.FloorToInt(scrollViewSize.x / (cellSize.x + space.x));
            if (maxItemNum <= 0) maxItemNum = 1;
            if (offX >= maxItemNum)
            {
                // Horizontal end is negative, viewport width minus content width; otherwise the
                // content moves left one step per column.
                contentRect.anchoredPosition = new Vector2(scrollViewSize.x - contentRect.sizeDelta.x, remberContentAnPos.y);
            }
            else
            {
                contentRect.anchoredPosition = new Vector2(-offX * (cellSize.x + space.x), remberContentAnPos.y);
            }
        }
    }

    public void PosCallBackButWithoutMove(int pos, System.Action<GameObject> callback)
    {
        // Calls back at once only if pos is active now; otherwise, including when the callback is
        // null, it just logs.
        if (activityCellsDic.ContainsKey(pos) && callback != null)
        {
            callback(activityCellsDic[pos]);
        }
        else
        {
            Logger.Log("Don't have pos:" + pos);
        }
    }

    public void GoPosCallBack(int pos, System.Action<GameObject> callback)
    {
        MoveToPos(pos);
        // The target is recorded after the jump, and LateUpdate calls the callback once recycling
        // has bound pos, which can be a later frame. A new call replaces any pending one.
        Pos = pos;
        m_DelayMoveToCallBack = callback;
    }

}
