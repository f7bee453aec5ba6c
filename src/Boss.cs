/*
 * Drives a boss enemy in a level, keeping its counters in a BossInfo and its presentation in a
 * BossView, both of which Init must supply before any other call. Each OnCellExplode advances the
 * counters and may move the boss into PREPARE or SKILL. Entering SKILL marks a skill as pending
 * and holds a PropManager block request, and Update fires the skill only once no boss block, stat
 * animation or falling item remains. ThrowItems tweens newly created items from the boss skill
 * position onto random eligible cells, holding level and fall blocks until the whole throw
 * sequence completes. OnReduceHp applies damage and handles death and stun, and a stun suppresses
 * state changes until enough moves have passed.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

namespace IxroLia
{
    public class Boss
    {
        private BossInfo m_BossInfo;
        private BossView m_BossView;
        public const int IDLE = 0;       //boss坐在小车上，还不能点击
        public const int SKILL = 1;       //可释放技能状态
        public const int ENTER = 2;    //进入动画状态
        public const int PREPARE = 3; //boss揉头发 或者 要放技能提示模块
        public const int WIN = 4; //boss死亡
        public const int FAIL = 5; //可预留 挫败状态
        /// <summary>
        /// Current state; starts as IDLE because an int field defaults to 0.
        /// </summary>
        private int m_state;

        private const float ItemThrowLayerTime = 0.35f;
        /// <summary>
        /// Flight duration per 1000 units of distance, before the speed scale is applied.
        /// </summary>
        private const float ItemThrowMoveTime = 0.75f;
        private const float ItemThrowGetTime = 0.15f;

        /// <summary>
        /// True from entering SKILL until Update fires the skill or a stun cancels it; while true
        /// one PropManager block request is held, so every path that clears it also calls
        /// DecreaseBlockRequests.
        /// </summary>
        private bool useSkill = false;

        /// <summary>
        /// Reused buffer of candidate cells, cleared on every throw.
        /// </summary>
        List<Cell> celllist = new List<Cell>(32);

        private bool isStun= false;

        private int bossBlock = 0;//boss占据锁,有些动画必须全锁定boss释放技能

        public Boss()
        {
        }

        /// <summary>
        /// The exit hook sees the old and new state, then the field changes, then the enter hook
        /// sees the new and previous state; setting the same state again still runs both hooks.
        /// </summary>
        public void SetState(int state)
        {
            OnExitState(m_state, state);
            int lastState = m_state;
            m_state = state;
            OnEnterState(state, lastState);
        }

        /// <summary>
        /// Forwards straight to SetState, so no check is made before the state changes.
        /// </summary>
        public void TrySetState(int state)
        {
            SetState(state);
        }

        private void OnExitState(int state, int nextState)
        {
            // Going from PREPARE straight to SKILL keeps the prepare visuals, so the view is told
            // to exit prepare only for other targets.
            if (state == PREPARE && nextState != SKILL)
            {
                m_BossView.OnExitPrepare();

            }
        }

        private void OnEnterState(int state, int lastState)
        {
            if (state == ENTER)
            {
                m_BossView.OnBossEnter();
            }
            else if (state == PREPARE)
            {
                m_BossView.OnBossPrepare();
            }
            else if (state == SKILL)
            {
                //进入技能阶段
                useSkill = true;
                // Released either by Update when the skill fires or by OnReduceHp when a stun
                // cancels the pending skill.
                PropManager.Instance.IncreaseBlockRequests();
            }
        }

        public bool CanBlockTouch()
        {
            return useSkill && !isStun;
        }

        /// <summary>
        /// Polled every frame; the checks run in priority order, and the skill fires at most once
        /// per pending request.
        /// </summary>
        public void Update()
        {
            if (bossBlock > 0)//boss锁定优先级最高
            {
                return;
            }
            if (!useSkill)
            {
                return;
            }

            // Waits for stat animations and falling items to finish, so the throw picks from a
            // settled board.
            if (FallManager.Instance.IsStatAnimationRun()
                || FallManager.Instance.AreThereFallingItems())
            {
                return;
            }

            //boss释放技能
            useSkill = false;
            // The request is released before UseSkill runs, so an early return on game end does
            // not leave it held.
            PropManager.Instance.DecreaseBlockRequests();
            UseSkill();
        }

        private void UseSkill()
        {
            if (LevelManager.Instance.gameEnd)
            {
                return;
            }
            m_BossView.OnUseSkill();

            // While a tutorial is active, the skill only advances the tutorial and stops the
            // view's skill instead of throwing items.
            bool isBossGuide = (TutorialDataManager.currentTutorial != null);

            if (isBossGuide)
            {
                TutorialDataManager.currentTutorial.Next(null, false);
                m_BossView.StopSkill();
            }
            else
            {
                ThrowItems();
            }
        }

        /// <summary>
        /// Throws immediately without Update's gating, then resets the view's skill.
        /// </summary>
        public void ResetSkill()
        {
            ThrowItems();
            m_BossView.ResetSkill();
        }

        private void ThrowItems()
        {
            LevelManager lm = LevelManager.Instance;
            List<Cell> cells = lm.ExistCells;

            //优化，因为每次放技能都要求交集比较麻烦，可以满足条件的块预缓存
            celllist.Clear();
            int count = cells.Count;
            for (int i = 0; i < count; i++)
            {
                Cell cell = cells[i];
                // Only cells holding an item that reports it can be replaced are candidates.
                if (cell.HasItem && cell.curItem.CanBeReplacedByPreLevelBooster())
                {
                    celllist.Add(cell);
                }
            }
            UtilTools.Shuffle<Cell>(celllist);
            // With no candidates the method returns before the cooldown reset and skill count, so
            // BossInfo still reports the skill as ready, and no block is raised on this path.
            if (celllist.Count > 0)
            {
                m_BossInfo.ResetCD();
                m_BossInfo.OnSKillUse();
            }
            else
            {
                return;
            }
            //boss技能正常释放
            lm.IncreaseBlock();
            //开始扔道具
            FallManager.Instance.IncreaseStatAnimtion();
            // The outer sequence owns the blocks raised just above; its OnComplete releases them
            // and ends the view's skill.
            Sequence seq = DOTween.Sequence();
            seq.OnComplete(() =>
            {
                LevelManager.Instance.DecreaseBlock();
                LevelMatchManager.Instance.NotifyUpdate();
                FallManager.Instance.DecreaseStatAnimtion();
                m_BossView.OnExitSkill();
            });
            float delayTime = 0;
            //依次创建道具

            int childCount = 0;
            int groundItemCount = m_BossInfo.GetItemCount();
            // For example, 5 candidates and an item count of 3 use the first 3 shuffled cells; 2
            // candidates and a count of 3 use both.
            int throwItemCount = Mathf.Min(celllist.Count, groundItemCount);

            ItemData throwItemData = m_BossInfo.GetItemData();

            // Items are inserted at absolute positions from 0, so this interval sets a minimum
            // length for the outer sequence rather than delaying the first item.
            seq.AppendInterval(ItemThrowLayerTime * GameSpeedManager.Instance.TimeScale);
            while (childCount < throwItemCount)
            {
                Cell cell = celllist[childCount];

                Item lastItem = cell.curItem;
                Item throwItem = lm.CreateItem(throwItemData, cell, true);

                ItemEntity throwItemEntity = LevelEntityManager.Instance.GetItemEntity(throwItem);

                Transform throwItemTrans = throwItemEntity.transform;
                LayerManager.Instance.ChangeLayer(throwItemTrans, GameLayer.UITOP);

                Vector3 originPos = throwItemTrans.localPosition;
                Vector3 preThrowPos;

                Vector3 skillItemPos = ScreenPosManager.Instance.GetBossSkillPos(); //boss 要投掷的道具方块的坐标
                // The new item starts at the boss skill position at zero scale and flies back to
                // its cell's own position.
                throwItemTrans.localPosition = skillItemPos;
                preThrowPos = skillItemPos;

                throwItemTrans.localScale = Vector3.zero;

                Sequence itemSeq = DOTween.Sequence();

                skillItemPos = originPos - preThrowPos;
                float dis = skillItemPos.magnitude;
                // For a distance of 800, moveTime = 0.75 × 800 × 0.001 = 0.6 s and allTime = 0.75
                // s.
                float moveTime = ItemThrowMoveTime * dis * 0.001f;
                float allTime = moveTime + ItemThrowGetTime;

                itemSeq.AppendCallback(() =>
                {
                    EffectEntity moveEffect = EffectManager.Instance.BindEffect(GameEffectType.MOVECOUNT, throwItem);
                    moveEffect.SetSpeed(GameSpeedManager.Instance.CurSpeed);
                    moveEffect.PlayInTime(allTime * GameSpeedManager.Instance.TimeScale);

                });
                // The move runs together with a quick scale-in, then a squash and bounce through
                // 0.7, 1.15 and 0.925 back to full size.
                itemSeq.Append(throwItemTrans.DOLocalMove(originPos, moveTime * GameSpeedManager.Instance.TimeScale).SetEase(Ease.InSine));
                itemSeq.Join(throwItemTrans.DOScale(Vector3.one, 0.1f * GameSpeedManager.Instance.TimeScale).SetEase(Ease.InCubic));
                itemSeq.Append(throwItemTrans.DOScale(Vector3.one * 0.7f, 0.15f * GameSpeedManager.Instance.TimeScale).SetEase(Ease.InCubic));
                itemSeq.Append(throwItemTrans.DOScale(Vector3.one * 1.15f, 0.1f * GameSpeedManager.Instance.TimeScale).SetEase(Ease.OutSine));
                itemSeq.Append(throwItemTrans.DOScale(Vector3.one * 0.925f, 0.1f * GameSpeedManager.Instance.TimeScale).SetEase(Ease.InOutSine));
                itemSeq.Append(throwItemTrans.DOScale(Vector3.one, 0.1f * GameSpeedManager.Instance.TimeScale).SetEase(Ease.InOutSine));

                // At allTime, 0.15 s after arrival before the speed scale is applied, the thrown
                // item replaces or wraps the old one in the cell model.
                itemSeq.InsertCallback(allTime * GameSpeedManager.Instance.TimeScale, () =>
                {

                    LayerManager.Instance.ChangeLayer(throwItemTrans, GameLayer.ITEM);

                    SkillType skillType = m_BossInfo.GetSkillType();
                    // The old item's index is read before it is destroyed or nested and then given
                    // to the thrown item, so the cell keeps its order.
                    int index = LevelEntityManager.Instance.GetItemIndex(lastItem);
                    // Throw destroys the old item; Bind keeps it as the thrown item's inner item;
                    // any other SkillType leaves the cell and old item untouched.
                    if (skillType == SkillType.Throw)
                    {
                        cell.SetItem(throwItem);
                        lastItem.Destory(false);
                        throwItem.SetCell(cell);
                    }
                    else if (skillType == SkillType.Bind)
                    {
                        lastItem.LevelCell();
                        cell.SetItem(throwItem);
                        throwItem.SetCell(cell);
                        throwItem.SetInnerItem(lastItem);
                    }

                    LevelEntityManager.Instance.SetItemIndex(throwItem, index);
                   
                    LevelEntityManager.Instance.CheckShadow(throwItem);

                    EffectEntity endEffect = EffectManager.Instance.BindEffect(GameEffectType.COLLECT, throwItem);
                    endEffect.SetSpeed(GameSpeedManager.Instance.CurSpeed);
                    endEffect.PlayInTime(0.5f * GameSpeedManager.Instance.TimeScale);
                    SoundManager.Instance.Play(SoundType.Game_Boss_ThowProp, PlayMode.OnlyEffectMuteSpeed, null, 1f);

                }

                );

                // The stagger shrinks by 0.025 s per item with a 0.05 s floor: items start at 0,
                // 0.175, 0.325 and 0.45 s.
                float deltaTime = Mathf.Max(0.05f, 0.2f - 0.025f * childCount);
                if (childCount > 0)
                {
                    delayTime += deltaTime;
                }
                seq.Insert(delayTime, itemSeq);
                childCount++;
            }
        }

        private void SetStun(bool stun)
        {
            isStun = stun;
            if (stun)
            {
                m_BossView.OnDissy();
            }
            else
            {
                m_BossView.OnEixtDissy();
            }
        }

        /// <summary>
        /// Called per explosion step: the cooldown grows and the stun counts down, a finished stun
        /// returns to IDLE with a fresh cooldown, and when not stunned both the prepare and skill
        /// checks run, so one call can enter PREPARE and then move on to SKILL.
        /// </summary>
        public void OnCellExplode()
        {
            m_BossInfo.OnMove();
            if (isStun && m_BossInfo.CanRevetFromStun())
            {
                SetStun(false);
                m_BossInfo.ResetCD(); //boss结束眩晕 重置cd
                TrySetState(Boss.IDLE);
            }
            if (!isStun)
            {
                if (m_BossInfo.CanPrepare())
                {
                    TrySetState(Boss.PREPARE);
                }

                if (m_BossInfo.CanBossUseSkill())
                {
                    TrySetState(Boss.SKILL);
                }
            }
        }

        public void IncreaseBossBlock()
        {
            bossBlock++;
        }

        /// <summary>
        /// Clamped at zero, so an extra decrease does not make the counter negative.
        /// </summary>
        public void DecreaseBossBlock()
        {
            if (bossBlock > 0)
            {
                bossBlock--;
            }
        }

        /// <summary>
        /// Damage is checked for death first; otherwise a stun is entered when the damage since the
        /// last baseline reaches the stun threshold.
        /// </summary>
        public void OnReduceHp(int hp)
        {
            m_BossInfo.ReduceHp(hp);
            m_BossView.RefreshHP(false);
            if (m_BossInfo.IsBossDie())
            {
                //boss 死亡
                m_BossView.OnDie();
                TrySetState(WIN);
            }
            else
            {
                if (!isStun && m_BossInfo.CanBossStun())
                {
                    //to stun state!
                    SetStun(true);
                    m_BossInfo.EnterStun();
                    // A stun cancels any pending skill and gives back its block request.
                    if (useSkill)
                    {
                        useSkill = false;
                        PropManager.Instance.DecreaseBlockRequests();
                    }
                }
            }
            // While stunned, every hit moves the hp baseline to the current hp, so damage taken
            // during a stun does not count toward the next one.
            if (isStun)
            {
                m_BossInfo.SetStun();
            }
        }

        /// <summary>
        /// Must run before any other method, because every path dereferences the info and the view.
        /// </summary>
        public void Init(BossInfo bossInfo, BossView bossView)
        {
            m_BossInfo = bossInfo;
            m_BossView = bossView;
            InitView();
        }

        private void InitView()
        {
            m_BossView.BindBossInfo(m_BossInfo);
            m_BossView.LoadBossMode(m_BossInfo.GetBossID());
        }

        public void Hiden()
        {
            m_BossView.Hiden();
        }

    }

}
