/*
 * Item entity that switches between its normal render object and a child found as "Fengmi" at
 * Init: OnBind shows the render and hides the child, and Refresh does the reverse.
 */
using UnityEngine;

namespace IxroLia
{
    public class HoneyItemEntity : BaseItemEntity
    {
        GameObject m_HoneyObj;

        public HoneyItemEntity()
        {
        }

        public override void Init()
        {
            base.Init();
            m_HoneyObj = transform.Find("Fengmi").gameObject;
        }

        public override void OnBind()
        {
            base.OnBind();
            m_HoneyObj.SetActive(false);
            render.gameObject.SetActive(true);
        }

        public void Refresh()
        {
            m_HoneyObj.SetActive(true);
            render.gameObject.SetActive(false);
        }
    }
}
