/*
 * Runs a fixed chain of main-screen animations one after another. Each one receives ProcessNext as
 * its finish callback. StartAnimationFlow adds a 0.5 second delay before starting, while
 * StartAnimationFlowOnFocusIn starts at once. Both do nothing while a flow is already running or
 * ShouldWaitForMapManager is set. When the chain runs out, or an animation reports a forced
 * completion, AnimationFlowInProgress is cleared and OnAnimationCompleted is invoked.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace IxroLia
{
    public class MainPanelAnimController : MonoBehaviour
    {
        /// <summary>
        /// The flow currently running, and the position of the active animation within it. Both are
        /// reset each time a flow starts.
        /// </summary>
        private List<BaseMainPanelAnim> _currentAnimations = new List<BaseMainPanelAnim>();
        private int _animationIndex;

        private void Start()
        {
            // Start runs after OnInit has set this field, so the value is true either way.
            ShouldDisplayPreLevelDialog = true;
        }

        public bool AnimationFlowInProgress { get; private set; }
        public Action OnAnimationCompleted;
        public bool ShouldDisplayPreLevelDialog;

        private BaseMainPanelAnim currentMainPanelAnim;

        public BaseMainPanelAnim CurrentMapAnimation
        {
            get { return currentMainPanelAnim; }
        }

        public GameObject MapTutorialReference;

        public void StartAnimationFlow()
        {
            // The in-progress check stops a second flow from overwriting the running list and
            // index.
            if (AnimationFlowInProgress || ShouldWaitForMapManager)
                return;

            AnimationFlowInProgress = true;
            StartCoroutine(WaitAndStartMapFlow());
        }

        public void StartAnimationFlowOnFocusIn()
        {
            if (AnimationFlowInProgress || ShouldWaitForMapManager)
                return;

            AnimationFlowInProgress = true;

            // Unlike StartAnimationFlow, this skips the delay and builds the list right away.
            _currentAnimations = GetMapAnimations(true);
            StartAnimations();
        }

        public bool ShouldWaitForMapManager { get; set; }

        private void OnDestroy()
        {
            // Cleared so a flow still running cannot call back into a panel that is being
            // destroyed.
            OnAnimationCompleted = null;
        }

        private List<BaseMainPanelAnim> GetMapAnimations(bool isFocusedIn)
        {
            // On the first showing, before the user has played any level, the flag is consumed and
            // an empty flow is returned instead of the full list.
            if (MainPanel.IsFirstTime
            && !LevelBuilder.UserPlayedALevel)
            {
                MainPanel.IsFirstTime = false;
                return new List<BaseMainPanelAnim>();
            }

            var animations = new List<BaseMainPanelAnim>();
            // Fixed order: bulletin, welfare gift, limited task, cash-out, guild skill, gift box,
            // 7-day sign-in, weekly sign-in, cake tower, collect stars, level unlock, guild battle,
            // guild button, X function, star tournament, social, and then the next-level prompt
            // only when the level was entered normally.
            animations.Add(new OpenBulletinAnimation(ProcessNext));
            animations.Add(new WelfareGiftAnimation(ProcessNext));
            animations.Add(new OpenLimitedTaskAnimation(ProcessNext));
            animations.Add(new OpenCashOutAnimation(ProcessNext));
            animations.Add(new GuildSkillAnimation(ProcessNext));
            animations.Add(new TeamGiftBoxAnimation(ProcessNext));
            animations.Add(new OpenSign7Animation(ProcessNext));
            animations.Add(new WeekSignAnimation(ProcessNext));
            animations.Add(new CakeTowerAnimation(ProcessNext));
            animations.Add(new CollectStarsAnimation(ProcessNext));
            animations.Add(new LevelUnlockedAnimation(ProcessNext));
            animations.Add(new GuildBattleAnimation(ProcessNext));
            animations.Add(new GuildBtnTutorialAnimation(ProcessNext));
            animations.Add(new XFuncTutorialAnimation(ProcessNext));
            animations.Add(new StarTournamentAnimation(ProcessNext));
            // The social tutorial also receives the MainPanel, looked up from the current stage's
            // UI manager.
            animations.Add(new SocialTutorialAnimation((MainPanel)StageManager.getInstance().CurrentStage.UIManager.GetUIPanel((int)UIConst.StagePanelId.MainPanel, UICollection.EUIParentType.UICanvas), ProcessNext));
			// Of the entry types, only LevelEnterType.Normal appends the next-level prompt as the
			// last step.
			switch (LevelManager.Instance.LevelEnterType)
            {
                case LevelEnterType.Normal:
                    animations.Add(new OpenNextLevelAnimation(ProcessNext));
                    break;
            }
            return animations;

        }

        protected void OnFlowComplete()
        {
            // Errors are logged when the UI manager or the panel cannot be found. The flag reset
            // and the callback come afterwards.
            var uiManager = StageManager.getInstance().CurrentStage.UIManager;
            if (uiManager == null)
                Logger.LogError("没有找到UIManager");
            MainPanel panel = (MainPanel)uiManager.GetUIPanel((int)UIConst.StagePanelId.MainPanel, UICollection.EUIParentType.UICanvas);
            if (panel == null)
                Logger.LogError("没有找到MainPanel");
            AnimationFlowInProgress = false;
            if (OnAnimationCompleted != null)
            {
               OnAnimationCompleted();
            }
        }

        /// <summary>
        /// Waits half a second to let story do anything it wants
        /// before triggering the animations.
        /// </summary>
        private System.Collections.IEnumerator WaitAndStartMapFlow()
        {
            yield return TaskManager.Instance.GetWaitForSecond(0.5f); // story

            // The list is built after the wait, so state set during the delay is seen by the
            // conditions for each animation.
            _currentAnimations = GetMapAnimations(false);
            StartAnimations();
        }        

        /// <summary>
        /// Called by each animation when it finishes. Passing true ends the whole flow early. For
        /// example, with 17 animations, finishing index 16 raises the index to 17, which is not
        /// less than 17, so OnFlowComplete runs.
        /// </summary>
        protected void ProcessNext(bool isForceCompleate)
        {
            _animationIndex++;

            if (!isForceCompleate && _animationIndex < _currentAnimations.Count)
            {
                // The outgoing animation's finishCallBack is cleared before the next one starts,
                // so a late callback from it cannot advance the chain a second time.
                if (currentMainPanelAnim != null)
                    currentMainPanelAnim.finishCallBack = null;

                currentMainPanelAnim = _currentAnimations[_animationIndex];
                currentMainPanelAnim.Process();
            }
            else
            {
                OnFlowComplete();
            }
        }

        private void StartAnimations()
        {
            // Starts at index 0. Every later step is driven by ProcessNext.
            _animationIndex = 0;
            currentMainPanelAnim = _currentAnimations[_animationIndex];
            currentMainPanelAnim.Process();
        }
    }
}
