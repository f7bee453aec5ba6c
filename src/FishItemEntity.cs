/*
 * The view for the fish item. Refresh plays an Up or Down animator trigger with a matching sound.
 * ShowInCell runs a one-off entrance tween that ends by opening and then closing the animation.
 * The sprite is loaded from the asset bundle by file name.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace IxroLia {
    public class FishItemEntity : ItemEntity 
    {
        Animator m_Ani;
        private string m_Up = "Up";
        private string m_Down = "Down";
   
        public override void Init()
        {
            base.Init();
            // Because of the null check on the animator, the lookups run only on the first Init,
            // and a reused entity keeps the references it already found.
            if (m_Ani == null)
            {
                shadow = container.Find("Shadow").GetComponent<Image>();
                m_Ani = container.Find("Main/Zhangyu/zhangyu").GetComponent<Animator>();
                renderSize = Vector2.one * 80;
            }
		}
        
        public override void OnBind()
        {
            base.OnBind();
        }
        
        public void Refresh(int stage)
        {
            // Stage 0 is the closed pose, and any other value is treated as open.
            if (stage == 0)
            {
                m_Ani.SetTrigger(m_Down);
                SoundManager.Instance.PlayAudioAccos(SoundType.Game_ColorMonster_Entity02);
            }
            else
            {
                m_Ani.SetTrigger(m_Up);
                SoundManager.Instance.PlayAudioAccos(SoundType.Game_Octopus_Open);
            }
        }
        
        public override void OnRemove()
        {
            base.OnRemove();
        }
        
        public override Sprite GetSprite()
        {
            var tex = AssetBundleManager.GetInstance().LoadAsset("T_fish.png", typeof(Sprite)) as Sprite;
            return tex;
        }

        public override void ShowInCell()
        {
            if (container != null)
            {
                container.gameObject.SetActive(true);
                // The container starts at 30% size and grows to full over 0.35 s. A random
                // 0.25–0.75 s pause follows, so fish do not all start their wobble at the same
                // moment.
                container.localScale = Vector3.one * 0.3f;
                Sequence sq = DOTween.Sequence();
                sq.Append(container.DOScale(1, 0.35f));
                sq.AppendInterval(UnityEngine.Random.Range(0.25f, 0.75f));
                // Two ±5 degree shakes take 0.28 s in all. The scale squashes to 0.93 during the
                // first step and returns to full on the last.
                sq.Append(container.DOLocalRotate(new Vector3(0, 0, 5), 0.035f));
                sq.Join(container.DOScale(0.93f, 0.035f));
                sq.Append(container.DOLocalRotate(new Vector3(0, 0, -5), 0.07f));
                sq.Append(container.DOLocalRotate(new Vector3(0, 0, 0), 0.035f));
                sq.Append(container.DOLocalRotate(new Vector3(0, 0, 5), 0.035f));
                sq.Append(container.DOLocalRotate(new Vector3(0, 0, -5), 0.07f));
                sq.Append(container.DOLocalRotate(new Vector3(0, 0, 0), 0.035f));
                sq.Join(container.DOScale(1f, 0.035f));
                sq.AppendCallback(() =>
                {
                    // This Refresh only drives the animator and sound, and the FishItem's own
                    // state field is not changed.
                    Refresh(1);
                });
                sq.AppendInterval(UnityEngine.Random.Range(1f,2.5f));
                sq.AppendCallback(() =>
                {
                    Refresh(0);
                });
            }
        }
    }
}
