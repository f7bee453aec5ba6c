/*
 * A waiting overlay panel that shows a waiting text while it is visible. It hides the given game
 * objects when it opens and shows them again when it closes.
 */
using IxroLia.UIComponent;
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
    public class GameWaittingPanel : GameUIComponent
    {
        private Image img;
        private Text txt;

        protected override void OnInit()
        {
            base.OnInit();
            img = GetUIComponentByPath<Image>("Image");
            txt = GetUIComponentByPath<Text>("Text");
            txt.text = PackagedErrorCode.WAITING_TEXT_toString();
        }

        public override void OnUpdate(float delta)
        {

        }

        /// <summary>
        /// Hides go only if it is currently active, so a null or already hidden object is skipped.
        /// The panel is shown in every case.
        /// </summary>
        public void EnterWaitting(GameObject go)
        {
            if (go != null && go.activeSelf)
            {
                go.SetActive(false);
            }
            this.gameObject.SetActive(true);
        }

        /// <summary>
        /// Each per-item call already shows the panel. The SetActive after the loop also shows it
        /// when the array is empty.
        /// </summary>
        public void EnterWaitting(params GameObject[] gos)
        {
            foreach (var item in gos)
            {
                EnterWaitting(item);
            }
            this.gameObject.SetActive(true);
        }

        /// <summary>
        /// The mirror of EnterWaitting: shows go only if it is currently inactive, then hides the
        /// panel.
        /// </summary>
        public void LeaveWaitting(GameObject go)
        {
            if (go != null && !go.activeSelf)
            {
                go.SetActive(true);
            }
            this.gameObject.SetActive(false);
        }

        public void LeaveWaitting(params GameObject[] gos)
        {
            foreach (var item in gos)
            {
                LeaveWaitting(item);
            }
            this.gameObject.SetActive(false);
        }
    }
}
