/*
 * Drives the main-menu level button. On init it finds its child images, number container and
 * animator by path, and it shows either a boss sprite or a play sprite together with a level
 * number. PrepareButton must run before the text is shown, because it stores the number drawn on
 * the button. A click checks the current level against the entry cap and opens PreparePlayPanel.
 * PlayButtonAnimation fires the levelWin trigger and refreshes the button shortly after.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections;
using IxroLia.UIComponent;

namespace IxroLia
{
    public class LevelButton : GameUIComponent
    {
        private MainPanel _mapManager;

        protected int _levelNo;

        private string levelTextType = "hud_txt_0";
        private Transform levelNums;
        private HorizontalLayoutGroup levelGroup;
        private ContentSizeFitter levelSizeFitter;
        private float[] groupSpacing = new float[] { 5f, 15f };

        private Image levelBtn;
        private Image bossIconFx;
        public Animator CurrentAnimator;
        private GameObject levelFlagStar;

        /// <summary>
        /// Animator parameter hashes are computed once per instance, so triggers are set by int
        /// rather than by string.
        /// </summary>
        private readonly int Trigger_LEVELWIN_HASH = Animator.StringToHash("levelWin");
        private readonly int Trigger_TOTIME_HASH = Animator.StringToHash("toTime");
        private const float TIME_INTERVAL = 4.0f;
        private bool isBoss;
        private Sequence _starLockAnimation;// 星星解锁动画

        private float timer = TIME_INTERVAL;

        protected override void OnInit()
        {
            base.OnInit();
            isBoss = false;
            levelBtn = GetUIComponentByPath<Image>("levelBtn/levelBtn");
            bossIconFx = GetUIComponentByPath<Image>("levelBtn/bossbutton");
            levelNums = GetUIComponentByPath<Transform>("levelBtn/levelBtn/level/nums");
            levelGroup = GetUIComponentByPath<HorizontalLayoutGroup>("levelBtn/levelBtn/level");
            levelSizeFitter = GetUIComponentByPath<ContentSizeFitter>("levelBtn/levelBtn/level");
            CurrentAnimator = GetUIComponentByPath<Animator>("levelBtn");
            // Clicks on the inner levelBtn image go to OnLevelButtonClick, which is virtual so
            // subclasses can replace it.
            EventTriggerListener.BindClicked(levelBtn.gameObject, OnLevelButtonClick);
            levelFlagStar = GetGameObjectByPath("star");
        }


        public void PrepareButton(int levelNo, MainPanel mapManager)
        {
            this._mapManager = mapManager;
            this._levelNo = levelNo;
            UpdateLevelText(LevelHelper.Instance.levelUnLocked);
        }


        /// <summary>
        /// The sprite choice uses the bag's current level, which is loaded into SceneData and
        /// checked by LevelManager.IsBossLevel. The digits drawn come from _levelNo, so the two can
        /// differ if PrepareButton was given another number.
        /// </summary>
        public void UpdateLevelText(bool unlock = false)
        {
            int currLevel = Bag.Inst.GetItemCount(EItemType.Level);

            SceneData.Instance.LoadLevel(currLevel, false);
            isBoss = LevelManager.Instance.IsBossLevel();
            if (isBoss)
            {
                UITool.ChangeImage(levelBtn.GetComponent<Image>(), "menu_boss");
            }
            else
            {
                UITool.ChangeImage(levelBtn.GetComponent<Image>(), "menu_play");
            }

            UITool.ChangeNum(levelNums, _levelNo.ToString(), levelTextType);
            // Forces the ContentSizeFitter to recalculate right away, so the container resizes to
            // the new digit count in this frame.
            levelSizeFitter.SetLayoutVertical();
            levelSizeFitter.SetLayoutHorizontal();
        }

        private void KillStoryAnim()
        {
            // Kill(false) stops the DOTween sequence without completing it. The field is then
            // nulled, so a second call does nothing.
            if (_starLockAnimation != null)
            {
                _starLockAnimation.Kill(false);
                _starLockAnimation = null;
            }
        }

        /// <summary>
        /// 重置按钮动画
        /// </summary>
        private void ResetBtnAnim()
        {
            CurrentAnimator.ResetTrigger(Trigger_TOTIME_HASH);
        }

        /// <summary>
        /// 播放过关动画
        /// </summary>
        public void PlayButtonAnimation()
        {
            // Skipped on an inactive object. Otherwise the levelWin trigger fires, timer is set to
            // 8 (twice TIME_INTERVAL), and the delayed refresh is queued.
            if (gameObject.activeSelf)
            {
                CurrentAnimator.SetTrigger(Trigger_LEVELWIN_HASH);
                timer = TIME_INTERVAL * 2;
                TaskManager.Instance.CreateTask(PlayCrownRushAnimation());
            }
        }

        /// <summary>
        /// 播放皇冠升级动画
        /// </summary>
        private IEnumerator PlayCrownRushAnimation()
        {
            // After 0.23s the sound plays and the text is refreshed, so the sprite can switch
            // between boss and play for the new current level.
            yield return TaskManager.Instance.GetWaitForSecond(0.23f);
            SoundManager.Instance.Play(SoundType.Main_LevelButton_Effect, PlayMode.PlayMode_Not_Empty);
            UpdateLevelText();
        }


        public virtual void OnLevelButtonClick(GameObject go)
        {
            ResetBtnAnim();
            KillStoryAnim();
            // If a tutorial is active, it is advanced one step before the level is set.
            if (TutorialDataManager.currentTutorial != null)
            {
                TutorialPanel.Instance.tutorialForcePart.Next();
            }
            // The current level comes from the bag count, not from _levelNo. Example: with a cap
            // of 300 and a bag level of 301, a tip showing 300 appears and PreparePlayPanel is not
            // opened.
            LevelManager.Instance.SetCurLevel(Bag.Inst.GetItemCount(EItemType.Level), LevelEnterType.Normal);
            int maxLevel = PackagedParam.MAX_ENTER_LEVEL();
            if (LevelManager.Instance.CurLevel > maxLevel)
            {
                SimpleTipPanel.Show(string.Format(PackagedErrorCode.NO_HAVE_LEVEL_toString(), maxLevel));
                return;
            }
            
            LogicHandler.mUIManager.ShowUI((int)UIConst.StagePanelId.PreparePlayPanel, null, UICollection.EUIParentType.MainUI);

        }
    }
}
