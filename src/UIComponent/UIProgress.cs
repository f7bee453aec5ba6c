/*
 * Wraps a child Image named Bar as a progress bar whose fill amount is the value; the Image is
 * looked up in OnInit, so Value works only after init has run.
 */
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia.UIComponent
{
    public class UIProgress : GameUIComponent
    {
        private Image bar;

        public Image Bar
        {
            get
            {
                return bar;
            }
        }

        protected override void OnInit()
        {
            base.OnInit();
            bar = GetUIComponentByPath<Image>("Bar");
        }

        public float Value
        {
            get
            {
                return bar.fillAmount;
            }
            set
            {
                // Out-of-range input is pinned to 0..1: 1.4 becomes 1 and -0.2 becomes 0.
                value = Mathf.Clamp01(value);
                bar.fillAmount = value;
            }
        }

    }
}
