/*
 * Visuals for a double disco ball: a background image that flashes and expands, a blur animator
 * and a bound power effect. ShowBlack starts the flash, and when it finishes it hides the normal
 * render and plays the blur. HidenBlack fades the background out and then calls HidenAnimtion,
 * which stops the blur and releases the effect. OnBind and OnRemove reset these parts when the
 * entity is attached or removed.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia {
    public class TwoDisBallItemEntity : SpecialItemEntity {
        Image bg;

        /// <summary>
        /// 使用GO防止坐标系变换问题
        /// </summary>
        Transform discoBlur;

        Animator discoAnimator;

        /// <summary>
        /// Hashed once for all instances; Play uses it on layer 0 from normalized time 0.
        /// </summary>
        static int animState = Animator.StringToHash("Base Layer.DiscoBlur");

        EffectEntity startEffect;

        public override void Init() {
            base.Init();
            // Child lookups run only the first time, so a reused entity keeps its cached
            // references.
            if (bg == null) {
                bg = container.Find("BG").GetComponent<Image>();
                discoBlur = container.Find("DiscoBlur");
                discoAnimator = discoBlur.GetComponent<Animator>();
            }

            startEffect = null;
        }

        public void ShowBlack() {
            SetLayer(GameLayer.EFFECT2);
            LayerManager.Instance.ChangeLayer(bg.transform, GameLayer.ITEMUP);

            bg.enabled = true;

            Sequence s = DOTween.Sequence();
            bg.color = new Color(0, 0, 0, 0);
            // Fades from fully transparent to 80% white over 0.35 scaled seconds, while the scale
            // grows to 30 within 0.05.
            s.Append(bg.DOColor(new Color(1, 1, 1, 0.8f), 0.35f  * GameSpeedManager.Instance.TimeScale).SetEase(Ease.InQuad));
            s.Join(bg.transform.DOScale(30f, 0.05f  * GameSpeedManager.Instance.TimeScale).SetEase(Ease.InQuad));
            s.OnComplete(() => {
                HidenRender();
                discoBlur.gameObject.SetActive(true);
                discoAnimator.enabled = true;
                discoAnimator.Play(animState,0,0);
            });

            startEffect = EffectManager.Instance.BindEffect(GameEffectType.DOUBLEDIS_POWER, item);
            startEffect.Play();
        }

        public void HidenBlack() {
            Sequence s = DOTween.Sequence();
            s.Append(bg.DOColor(new Color(1, 1, 1, 0), 0.35f  * GameSpeedManager.Instance.TimeScale).SetEase(Ease.InQuad));
            s.Join(bg.transform.DOScale(0, 0.35f  * GameSpeedManager.Instance.TimeScale).SetEase(Ease.InQuad));
            s.OnComplete(() => {
                HidenAnimtion();
            });
        }

        public override void OnBind() {
            base.OnBind();
            bg.enabled = false;
            bg.transform.localScale = Vector3.one;
            HidenAnimtion();
            ShowRender();
            GameTools.Init(container);
        }

        public override void OnRemove() {
            // Puts bg back under container before the base removal runs.
            bg.transform.parent = container;
            base.OnRemove();
            HidenAnimtion();
        }

        public void HidenAnimtion() {
            discoBlur.gameObject.SetActive(false);
            discoAnimator.enabled = false;

            if (startEffect != null) {
                startEffect.ClearBind();
                startEffect = null;
            }
        }
    }
}
