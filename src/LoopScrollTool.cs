/*
 * Recycles a fixed pool of row views over a longer virtual list. Init sizes the content for every
 * row and sets the scroll limits, and SetShowRecordPart lays out the pooled rows from a start
 * index. Update, polled by its owner, compares the content offset with the position of the first
 * row shown. Once the offset passes a row height, SetRecordFromTo moves the row at one end of the
 * linked list past the other end. It then refreshes that row with its new index through onRefresh
 * and rotates the list to match.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

namespace IxroLia
{
    public class LoopScrollTool
    {
        public const int SCROLL_DOWN2UP = 1;//方式：下至上
        public const int SCROLL_UP2DOWN = -1;//方式：上至下
        /// <summary>
        /// Extra distance beyond one row height needed before recycling starts.
        /// </summary>
        const float COMPARE_VALUE = 0.5f;
        /// <summary>
        /// Scroll changes smaller than this since the last recycle are ignored.
        /// </summary>
        const float MISTAKE_VALUE = 0.1f;


        public LinkedList<IScrollRecord> records;//载体列表
        public int count;//最大量
        public RectTransform content;//通常为folder
        public float prefabHeight;
        public float spacing;
        public int forward;//滚动方式
        public float maxPosY;
        public float minPosY;
        /// <summary>
        /// Subtracted from the offset in Update, which shifts the point where recycling starts.
        /// </summary>
        public int offY;//内保量，用于弥补超过上线时的处理
        public Action<IScrollRecord, int> onRefresh;//刷新时回掉

        /// <summary>
        /// Scroll distance at which the first shown row starts; it grows by one row step on each
        /// forward move.
        /// </summary>
        float lastAnchoredPosY;
        float currAnchoredPosY;
        /// <summary>
        /// Offset recorded at the last recycle, used to skip tiny movements.
        /// </summary>
        float validAnchoredPosY;

        public LoopScrollTool()
        {
        }


        public void Init(LinkedList<IScrollRecord> records, int allCount, RectTransform content, float prefabHeight, float spacing, int forward = SCROLL_UP2DOWN)
        {
            this.records = records;
            this.count = allCount;
            this.content = content;
            this.prefabHeight = prefabHeight;
            this.spacing = spacing;
            this.forward = forward;

            // Example: 10 rows of height 100 with spacing 10 give 1000 + 90 = 1090. Top-to-bottom
            // then allows y from 0 to 1090, and bottom-to-top from -1090 to 0.
            float height = allCount * prefabHeight + (allCount - 1) * spacing;
            if (forward == SCROLL_DOWN2UP)
            {
                minPosY = -1 * height;
                maxPosY = 0;
            }
            else if (forward == SCROLL_UP2DOWN)
            {
                minPosY = 0;
                maxPosY = height;
            }
            content.sizeDelta = new Vector2(content.sizeDelta.x, height);
        }

        /// <summary>
        /// 按总记录数之倍数分页
        /// </summary>
        /// <param name="defaultPart">默认第几页 - 0</param>
        /// <param name="changeContentPos">changeContentPos</param>
        public void SetShowRecordPart(int defaultPart = 0, bool changeContentPos = true)
        {
            if (changeContentPos)
            {
                // Scrolls so that row defaultPart is at the start: height 100, spacing 10, part 3
                // in top-to-bottom mode gives y = 110 * 3 * -1 * -1 = 330.
                float num = (prefabHeight + spacing) * defaultPart * forward * -1;
                content.anchoredPosition = new Vector2(content.anchoredPosition.x, num);
            }
            lastAnchoredPosY = (prefabHeight + spacing) * defaultPart;
            var node = records.First;
            for (int i = 0; i < records.Count; i++)
            {
                // Pooled rows past the last index are still positioned but hidden.
                if (defaultPart + i < count)
                {
                    UITool.SetGoActive(true, node.Value.RectTransform.gameObject);
                    // onRefresh is called with no null check here, so it must be set before this
                    // method runs.
                    onRefresh(node.Value, defaultPart + i);
                    if (changeContentPos)
                        node.Value.RectTransform.anchoredPosition = new Vector2(0, lastAnchoredPosY * forward + (prefabHeight + spacing) * i * forward);
                }
                else
                {
                    if (changeContentPos)
                        node.Value.RectTransform.anchoredPosition = new Vector2(0, lastAnchoredPosY * forward + (prefabHeight + spacing) * i * forward);

                    UITool.SetGoActive(false, node.Value.RectTransform.gameObject);
                }

                node = node.Next;
            }
        }

        /// <summary>
        /// onbtn点击select时，滚动列表刷新,通过SetShowRecord初始化时可使用
        /// </summary>
        public void OnlyRefreshRecords(bool boo = true)
        {
            // When every row fits in the pool this falls back to a full layout from index 0;
            // otherwise each row is refreshed in place using the Index it reports.
            if (count <= records.Count)
            {
                SetShowRecordPart(0, boo);
                return;
            }
            var node = records.First;
            while (node != null)
            {
                if (node.Value.Index < count)
                {
                    onRefresh(node.Value, node.Value.Index);
                    UITool.SetGoActive(true, node.Value.RectTransform.gameObject);
                }
                else
                {
                    UITool.SetGoActive(false, node.Value.RectTransform.gameObject);
                }
                node = node.Next;
            }
        }

        public void Update()
        {
            // No recycling happens when records is unset or count is below the pool size.
            if (records == null || count < records.Count)
                return;

            float y = content.anchoredPosition.y;
            // Clamping and then taking the absolute value turns either scroll direction into a
            // positive distance from the list start.
            y = Mathf.Clamp(y, minPosY, maxPosY);
            currAnchoredPosY = Mathf.Abs(y);

            if (Mathf.Abs(currAnchoredPosY - validAnchoredPosY) < MISTAKE_VALUE)
                return;

            // Example: height 100, spacing 10, lastAnchoredPosY 0 and offY 0, scrolled to 250. The
            // offset is 250, 250 - 100 > 0.5, so floor(250 / 100) = 2 forward moves follow,
            // leaving lastAnchoredPosY at 220.
            float subNum = currAnchoredPosY - lastAnchoredPosY - offY;
            int result = 0, moveCount = 0;
            if (TryMove(subNum, out result, out moveCount))
            {
                for (int i = 0; i < moveCount; i++)
                {
                    SetRecordFromTo(result);
                }
            }
        }

        bool TryMove(float offset, out int result, out int moveCount)
        {
            // A forward move needs more than one row height plus 0.5. A backward move starts once
            // the offset is below -0.5; for example, -30 gives floor(130 / 100) = 1 move.
            if (offset - prefabHeight > COMPARE_VALUE)
            {
                result = SCROLL_DOWN2UP;
                moveCount = Mathf.FloorToInt(offset / prefabHeight);
                return true;
            }
            else if (offset < -COMPARE_VALUE)
            {
                result = SCROLL_UP2DOWN;
                moveCount = Mathf.FloorToInt((prefabHeight - offset) / prefabHeight);
                return true;
            }


            result = 0;
            moveCount = 0;
            return false;
        }

        void SetRecordFromTo(int moveForward)
        {
            IScrollRecord record1 = null;
            IScrollRecord record2 = null;
            GetRecordsByForward(moveForward, out record1, out record2);

            // The moved row would take index record1.Index + moveForward, which must be within 0
            // to count - 1, so the list stops at its ends.
            if (!CheckRecordIndex(record1.Index + moveForward))
                return;

            Vector2 anchPos = record1.RectTransform.anchoredPosition;
            // The recycled row goes one step past record1: record1 at y -330, moving forward in
            // top-to-bottom mode, puts it at -330 + 110 * 1 * -1 = -440.
            anchPos.y += (prefabHeight + spacing) * moveForward * forward;
            record2.RectTransform.anchoredPosition = anchPos;

            // The sibling index keeps the transform order the same as the visual order.
            int siblingIndex = (moveForward > 0 ? records.Count - 1 : 0);
            record2.RectTransform.SetSiblingIndex(siblingIndex);
            if (onRefresh != null)
            {
                onRefresh(record2, record1.Index + moveForward);
                UITool.SetGoActive(true, record2.RectTransform.gameObject);
            }

            MoveLinkPos(moveForward);

            // Each move advances lastAnchoredPosY by one row step. The recorded offset makes
            // Update ignore the content until it moves by 0.1 or more.
            lastAnchoredPosY += (prefabHeight + spacing) * moveForward;
            validAnchoredPosY = currAnchoredPosY;
        }

        void GetRecordsByForward(int moveForward, out IScrollRecord record1, out IScrollRecord record2)
        {
            // In both modes, moveForward 1 picks the first record to move after the last one, and
            // -1 picks the last record to move before the first.
            if (forward == SCROLL_UP2DOWN)
            {
                record1 = records.First.Value;
                record2 = records.Last.Value;
                if (moveForward == SCROLL_DOWN2UP)
                {
                    record1 = records.Last.Value;
                    record2 = records.First.Value;
                }
            }
            else
            {
                record1 = records.Last.Value;
                record2 = records.First.Value;
                if (moveForward == SCROLL_UP2DOWN)
                {
                    record1 = records.First.Value;
                    record2 = records.Last.Value;
                } 
            }
        }

        bool CheckRecordIndex(int index)
        {
            if (index < 0 || index >= count)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 移动后line节点重新调整index顺序
        /// </summary>
        void MoveLinkPos(int forward)
        {
            // Rotates the list in the same direction as the recycled view: forward moves the head
            // to the tail, backward the tail to the head.
            if (forward > 0)
            {
                IScrollRecord tmpLink = records.First.Value;
                records.RemoveFirst();
                records.AddLast(tmpLink);
            }
            else
            {
                IScrollRecord tmpLink = records.Last.Value;
                records.RemoveLast();
                records.AddFirst(tmpLink);
            }
        }

    }
}
