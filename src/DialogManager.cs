/*
 * Keeps a stack of open dialog panels and a single shared dark background panel. ShowDialog makes
 * sure the background exists or moves it to the right canvas, shows or hides the dimming, then
 * pushes and shows the new panel with its popup animation. CloseDialog acts only on the top panel.
 * It pops and hides that panel, and once the out animation ends it shows the panel beneath and
 * moves the background behind it. When the stack empties, the background is hidden. Dialogs must
 * therefore be closed in reverse order of opening.
 */
using System.Collections.Generic;
using DG.Tweening;
using IxroLia;
using UnityEngine;

namespace IxroLia
{
    public class DialogManager
    {
        public BaseUIPanel ShowDialog(BaseUIPanel dialogPanel, object param = null, bool showAfterActiveIsClosed = true, bool showDarkBackground = true, UICollection.EUIParentType parent = UICollection.EUIParentType.UICanvas)
        {
            // The background is created on the first call. Later calls move it to the canvas for
            // parent, and it stays where it was if no canvas is found.
            if (blackPanel == null) 
            {
                this.LoadBlackPanel(dialogPanel, parent);
            }
            else
            {
                var blackCanvas = StageManager.getInstance().CurrentStage.UIManager.GetUICanvas(parent);
                if (blackCanvas != null) this.ResetBlackPanel(blackCanvas.transform);
            }

            if (showDarkBackground)
            {
                this.blackPanel.ShowDialogBackground();
            }
            else
            {
                this.blackPanel.HideDialogBackground();
            }

            if (_dialogsStack.Count == 0)
            {
                this.ShowNewDialog(dialogPanel, param);
            }
            else
            {
                // When showAfterActiveIsClosed is false, the previous top stays visible under the
                // new one. In both cases it stays on the stack.
                if (showAfterActiveIsClosed)
                    _dialogsStack.Peek().Hide();
                this.ShowNewDialog(dialogPanel, param);
            }

            return dialogPanel;
        }

        private void ShowNewDialog(BaseUIPanel dialogPanel, object param)
        {
            _dialogsStack.Push(dialogPanel);
            dialogPanel.Show(param);
            dialogPanel.PlayPopupInAnimation();
        }

        /// <summary>
        /// The result is cast with as, so blackPanel ends up null if the shown UI is not a
        /// UIBlackBackPanel.
        /// </summary>
        private void LoadBlackPanel(BaseUIPanel dialogPanel, UICollection.EUIParentType parent)
        {
            var _id = StageManager.getInstance().CurrentStage.stageId;
            if (_id == 4)
            {
                blackPanel = StageManager.getInstance().GetCurrentStage().UIManager.ShowUI(628, null, parent) as UIBlackBackPanel;
            }
            else
            {
                blackPanel = StageManager.getInstance().GetCurrentStage().UIManager.ShowUI(628, null, parent) as UIBlackBackPanel;
            }
        }

        private void ResetBlackPanel(Transform parent)
        {
            Transform transform = blackPanel.GetSelf().transform;
            // Setting parent keeps the world position, so the local position and scale are reset
            // afterwards. Making it the first sibling draws it behind its siblings.
            transform.parent = parent;
            transform.localPosition = Vector3.zero;
            transform.localScale = Vector3.one;
            transform.SetAsFirstSibling();
        }

        public void CloseDialog(BaseUIPanel dialogPanel)
        {
            // With an empty stack the panel is only hidden, and the background is left as it is.
            if (_dialogsStack.Count == 0)
            {
                dialogPanel.Hide();
                return;
            }

            BaseUIPanel baseUIPanel = _dialogsStack.Peek();
            // Only the top panel can be closed. Otherwise the stack is logged from top to bottom,
            // because ToArray returns pop order, and nothing is popped or hidden.
            if (baseUIPanel.UIId != dialogPanel.UIId)
            {
                BaseUIPanel[] array = this._dialogsStack.ToArray();
                for (int i = 0; i < array.Length; i++)
                {
                    Logger.LogError(i + " : " + array[i].GetSelf().name);
                }
            }
            else
            {
                _dialogsStack.Pop();
                dialogPanel.Hide();
                var seq = dialogPanel.PlayPopupOutAnimation();
                
                if (_dialogsStack.Count > 0)
                {
                    //姑且使用该方式进行动画完成的判断
                    if (seq != null)
                    {
                        seq.OnComplete(delegate
                        {
                            this.ShowOldDialog();
                        });
                    }
                    else
                    {
                        this.ShowOldDialog();
                    }
                }
                else
                {
                    blackPanel.HideDialogBackground();
                }
            }
        }

        private void ShowOldDialog()
        {
            BaseUIPanel baseUIPanel = _dialogsStack.Peek();
            // The background becomes a child of the revealed dialog's object as its first sibling,
            // so it sits behind that dialog's content.
            this.ResetBlackPanel(baseUIPanel.GetSelf().transform);
            baseUIPanel.mRoot.SetActive(true);
            baseUIPanel.PlayPopupInAnimation();
        }

        public short GetTopDialogID()
        {
            // Returns -1 when no dialog is open.
            short result = -1;
            if (_dialogsStack.Count > 0)
            {
                result = _dialogsStack.Peek().UIId;
            }
            return result;
        }

        public void ClearStackWithoutAnimation()
        {
            // The stacked panels are not hidden or notified here. Only the background is hidden
            // and the references are dropped.
            if (blackPanel != null)
            {
                blackPanel.HideDialogBackground();
            }
            _dialogsStack.Clear();
        }

        public UIBlackBackPanel blackPanel;

        /// <summary>
        /// The top entry is the dialog most recently shown and not yet closed.
        /// </summary>
        public readonly Stack<BaseUIPanel> _dialogsStack = new Stack<BaseUIPanel>();
    }
}
