/*
 * Draws a layered item as four child objects under container/Container, one per remaining layer,
 * and bounces it after a fall. Init finds the children once, and OnBind shows the full four-layer
 * state. PenguinItem calls Refresh with its layer count after each counted hit.
 * SquashItemAfterFall builds a three-step squash on the entity's own transform, using the same
 * arithmetic as PathCatItemEntity's Squash.
 */
using UnityEngine;
using DG.Tweening;
namespace IxroLia
{
    public class PenguinItemEntity : ItemEntity
    {
        private GameObject m_Item1;
        private GameObject m_Item2;
        private GameObject m_Item3;
        private GameObject m_Item4;
        private ParticleSystem particleSystem;


        public PenguinItemEntity()
        {
        }

        public override void Init()
        {
            base.Init();
            // The null check limits the child lookup to the first Init.
            if (this.m_Item1 == null)
            {
                var penguin = container.Find("Container");
                this.m_Item1 = penguin.Find("Render").gameObject;
                this.m_Item2 = penguin.Find("Qie_FX_01").gameObject;
                this.m_Item3 = penguin.Find("Qie_FX_02").gameObject;
                this.m_Item4 = penguin.Find("Qie_FX_03").gameObject;
            }
        }

        public override void OnBind()
        {
            base.OnBind();
            this.Refresh(4);
        }

        /// <summary>
        /// Exactly one object is active for layers 1 to 4: 4 shows Render, 3 Qie_FX_01, 2 Qie_FX_02
        /// and 1 Qie_FX_03. Any other value, including 0, hides all four.
        /// </summary>
        public void Refresh(int  layer)
        {
            this.m_Item1.SetActive(layer == 4);
            this.m_Item2.SetActive(layer == 3);
            this.m_Item3.SetActive(layer == 2);
            this.m_Item4.SetActive(layer == 1);
        }

        public void SquashItemAfterFall()
        {
            var seq= DOTween.Sequence();
            Squash(seq, transform, 0.9f, 0.08f, -0.05f, Ease.OutQuad);   //squish
            Squash(seq, transform, 1.03f, 0.08f, 0.03f, Ease.InOutQuad);        //stretch
            Squash(seq, transform, 1.0f, 0.08f, 0, Ease.OutQuad);
        }

        public void Squash(DG.Tweening.Sequence seq, Transform rt, float yScale, float time, float jumpEffect, Ease e = Ease.Linear)
        {
            seq.Append(rt.DOScale(new Vector3(1 / yScale, yScale), time).SetEase(e));
            // For yScale 1.03 and jumpEffect 0.03: jump = 0.015 + 0.03 = 0.045.
            float jump = 1f * (yScale - 1f) / 2f;
            jump += jumpEffect;
            seq.Join(rt.DOLocalMoveY(rt.localPosition.y + jump, time).SetEase(e));
        }

        public override Sprite GetSprite()
        {
            // Loads the sprite from the asset bundle on every call.
            Sprite sprite = AssetBundleManager.GetInstance().LoadAsset("T_qie.png", typeof(Sprite),false) as Sprite;
            return sprite;
        }



    }
}
