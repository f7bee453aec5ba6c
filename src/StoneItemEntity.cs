/*
 * Drives the visuals of the large stone item: three stacked sheep models, S1 to S3, plus two
 * effect objects under one Animator. Binding resets to the first model with no effects. PlayAni
 * switches models by the remaining layer count before firing the Play trigger.
 */
using UnityEngine;

namespace IxroLia
{
    public class StoneItemEntity : ItemEntity
    {
        private GameObject m_Sheep3;
        private GameObject m_Sheep2;
        private GameObject m_Sheep1;

        // 动画
        private Animator m_Ani;

        private GameObject m_FX1;
        private GameObject m_FX2;

        public Transform m_WrongTransform;

        public override void Init()
        {
            base.Init();
            // Exposed for the item's wrong-move animation, which uses this transform as its
            // target.
            m_WrongTransform = container.Find("Sheep");
            m_Sheep3 = container.Find("Sheep/Container/Sheep/S3").gameObject;
            m_Sheep2 = container.Find("Sheep/Container/Sheep/S2").gameObject;
            m_Sheep1 = container.Find("Sheep/Container/Sheep/S1").gameObject;
            m_Ani = container.Find("Sheep/Container/Sheep").GetComponent<Animator>();
            m_FX1 = container.Find("Sheep/SheepFX01").gameObject;
            m_FX2 = container.Find("Sheep/SheepFX02").gameObject;
        }

        public override Sprite GetSprite()
        {
            Sprite sprite = AssetBundleManager.GetInstance().LoadAsset("yang_boby.png", typeof(Sprite)) as Sprite;
            return sprite;

        }

        public override void OnBind()
        {
            base.OnBind();
            m_Sheep1.SetActive(true);
            m_Sheep2.SetActive(false);
            m_Sheep3.SetActive(false);
            m_FX1.SetActive(false);
            m_FX2.SetActive(false);
        }

        /// <summary>
        /// Trigger name shared by all instances.
        /// </summary>
        static string m_PlayAni = "Play";

        public void PlayAni(int layer)
        {

            // Layer 2 shows S2 with FX1, and layer 1 shows S3 with FX2. Any other value, such as 0
            // on the last hit, keeps the current objects and only fires the trigger.
            switch (layer)
            {
                case 2:
                    m_Sheep1.SetActive(false);
                    m_Sheep2.SetActive(true);
                    m_Sheep3.SetActive(false);
                    m_FX1.SetActive(true);
                    m_FX2.SetActive(false);
                    break;
                case 1:
                    m_Sheep1.SetActive(false);
                    m_Sheep2.SetActive(false);
                    m_Sheep3.SetActive(true);
                    m_FX1.SetActive(false);
                    m_FX2.SetActive(true);
                    break;
            }
            m_Ani.SetTrigger(m_PlayAni);
        }

        public override void OnRemove()
        {
            base.OnRemove();

        }


    }
}
