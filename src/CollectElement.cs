/*
 * Batches collect animations for one goal and starts them together once appends stop. AppendAnim
 * queues an animation and arms the state. Update waits one extra call, then computes the batch's
 * bounds, the minimum Y per column and the start side. It then lets each queued animation insert
 * its delays using this object, starts them all and clears the queue. MinYForX and the public
 * bounds are meant to be read during those InsertDelays calls.
 */
using System.Collections.Generic;
using UnityEngine;

namespace IxroLia
{
    public class CollectElement
    {
        /// <summary>
        /// An append while running resets this to 1, so a batch runs only after a full Update with
        /// no new append; e.g. append, Update (1→2), append (back to 1), Update (1→2), Update runs
        /// both.
        /// </summary>
        public int state = 0; //0nothing 1begin 2running
        public int MaxX = -1000;
        public int MaxY = -1000;
        public int MinX = 1000;
        public int MinY = 1000;
        int[] _minYForXs;
        public bool StartFromLeft;
        Cell _mostLeft;
        Cell _mostRight;
        List<CollectAnimation> collectAnimtions = new List<CollectAnimation>();
        Vector3 target;

        public void AppendAnim(CollectAnimation collectAnimtion)
        {
            state = 1;
            collectAnimtions.Add(collectAnimtion);
        }
        public void Update()
        {
            if (state == 0)
                return;
            else if (state == 1)
            {
                state = 2;
                return;
            }
            else
            {
                CountDelay();
                for (int i = 0; i < collectAnimtions.Count; i++)
                {
                    collectAnimtions[i].InsertDelays(this);
                }
                for (int i = 0; i < collectAnimtions.Count; i++)
                {
                    collectAnimtions[i].StartAnimtion();
                }

                state = 0;
                collectAnimtions.Clear();
            }
        }
        public int MinYForX(int x)
        {
            return _minYForXs[x];
        }
        void CountDelay()
        {
            MaxX = -1000;
            MaxY = -1000;
            MinX = 1000;
            MinY = 1000;
            _mostLeft = null;
            _mostRight = null;
            // Nine columns seeded with 10, so c.X must be 0 to 8 or the indexing below throws;
            // each entry ends as the smallest Y seen in that column, or 10 if none.
            _minYForXs = new int[] { 10, 10, 10, 10, 10, 10, 10, 10, 10 };
            for (int i = 0, n = collectAnimtions.Count; i < n; i++)
            {
                Cell c = collectAnimtions[i].refCell;
                if (MinX > c.X)
                {
                    MinX = c.X;
                    _mostLeft = c;
                }
                if (MaxX < c.X)
                {
                    MaxX = c.X;
                    _mostRight = c;
                }
                if (MinY > c.Y)
                {
                    MinY = c.Y;
                }
                MaxY = MaxY >= c.Y ? MaxY : c.Y;
                _minYForXs[c.X] = _minYForXs[c.X] <= c.Y ? _minYForXs[c.X] : c.Y;
            }
            // The queue is non-empty here, since state only reaches 2 after AppendAnim; the first
            // animation's target stands for the whole batch.
            target = collectAnimtions[0].target;
            Vector3 leftRow = LevelEntityManager.Instance.GetCellPos(_mostLeft);
            Vector3 rightRow = LevelEntityManager.Instance.GetCellPos(_mostRight);
            // Ties go to the left: equal distances set StartFromLeft true.
            StartFromLeft = Vector3.Distance(target, leftRow) <= Vector3.Distance(target, rightRow);
        }

        public void init()
        {
            state = 0;
            collectAnimtions.Clear();
        }

    }
}
