/*
 * Shows one of six colored child effects to match a match type. Init builds the child list once,
 * in the fixed order Blue, Green, Orange, Purple, Red, Yellow. SetColorByMatchType maps each color
 * to that same index, turns that child on and turns the rest off.
 */
using System.Collections.Generic;
using UnityEngine;

namespace IxroLia
{
    public class BoxColorEffectEntity : EffectEntity
    {
        private List<GameObject> m_EffectList;

        public BoxColorEffectEntity()
        {
        }


        public override void Init()
        {
            base.Init();
            // The null guard keeps repeated Init calls on a reused entity from adding the children
            // again.
            if (null == m_EffectList)
            {
                m_EffectList = new List<GameObject>();
                m_EffectList.Add(transform.Find("Blue").gameObject);
                m_EffectList.Add(transform.Find("Green").gameObject);
                m_EffectList.Add(transform.Find("Orange").gameObject);
                m_EffectList.Add(transform.Find("Purple").gameObject);
                m_EffectList.Add(transform.Find("Red").gameObject);
                m_EffectList.Add(transform.Find("Yellow").gameObject);
            }
        }

        public void SetColorByMatchType(MatchType matchType)
        {
            // Any match type not listed keeps index -1, so every child is turned off. For example,
            // Orange gives 2, so only "Orange" stays active.
            int index = -1;
            switch (matchType)
            {
                case MatchType.Blue:
                    index = 0;
                    break;
                case MatchType.Green:
                    index = 1;
                    break;
                case MatchType.Orange:
                    index = 2;
                    break;
                case MatchType.Purple:
                    index = 3;
                    break;
                case MatchType.Red:
                    index = 4;
                    break;
                case MatchType.Yellow:
                    index = 5;
                    break;
            }

            for (int i = 0; i < m_EffectList.Count; i++)
            {
                if (i == index)
                {
                    m_EffectList[i].SetActive(true);
                }
                else
                {
                    m_EffectList[i].SetActive(false);
                }
            }
        }
    }
}
