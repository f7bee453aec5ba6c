/*
 * Singleton that drives every registered UFO once per request. SetCanUpdate arms a pass and blocks
 * touch. Update waits until falls and item moves settle, then tries a swap for each UFO and
 * otherwise a fall. Touch comes back at once when nothing swapped, or after a timed delay that
 * also holds off falls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace IxroLia
{
    public class UfoItemManager
    {
        private static UfoItemManager m_Manager;

        private bool m_CanUpdate = false;
        private bool m_CanTouch = true;

        private List<UfoItem> m_ItemList = new List<UfoItem>();

        public static UfoItemManager Instance {
			get { 
				if (m_Manager == null) {
					m_Manager = new UfoItemManager ();
				}
				return m_Manager;
			}
		}

        public bool GetCanTouch()
        {
            return m_CanTouch;
        }

        /// <summary>
        /// Ignored while no UFOs are registered; enabling blocks touch until the pass finishes.
        /// </summary>
        public void SetCanUpdate(bool isCan)
        {
            if(m_ItemList.Count == 0)
                return;
            if(m_CanUpdate != isCan)
            {
                m_CanUpdate = isCan;
                if (m_CanUpdate)
                    m_CanTouch = false;
            }
        }

        public void AddItem(UfoItem item)
        {
            m_ItemList.Add(item);
        }

        /// <summary>
        /// Logs the item's cell coordinates when it was never added.
        /// </summary>
        public void RemoveItem(UfoItem item)
        {
            if(m_ItemList.Contains(item))
                m_ItemList.Remove(item);
            else
                Logger.LogError("Don't have item:" + item.curCell.X + "," + item.curCell.Y);
        }

        public void Reset()
        {
            m_CanUpdate = false;
            m_CanTouch = true;
            m_ItemList.Clear();

        }

        public void Update()
        {
            if(m_CanUpdate)
            {
                if (FallManager.Instance.AreThereActiveAnimations())
                    return;
                if (MoveItemManager.Instance.IsMoving())
                    return;
                bool isswap = false;
                foreach (var item in m_ItemList)
                {
                    if (item != null)
                    {
                        if(item.TrySwap())
                          isswap = true;
                        else 
                          item.TryFall();
                    }
                }
                m_CanUpdate = false;
                if (isswap)
                {
                    TaskManager.Instance.CreateTask(OnDelayTouch());
                }
                else
                      m_CanTouch = true;
            }
        }

        /// <summary>
        /// The 0.42 wait covers the 0.15 delay and 0.25 move started by UfoItem.Swap, with the fall
        /// block held meanwhile.
        /// </summary>
        IEnumerator OnDelayTouch()
        {
            FallManager.Instance.IncreaseFallBlock();
            yield return TaskManager.Instance.GetWaitForSecond(0.42f);
            m_CanTouch = true;
            FallManager.Instance.DecreaseFallBlock();
        }
	}
}
