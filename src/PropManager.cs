/*
 * Runs the in-level prop flow from a lazily created singleton. The singleton holds the selected
 * prop index, a click state, a block counter, per-prop use counts and the in-level temporary
 * stock. OnProClick gates a prop click and calls Run, which selects the prop and raises selection
 * events. CellTapped then checks the tapped cell against that prop, counts the use and calls
 * UsePro, which spends one temporary or bag item and starts a per-prop coroutine. The coroutines
 * mark the manager BUSY through IncreaseTurn and finish with BackToGamePlay, which clears the
 * selection, sets IDLE and resumes the level. Index 0 means no prop is selected.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
    public class PropManager
    {
        // 道具 锤子
        private const int Hammer = 1;
        // 道具 铁砧
        private const int Anvil = 2;
        // 道具 拳套
        private const int Glove = 3;
        // 道具 骰子
        private const int Dice = 4;
        // 道具 五步
        private const int FiveStep = 5;

        /// <summary>
        /// Sizes useCount. Prop indices start at 1, so a prop's slot is index - 1; for example
        /// FiveStep (5) uses useCount[4].
        /// </summary>
        public const int Prop_Count = 5;

        private static PropManager _propManager;

        // 点击使用状态
        private PropState state;
        // 阻挡请求的数量
        private int _blockRequests;

        private int operateSubtype;
        // 道具使用计数
        public int[] useCount = new int[Prop_Count];

        /// <summary>
        /// Currently selected prop index, or 0 when none is selected. CancelUsePro does nothing at
        /// 0, and BackToGamePlay sets it back to 0.
        /// </summary>
        private int _index = 0;

        // 临时道具数量
        public int tmpHammer = 0;
        public int tmpAvil = 0;
        public int tmpGlove = 0;
        public int tmpFive = 0;

        /// <summary>
        /// Private, so the only instance is the one created by Instance.
        /// </summary>
        private PropManager()
        {
        }

        /// <summary>
        /// Creates the instance on the first read, without locking, and returns the same object
        /// afterwards.
        /// </summary>
        public static PropManager Instance
        {
            get
            {
                if (_propManager == null)
                {
                    _propManager = new PropManager();
                }
                return _propManager;
            }
        }

        /// <summary>
        /// Resets the block counter, the selection and every use count. The click state and the
        /// temporary stocks are left as they are; InitTempItem clears the stocks.
        /// </summary>
        public void Init()
        {
            _blockRequests = 0;
            _index = 0;
            for (var i = 0; i < Prop_Count; i++)
            {
                useCount[i] = 0;
            }
        }
        #region 临时道具

        /// <summary>
        /// 增加临时道具的锤子数量
        /// </summary>
        /// <param name="count"></param>
        public void AddTmpHammer(int count)
        {
            tmpHammer += count;
            // Listeners receive the prop index, 1 for the hammer, which is the same form UsePro
            // fires after spending. The count is added unchecked, so a negative count lowers the
            // stock.
            GameEventManager.Instance.Fire(GameEvent.TMP_ITEM_UPDATE, Hammer);
        }

        /// <summary>
        /// 增加临时道具的铁砧数量
        /// </summary>
        /// <param name="count"></param>
        public void AddTmpAnvil(int count)
        {
            tmpAvil += count;
            GameEventManager.Instance.Fire(GameEvent.TMP_ITEM_UPDATE, Anvil);
        }

        /// <summary>
        /// 增加临时道具的拳套数量
        /// </summary>
        /// <param name="count"></param>
        public void AddTmpGlove(int count)
        {
            tmpGlove += count;
            GameEventManager.Instance.Fire(GameEvent.TMP_ITEM_UPDATE, Glove);
        }

        /// <summary>
        /// 增加临时道具的五步数量
        /// </summary>
        /// <param name="count"></param>
        public void AddTmpFive(int count)
        {
            tmpFive += count;
            GameEventManager.Instance.Fire(GameEvent.TMP_ITEM_UPDATE, Glove);
        }

        /// <summary>
        /// Zeroes the four temporary stocks. Dice has no temporary stock, which is why
        /// GetTmpItemCount returns 0 for it.
        /// </summary>
        public void InitTempItem()
        {
            tmpHammer = 0;
            tmpAvil = 0;
            tmpGlove = 0;
            tmpFive = 0;
        }
        #endregion

        /// <summary>
        /// Each call should be paired with DecreaseBlockRequests; while the counter is above 0,
        /// OnProClick ignores every click.
        /// </summary>
        public void IncreaseBlockRequests()
        {
            _blockRequests++;
        }

        public void DecreaseBlockRequests()
        {
            _blockRequests--;
            // Clamped at zero so that an extra decrease cannot leave the counter negative, which
            // would let a later increase fail to block clicks.
            if (_blockRequests < 0) _blockRequests = 0;
        }

        /// <summary>
        /// Returns true only when Esc cancelled a selection in START. In IDLE or BUSY it does
        /// nothing and returns false.
        /// </summary>
        public bool OnEscPress()
        {
            if (state == PropState.START)
            {
                CancelUsePro();
                return true;
            }
            return false;
        }

        public void CancelUsePro()
        {
            // With no prop selected there is nothing to undo.
            if (_index == 0)
            {
                return;
            }
            StageManager.getInstance().CurrentStage.UIManager.HideUI((int)UIConst.StagePanelId.TopSelectLayer, UICollection.EUIParentType.UICanvas);
            BackToGamePlay(this._index);
        }

        public void OnProClick(int index)
        {
            // 打点
            if (index != _index) SDKLogUtil.getInstance().LogUserOperate("itemIcon", (int)GetItemType(index), "1");

            // Hints are reset on every click, before any gate, so a rejected click still clears
            // the current hint.
            LevelTipManager.Instance.Reset();
            LevelMatchManager.Instance.ResetTip();
            // 关卡还没开始
            if (_blockRequests > 0)
            {
                return;
            }
            // Level gates come in this order: no moves left or game ended, then the level's own
            // suitability check, then blasters still waiting to launch. Any of them rejects the
            // click silently.
            var level = LevelManager.Instance;
            // 0步之后 || 关卡已经胜利
            if (level.moveLeft <= 0 || level.gameEnd)
            {
                return;
            }
            // 是否适合点击
            if (!level.SuitForProp())
            {
                return;
            }
            // 等待操作项
            if (CollectorItemsController.Instance.GetBlasters().WaitingToLaunchCount() > 0)
            {
                return;
            }
            // Stock is temporary plus bag, and the click passes if either is positive; for example
            // tmpHammer 0 with 2 in the bag passes. Dice counts only the bag, because its
            // temporary count is always 0.
            int count = RealBagUtil.GetItemCount(GetItemType(index));
            if (GetTmpItemCount(index) <= 0 && count <= 0)
            {
                // 道具不足
                StageManager.getInstance().CurrentStage.UIManager.ShowUI((int)UIConst.StagePanelId.ResourceNotEnougth, GetItemType(index), UICollection.EUIParentType.UI2);
                return;
            }
            // A prop whose effect is still running (BUSY) blocks selection. This check comes after
            // the stock check, so an out-of-stock click still opens the resource panel while busy.
            if (state == PropState.BUSY)
            {
                return;
            }
            // Clicking the already selected prop toggles it off: the selection layer is hidden and
            // gameplay resumes.
            if (index == _index)
            {
                GameEventManager.Instance.Fire(GameEvent.PLAY_AREA_CLICK, 1);
                StageManager.getInstance().CurrentStage.UIManager.HideUI((int)UIConst.StagePanelId.TopSelectLayer, UICollection.EUIParentType.UICanvas);
                BackToGamePlay(this._index);
                // 打点
                SDKLogUtil.getInstance().LogUserOperate("itemIcon", (int)GetItemType(index), "2");
                return;
            }
            // The level is paused while the player picks a cell; BackToGamePlay sets it back to
            // RUNNING. Run overwrites _index, so switching from one prop to another does not fire
            // PROP_UNSELECT_PROP for the first one.
            level.SetState(Level_State.PAUSE);
            Run(index);
        }

        /// <summary>
        /// 处理道具使用开始，进入等待状态
        /// </summary>
        /// <param name="index"></param>
        public void Run(int index)
        {
            // Run does no gating of its own, so any caller other than OnProClick must check stock
            // and state itself.
            GameEventManager.Instance.Fire(GameEvent.PLAY_AREA_CLICK, 1);
            // 记录各种道具的索引
            this._index = index;
            // 进入USE道具的状态
            this.state = PropState.START;
            StageManager.getInstance().CurrentStage.UIManager.ShowUI((int)UIConst.StagePanelId.TopSelectLayer, GetItemType(index), UICollection.EUIParentType.UI2);
            // 开始点击时触发道具监听
            GameEventManager.Instance.Fire(GameEvent.PROP_NOTIFY, 1);
            // 选中后可以点击的区域 -缩放并高亮
            GameEventManager.Instance.Fire(GameEvent.PROP_SELECT_PROP, _index);
            // 道具选中后不再显示提示
            LevelMatchManager.Instance.DisableHints();
        }

        /// <summary>
        /// cell点击后，判断是否可以使用道具，并减少数量
        /// </summary>
        /// <param name="cell"></param>
        public void CellTapped(Cell cell)
        {
            // Missing, empty or magic-item cells are ignored and the prop stays selected, so the
            // player can tap again. A prop must be selected (_index 1 to 5), because useCount is
            // indexed with _index - 1.
            if (!cell.Exists || !cell.HasItem) return;
            var item = cell.curItem;
            if (item.IsMagicItem()) return;
            if (state == PropState.BUSY)
            {
                return;
            }
            // Each prop has its own item test, and dice also needs DiceManager to allow a shuffle.
            // FiveStep has no test, so any non-magic item cell accepts it.
            if (_index == Dice)
            {
                if (!item.CanExByCube()) return;
                if (!DiceManager.Instance.CanShuff()) return;
            }
            if (_index == Hammer && !item.CanExByHammer()) return;
            if (_index == Anvil && !item.CanExByMine()) return;
            if (_index == Glove && !item.CanExByCar()) return;
            // The selection visuals are torn down before the use, and the layer is hidden from
            // UI2, the parent Run showed it in.
            GameEventManager.Instance.Fire(GameEvent.PROP_NOTIFY, 0);
            GameEventManager.Instance.Fire(GameEvent.PROP_UNSELECT_PROP, _index);
            GameEventManager.Instance.Fire(GameEvent.PLAY_AREA_CLICK, 0);
            StageManager.getInstance().CurrentStage.UIManager.HideUI((int)UIConst.StagePanelId.TopSelectLayer, UICollection.EUIParentType.UI2);
            // 使用道具计数加1
            useCount[_index - 1]++;
            UsePro(cell);
        }
        /// <summary>
        /// 处理道具使用过程
        /// </summary>
        /// <param name="cell"></param>
        private void UsePro(Cell cell)
        {
            // 减少1个道具
            int itemCount = GetTmpItemCount(_index);
            // Temporary stock is spent first. Only when it is zero is one bag item used, tagged
            // with a method string made of the literal prefix and the bag's EItemType.Level count.
            if (itemCount > 0)
            {
                ReduceTmpItem(_index);
            }
            else
            {
                var method = "等级_" + Bag.Inst.GetItemCount(EItemType.Level);
                RealBagUtil.UseItem(GetItemType(_index), 1, method);
            }
            // Fired with the prop index for every prop, dice included.
            GameEventManager.Instance.Fire(GameEvent.TMP_ITEM_UPDATE, _index);
            // Each coroutine runs across later frames through TaskManager and ends by calling
            // BackToGamePlay itself.
            if (_index == Hammer)
            {
                TaskManager.Instance.StartNormalCoroutine(UseHammer(cell));
            }
            else if (_index == Anvil)
            {
                TaskManager.Instance.StartNormalCoroutine(UseAnvil(cell));
            }
            else if (_index == Glove)
            {
                TaskManager.Instance.StartNormalCoroutine(UseGlove(cell));
            }
            else if (_index == Dice)
            {
                TaskManager.Instance.StartNormalCoroutine(UseDice(cell));
            }
            else if (_index == FiveStep)
            {
                TaskManager.Instance.StartNormalCoroutine(UseFive(cell));
            }

            // Fires as soon as the coroutine has been started, not when it finishes, so listeners
            // see it before the prop's effect has played.
            GameEventManager.Instance.Fire(GameEvent.PROP_USE_END, 0);
        }

        /// <summary>
        /// 退出操作回到游戏UI， index是传入的索引
        /// </summary>
        private void BackToGamePlay(int index)
        {
            GameEventManager.Instance.Fire(GameEvent.PROP_NOTIFY, 0);
            GameEventManager.Instance.Fire(GameEvent.PROP_UNSELECT_PROP, index);
            // Returning to IDLE with _index 0 ends the selection; any further cell tap needs a new
            // Run.
            this.state = PropState.IDLE;
            this._index = 0;
            // 重新显示提示
            LevelMatchManager.Instance.EnableHints();
            // Resumes the level that OnProClick paused.
            LevelManager.Instance.SetState(Level_State.RUNNING);
            JellyManager.Instance.RemoveBlock();
        }

        /// <summary>
        /// 用锤子
        /// </summary>
        /// <param name="cell"></param>
        private IEnumerator UseHammer(Cell cell)
        {
            // IncreaseTurn runs before the first yield, so the state is already BUSY and blocks
            // clicks and taps during the animation.
            IncreaseTurn();
            yield return null;
            var eff = EffectManager.Instance.ShowEffect(GameEffectType.HAMMER, null) as HammerEffectEntity;
            // Waits until the hammer effect's movement enumerator completes.
            yield return eff.MoveTo(cell);
            // Gameplay resumes one frame before the fall block is released.
            BackToGamePlay(Hammer);
            yield return null;
            FallManager.Instance.DecreaseFallBlock();
            // In a forced tutorial, the tutorial step advances once the hammer has landed.
            if (TutorialPanel.Instance != null && TutorialDataManager.IsOpenTutorial)
            {
                TutorialPanel.Instance.tutorialForcePart.Next(null, false);
            }
        }
        private IEnumerator UseAnvil(Cell cell)
        {
            IncreaseTurn();
            yield return null;
            var eff = EffectManager.Instance.ShowEffect(GameEffectType.ANVIL, null) as AnvilEffectEntity;
            yield return eff.MoveTo(cell);
            // The pause is scaled by the speed setting; for example 0.1 s times a TimeScale of 2
            // waits 0.2 s.
            yield return TaskManager.Instance.GetWaitForSecond(0.1f * GameSpeedManager.Instance.TimeScale);
            FallManager.Instance.DecreaseFallBlock();
            yield return null;
            // Gameplay resumes only after nothing is falling, so the board has settled before the
            // player can act again.
            while (FallManager.Instance.AreThereFallingItems())
            {
                yield return null;
            }
            BackToGamePlay(Anvil);
        }
        private IEnumerator UseGlove(Cell cell)
        {
            IncreaseTurn();
            yield return null;
            var eff = EffectManager.Instance.ShowEffect(GameEffectType.SHOES, null) as ShoesEffectEntity;
            yield return eff.MoveTo(cell);
            BackToGamePlay(Glove);
        }
        private IEnumerator UseDice(Cell cell)
        {
            // A failed shuffle closes the selection without spending a turn. The item was already
            // deducted in UsePro.
            if (!DiceManager.Instance.Shuffle())
            {
                BackToGamePlay(Dice);
                yield break;
            }
            IncreaseTurn();
            // Waits 0.9 s times TimeScale before resuming gameplay.
            yield return TaskManager.Instance.GetWaitForSecond(0.9f * GameSpeedManager.Instance.TimeScale);
            BackToGamePlay(Dice);
            FallManager.Instance.DecreaseFallBlock();
        }
        private IEnumerator UseFive(Cell cell)
        {
            // Does not call IncreaseTurn, so there are no fall or jelly blocks to undo.
            LevelManager.Instance.moveLeft += 5;
            BackToGamePlay(FiveStep);
            yield break;
        }

        /// <summary>
        /// Sets BUSY so that clicks and taps are ignored until BackToGamePlay sets IDLE. It also
        /// advances the level's turn number and raises the fall and jelly block counts.
        /// </summary>
        private void IncreaseTurn()
        {
            var level = LevelManager.Instance;
            level.IncreaseTurnNo();
            state = PropState.BUSY;
            FallManager.Instance.IncreaseFallBlock();
            JellyManager.Instance.AddBlock();
        }
        /// <summary>
        /// 获取当前支持的道具的数量， tmp指关卡中获得的道具
        /// </summary>
        /// <param name="index"></param>
        public int GetTmpItemCount(int index)
        {
            int count = Bag.Inst.GetItemCount(EItemType.Level);
            // Dice and any unknown index fall through to 0.
            if (index == Hammer) return tmpHammer;
            if (index == Anvil) return tmpAvil;
            if (index == Glove) return tmpGlove;
            if (index == FiveStep) return tmpFive;
            return 0;
        }
        /// <summary>
        /// 减少道具数量
        /// </summary>
        /// <param name="index"></param>
        public void ReduceTmpItem(int index)
        {
            if (index == Hammer)
            {
                tmpHammer--;
            }
            else if (index == Anvil)
            {
                tmpAvil--;
            }
            else if (index == Glove)
            {
                tmpGlove--;
            }
            else if (index == FiveStep)
            {
                tmpFive--;
            }
        }
        /// <summary>
        /// Maps a prop index to its bag item type; 0 or any out-of-range index gives
        /// EItemType.None.
        /// </summary>
        public static EItemType GetItemType(int index)
        {
            if (index == Hammer) return EItemType.Hammer;
            if (index == Anvil) return EItemType.Anvil;
            if (index == Glove) return EItemType.BoxingGlove;
            if (index == Dice) return EItemType.Dice;
            if (index == FiveStep) return EItemType.FiveStep;
            return EItemType.None;
        }

        /// <summary>
        /// Reverse of GetItemType; any other type gives 0, the no-selection index.
        /// </summary>
        public static int GetItemIndex(EItemType type)
        {
            if (type.Equals(EItemType.Hammer))
            {
                return Hammer;
            }
            if (type.Equals(EItemType.Anvil))
            {
                return Anvil;
            }
            if (type.Equals(EItemType.BoxingGlove))
            {
                return Glove;
            }
            if (type.Equals(EItemType.Dice))
            {
                return Dice;
            }
            if (type.Equals(EItemType.FiveStep))
            {
                return FiveStep;
            }
            return 0;
        }
    }
}
