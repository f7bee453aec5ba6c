/*
 * Shows the current level's goals on the prepare screen. OnInit wraps content/icon1 to icon4 in
 * four PrepareGoalIcon objects and caches the content's rect and canvas group. RefreshGoals
 * reloads the level through SceneData, fills one icon per goal and hides the rest, then plays a
 * fade-in.
 */
using UnityEngine;
using IxroLia.UIComponent;
using IxroLia;
using DG.Tweening;
using UnityEngine.UI;

namespace IxroLia
{
    public class PrepareGoal : GameUIComponent
    {
        private const float FADE_TIME = 0.3f;
        private const float FADE_POS_Y = 135f;
        // 目标
        private int[] goals;
        private int[] goalCount;
        private PrepareGoalIcon[] goalIcons;
        /// <summary>
        /// Must not exceed the four icons built in OnInit, since LoadGoals indexes goalIcons up to
        /// this count.
        /// </summary>
        private const int MAX_GOAL_COUNT = 4;

        private RectTransform goalsRect;
        private CanvasGroup goalsGroup;
        
        protected override void OnInit()
        {
            base.OnInit();
            this.goals = new int[4];
            this.goalCount = new int[4];
            this.goalIcons = new PrepareGoalIcon[4];
            for (int i = 0; i < 4; i++)
            {
                goalIcons[i] = new PrepareGoalIcon();
                goalIcons[i].Init(GetGameObjectByPath("content/icon" + (i + 1)));
            }
            goalsGroup = GetUIComponentByPath<CanvasGroup>("content");
            goalsRect = GetUIComponentByPath<RectTransform>("content");
        }
        private void LoadGoals()
        {
            var lvIndex = LevelManager.Instance.CurLevel;
            SceneData.Instance.LoadLevel(lvIndex,false);
            var g = SceneData.Instance.goalDatas;
            // i < 4 ,但是要保证和目标的数目一样
            for (int i = 0; i < MAX_GOAL_COUNT; i++)
            {
                if (i < g.Count)
                {
                    // Each goal entry holds the item type at index 0 and the target count at index
                    // 1. With two goals, icon1 and icon2 are shown and icon3 and icon4 are hidden;
                    // goals past the fourth are never shown.
                    goalIcons[i].SetImgAndCount((ItemType)g[i].GetInt(0), g[i].GetInt(1));
                    UITool.SetGoActive(true, goalIcons[i].gameObject);
                }
                else
                {
                    UITool.SetGoActive(false, goalIcons[i].gameObject);
                }

            }
        }

        public void DoFadeAnim()
        {
            //淡入动画
            goalsRect.anchoredPosition = new Vector2(0, FADE_POS_Y);
            // The start state is set at once so the goals stay hidden during the delay. After 0.3
            // seconds they slide from y 135 to y 15 and fade to full alpha over 0.3 seconds.
            goalsGroup.alpha = 0;
            goalsRect.DOAnchorPos(new Vector2(0, 15), FADE_TIME, false).SetDelay(FADE_TIME);
            goalsGroup.DOFade(1, FADE_TIME).SetDelay(FADE_TIME);
        }

        public void RefreshGoals()
        {
            LoadGoals();
            DoFadeAnim();
        }
    }
}
