/*
 * Provides a clickable overlay that skips the level-win animations. DoAnim places its image below
 * the top-left cell and starts an endless pulsing tween on the text. The first click while the
 * overlay is visible hides it and calls LevelWinManager.SkipAnimations.
 */
using UnityEngine;
using DG.Tweening;
using IxroLia.UIComponent;
using UnityEngine.UI;

namespace IxroLia {
    public class GameSkipPanel : GameUIComponent {

        GameObject parent;
        Text skipText;

        protected override void OnInit() {
            base.OnInit();
            parent = GetGameObjectByPath("Image");
            skipText = GetUIComponentByPath<Text>("Image/Text");
            EventTriggerListener.BindClicked(gameObject, OnClicked);
        }

        public void DoAnim() {
            // The position is taken from cells[0][0] and offset 240 units down; a cell at y 100
            // puts the image at local y -140, with x fixed at 0.
            Cell removeCell = LevelManager.Instance.cells[0][0];
            Vector3 v3 = LevelEntityManager.Instance.GetCellPos(removeCell);
            float y = v3.y - 240;
            parent.transform.localPosition = new Vector3(0, y, 0);
            // Scales to 1.2 over 1.2 seconds, and a loop count of -1 with Yoyo makes it swing back
            // and forth without end.
            skipText.transform.DOScale(1.2f, 1.2f).SetLoops(-1,LoopType.Yoyo);
        }

        public void OnClicked(GameObject go) {
            // Because the object is deactivated right away, later clicks find it inactive and do
            // not skip a second time.
            if (gameObject.activeSelf) {

                gameObject.SetActive(false);
                LevelWinManager.Instance.SkipAnimations();
            }
        }

    }
}
