/*
 * Draws a color monster by switching on one of six colored child trees under the container and
 * caching that tree's animator, hp label and shadow. OnBind hides all six and then lets SetColor
 * enable the item's color, so SetHp and ShowOrHide work only after binding. ShowOrHide pairs an
 * animator trigger with a reusable shadow tween. ShowInCell plays an entrance pop and wiggle,
 * followed by two timed sounds.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace IxroLia
{
    public class ColorMonsterItemEntity : ItemEntity
    {
        private const string m_Show = "Jump";
        private const string m_Hide = "Hide";

        public Transform InnerContainer;
        private Animator m_Ani;

        private Sequence m_HideShadow;
        private Sequence m_ShowShadow;

        private Text _hpText;

        public override void Init()
        {
            base.Init();
            // m_Ani is set only by SetColor, so this branch runs before the first bind; it takes
            // the Shadow image and an 80 by 80 render size.
            if (m_Ani == null) {
                shadow = container.Find("Shadow").GetComponent<Image>();
                renderSize = Vector2.one * 80;
            }

            if (InnerContainer == null) {
                InnerContainer = container.Find("Inner");
            }
        }

        public override void OnBind()
        {
            base.OnBind();

            container.Find("Blue").gameObject.SetActive(false);
            container.Find("Red").gameObject.SetActive(false);
            container.Find("Green").gameObject.SetActive(false);
            container.Find("Yellow").gameObject.SetActive(false);
            container.Find("Orange").gameObject.SetActive(false);
            container.Find("Purple").gameObject.SetActive(false);

            SetColor(item.GetColorMatchType());
        }

        /// <summary>
        /// Stage 0 plays one monster sound, and any other stage plays the other.
        /// </summary>
        public void Refresh(int stage)
        {
            if (stage == 0)
            {
                SoundManager.Instance.PlayAudioAccos(SoundType.Game_ColorMonster_Entity02, PlayMode.Unique);
            }
            else
            {
                SoundManager.Instance.PlayAudioAccos(SoundType.Game_ColorMonster_Entity01, PlayMode.Unique);
            }
        }

        public override void OnRemove()
        {
            base.OnRemove();
        }

        public override Sprite GetSprite()
        {
            Sprite sprite = AssetBundleManager.GetInstance().LoadAsset("T_bai_colour.png", typeof(Sprite), false) as Sprite;
            return sprite;
        }

        /// <summary>
        /// Zero or less hides the label; positive values show the formatted number.
        /// </summary>
        public void SetHp(int hp)
        {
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

        /// <summary>
        /// Scales up from 0.3 to 1 over 0.35 s and waits a random 0.25 to 0.75 s. It then wiggles
        /// ±5 degrees for 0.28 s in total while squashing to 0.93 and back. Refresh(1) sounds next,
        /// and Refresh(0) follows after another random 1 to 2.5 s.
        /// </summary>
        public override void ShowInCell()
        {
            if (container != null)
            {
                container.gameObject.SetActive(true);
                container.localScale = Vector3.one * 0.3f;
                Sequence sequence = DOTween.Sequence();
                sequence.Append(container.DOScale(1, 0.35f));
                sequence.AppendInterval(Random.Range(0.25f, 0.75f));
                sequence.Append(container.DOLocalRotate(new Vector3(0, 0, 5), 0.035f));
                sequence.Join(container.DOScale(0.93f, 0.035f));
                sequence.Append(container.DOLocalRotate(new Vector3(0, 0, -5), 0.070f));
                sequence.Append(container.DOLocalRotate(new Vector3(0, 0, 0), 0.035f));
                sequence.Append(container.DOLocalRotate(new Vector3(0, 0, 5), 0.035f));
                sequence.Append(container.DOLocalRotate(new Vector3(0, 0, -5), 0.07f));
                sequence.Append(container.DOLocalRotate(new Vector3(0, 0, 0), 0.035f));
                sequence.Join(container.DOScale(1, 0.035f));
                sequence.AppendCallback(() => { Refresh(1); });
                sequence.AppendInterval(Random.Range(1f, 2.5f));
                sequence.AppendCallback(() => { Refresh(0); });
            }
        }

        public void SetColor(MatchType type)
        {
            string name = null;
            switch (type)
            {
                case MatchType.Red:
                    name = "Red";
                    break;
                case MatchType.Blue:
                    name = "Blue";
                    break;
                case MatchType.Green:
                    name = "Green";
                    break;
                case MatchType.Orange:
                    name = "Orange";
                    break;
                case MatchType.Yellow:
                    name = "Yellow";
                    break;
                case MatchType.Purple:
                    name = "Purple";
                    break;
                default:
                    break;
            }
            container.Find(name).gameObject.SetActive(true);
            m_Ani = container.Find(name + "/GuaiMask/Guai_Position").GetComponent<Animator>();
            _hpText = container.Find(name + "/hp").GetComponent<Text>();
            var shadow = container.Find(name + "/shadow");
            // Old sequences are killed before rebuilding, because with auto-kill off they would
            // otherwise stay alive.
            if (m_HideShadow != null) m_HideShadow.Kill();
            if (m_ShowShadow != null) m_ShowShadow.Kill();
            // Auto-kill is off and the sequences start paused, so ShowOrHide can restart the same
            // sequences many times.
            m_HideShadow = DOTween.Sequence().SetAutoKill(false).Pause();
            m_ShowShadow = DOTween.Sequence().SetAutoKill(false).Pause();
            // Hiding waits 0.33 s before shrinking the shadow's width to 0 over 0.2 s; showing
            // widens it back to 0.92 over 0.2 s.
            m_HideShadow.AppendInterval(0.11f * 3);
            m_HideShadow.Append(shadow.DOScaleX(0, 0.2f));
            m_ShowShadow.Append(shadow.DOScaleX(0.92f, 0.2f));
        }

        public void ShowOrHide(bool show)
        {
            if (show)
            {
                m_Ani.SetTrigger(m_Show);
                // Restart(true) replays the sequence from the start, including its delay.
                m_ShowShadow.Restart(true);
            }
            else {
                m_Ani.SetTrigger(m_Hide);
                m_HideShadow.Restart(true);
            }
        }
    }
}
