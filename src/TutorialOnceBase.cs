/*
 * Base for one-shot tutorials that lift a target button out of its parent into an overlay parent
 * so it draws above the masks, then put it back. Only one parent and sibling index are saved at a
 * time. ExcuteStep02 restores the button, records the tutorial as done under the type from
 * GetOnceLevelType and removes the tutorial. Subclasses override the steps and the type.
 */
using System.Collections;
using UnityEngine;
namespace IxroLia {
    public class TutorialOnceBase : TutorialEntityBase
    {
        protected Transform levelBtn;
        protected Transform levelBtnParent;
        /// <summary>
        /// Sibling index saved with levelBtnParent so ResetLevelBtn can return the button to its
        /// old slot and draw order.
        /// </summary>
        protected int levelBtnIndex;
        public void ShowLevelTutorial(Transform levelBtn)
        {
            RaiseLevelBtn(levelBtn);
        }

        protected override IEnumerator ExcuteStep01()
        {
            yield break;
        }

        protected override IEnumerator ExcuteStep02()
        {
            ResetLevelBtn();
            // Cleared so the ResetLevelBtn inside RemoveSelf finds nothing left to move.
            levelBtn = null;
            TutorialDataManager.SaveDBTutorialOnce(GetOnceLevelType());
            RemoveSelf();
            yield break;
        }

        protected virtual ETutorialOnceType GetOnceLevelType()
        {
            return ETutorialOnceType.None;
        }

        /// <summary>
        /// Raises the button into chestParent, while RaiseLevelBtnTop uses goalParent. Raising a
        /// second button before ResetLevelBtn overwrites the saved parent of the first.
        /// </summary>
        protected void RaiseLevelBtn(Transform levelBtn)
        {
            this.levelBtn = levelBtn;
            levelBtnParent = levelBtn.parent;
            levelBtnIndex = levelBtn.GetSiblingIndex();
            levelBtn.SetParent(tutorialManager.chestParent);
        }
        protected void RaiseLevelBtnTop(Transform levelBtn)
        {
            this.levelBtn = levelBtn;
            levelBtnParent = levelBtn.parent;
            levelBtnIndex = levelBtn.GetSiblingIndex();
            levelBtn.SetParent(tutorialManager.goalParent);
        }
        /// <summary>
        /// Does nothing when no button was raised. levelBtn is kept, so a second call only moves
        /// the same button back to the same slot.
        /// </summary>
        protected void ResetLevelBtn()
        {
            if (levelBtn != null)
            {
                levelBtn.SetParent(levelBtnParent);
                levelBtn.SetSiblingIndex(levelBtnIndex);
            }
        }

        /// <summary>
        /// Resets the button first, so a tutorial that ends early still returns it to its place.
        /// </summary>
        public override void RemoveSelf()
        {
            ResetLevelBtn();
            base.RemoveSelf();
        }
    }
}
