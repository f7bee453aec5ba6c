/*
 * Lazily created singleton that routes each collect animation to one of four CollectElement
 * batches by its goal index and drives them. Update must be called regularly for batches to start,
 * and ReSet empties every existing batch.
 */
using UnityEngine;
using DG.Tweening;

namespace IxroLia
{
    public class CollectManager
    {
        static CollectManager _clManager;
        public static CollectManager Instance
        {
            get
            {
                if (_clManager == null)
                    _clManager = new CollectManager();
                return _clManager;
            }
        }
        /// <summary>
        /// One batch per goal, created on first use; _goalIndex must be 0 to 3.
        /// </summary>
        CollectElement[] elements = new CollectElement[4];
        public void AppendAnimation(CollectAnimation ca)
        {
            int index = ca._goalIndex;
            if (elements[index] == null)
            {
                elements[index] = new CollectElement();
            }
            elements[index].AppendAnim(ca);
        }
        public void Update()
        {
            for (int i = 0; i < 4; i++)
            {
                CollectElement e = elements[i];
                if (e != null)
                    e.Update();
            }
        }

        public void ReSet()
        {
            for (int i = 0; i < 4; i++)
            {
                CollectElement e = elements[i];
                if (e != null)
                    e.init();
            }
        }
    }
}
