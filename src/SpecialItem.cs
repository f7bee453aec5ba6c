/*
 * Base class for board items that explode into other cells. TryExplode acts once per frame; unless
 * the item can only explode itself, it raises the jelly, animation and boss counters held by the
 * managers and closes its cell to falling items. It then runs the subclass's ExplodeCells
 * coroutine, and the end handler OnExpordeEnd lowers the same counters and reopens the cell.
 * StartAutoExplode is a timed variant that also holds the level and fall blocks until
 * _explodesCompleted is set. ExplodeCell is the shared step for hitting one cell, and ApplyHint
 * keeps the combo-hint effect in step.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;

namespace IxroLia
{
    public abstract class SpecialItem : Item
    {
        public bool canNotJoinToCombo;
        public bool SpecialItemCanOnlyExplodeSelf;

        /// <summary>
        /// Set by OnExpordeEnd or by the self-only branch of TryExplode; StartAutoExplode waits on
        /// it.
        /// </summary>
        private bool _explodesCompleted;
        /// <summary>
        /// Turns true once any cell hit through ExplodeCell held a jelly; JellyManager receives it
        /// when the explosion ends.
        /// </summary>
        private bool _jellyExploded;

        protected bool isTouchFire;

        /// <summary>
        /// Captured when an explosion starts; GetDirection measures from it, and OnExpordeEnd
        /// reopens this cell and clears the field.
        /// </summary>
        protected Cell cellRef;

        protected CellMatch _cellMatch;

        private EffectEntity comboHint;
        private bool lastHint = false;

        /// <summary>
        /// Resets every field this class adds, so each Init starts with no pending explosion or
        /// hint state.
        /// </summary>
        protected override void Init(ItemData data)
        {
            base.Init(data);

            canNotJoinToCombo = false;
            SpecialItemCanOnlyExplodeSelf = false;
            _explodesCompleted = false;
            _jellyExploded = false;
            _cellMatch = null;
            lastHint = false;
            cellRef = null;
            isTouchFire = false;
        }

        public bool CanJoinToComobo()
        {
            return canNotJoinToCombo || Dropping || Created;
        }

        public void SetTouchFire(bool isTouch)
        {
            isTouchFire = isTouch;
        }

        protected override void BeforeDestory()
        {
            base.BeforeDestory();

            // The cell match goes back to LevelMatchManager, and the hint effect is unbound.
            if (this._cellMatch != null)
            {
                LevelMatchManager.Instance.RecyleCellMatch(this._cellMatch);
                this._cellMatch = null;
            }

            DisplayComboHint(false);
        }

        /// <summary>
        /// Reacts only to a change, so repeated calls with the same value do not rebind the effect.
        /// </summary>
        public void ApplyHint(bool show)
        {
            if (lastHint == show)
            {
                return;
            }

            DisplayComboHint(show);
            lastHint = show;
        }

        public void SetCellMatch(CellMatch cellMatch)
        {
            // Passing the same CellMatch again is ignored; the comparison is by reference.
            if (_cellMatch != null && (object)_cellMatch == (object)cellMatch)
            {
                return;
            }

            _cellMatch = cellMatch;
        }

        public override void StartEx()
        {
            // Marks the item as exploding and kills its animation; a self-only item is destroyed
            // right away.
            SetEx(true);
            
            AnimationManager.Instance.KillAnimById(id, 100);  
            if (SpecialItemCanOnlyExplodeSelf)
            {
                Destory(false);
            }
        }

        /// <summary>
        /// 重载
        /// </summary>
        /// <returns></returns>
        public virtual bool ShouldBlockFalls()
        {
            return true;
        }

        public override bool CanRaiseGrade()
        {
            return false;
        }

        #region 执行动画,生成动画
        public virtual void StartAnimations()
        {
            LevelEntityManager.Instance.StartItemAnims(this);
        }

        public virtual void PlaySpecialItemCreationAnimation()
        {
            LayerTools.Hiden(this);

            // The item stays hidden for 0.3 s, then reappears with a COLLECT effect played for 0.5
            // s.
            Sequence sequence = DOTween.Sequence();
            sequence.AppendInterval(0.3f);
            sequence.AppendCallback(delegate
            {
                LayerTools.Show(this);
                EffectEntity entity = EffectManager.Instance.BindEffect(GameEffectType.COLLECT, this);
                entity.PlayInTime(0.5f);
            });

            return;
        }

        #endregion

        /// <summary>
        /// 重载
        /// </summary>
        /// <returns></returns>
        public override bool IsMagicItem()
        {
            return true;
        }

        /// <summary>
        /// 可以影响果冻
        /// </summary>
        /// <returns></returns>
        public override bool CanJellyEffect()
        {
            return false;
        }

        protected virtual bool ShouldRejectFallInside()
        {
            return true;
        }

        public void MoveToSpecialItem(Cell targetCell)
        {
            // Lifts the item to ITEMUP before the move animation starts.
            LayerTools.ChangeLayer(this, GameLayer.ITEMUP);
            LevelEntityManager.Instance.OnItemMoveToSpecial(this);

            AnimationManager.Instance.AppendMoveAnimation(this, targetCell);
        }

        protected abstract IEnumerator ExplodeCells();

        /// <summary>
        /// Holds the level, fall (when ShouldBlockFalls), animation and boss blocks while it runs
        /// and lowers each one at the end, so they stay paired. Example: waitTime 0.3 delays
        /// OnExplodeSelf and the hit on the item's own cell by 0.3 s.
        /// </summary>
        public IEnumerator StartAutoExplode(float waitTime = 0.3f)
        {
            JellyManager.Instance.WaitSpecialItem();
            cellRef = curCell;
            LevelManager.Instance.IncreaseBlock();
            SetEx(true);
            if (ShouldBlockFalls())
            {
                FallManager.Instance.IncreaseFallBlock();
            }
            FallManager.Instance.IncreaseItemAnimtion();
            LevelManager.Instance.IncreaseBossBlock();
            yield return TaskManager.Instance.GetWaitForSecond(waitTime);
            OnExplodeSelf();
            if (cellRef != null)
            {
                ExplodeCell(cellRef);
            }
            // Polls once per frame until OnExpordeEnd or the self-only branch of TryExplode sets
            // the flag.
            while (!_explodesCompleted)
            {
                yield return null;
            }
            JellyManager.Instance.SpecialItemEnded(_jellyExploded);
            LevelManager.Instance.ExplodeEnded();
            LevelManager.Instance.DecreaseBlock();
            if (ShouldBlockFalls())
            {
                FallManager.Instance.DecreaseFallBlock();
            }
            FallManager.Instance.DecreaseItemAnimtion();
            LevelManager.Instance.DecreaseBossBlock();
        }

        /// <summary>
        /// Showing when already shown, or hiding when already hidden, returns at once.
        /// </summary>
        public void DisplayComboHint(bool canGenerateCombo)
        {
            if (canGenerateCombo)
            {
                if (comboHint != null)
                {
                    return;
                }
                comboHint = EffectManager.Instance.BindEffect(GameEffectType.COMBOHINT, this);
                comboHint.Play();
            }
            else
            {
                if (comboHint == null)
                {
                    return;
                }
                comboHint.ClearBind();
                comboHint = null;
            }
        }

        private void OnExpordeEnd(bool isStoped)
        {
            // Lowers the counters TryExplode raised and reopens cellRef when
            // ShouldRejectFallInside is true; isStoped is not read.
            _explodesCompleted = true;
            SetEx(false);
            JellyManager.Instance.SpecialItemEnded(_jellyExploded);
            LevelManager.Instance.ExplodeEnded();
            FallManager.Instance.DecreaseItemAnimtion();
            LevelManager.Instance.DecreaseBossBlock();
            if (ShouldRejectFallInside())
            {
                cellRef.AcceptsFallInside();
            }
            cellRef = null;
        }

        public override bool TryExplode()
        {
            // ExFrame makes a second call in the same frame return false with no side effects.
            if (ExFrame == UnityEngine.Time.frameCount)
            {
                return false;
            }

            LevelEntityManager.Instance.HidenShadow( this);

            ExFrame = UnityEngine.Time.frameCount;

            // A self-only item skips ExplodeCells and just reports completion, so the wait in
            // StartAutoExplode can end.
            if (!SpecialItemCanOnlyExplodeSelf)
            {
                JellyManager.Instance.WaitSpecialItem();
                if (ShouldRejectFallInside())
                {
                    curCell.RejectsFallInside();
                }

                FallManager.Instance.IncreaseItemAnimtion();
                LevelManager.Instance.IncreaseBossBlock();
                cellRef = curCell;
                SetEx(true);

                Logger.Log("[SpecialItem try explored]");
                // ExplodeCells runs as a task, and OnExpordeEnd runs when it finishes.
                CoroutineTask explodeTask = TaskManager.Instance.CreateTask(ExplodeCells(), () => OnExpordeEnd(false), true, true);
            }
            else
            {
                _explodesCompleted = true;
            }

            DisplayComboHint(false);

            return true;
        }

        /// <summary>
        /// Hits a cell only when it exists, holds an item and that item accepts magic explosions;
        /// otherwise the cell's bubble shakes and false is returned.
        /// </summary>
        protected bool ExplodeCell(Cell cell)
        {
            if (cell.Exists && cell.HasItem && cell.curItem.CanEXByMagic() == true)
            {
                if (cell.curItem.GetItemType() == ItemType.Jelly)
                {
                    _jellyExploded = true;
                }
                Direction direction = (cellRef != null) ? GetDirection(cellRef, cell) : Direction.None;
                Item curItem = cell.curItem;
                // Score raising is blocked before the explosion and allowed again if
                // LevelManager.ExplodeCell reports failure.
                curItem.PreventRaiseScore();
                curItem.RecordSpecialItemExInfo(this, direction);
                bool flag = LevelManager.Instance.ExplodeCell(cell, null);
                if (!flag)
                {
                    curItem.AllowRaiseGrade();
                }
                return flag;
            }
            cell.ShakeBubble();
            return false;
        }

        /// <summary>
        /// Gives the direction from cur to to, with x and y taken as cur minus to. Example: cur
        /// (2,2) to (2,3) gives x 0, y -1, so Up; cur (3,2) to (1,2) gives x 2, so Right; cur (3,3)
        /// to (1,4) gives x 2, y -1, so RightUp.
        /// </summary>
        public Direction GetDirection(Cell cur, Cell to)
        {
            if (cur == null || to == null)
            {
                return Direction.None;
            }

            int x = cur.X - to.X;
            int y = cur.Y - to.Y;

            if (x == 0 && y == 0)
            {
                return Direction.None;
            }
            if (x == 0)
            {
                return y <= 0 ? Direction.Up : Direction.Down;
            }
            if (y == 0)
            {
                return x <= 0 ? Direction.Left : Direction.Right;
            }
            if (x > 0)
            {
                return (y <= 0) ? Direction.RightUp : Direction.RightDown;
            }
            return (y <= 0) ? Direction.LeftUp : Direction.LeftDown;
        }

        public virtual void AddScore(int v) { }

        /// <summary>
        /// Magic items score 0; any other item scores its own Score plus
        /// c.GetBubbleScoreIfPossible().
        /// </summary>
        protected static int GetScoreForSpecialItem(Item ci, Cell c)
        {
            return (ci.IsMagicItem()) ? 0 : (ci.Score() + c.GetBubbleScoreIfPossible());
        }

        protected virtual void OnExplodeSelf(){}
        public virtual void OnTouchCreate() { }

    }
}
