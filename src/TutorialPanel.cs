/*
 * UI panel that hosts the forced-tutorial part. It exposes itself through a static Instance that
 * is set on init and cleared on destroy.
 */
using UnityEngine;

namespace IxroLia
{
    public class TutorialPanel : BaseUIPanel
    {
        protected override void OnShow(object param = null)
        {
        }

        private static TutorialPanel instance;
        public static TutorialPanel Instance
        {
            get { return instance; }
            set { instance = value; }
        }

        public TutorialForcePart tutorialForcePart;

        protected override void OnInit()
        {
            instance = this;
            // Loads the part prefab and instantiates it under this panel without keeping its world
            // position. It then zeroes the anchored position, size delta and local position and
            // resets the scale before wrapping it as a TutorialForcePart.
            var tmpObj = AssetBundleManager.GetInstance().LoadAsset("TutorialForcePart.prefab") as GameObject;
            var tmpInstest = GameObject.Instantiate(tmpObj);
            tmpInstest.transform.SetParent(GetSelf().transform, false);
            RectTransform tmpParnetRectTrans = tmpInstest.GetComponent<RectTransform>();
            tmpParnetRectTrans.anchoredPosition = new Vector2(0, 0);
            tmpParnetRectTrans.sizeDelta = new Vector2(0, 0);
            tmpInstest.transform.localPosition = Vector3.zero;
            tmpInstest.transform.localScale = Vector3.one;
            tutorialForcePart = Make<TutorialForcePart>(tmpInstest);
        }

        protected override void OnDestroy()
        {
            // The static reference is cleared before the part is destroyed, so Instance is already
            // null during teardown.
            instance = null;
            tutorialForcePart.OnDestroy();
            base.OnDestroy();
        }
    }
}
