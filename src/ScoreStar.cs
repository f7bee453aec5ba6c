/*
 * Controls one score star on a progress bar. PlayWinAnimation plays a sound for that star, fades
 * and pops the star in, and bursts its particles. ResetStar hides the star and its effect again,
 * and HideRoot hides the whole slot. Init must run first to find the star and effect children by
 * name.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
    public class ScoreStar
    {
        public GameObject WinStar;
        public GameObject WinEffect;
        public ParticleSystem[] effects;
        public RectTransform rectTransform;
        public GameObject root;
        public void Init(Transform star)
        {
            root = star.gameObject;
            rectTransform = star.GetComponent<RectTransform>();
            WinStar = star.Find("star").gameObject;
            WinEffect = star.Find("Jindutiao_Star").gameObject;
            effects = WinEffect.GetComponentsInChildren<ParticleSystem>();
        }

        public void PlayWinAnimation(int currentStarIndex)
        {
            // Only indices 0 to 2 have a sound. Any other index plays the animation silently.
            switch (currentStarIndex)
            {
                case 0:
                    SoundManager.Instance.Play(SoundType.Game_GetFirstStar, PlayMode.LATEST);
                    break;
                case 1:
                    SoundManager.Instance.Play(SoundType.Game_GetSecondStar, PlayMode.LATEST);
                    break;
                case 2:
                    SoundManager.Instance.Play(SoundType.Game_GetThirdStar, PlayMode.LATEST);
                    break;
            }

            WinEffect.SetActive(true);
            WinStar.SetActive(true);
            WinStar.transform.localScale = Vector3.one;
            var img = WinStar.GetComponent<Image>();
            // The star starts fully transparent at normal size. The 0.045 second fade runs
            // alongside a 0.18 second grow to 2x, then a 0.18 second shrink back to 1. Unlike
            // GoalAnim, these durations are not scaled by game speed.
            img.color = new Color(1, 1, 1, 0);
            var seq = DOTween.Sequence();
            seq.Append(img.DOColor(new Color(1, 1, 1, 1), 0.045f).SetEase(Ease.OutQuad));
            seq.Join(WinStar.transform.DOScale(2, 0.18f).SetEase(Ease.OutQuad));
            seq.Append(WinStar.transform.DOScale(1, 0.18f).SetEase(Ease.OutQuad));
            // The particles fire at 0.225 seconds, early in the shrink back, and are stopped and
            // cleared first so each burst restarts.
            seq.InsertCallback(0.045f * 5, () =>
            {
                foreach (var item in effects)
                {
                    item.Stop();
                    item.Clear();
                    item.Play();
                }
            });
        }

        public void ResetStar()
        {
            WinStar.SetActive(false);
            WinEffect.SetActive(false);

            // Emission stops without clearing, after the star and effect objects are already
            // hidden.
            foreach (var item in effects)
            {
                item.Stop();
            }
        }

        public void HideRoot()
        {
            root.SetActive(false);
        }
    }
}
