using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

namespace IxroLia
{
    public class WaitingADPanel : BaseUIPanel
    {
        public WaitingADPanel()
        {
        }
    }

    /// <summary>
    /// Blocking panel shown while waiting for the server. Its content fades in after a short delay
    /// so quick replies do not flash it.
    /// </summary>
    public class WaitingPanel : BaseUIPanel
    {
        private const float DELTA_TIME = 0.5f;
        private Image waiting;
        private Text text;
        private GameObject cont;
        private float showTime;
        private float rotateSpeed = -200f;

        public WaitingPanel()
        {
        }

        protected override void OnInit()
        {
            base.OnInit();
            // The child named "cont" must exist under the root, or OnShow fails when it reads
            // cont.
            cont = mRoot.transform.Find("cont").gameObject;
        }

        protected override void OnShow(object param = null)
        {
            // Each graphic is set fully transparent, then faded to opaque over 0.8 s after
            // DELTA_TIME of 0.5 s, so nothing shows for the first half second.
            MaskableGraphic[] graphics = cont.GetComponentsInChildren<MaskableGraphic>();
            for (int i = graphics.Length - 1; i > -1; i--)
            {
                Color color = graphics[i].color;
                color.a = 0f;
                graphics[i].color = color;
                graphics[i].DOFade(1f, 0.8f).SetDelay(DELTA_TIME);
            }
            showTime = 0f;
        }
    }
}
