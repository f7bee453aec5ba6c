/*
 * View for the monster piece. It finds its animator, hp label, shadow and inner container under
 * its container, shows the remaining hit points, plays a jump trigger on request, and plays an
 * entry animation when shown in a cell. MonsterItem drives it through SetHp, ShowOrHide and the
 * InnerContainer transform.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

namespace IxroLia
{
    public class MonsterItemEntity : ItemEntity
    {

        public Transform InnerContainer;

        private Animator m_Ani;
        const string m_Show = "Jump";

        Sequence m_HideShadow;
        Sequence m_ShowShadow;

        private Text _hpText;

        public override void Init()
        {
            base.Init();
            // Child lookups and the shadow sequences are built only on the first Init; later calls
            // reuse them.
            if (m_Ani == null)
            {
                shadow = container.Find("Shadow").GetComponent<Image>();
                m_Ani = container.Find("Guaiwu/GuaiMask/Guai_Position").GetComponent<Animator>();
                renderSize = Vector2.one * 80;
                _hpText = container.Find("Guaiwu/hp").GetComponent<Text>();

                Transform shadowT = container.Find("Guaiwu/shadow");
                // Both sequences are paused and not auto-killed so they can be restarted many
                // times. Hiding waits 0.33, then shrinks the shadow's width to 0 over 0.2; showing
                // grows it back to 0.92 over 0.2.
                m_HideShadow = DOTween.Sequence().SetAutoKill(false).Pause();
                m_ShowShadow = DOTween.Sequence().SetAutoKill(false).Pause();
                m_HideShadow.AppendInterval(0.33f);
                m_HideShadow.Append(shadowT.DOScaleX(0, 0.2f));

                m_ShowShadow.Append(shadowT.DOScaleX(0.92f, 0.2f));
            }
            if (InnerContainer == null)
            {
                InnerContainer = container.Find("Inner");
            }
        }

        public override void OnBind()
        {
            base.OnBind();
        }

        public void ShowOrHide(bool show)
        {
            // Only the show case does anything; false leaves the animator untouched.
            if (show)
            {
                m_Ani.SetTrigger(m_Show);
            }
        }

        public override void OnRemove()
        {
            base.OnRemove();
        }

        public override Sprite GetSprite()
        {
            Sprite sp = AssetBundleManager.GetInstance().LoadAsset("T_bai.png", typeof(Sprite)) as Sprite;
            return sp;
        }

        public void SetHp(int hp)
        {
            // Zero or negative hp hides the label instead of showing a number.
            if (hp <= 0)
            {
                _hpText.gameObject.SetActive(false);
            }
            else
            {
                _hpText.gameObject.SetActive(true);
                _hpText.text = StrTools.GetNumStr(hp);
            }
        }

        public override void ShowInCell()
        {
            if (container != null)
            {
                container.gameObject.SetActive(true);
                // Pops from 0.3 to full size in 0.35 and pauses a random 0.25 to 0.75. It then
                // wobbles 5 degrees each way twice, 0.28 in total, dipping to 0.93 scale, and ends
                // level at scale 1.
                container.localScale = Vector3.one * 0.3f;
                Sequence seq = DOTween.Sequence();
                seq.Append(container.DOScale(1, 0.35f));
                seq.AppendInterval(Random.Range(0.25f,0.75f));
                seq.Append(container.DOLocalRotate(new Vector3(0f, 0f, 5f), 0.035f));
                seq.Join(container.DOScale(0.93f, 0.035f));
                seq.Append(container.DOLocalRotate(new Vector3(0f, 0f, -5f), 0.07f));
                seq.Append(container.DOLocalRotate(new Vector3(0f, 0f, 0f), 0.035f));
                seq.Append(container.DOLocalRotate(new Vector3(0f, 0f, 5f), 0.035f));
                seq.Append(container.DOLocalRotate(new Vector3(0f, 0f, -5f), 0.07f));
                seq.Append(container.DOLocalRotate(new Vector3(0f, 0f, 0f), 0.035f));
                seq.Join(container.DOScale(1.0f, 0.035f));
            }
            
        }
    }
}
