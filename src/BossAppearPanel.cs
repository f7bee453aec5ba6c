/*
 * Plays the boss car intro when a boss level is shown, displaying the level goal icons and, when
 * guild skills apply, a row of granted items, then starting the level. OnInit builds the layout
 * once, and OnShow resets the panel and starts StartMove through TaskManager. Tapping the mask
 * during a 0.7 s window replaces that coroutine with a fast skip that finishes after 0.25 s. Both
 * paths end in OnCompleted, which releases one LevelManager block, enters the level and hides the
 * mask and the panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using IxroLia;
using PFeatures;

namespace IxroLia
{
    public class BossAppearPanel : BaseUIPanel
    {
        private Animator carAnimation;
        private Image mask;
        private int[] goals;
        private int[] goalCount;
        private BossGoalIcon[] coins;
        private int curGoalCount;
        /// <summary>
        /// True only during the window in StartMove that begins 1.2 s after it starts and lasts 0.7
        /// s.
        /// </summary>
        private bool canSkip = false;
        /// <summary>
        /// Holds whichever coroutine is running, StartMove or CarFastMove, so it can be stopped.
        /// </summary>
        private Coroutine carCoroutine = null;
        private GameObject m_Decoration;
        private GameObject m_Union;
        private List<GoalIcon> m_DecorationIcons;
        private List<GoalIcon> m_UnionIcons;
        private RectTransform m_ExtraRect;

        protected override void OnInit()
        {
            InitLayout();
        }

        protected void InitLayout()
        {
            carAnimation = this.GetUIComponentByPath<Animator>("CarBG_FX/CarBG");
            // The mask is a sibling of the panel root, enlarged to 1.2× and routing its clicks to
            // MakeCarFast.
            mask = this.mRoot.transform.parent.Find("CarMask").GetComponent<Image>();
            mask.transform.localScale = Vector3.one * 1.2f;
            EventTriggerListener.BindClicked(mask.gameObject, MakeCarFast);
            mask.gameObject.SetActive(true);
            InitGoals();

            m_Decoration = this.GetGameObjectByPath("CarBG_FX/CarBG/ExtraItem/Container/Decoration");
            m_Union = this.GetGameObjectByPath("CarBG_FX/CarBG/ExtraItem/Container/Union");
            m_ExtraRect = this.GetUIComponentByPath<RectTransform>("CarBG_FX/CarBG/ExtraItem/Bg");

            m_DecorationIcons = new List<GoalIcon>();
            m_UnionIcons = new List<GoalIcon>();
            // Three icon slots each for the decoration and union rows, icon1 to icon3.
            for (int i = 1; i <= 3; i++)
            {
                var obj = this.GetGameObjectByPath(string.Format("CarBG_FX/CarBG/ExtraItem/Container/Decoration/Container/icon{0}", i));
                var decorationIcon = new GoalIcon();
                decorationIcon.Init(obj);
                m_DecorationIcons.Add(decorationIcon);

                var unionObj = this.GetGameObjectByPath(string.Format("CarBG_FX/CarBG/ExtraItem/Container/Union/Container/icon{0}", i));
                var unionIcon = new GoalIcon();
                unionIcon.Init(unionObj);
                m_UnionIcons.Add(unionIcon);
            }

            // Nothing in this panel turns the decoration row back on, so only the union row adds
            // to showCount.
            m_Decoration.SetActive(false);
        }

        /// <summary>
        /// Fills up to four goal slots from the level goals; a slot without a goal is hidden, and
        /// any goals past four are not shown.
        /// </summary>
        private void InitGoals()
        {
            goals = LevelManager.Instance.goals;
            goalCount = LevelManager.Instance.goalCounts;

            coins = new BossGoalIcon[4];

            curGoalCount = goalCount.Length;

            for (int i = 0; i < coins.Length; i++)
            {
                GameObject root = GetGameObjectByPath("CarBG_FX/CarBG/bg/container/icon" + (i + 1));

                if (i < goals.Length)
                {
                    coins[i] = new BossGoalIcon();
                    coins[i].Init(root);
                    coins[i].SetImg((ItemType)goals[i], -1); //-1则隐藏数字
                    root.SetActive(true);
                }
                else
                {
                    root.SetActive(false);
                }
            }
        }

        /// <summary>
        /// canSkip is cleared before the new coroutine starts, so a second tap cannot start another
        /// skip.
        /// </summary>
        private void MakeCarFast(GameObject go)
        {
            if (canSkip)
            {
                TaskManager.Instance.StopCoroutine(carCoroutine);
                canSkip = false;
                carCoroutine = TaskManager.Instance.StartNormalCoroutine(CarFastMove());
            }
        }

        private IEnumerator CarFastMove()
        {
            carAnimation.SetBool("skip", true);

            yield return new WaitForSeconds(0.25f);

            OnCompleted();
        }

        /// <summary>
        /// The param argument is ignored and null is passed to the base.
        /// </summary>
        protected override void OnShow(object param = null)
        {
            base.OnShow(null);
            ResetPanel();

            for (int i = 0; i < curGoalCount; i++)
            {
                coins[i].gameObject.SetActive(true);
            }

            carCoroutine = TaskManager.Instance.StartNormalCoroutine(StartMove());
        }

        private void ResetPanel()
        {
            mask.gameObject.SetActive(true);
            carAnimation.SetBool("skip", false);
            carAnimation.enabled = false;
            canSkip = false;
        }

        private IEnumerator StartMove()
        {
            SoundManager.Instance.Play(SoundType.Game_BossCar_In, PlayMode.OnlyEffectMuteSpeed, null, 1f);

            carAnimation.enabled = true;
            int showCount = 0;

            var level = Bag.Inst.GetItemCount(EItemType.Level);
            // The union row needs both a player level of at least UNION_OPEN_LEVEL and a valid
            // guild self skill.
            if (level < PackagedParam.UNION_OPEN_LEVEL() || !GuildManager.Instance.HasVaildSelfSkill())
            {
                m_Union.SetActive(false);
            }
            else
            {
                showCount++;
                m_Union.SetActive(true);
                var guildSkillList = GuildManager.Instance.SelfSkillList;

                //道具按照模型合并 1
                Dictionary<int, int> map = new Dictionary<int, int>();
                // Sums item counts per item id over valid OnceItem skills; for example, 2 of item
                // 7 from one skill and 1 from another give a single entry of 3. A first occurrence
                // with a count of zero or less is not added.
                foreach (var guildSkill in guildSkillList)
                {
                    if (!guildSkill.IsVaild || guildSkill.buffId != PFeatures.ActivityBuffId.OnceItem)
                    {
                        continue;
                    }
                    for (int i = 0; i < guildSkill.itemIds.Count; i++)
                    {
                        if (map.ContainsKey(guildSkill.itemIds[i]))
                        {
                            map[guildSkill.itemIds[i]] += guildSkill.itemNums[i];
                        }
                        else
                        {
                            if (guildSkill.itemNums[i] > 0)
                            {
                                map.Add(guildSkill.itemIds[i], guildSkill.itemNums[i]);
                            }
                        }
                    }
                }
                foreach (var icon in m_UnionIcons)
                {
                    icon.gameObject.SetActive(false);
                }

                // Each distinct item takes the next icon slot in dictionary order; a slot is shown
                // even when no ConfItem is found, in which case its image and count are left
                // unset.
                int index = 0;
                foreach (var pair in map)
                {
                    var icon = m_UnionIcons[index++];
                    icon.gameObject.SetActive(true);
                    ConfItem confItem = ConfItem.Get(pair.Key);
                    if (confItem != null)
                    {
                        icon.SetThrowItemAndCount(confItem.minIcon, pair.Value);
                    }
                 
                }
            }
            if (showCount > 0)
            {
                m_ExtraRect.gameObject.SetActive(true);
                // Each shown row adds 98 to a base of 56; one row gives a height of 154.
                m_ExtraRect.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 98 * showCount + 56);
            }
            else
            {
                m_ExtraRect.gameObject.SetActive(false);
            }

            //等boss开门矮下去
            yield return new WaitForSeconds(1.2f);
            SoundManager.Instance.Play(SoundType.Game_BossCar_Out, PlayMode.OnlyEffectMuteSpeed, null, 1f);

            canSkip = true;

            // Each goal icon's world position is stored in GoalAnim.startPos at the same slot
            // index before the icon is hidden.
            for (int i = 0; i < coins.Length; i++)
            {
                if (coins[i] != null)
                {
                    GoalAnim.startPos[i] = coins[i].gameObject.transform.position;
                    coins[i].gameObject.SetActive(false);
                }
            }
            GameEventManager.Instance.Fire(GameEvent.BossAppear, 0);//敌方unit出场
            yield return new WaitForSeconds(0.7f);
            // The skip window closes after 0.7 s, and the panel completes 0.4 s later.
            canSkip = false;
            yield return new WaitForSeconds(0.4f);
            OnCompleted();
        }

        /// <summary>
        /// Both the normal and the skip path end here; stopping carCoroutine is the last step,
        /// because it may be the coroutine running this call.
        /// </summary>
        private void OnCompleted()
        {
            //move complete.
            //开始关卡 解锁
            LevelManager.Instance.DecreaseBlock();
            LevelManager.Instance.EnterLevel();
            mask.gameObject.SetActive(false);
            mUIManager.HideUI(mUIId, UICollection.EUIParentType.UICanvas);

            if (carCoroutine != null)
            {
                TaskManager.Instance.StopCoroutine(carCoroutine);
                carCoroutine = null;
            }
        }
    }
}
