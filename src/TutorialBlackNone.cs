/*
 * Fades a black image from fully transparent to 0.667 alpha over timeBlackShow seconds when shown,
 * and sets it straight back to transparent when hidden, without deactivating the object.
 */
using DG.Tweening;
using IxroLia.UIComponent;
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
    public class TutorialBlackNone : GameUIComponent
    {
        private Image realImage;
        private float timeBlackEnter = 0.2f;
        /// <summary>
        /// Fade duration in seconds used by ShowBlackWithNone; the default is 0.3.
        /// </summary>
        public float timeBlackShow = 0.3f;

        public  TutorialBlackNone()
        {
        }

        protected override void OnInit()
        {
            base.OnInit();
            realImage = GetUIComponentByPath<Image>("Image");
        }

        public void ShowBlackWithNone()
        {
            gameObject.SetActive(true);
            realImage.color = new Color(0, 0, 0, 0);
            realImage.DOFade(0.667f, timeBlackShow);
        }

        public void HideBlackWithNone()
        {
            realImage.color = new Color(0, 0, 0, 0);
        }
    }
}
