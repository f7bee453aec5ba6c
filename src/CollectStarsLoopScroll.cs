/*
 * Virtualizes a vertical list with a small pool of item views that are re-bound as the content
 * scrolls. Init stores the pool, row count, row height, spacing, viewport height and layout
 * direction, then sizes the content. SetShowRecordPart jumps to a row and binds every pooled view.
 * Update runs each frame: once the content has moved more than 10 units, it takes one view from
 * the edge that has left a padded viewport and moves it to the opposite edge. The linked list is
 * rotated on each recycle to stay in on-screen order, and onRefresh is where data gets bound to a
 * view.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using IxroLia;

namespace IxroLia
{
    public class CollectStarsLoopScroll
    {
        /// <summary>
        /// Pooled item views in on-screen order from first to last; MoveLinkPos rotates the list as
        /// views are recycled, so First and Last stay the two edge views.
        /// </summary>
        public LinkedList<ICollectStarScrollItem> records;

        /// <summary>
        /// These values serve both as the layout direction held in forward and as the move
        /// direction in Update: 1 when the content's y grew, -1 when it shrank.
        /// </summary>
        public const int SCROLL_DOWN2UP = 1;
        public const int SCROLL_UP2DOWN = -1;
        
        //scrollItem数量
        public int count;
        /// <summary>
        /// RectTransform whose height and anchored y this class sets.
        /// </summary>
        public RectTransform content;
        public float prefabHeight;
        public float spacing;

        //-1：从上往下排 1：从下往上排
        public int forward;
        /// <summary>
        /// Limits derived from the content height by ResetContentSize and RefreshItems; a forward
        /// value other than 1 or -1 leaves them unchanged.
        /// </summary>
        public float maxPosY;
        public float minPosY;
        /// <summary>
        /// Used to clamp the jump target in SetShowRecordPart and to size the bounds that decide
        /// when a view is off screen.
        /// </summary>
        private float viewHeight;
        protected const float COMPARE_VALUE = 0.5f;
        protected const float MISTAKE_VALUE = 0.01f;

        public Action<ICollectStarScrollItem,int> onRefresh;
        /// <summary>
        /// Content y as left by the last jump or recycle; Update measures movement against it.
        /// </summary>
        protected float lastAnchoredPosY;
        protected float currAnchoredPosY;

        /// <summary>
        /// Must run before SetShowRecordPart or RefreshItems, which use content and records without
        /// null checks.
        /// </summary>
        public void Init(LinkedList<ICollectStarScrollItem> records, int allCount, RectTransform content, float prefabHeight, float spacing, float viewHeight, int forward)
        {
            this.records = records;
            this.count = allCount;
            this.content = content;
            this.prefabHeight = prefabHeight;
            this.spacing = spacing;
            this.forward = forward;
            this.viewHeight = viewHeight;
            ResetContentSize();
        }

        public void ResetContentSize()
        {
            // Example: 10 rows of 140 with spacing 0 give 1400; spacing adds count - 1 gaps, none
            // after the last row.
            float height = count * prefabHeight + (count - 1) * spacing;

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
        /// defaultPart is a 0-based row index to bring to the top of the viewport.
        /// </summary>
        public void SetShowRecordPart(int defaultPart = 0)
        {
            ResetContentSize();
            float moveOffset = (prefabHeight + spacing) * defaultPart;
            // If less than one viewport of content would remain below the target, the offset is
            // clamped to the end. Example with forward -1, 10 rows of 140, viewport 1000 and row
            // 5: offset 700 leaves 700 < 1000, so it becomes (1400 - 1000) × -1 × -1 = 400.
            if (content.sizeDelta.y - moveOffset < viewHeight)
            {
                moveOffset = (content.sizeDelta.y - viewHeight) * forward * -1;
            }
            content.anchoredPosition = new Vector2(content.anchoredPosition.x, moveOffset);
            lastAnchoredPosY = Mathf.Abs(moveOffset);
            // The first row visible at the clamped offset: in the example, 400 / 140 truncates to
            // row 2, whose view is placed at y = 140 × 2 × -1 = -280.
            defaultPart = (int)(lastAnchoredPosY / (prefabHeight + spacing));
            float startPosY = (prefabHeight + spacing) * (defaultPart) * forward;
            LinkedListNode<ICollectStarScrollItem> linkedNode = records.First;
            // Pooled view i gets row defaultPart + i and the next stacked slot; views past the
            // last row are hidden but still positioned.
            for (int i = 0; i < records.Count; i++)
            {
                if (defaultPart + i < count)
                {
                    UITool.SetGoActive(true, linkedNode.Value.RectTransform.gameObject);
                    Refresh(linkedNode.Value, defaultPart + i);
                    linkedNode.Value.RectTransform.anchoredPosition = new Vector2(linkedNode.Value.RectTransform.anchoredPosition.x, startPosY + (prefabHeight + spacing) * i * forward);
                }
                else
                {
                    UITool.SetGoActive(false, linkedNode.Value.RectTransform.gameObject);
                    linkedNode.Value.RectTransform.anchoredPosition = new Vector2(linkedNode.Value.RectTransform.anchoredPosition.x, startPosY + (prefabHeight + spacing) * i * forward);
                }
                linkedNode = linkedNode.Next;  
            }
        }

        public void Update()
        {
            // When there are fewer rows than pooled views, each row already has a view, so nothing
            // is recycled.
            if (records == null || count < records.Count)
            {
                return;
            }

            var curPosY = content.anchoredPosition.y;
            currAnchoredPosY = Mathf.Abs(curPosY);
            // A positive offset means the content's y grew. Moves of 10 units or less do nothing,
            // and since SetRecordFromTo resets the baseline, a single call recycles at most one
            // view.
            float offset = curPosY - lastAnchoredPosY;
            if (offset > 10)
            {
                if (IsOut(SCROLL_DOWN2UP))
                {
                    SetRecordFromTo(SCROLL_DOWN2UP);
                }
            }
            else if (offset < -10)
            {
                if (IsOut(SCROLL_UP2DOWN))
                {
                    SetRecordFromTo(SCROLL_UP2DOWN);
                }
            }
        }
        
        /// <summary>
        /// True when the next row in this direction exists and the view that would be recycled lies
        /// wholly outside the padded viewport.
        /// </summary>
        private bool IsOut(int moveForward)
        {
            ICollectStarScrollItem record1 = null, record2 = null;
            GetRecordsByForward(moveForward, out record1, out record2);
            if (!CheckRecordIndex(record1.Index + moveForward))
                return false;

            var bounds = GetInBounds();
            if (moveForward == SCROLL_DOWN2UP)
            {
                // Moving up: record2's bottom edge (its y minus its height) is above the bounds'
                // top. Moving down: record2's top is below the bounds' bottom.
                return bounds.max.y < record2.RectTransform.anchoredPosition.y - record2.RealHeight;
            }
            else
            {
                return bounds.min.y > record2.RectTransform.anchoredPosition.y;
            }

        }

        private Bounds GetInBounds()
        {
            // Bounds in content coordinates, where rows run toward negative y. The center sits
            // half a viewport below -content y, and the height adds 300 on each side. Example:
            // content y 700 and viewport 1000 give center -1200, top -400 and bottom -2000.
            Bounds inBounds = new Bounds(new Vector3(0, -(content.anchoredPosition.y + viewHeight / 2), 0), new Vector3(0, viewHeight + 600, 0));
            return inBounds;
        }

        protected void SetRecordFromTo(int moveForward)
        {
            ICollectStarScrollItem record1 = null, record2 = null;
            GetRecordsByForward(moveForward, out record1, out record2);
            if (!CheckRecordIndex(record1.Index + moveForward))
                return;

            // The recycled view gets sibling index records.Count - 1 when it becomes the last node
            // and 0 when it becomes the first.
            int siblingIndex = moveForward > 0 ? records.Count - 1 : 0;
            record2.RectTransform.SetSiblingIndex(siblingIndex);
            // Binding happens before positioning, so a height the callback assigns is used when
            // the view is placed above record1. The panel uses this to enlarge the open row.
            Refresh(record2, record1.Index + moveForward);
            UITool.SetGoActive(true, record2.RectTransform.gameObject);
            // Rotates the list so its order matches the new screen order.
            MoveLinkPos(moveForward);

            // With layout forward -1 and a move of 1, the view goes one record1 height plus
            // spacing below record1. With a move of -1, it goes its own height plus spacing above
            // record1, so its bottom meets record1's top.
            if (moveForward == SCROLL_DOWN2UP)
            {
                var pos = record1.RectTransform.anchoredPosition;
                pos.y += (record1.RealHeight + spacing) * moveForward * forward;
                record2.RectTransform.anchoredPosition = pos;
                lastAnchoredPosY += (record1.RealHeight + spacing) * moveForward;
            }
            else
            {
                var pos = record1.RectTransform.anchoredPosition;
                pos.y += (record2.RealHeight + spacing) * moveForward * forward;
                record2.RectTransform.anchoredPosition = pos;
                lastAnchoredPosY += (record2.RealHeight + spacing) * moveForward;
            }
            // Resyncs the baseline to the actual content y, so the next Update measures from here.
            lastAnchoredPosY = content.anchoredPosition.y;
        }

        /// <summary>
        /// With no subscriber, views are moved but never bound.
        /// </summary>
        protected void Refresh(ICollectStarScrollItem recode, int index)
        {
            if (onRefresh != null)
            {
                onRefresh(recode, index);
            }
        }

        //获取到参考位置向后往前移动一个条目的那两条对象
        protected void GetRecordsByForward(int moveForward, out ICollectStarScrollItem record1, out ICollectStarScrollItem record2)
        {
            // record1 is the edge view that the new row is placed next to, and record2 is the
            // opposite-edge view that gets recycled. With layout -1, a move of 1 takes Last as
            // reference and First to recycle, and a move of -1 does the reverse; layout 1 mirrors
            // this.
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

        //查看指定条目是否在可滑动范围内
        protected bool CheckRecordIndex(int index)
        {
            return index >= 0 && index < count;
        }

        /// <summary>
        /// The parameter is the move direction, not the layout field of the same name: a positive
        /// value moves the first node to the end, and any other value moves the last node to the
        /// front.
        /// </summary>
        protected void MoveLinkPos(int forward)
        {
            if (forward > 0)
            {
                var first = records.First.Value;
                records.RemoveFirst();
                records.AddLast(first);
            }
            else
            {
                var last = records.Last.Value;
                records.RemoveLast();
                records.AddFirst(last);
            }
        }


        /// <summary>
        /// Gives alterItem newHeight and every other pooled view prefabHeight, so at most one row
        /// is enlarged. It then restacks the pool downward using localPosition and resizes the
        /// content.
        /// </summary>
        public void RefreshItems(ICollectStarScrollItem alterItem,float newHeight)     //扩展项展开之后刷新所有其他项的位置
        {
            var nextItem = records.First.Value;
            foreach (var item in records)
            {
                if (item == alterItem)
                {
                    item.RealHeight = newHeight;
                }
                else
                {
                    item.RealHeight = prefabHeight;
                }
                // The first node is placed as if each row above it had prefabHeight, at y = -Index
                // × (prefabHeight + spacing); each later node sits the previous node's RealHeight
                // plus spacing below it.
                if (item != records.First.Value)
                {
                    item.RectTransform.localPosition = nextItem.RectTransform.localPosition - (nextItem.RealHeight + spacing) * Vector3.up;
                    nextItem = item;
                }
                else
                {
                    item.RectTransform.localPosition = new Vector3(item.RectTransform.localPosition.x, -nextItem.Index * (prefabHeight + spacing), item.RectTransform.localPosition.z);
                }
            }

            // Example: 10 rows of 140, spacing 0 and newHeight 360 give 9 × 140 + 360 = 1620;
            // passing prefabHeight restores the plain size.
            float height = (count - 1) * prefabHeight + (count - 1) * spacing+newHeight;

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
    }

}
