/*
 * A UI component holding an icon, a name image and a text. Its Fade method sets all three to a
 * starting alpha and tweens them to a target alpha over the same duration.
 */
using IxroLia.UIComponent;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace IxroLia
{
    public class GameLoadingRecord : GameUIComponent
    {
        private Image icon;
        private Image name;
        private Text des;
        

        protected override void OnInit()
        {
            base.OnInit();
            icon = GetUIComponentByPath<Image>("icon");
            name = GetUIComponentByPath<Image>("name");
            des = GetUIComponentByPath<Text>("des");
        }

        public void Fade(float from, float to, float duration)
        {
            Debug.Break();
            // Each colour is copied, given the starting alpha and written back, because the tween
            // starts from the current alpha.
            var color = icon.color;
            color.a = from;
            icon.color = color;
            icon.DOFade(to, duration);
            var color1 = name.color;
            color1.a = from;
            name.color = color1;
            name.DOFade(to, duration);
            var color2 = des.color;
            color2.a = from;
            des.color = color2;
            des.DOFade(to, duration);
        }
    }
}
