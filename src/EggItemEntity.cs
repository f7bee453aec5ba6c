/*
 * Drives the egg's visuals. Init finds three child objects once, and Refresh(layer) shows exactly
 * one of them for layers 3, 2 and 1. Layer 2 restarts a particle burst. Layer 1 joins the update
 * list and starts a random timer that, in Update, either replays the eye animation or, with a 1 in
 * 40 chance, shows the EGG_PAO effect on the item's cell. SquashItemAfterFall gives a short bounce
 * after a drop.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

namespace IxroLia{
    public class EggItemEntity : ItemEntity
    {
        GameObject m_Item1;
        GameObject m_Item2;
        GameObject m_Item3;

        ParticleSystem particleSystem;

        private bool hasPao = false;
        private float eyeShowTime = 0;
        private float eyeMaxTime = 2;
        private Animator eyeAnim;

        /// <summary>
        /// Hashed once for all instances. Update plays it on layer 0 from normalized time 0, which
        /// restarts the blink even if it is mid-play.
        /// </summary>
        private static int animState = Animator.StringToHash("Base Layer.Pig_Eye");

        public override void Init()
        {
            base.Init();
            // Guarded on m_Item1 so that a reused entity skips the child lookups.
            if (m_Item1 == null)
            {
                Transform trans = container.Find("Container");
                m_Item1 = trans.Find("Render").gameObject;
                m_Item2 = trans.Find("Egg_FX_01").gameObject;
                m_Item3 = trans.Find("Egg_FX_02").gameObject;

                eyeAnim = m_Item3.transform.Find("Egg_01/Egg_03/egg_eye").GetComponent<Animator>();

                particleSystem = m_Item2.transform.Find("Egg/Particle System").GetComponent<ParticleSystem>();

                shadow = trans.Find("Shadow").GetComponent<Image>();
                renderSize = new Vector2(100, 100);
            }
        }

        public override void OnBind()
        {
            base.OnBind();
            Refresh(3);
            GameTools.Init(container);
        }
        public void Refresh(int layer)
        {
            // Any other layer value, such as 0, hides all three children.
            m_Item1.SetActive(layer == 3);
            m_Item2.SetActive(layer == 2);
            m_Item3.SetActive(layer == 1);
            if (layer == 2)
            {
                particleSystem.Clear();
                particleSystem.Play();
            }
            else if(layer == 1)
            {
                AddToUpdateList();
                RandomEyeShow();
            }
        }
        public override void OnRemove()
        {
            RemoveFromUpdateList();
            base.OnRemove();
        }
        private void RandomEyeShow()
        {
            eyeShowTime = 0;
            eyeMaxTime = Random.Range(2f, 5.5f);
            // Each cycle rerolls both the wait, between 2 and 5.5 seconds, and whether the cycle
            // ends in the effect instead of the eye animation (1/40, or 2.5%).
            hasPao = UnityEngine.Random.value < 1 / 40.0f;
        }
        public void SquashItemAfterFall()
        {
            Sequence seq = DOTween.Sequence();
            // Three 0.08 s steps, 0.24 s in all, not scaled by game speed. The y offsets are taken
            // from the y at call time: 0.9 gives -0.1, 1.03 gives +0.045, and 1 returns to that y.
            Squash(seq,transform, 0.9f, 0.08f, -0.05f, Ease.OutQuad);
            Squash(seq,transform, 1.03f, 0.08f, 0.03f, Ease.InOutQuad);
            Squash(seq,transform, 1f, 0.08f, 0f, Ease.OutQuad);
        }

        public void Squash(Sequence seq, Transform rt, float yScale, float time, float jumpEffect,
            Ease e = Ease.Linear)
        {
            seq.Append(rt.DOScale(new Vector3(1 / yScale, yScale), time).SetEase(e));
            var jumpType = 1;
            float centerY = jumpType * (yScale - 1) / 2;
            centerY += jumpEffect;
            seq.Join(rt.DOLocalMoveY(rt.localPosition.y + centerY, time, false).SetEase(e));
        }
        public override Sprite GetSprite()
        {
            Sprite itemImage = AssetBundleManager.GetInstance().LoadAsset("T_egg.png", typeof(Sprite)) as Sprite;
            return itemImage;
        }

        public override void Update()
        {
            eyeShowTime += Time.deltaTime;
            if (eyeShowTime > eyeMaxTime)
            {
                if (hasPao)
                {
                    if (item != null && item.curCell != null)
                    {
                        EffectEntity effect = EffectManager.Instance.ShowEffect(GameEffectType.EGG_PAO, item.curCell);
                        effect.PlayOnce();
                    }
                }
                else
                {
                    eyeAnim.Play(animState, 0, 0);
                }
                RandomEyeShow();
            }
        }
    }
}
