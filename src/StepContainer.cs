/*
 * Holds a fixed set of StepItem slots found under "prop/item1", "prop/item2" and so on, and fills
 * them from parallel arrays of item ids and counts.
 */
using System.Collections.Generic;
using IxroLia.UIComponent;
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
    public class StepContainer : GameUIComponent
    {
        private List<StepItem> m_ItemList;

        protected override void OnInit()
        {
            base.OnInit();
            m_ItemList = new List<StepItem>();
        }

        /// <summary>
        /// Must run after OnInit and before OnUpdateContainer. Every slot from 1 to itemCount must
        /// exist, or Find returns null and reading its gameObject throws.
        /// </summary>
        public void InitItem(int itemCount)
        {
            for (var i = 0; i < itemCount; i++)
            {
                m_ItemList.Add(Make<StepItem>(gameObject.transform.Find("prop/item" + (i + 1)).gameObject));
            }
        }
        
        public void OnHideContainer()
        {
            gameObject.SetActive(false);
        }


        public void OnUpdateContainer(int[] itemId, int[] itemNum)
        {
            gameObject.SetActive(true);

            // The container is shown even when the arrays are empty or mismatched. A zero id
            // leaves that slot as it was, and itemId must not be longer than the number of slots
            // made by InitItem.
            if (itemId.Length == 0)
            {
                return;
            }

            if (itemId.Length != itemNum.Length)
            {
                Logger.LogError("Excel is Error:itemId 长度:"+itemId.Length+",itemNum 长度:"+itemNum.Length);
                return;
            }

            for (var i = 0; i < itemId.Length; i++)
            {
                if (itemId[i] == 0)
                {
                    continue;
                }
                m_ItemList[i].UpdateItem((EItemType)itemId[i], itemNum[i]);
            }
        }

    }
}
