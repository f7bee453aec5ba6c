/*
 * Shows a distance number only when the distance is positive and hides itself otherwise. It starts
 * hidden after init.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia.UIComponent
{
    public class UIAimTip : GameUIComponent
    {
        private Image up;
        private Text distanceText;

        protected override void OnInit()
        {
            base.OnInit();
            distanceText = GetUIComponentByPath<Text>("Text");
            gameObject.SetActive(false);
        }

        public void SetAimDistance(int distance)
        {
            // Zero and negative distances both hide the tip and leave the text unchanged.
            if(distance > 0)
            {
                distanceText.text = distance.ToString();
                this.gameObject.SetActive(true);
            }else
            {
                this.gameObject.SetActive(false);
            }
        }
    }
}
