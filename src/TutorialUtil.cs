/*
 * Static helpers that advance or end the running tutorial, but only when it is of type T and the
 * tutorial panel's forced part exists. Each helper returns whether it acted.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace IxroLia
{
    public class TutorialUtil
    {
        public TutorialUtil()
        {

        }

        public static bool TryNext<T>(int step) where T : TutorialOnceBase
        {
            if (TutorialDataManager.currentTutorial != null && TutorialDataManager.currentTutorial is T && TutorialPanel.Instance != null && TutorialPanel.Instance.tutorialForcePart != null)
            {
                // The step is set first, so Next continues from the given step rather than from
                // the tutorial's own step.
                TutorialDataManager.currentTutorial.CurrentStep = step;
                TutorialDataManager.currentTutorial.Next(null, false);
                return true;
            }

            return false;
        }

        public static bool TryBreak<T>() where T : TutorialOnceBase
        {
            if (TutorialDataManager.currentTutorial != null && TutorialDataManager.currentTutorial is T && TutorialPanel.Instance != null && TutorialPanel.Instance.tutorialForcePart != null)
            {
                // Unlike TryNext, this removes the tutorial outright instead of moving it on.
                TutorialDataManager.currentTutorial.RemoveSelf();

                return true;
            }

            return false;
        }

        static string[] normalBtns = { "btn_green", "button_green_small" };
        static string[] specialBtns = { "button_green_2", "button_green_2"};
        public static void FormatButton(Transform tr, bool bBig, bool bNormal)
        {
        }
    }
}
