/*
 * Switches two feature entries between locked and unlocked views by comparing the current level
 * with each entry's open level. OnInit caches the objects, so it must run before UpdatePanel.
 */
using IxroLia.UIComponent;
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
    public class WayToDelDifficute : GameUIComponent
    {
        private GameObject m_DecorationLock;
        private GameObject m_DecorationUnLock;
        private Image m_Step;
        private GameObject m_UnionLock;
        private GameObject m_UnionUnLock;
        private GameObject m_UnionUnJoin;
        protected override void OnInit()
        {
            base.OnInit();
            m_DecorationLock = GetGameObjectByPath("Decoration/Lock");
            m_DecorationUnLock = GetGameObjectByPath("Decoration/UnLock");
            m_Step = GetUIComponentByPath<Image>("Decoration/UnLock/bg/itemPic01");
            m_UnionLock = GetGameObjectByPath("Union/Lock");
            m_UnionUnLock = GetGameObjectByPath("Union/UnLock");
            m_UnionUnJoin = GetGameObjectByPath("Union/UnLock/UnJoin");
        }

        public void UpdatePanel()
        {
            int level = LevelManager.Instance.CurLevel;
            // A level equal to the threshold counts as unlocked. Each pair is always set to
            // opposite states, so only one of the two views shows.
            if (level < PackagedParam.RENT_OPEN_LEVEL())
            {
                m_DecorationLock.SetActive(true);
                m_DecorationUnLock.SetActive(false);
            }
            else
            {
                m_DecorationLock.SetActive(false);
                m_DecorationUnLock.SetActive(true);
            }

            // The second entry is checked on its own threshold, independent of the first.
            if (level < PackagedParam.UNION_OPEN_LEVEL())
            {
                m_UnionLock.SetActive(true);
                m_UnionUnLock.SetActive(false);
            }
            else
            {
                m_UnionLock.SetActive(false);
                m_UnionUnLock.SetActive(true);
            }
        }
    }
}
