/*
 * Lays a mask image over a goal UI element so the mask copies that element's sprite, anchors,
 * pivot, size and world position, and later puts the mask back in the tutorial container. OnInit
 * caches the mask's own RectTransform and Image. ShowBlackWithGoal records the mask's sibling
 * index and moves it next to the chosen Image, and HideBlackWithGoal restores the parent and that
 * index. Show must run before Hide, or oldIndex holds a stale or default value.
 */
using IxroLia.UIComponent;
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
    public class TutorialBlackMaskGoal : GameUIComponent
    {
        private Image maskImage;
        private Image realImage;
        private RectTransform maskTrans;
        /// <summary>
        /// Sibling index the mask had in its container before ShowBlackWithGoal moved it;
        /// HideBlackWithGoal uses it to put the mask back in the same slot.
        /// </summary>
        public int oldIndex;

        public  TutorialBlackMaskGoal()
        {
        }

        protected override void OnInit()
        {
            base.OnInit();

            maskTrans = gameObject.GetComponent<RectTransform>();
            maskImage = gameObject.GetComponent<Image>();
            realImage = GetUIComponentByPath<Image>("Image");
        }

        public void ShowBlackWithGoal(Transform goalTrans, bool isSelf = true)
        {
            gameObject.SetActive(true);
            Image img = goalTrans.GetComponent<Image>();
            if (img == null)
            {
                Image[] imgs2 = goalTrans.GetComponentsInChildren<Image>();
                img = imgs2[0];
            }
            // GetComponentsInChildren includes goalTrans itself, so when isSelf is false index 1
            // is normally the first Image below the goal's own.
            if (!isSelf)
            {
                Image[] imgs3 = goalTrans.GetComponentsInChildren<Image>();
                img = img == null ? imgs3[0] : imgs3[1];
            }
            oldIndex = maskTrans.GetSiblingIndex();
            maskImage.sprite = null;
            UITool.ChangeImage(maskImage, img.sprite.name);
            // Assigning parent keeps the world transform, and the explicit position assignment
            // below then aligns the mask with the target.
            maskTrans.parent = img.transform.parent;
            RectTransform imgRect = img.GetComponent<RectTransform>();
            maskTrans.anchorMin = imgRect.anchorMin;
            maskTrans.anchorMax = imgRect.anchorMax;
            maskTrans.pivot = imgRect.pivot;
            maskTrans.sizeDelta = imgRect.sizeDelta;
            maskTrans.position = img.transform.position;
        }

        public void HideBlackWithGoal()
        {
            maskTrans.SetParent(TutorialPanel.Instance.tutorialForcePart.gameObject.transform, false);
            maskTrans.SetSiblingIndex(oldIndex);
            // Reparenting with the parent property adjusts localScale to keep the world scale, so
            // the scale is reset after returning to the container.
            maskTrans.localScale = Vector3.one;
        }
    }
}
