/*
 * Plays the car intro shown before a level starts, carrying the level's goal icons and any union
 * item bonuses. OnInit binds a tap on a mask to skipping and fills up to four goal slots from
 * LevelManager. OnShow resets the panel and starts StartMove, which plays the car, fills the
 * extra-item box, hands the goal icon positions to GoalAnim and fires CAR_COIN_ANIM_START. Either
 * the end of StartMove or a skip through CarFastMove calls OnCompleted, which tells LevelManager
 * to enter the level and hides the panel.
 */
using DG.Tweening;
using PFeatures;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
    public class CarBGPanel : BaseUIPanel
    {
        private Animator carAnimation;
        private Image mask;
        private int[] goals;
        private int[] goalCount;
        private BossGoalIcon[] coins;
        private int curGoalCount;
        private bool canSkip;
        private Coroutine carCoroutine;
        private GameObject m_Decoration;
        private GameObject m_Union;
        private List<GoalIcon> m_DecorationIcons;
        private List<GoalIcon> m_UnionIcons;
        private Image m_ExtraRect;
        private Image m_NormalBg;
        private GameObject m_HardBg;

        protected override void OnInit()
        {
            InitLayout();
        }

        protected void InitLayout()
        {
            carAnimation = GetUIComponentByPath<Animator>("CarBG_FX/CarBG");
            // The mask is a sibling named CarMask under the panel root's parent, not a child of
            // the panel, and is scaled up by 1.2.
            mask = mRoot.transform.parent.Find("CarMask").GetComponent<Image>();
            mask.transform.localScale = Vector3.one * 1.2f;
            EventTriggerListener.BindClicked(mask.gameObject, MakeCarFast);
            mask.gameObject.SetActive(true);

            InitGoals();
            
            m_Decoration = GetGameObjectByPath("CarBG_FX/CarBG/ExtraItem/Container/Decoration");
            m_Union = GetGameObjectByPath("CarBG_FX/CarBG/ExtraItem/Container/Union");
            m_ExtraRect = GetUIComponentByPath<Image>("CarBG_FX/CarBG/ExtraItem/Bg");
            
            m_NormalBg = GetUIComponentByPath<Image>("CarBG_FX/CarBG/bg");
            m_HardBg = GetGameObjectByPath("CarBG_FX/CarBG/bg/Hard");
            
            m_DecorationIcons = new List<GoalIcon>();
            m_UnionIcons = new List<GoalIcon>();
            // Each extra-item group has three icon slots, at paths icon1 to icon3.
            for(int i = 1; i <= 3; i++)
            {
                var decorationGo = GetGameObjectByPath("CarBG_FX/CarBG/ExtraItem/Container/Decoration/Container/icon" + i);
                var da = new GoalIcon();
                da.Init(decorationGo);
                m_DecorationIcons.Add(da);

                var unionGo = GetGameObjectByPath("CarBG_FX/CarBG/ExtraItem/Container/Union/Container/icon" + i);
                var db = new GoalIcon();
                db.Init(unionGo);
                m_UnionIcons.Add(db);
            }

            // The decoration group starts hidden, and StartMove neither shows it nor counts it in
            // showCount.
            m_Decoration.SetActive(false);
        }
        
        void InitGoals()
        {
            goals = LevelManager.Instance.goals;
            goalCount = LevelManager.Instance.goalCounts;

            // There are four fixed goal slots; slots past the number of goals are hidden.
            // curGoalCount is used by OnShow to re-show the goal icons.
            coins = new BossGoalIcon[4];
            curGoalCount = goalCount.Length;
            for (int i = 0; i < this.coins.Length; i++)
            {
                var target = GetGameObjectByPath("CarBG_FX/CarBG/bg/container/icon" + (i + 1));
                if (i < goals.Length)
                {
                    coins[i] = new BossGoalIcon();
                    coins[i].Init(target);
                    coins[i].SetImg((ItemType)goals[i], goalCount[i]);
                    target.SetActive(true);
                }
                else
                {
                    target.SetActive(false);
                }
            }
        }

        void MakeCarFast(GameObject go)
        {
            // Skipping works only while canSkip is set, from the car-out sound until 0.7 seconds
            // later. It stops StartMove, so the rest of that coroutine, including its own
            // OnCompleted call, never runs; clearing canSkip blocks a second skip.
            if (canSkip)
            {
                TaskManager.Instance.StopCoroutine(carCoroutine);
                canSkip = false;
                carCoroutine = TaskManager.Instance.StartNormalCoroutine(CarFastMove());
            }
        }

        IEnumerator CarFastMove()
        {
            carAnimation.SetBool("skip", true);
            // Delays are multiplied by GameSpeedManager.TimeScale, while OnShow sets the animator
            // speed from CurSpeed.
            yield return new WaitForSeconds(0.25f * GameSpeedManager.Instance.TimeScale);
            OnCompleted();
        }

        protected override void OnShow(object param = null)
        {
            base.OnShow();
            ResetPanel();
            // Re-shows the goal icons that StartMove hid during the previous showing.
            for (int i = 0; i < curGoalCount; i++)
            {
                this.coins[i].gameObject.SetActive(true);
            }
            carAnimation.speed = GameSpeedManager.Instance.CurSpeed;
            carCoroutine = TaskManager.Instance.StartNormalCoroutine(this.StartMove());
        }

        void ResetPanel()
        {
            this.mask.gameObject.SetActive(true);
            carAnimation.SetBool("skip", false);
            carAnimation.enabled = false;
            canSkip = false;
        }

        IEnumerator StartMove()
        {
            SoundManager.Instance.Play(SoundType.Game_Car_In, PlayMode.PLAY_ONCE);
            carAnimation.enabled = true;
            
            // 加载延长活动icon
            int showCount = 0;
            
            int level = Bag.Inst.GetItemCount(EItemType.Level);
            // The union box shows only from the union open level upward and with a valid own
            // skill; it then adds one to showCount.
            if (level < PackagedParam.UNION_OPEN_LEVEL() || !GuildManager.Instance.HasVaildSelfSkill())
            {
                m_Union.SetActive(false);
            }
            else
            {
                showCount += 1;
                m_Union.SetActive(true);
                List<GuildSkillData> skillList = GuildManager.Instance.SelfSkillList;
                Dictionary<int, int> itemNums = new Dictionary<int, int>();
                // Sums item counts per item id over valid OnceItem skills, so one skill granting
                // item 5 ×1 and another granting item 5 ×2 give a single icon with 3. A new id is
                // added only when its count is positive, while an id already present is summed
                // whatever the count.
                foreach (var item in skillList)
                {
                    if (item.IsVaild && item.buffId == ActivityBuffId.OnceItem)
                    {
                        for (int i = 0; i < item.itemIds.Count; i ++)
                        {
                            if (itemNums.ContainsKey(item.itemIds[i]))
                            {
                                itemNums[item.itemIds[i]] += item.itemNums[i];
                            }
                            else if (item.itemNums[i] > 0)
                            {
                                itemNums.Add(item.itemIds[i], item.itemNums[i]);
                            }
                        }
                    }
                }
                foreach (var icon in m_UnionIcons)
                {
                    icon.gameObject.SetActive(false);
                }

                int index = 0;
                // Icons are filled in dictionary order. An item with no config still gets a
                // visible slot, but nothing new is drawn in it.
                foreach (var pair in itemNums)
                {
                    var icon = m_UnionIcons[index ++];
                    icon.gameObject.SetActive(true);
                    var conf = ConfItem.Get(pair.Key);
                    if (conf != null)
                    {
                        icon.SetThrowItemAndCount(conf.minIcon, pair.Value);
                    }
                }
            }
            
            int curLv = LevelManager.Instance.CurLevel;
            var confls = ConfLevelShow.Get(curLv);
            if (confls != null)
            {
                bool hard = confls.diff == LEVEL_DIFFICULT.HARD;
                if (hard)
                {
                    ChangeHardShow();
                }
            }
            
            if (showCount > 0)
            {
                m_ExtraRect.gameObject.SetActive(true);
                // The box height is 98 per shown group plus 56, so one group gives 154.
                m_ExtraRect.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 98 * showCount + 56);
            }
            else
            {
                m_ExtraRect.gameObject.SetActive(false);
            }
            
            
            yield return new WaitForSeconds(1.8f * GameSpeedManager.Instance.TimeScale);
            SoundManager.Instance.Play(SoundType.Game_Car_Out, PlayMode.PLAY_ONCE);
            canSkip = true;

            // Positions go into GoalAnim.startPos before the event fires, so the coin animation
            // can start from where the icons stood; the icons are then hidden.
            for (int i = 0; i < this.coins.Length; i++)
            {
                if (this.coins[i] != null)
                {
                    GoalAnim.startPos[i] = this.coins[i].gameObject.transform.position;
                    this.coins[i].gameObject.SetActive(false);
                }
            }

            GameEventManager.Instance.Fire(GameEvent.CAR_COIN_ANIM_START);

            yield return new WaitForSeconds(0.7f * GameSpeedManager.Instance.TimeScale);
            // The skip window closes here, so the final 0.5 seconds cannot be skipped.
            canSkip = false;

            yield return new WaitForSeconds(0.5f * GameSpeedManager.Instance.TimeScale);
            OnCompleted();
        }

        void ChangeHardShow()
        {
            m_NormalBg.enabled = false;
            m_HardBg.SetActive(true);
            UITool.ChangeImage(m_ExtraRect, "Lever_gundong_chenban");
        }
        
        void OnCompleted()
        {
            // Reached from the end of StartMove or from CarFastMove, not both, because MakeCarFast
            // stops StartMove before starting the fast move.
            LevelManager.Instance.DecreaseBlock();
            LevelManager.Instance.EnterLevel();
            this.mask.gameObject.SetActive(false);
            this.mUIManager.HideUI(this.mUIId);
            if (carCoroutine != null)
            {
                TaskManager.Instance.StopCoroutine(carCoroutine);
                carCoroutine = null;
            }
        }
    }
}
