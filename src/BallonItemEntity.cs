/*
 * View of a balloon item whose Animator speed sets how its appearance plays. Binding hides the
 * render. ShowInCell shows the container, plays the inflate sound and runs the animation at a
 * random speed from 1 to 1.6, while ShowQuick uses speed 100. The throw animation switches the
 * Animator off on landing through EnableAnimator.
 */
using UnityEngine;


namespace IxroLia
{
    public class BallonItemEntity : BaseItemEntity
    {
        public static bool hasPlaySound = false;
        public Animator _animation;

        private float timeScale = 1f;

        public override void Init()
        {
            base.Init();
            if (_animation == null)
            {
                // Falls back to the Qiqiu/Qiqiu_B child only when no Animator was assigned.
                _animation = container.Find("Qiqiu/Qiqiu_B").GetComponent<Animator>();
            }
        }

        public override void OnBind()
        {
            base.OnBind();
            HidenRender();
        }

        public override void ShowQuick()
        {
            if (container != null)
            {
                container.gameObject.SetActive(true);
            }
            _animation.speed = 100f;
        }

        public override void ShowInCell()
        {
            if (container != null)
            {
                container.gameObject.SetActive(true);
				float rt = UnityEngine.Random.Range(1f, 1.6f);
                SoundManager.Instance.PlayAudioAccos(SoundType.Game_Start_BalloonAerate, PlayMode.Overlay, null, 1f, true);
                _animation.speed = rt;
            }
        }

        public void EnableAnimator(bool value)
        {
            _animation.enabled = value;
        }
    }
}
