/*
 * Fills the tutorial speech bubble. OnInit finds the background, message text, continue hint and
 * Spine bird icon by path. ShowDialog starts the bird's looping Idle animation, wraps the message
 * in a colour tag, estimates the line count to adjust line spacing and text position, and sets the
 * hint text.
 */
using Spine.Unity;
using IxroLia.UIComponent;
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
    public class TutorialDialogPanel : GameUIComponent
    {
        public RectTransform dialogBg0;
        public Text tutorialText0;
        public Text continueDes;
        public SkeletonGraphic spinIcon;

        public  TutorialDialogPanel()
        {
        }

        protected override void OnInit()
        {
            base.OnInit();

            dialogBg0 = GetUIComponentByPath<RectTransform>("bg");
            tutorialText0 = GetUIComponentByPath<Text>("bg/des");
            continueDes = GetUIComponentByPath<Text>("bg/continueDes");
            spinIcon = GetUIComponentByPath<SkeletonGraphic>("bg/bird");
        }

        public void ShowDialog(Vector3 pos, string message, bool force = false, bool showTip = true)
        {
            //根据行数赋值位置
            spinIcon.AnimationState.SetAnimation(0, "Idle", true);
            spinIcon.transform.localPosition = new Vector3(-750, -30, 0);
            tutorialText0.text = string.Format("<color=#707bda>{0}</color>", message);
            // The line count is estimated as preferredHeight divided by fontSize + 2, truncated.
            // For example, a height of 90 at font size 40 gives 90 / 42 = 2 lines.
            int lineCount = (int)(tutorialText0.preferredHeight / (tutorialText0.fontSize + 2));
            switch (lineCount)
            {
                // A count of 1, or 4 and more, changes nothing, so spacing and position keep
                // whatever an earlier call set.
                case 1:
                    break;
                case 2:
                    tutorialText0.lineSpacing = 1.3f;
                    tutorialText0.transform.localPosition = new Vector3(8, -75, 0);
                    break;
                case 3:
                    tutorialText0.lineSpacing = 1;
                    tutorialText0.transform.localPosition = new Vector3(8, -65, 0);
                    break;
            }
            continueDes.gameObject.SetActive(showTip);
            // force true shows the prompt to follow the finger; otherwise it shows the prompt to
            // tap a blank area to continue.
            continueDes.text = force ? "请按照手指操作" : "点击空白处继续";
        }

        public void HideDialog()
        {
        }
    }
}
