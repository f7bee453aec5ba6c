/*
 * Draws one level node on the level-select strip. It shows the level number, a progress line, a
 * difficulty badge, an optional current-player head and a gift box. Every state is found by
 * comparing the node's level with the player's count of EItemType.Level items from Bag. OnInit
 * looks up the child objects and records where the gift box sits, and the gift click handler is
 * bound there too. SetLevel must run before UpdateFill, ShowGift or a gift click, because those
 * read the stored level.
 */
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
    public class PrepareLevelView : UIComponent.GameUIComponent
    {
        //Ui Start
        Image lineFill;
        Image diff;
        GameObject diffGo;
        GameObject newElementGo;
        GameObject giftGo;
        Animator giftAnim;
        Image gift;
        /// <summary>
        /// Captured once in OnInit so ShowGift can put the box back to its starting place and size
        /// when it is not the animated current-level gift.
        /// </summary>
        Vector3 giftDefaultPos;
        Vector3 giftDefaultScale;
        Text num;
        /// <summary>
        /// Starts at 0, which IsUnlockLevel treats as locked until SetLevel assigns a real level.
        /// </summary>
        private int level;
        GameObject headGo;
        //Ui End
        protected override void OnInit()
        {
            lineFill = GetUIComponentByPath<Image>("line/fill");
            diff = GetUIComponentByPath<Image>("diff");
            diffGo= GetGameObjectByPath("diff") ;

            gift = GetUIComponentByPath<Image>("boxBg/box") ;
            giftAnim = GetUIComponentByPath<Animator>("boxBg/box") ;
            giftGo = GetGameObjectByPath("boxBg");
            giftDefaultPos = giftGo.transform.localPosition;
            giftDefaultScale = giftGo.transform.localScale;

            newElementGo = GetGameObjectByPath("newElement") ;
            num = GetUIComponentByPath<Text>("num");
            headGo = GetGameObjectByPath("head");
            EventTriggerListener.BindClicked(giftGo, OnGiftClick);
        }

        public bool IsUnlockLevel()
        {  
            // Level 0 or below never counts as unlocked.
            if (level <= 0) return false;
            // Strictly less than the Level item count, so with a count of 10, levels 1 to 9 are
            // unlocked and level 10 is not.
            return level < Bag.Inst.GetItemCount(EItemType.Level);
        }

        public void UpdateFill()
        {
            // The line is either fully filled or empty, never partly filled.
            float value = IsUnlockLevel() ? 1 : 0;
            lineFill.fillAmount = value;
        }
       
        public void ChangeDiff(int levelDiff)
        {
            // Only values 0 and 1 swap the badge image; any other value leaves whatever image the
            // badge already shows.
            switch (levelDiff)
            {
                case 0: UITool.ChangeImage(diff, "ui_tips_5_7"); break;
                case 1: UITool.ChangeImage(diff, "ui_tips_5_6"); break;
           
                default: break;
            }
        }

        public void SetLevel(int level)
        {
            num.text = StrTools.GetNumStr(level);
            this.level = level;
            // The head marks the node whose level equals the Level item count, the same level that
            // ShowGift animates.
            bool isHeadActive = (level == Bag.Inst.GetItemCount(EItemType.Level));
            UITool.SetGoActive(isHeadActive, headGo);
        }

        public void ShowNewElement(bool active)
        {
            UITool.SetGoActive(active, newElementGo);
        }

        public void ShowGift(bool active)
        {
            UITool.SetGoActive(active, giftGo);
            if (active)
            {
                int levelCount = Bag.Inst.GetItemCount(EItemType.Level);

                // Three mutually exclusive cases: equal to the count gives a closed, animated box;
                // above it a closed still box; below it an open still box.
                if (this.level == levelCount)
                {
                    UITool.ChangeImage(gift, "homepage_icon_gift01");
                    giftAnim.enabled = true;
                }
                else if (this.level > levelCount)
                {
                    giftAnim.enabled = false;
                    UITool.ChangeImage(gift, "homepage_icon_gift01");
                    // Moving and scaling is reset only when the animator is switched off, so a
                    // still box always shows at its default place and size.
                    giftGo.transform.localScale = giftDefaultScale;
                    giftGo.transform.localPosition = giftDefaultPos;
                }
                else if (this.level < levelCount)
                {
                    giftAnim.enabled = false;
                    UITool.ChangeImage(gift, "homepage_icon_gift01open");
                    giftGo.transform.localScale = giftDefaultScale;
                    giftGo.transform.localPosition = giftDefaultPos;
                }


            }
        }

        void OnGiftClick(GameObject go)
        {
            // Unlocked levels show the already-claimed tip; otherwise the chest tip is formatted
            // with this node's level number as its first argument.
            if (IsUnlockLevel())
            {
                SimpleTipPanel.Show(PackagedErrorCode.LIMIT_TASK_GETED_toString());
            }
            else
            {
                SimpleTipPanel.Show(string.Format(PackagedErrorCode.TOON_CHEST_TIP_toString(), level));

            }




        }
    }
}
