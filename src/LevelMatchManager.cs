/*
 * Finds groups of connected board cells that could be matched or combined, then uses them to drive
 * hints, match events and the decision to shuffle the board or lose the level. Each frame Update
 * is throttled by needUpdate and a short timer, then GetAllMatch fills allMatches with pooled
 * CellMatch objects. Those groups are counted, hinted and reported, and Clear hands them back to
 * the pool. All searches share one visited map sized by Init, so Init must run before any search.
 * IncreaseBlock and DecreaseBlock hold a counter that stops shuffling while it is above zero.
 */
using System.Collections.Generic;

namespace IxroLia
{
    // This class is used to find possible Item combination.
    public class LevelMatchManager
    {
        /// <summary>
        /// Lazily created single instance, built on the first read of Instance.
        /// </summary>
        private static LevelMatchManager _lmManager;

        private LevelMatchManager() {
        }

        public static LevelMatchManager Instance
        {
            get
            {
                if (_lmManager == null) {
                    _lmManager = new LevelMatchManager();
                }
                return _lmManager;
            }
        }

        /// <summary>
        /// Sizes the visited map to width * realHeight from the level data, so every Cell.Index
        /// used by the searches must fall in [0, width * height). It also turns hints on and
        /// requests a first pass.
        /// </summary>
        public void Init() {
            var data = LevelDataManager.Instance;

            width = data.width;
            height = data.realHeight;
            cellVisitedMap = new bool[width * height];

            needUpdate = true;
            _enabled = true;
            _shuffleBlocker = 0;
        }

        /// <summary>
        /// Each call adds one to a counter that suppresses automatic shuffling in Update while it
        /// is non-zero; calls are meant to be paired with DecreaseBlock.
        /// </summary>
        public void IncreaseBlock()
        {
            _shuffleBlocker += 1;
        }

        /// <summary>
        /// Never lets the counter go below zero, and always requests a new pass so a shuffle held
        /// back by the block can happen once the counter reaches zero.
        /// </summary>
        public void DecreaseBlock()
        {
            if (_shuffleBlocker > 0) {
                _shuffleBlocker -= 1;
            }

            NotifyUpdate();
        }

        /// <summary>
        /// Recycles current matches, clears visit marks and restores the same flags Init sets,
        /// without resizing the visited map.
        /// </summary>
        public void Reset() {
            Clear();
            ClearVisitMap();

            needUpdate = true;
            _enabled = true;
            _shuffleBlocker = 0;
            ResetTip();
        }

        /// <summary>
        /// Makes Update return at once; Update itself calls this before a shuffle, which also skips
        /// the tip animation for that pass.
        /// </summary>
        public void DisableHints() {
            _enabled = false;
        }

        public void EnableHints() {
            _enabled = true;
            needUpdate = true;
        }

        // Mark that all Matches should be updated.
        public void NotifyUpdate() {
            needUpdate = true;
        }

        // Force to update all Matches right now.
        public void ForceUpdate()
        {
            // Drops the accumulated delay along with setting the flag, so the throttle in Update
            // starts counting again from zero.
            updateTime = 0f;
            needUpdate = true;
        }

        public void ResetTip() {
        }

        public void Update()
        {
            // Both a pending request and enabled hints are needed before any work is done.
            if (!needUpdate) {return;}
            if (!_enabled) {return;}

            updateTime += UnityEngine.Time.deltaTime;
            // Without a visible tip, passes are throttled: delta time accumulates until it exceeds
            // 0.06 s, then the timer and the request flag are cleared. While a tip is shown, every
            // frame runs a full pass and needUpdate stays set.
            if (!LevelTipManager.Instance.showTip) {
                if (updateTime > 0.06) {
                    updateTime = 0f;
                    needUpdate = false;
                } else {
                    return;
                }
            }

            GetAllMatch();

            int possibleMatchCount = 0;
            int possibleComboCount = 0;
            int realComboCount = 0;

            int matchCount = allMatches.Count;

            bool doTip = false;
            CellMatch maxmatch = null;
            int maxlen = 0;
            bool firstShowHand = false;
            if (LevelTipManager.Instance.showTip) {
                doTip = true;
                LevelTipManager.Instance.Reset();
                // The hand pointer is shown only when the bag holds exactly one Level item.
                int itemLevelCount = Bag.Inst.GetItemCount(EItemType.Level);
                if (itemLevelCount == 1) {
                    firstShowHand = true;
                }
            }

            MatchInfoManager.Clear();
            for (int i = 0; i < matchCount; ++i) {
                CellMatch m = allMatches[i];

                if (m.canExplode) {
                    possibleMatchCount += 1;
                }

                // Groups started on a magic item count as possible combos. The hint candidate is
                // the largest explodable group whose clicked cell is not magic, e.g. with
                // explodable groups of 3 and 5 cells, the 5-cell one wins; ties keep the first
                // found.
                if (m.clickedCell.HasItem && m.clickedCell.curItem.IsMagicItem()) {
                    possibleComboCount += 1;
                } else if (m.canExplode && doTip && m.allCells.Count > maxlen) {
                    maxlen = m.allCells.Count;
                    maxmatch = m;
                }

                //由于掉落会产生偶发性的假匹配, 因此需要锁住匹配消息直到掉落结束
                if (!FallManager.Instance.AreThereActiveAnimations() && !LevelManager.Instance.gameEnd) {
                    MatchInfoManager.Append(m);
                }

                List<Cell> mCells = m.allCells;
                bool realCombo = false;
                for (int j = 0, mcount = mCells.Count; j < mcount; ++j) {
                    Cell cell = mCells[j];
                    Item item = cell.curItem;
                    if (cell.HasItem) {
                        // realCombo ends up as m.hasCombo if the group holds at least one magic
                        // item that is not dropping.
                        if (item.IsMagicItem() && !item.Dropping) {
                            //对于魔法物品来说, 只有两个匹配相连才能被标记为Hints
                            (item as SpecialItem).ApplyHint(m.hasCombo);
                            realCombo = m.hasCombo;
                        }

                        // Base-colour items show the special item this group would create, or have
                        // their hint cleared when it creates none.
                        if (item.IsBaseColorItem()) {
                            SolidColorItem scItem = cell.curItem as SolidColorItem;
                            if (scItem != null) {
                                if (m.hasSpecialItem) {
                                    var type = m.specialItemType;
                                    scItem.SetHint(type);
                                } else {
                                    scItem.ResetHint();
                                }
                            }
                        }
                    }
                }//for

                if (realCombo) {
                    realComboCount += 1;
                }
            }//for 0..matchCount-1

            // Two separate MatchMade events are fired, with 0 for a special-item message and 1 for
            // a combine message, both decided from what was appended above.
            if (MatchInfoManager.ShouldSendSpecialMsg()) {
                GameEventManager.Instance.Fire(GameEvent.MatchMade, 0);
            }
            if (MatchInfoManager.ShouldSendCombineMsg()) {
                GameEventManager.Instance.Fire(GameEvent.MatchMade, 1);
            }

            MatchInfoManager.Clear();

            // Groups that are real combos are not counted as plain moves. Example: 2 explodable
            // groups, 1 of them a real combo, leaves 1, so no shuffle is attempted.
            possibleMatchCount -= realComboCount;

            //perform shuffle if no match found
            LevelManager lm = LevelManager.Instance;
            // A shuffle is considered only on a settled board: game running, no falls active or
            // blocked, nothing moving, not in throw state, no blasters waiting, and no plain move
            // left.
            if (!lm.gameEnd &&
                !FallManager.Instance.AreThereActiveAnimations() &&
                !FallManager.Instance.AreFallsBlocked() &&
                !MoveItemManager.Instance.IsMoving() &&
                !lm.InThrowState() &&
                CollectorItemsController.Instance.GetBlasters().WaitingToLaunchCount() == 0 &&
                possibleMatchCount == 0) {
                // Any outstanding block, or any existing cell that items cannot fall into, cancels
                // the shuffle.
                bool shuffle = _shuffleBlocker == 0;

                List<Cell> exists = lm.ExistCells;
                for (int i = 0, Count = exists.Count; i < Count; ++i) {
                    Cell cell = exists[i];
                    if (!cell.CanItemsFallInside()) {
                        shuffle = false;
                        break;
                    }
                }

                // When the dice manager reports an empty shuffle, the level is lost only if no
                // combo of either kind exists; otherwise nothing happens.
                if (shuffle && DiceManager.Instance.IsEmptyShuffle()) {
                    if (possibleComboCount == 0 && realComboCount == 0) {
                        lm.LoseLevel();
                    }
                    shuffle = false;
                }

                if (shuffle) {
                    DisableHints();
                    // Shuffle returning false means it did not take place. With combos available
                    // and moves left, hints are turned back on; otherwise the level is lost unless
                    // a real combo remains.
                    if (!DiceManager.Instance.Shuffle()) {
                        if (possibleComboCount > 0) {
                            if (lm.moveLeft > 0) {
                                //если в текущем уровне есть комбо способное помочь, но шафл почемуто не сработал, показываем хинт, надеемся это поможет игроку сделать ход
                                EnableHints();
                            } else if (realComboCount == 0) {
                                lm.LoseLevel();
                            }
                        } else if (realComboCount == 0) {
                            lm.LoseLevel();
                        }
                    }
                }
            }

            // The tip is played only if hints are still enabled after the shuffle logic and no
            // fall is running.
            if (_enabled &&
                !lm.gameEnd &&
                !FallManager.Instance.AreThereActiveAnimations() &&
                doTip) {
                doTip = false;
                if (maxmatch != null) {
                    List<Cell> Cells = maxmatch.allCells;
                    for (int i = 0, Count = Cells.Count; i < Count; ++i) {
                        AnimationManager.Instance.ApplayAnimation(
                            Cells[i].curItem,
                            AnimType.Tip, null, true);
                    }
                    if (firstShowHand) {
                        firstShowHand = false;
                        LevelTipManager.Instance.MoveHand(maxmatch.clickedCell);
                    }
                }
            }

            // Returns every group of this pass to the pool, so allMatches is empty before the next
            // GetAllMatch.
            Clear();
        }

        // 停止红色光环效果
        public void StopSpecialItemMarks() {
            // Walks columns x and rows y up to the fixed height of the board, clearing the hint on
            // every solid-colour item.
            LevelManager lInst = LevelManager.Instance;

            int width = lInst.GetWdith();
            int normalHeight = lInst.GetFixedHeight();
            Cell[][] cells = LevelManager.Instance.cells;

            for (int x = 0; x < width; ++x) {
                for (int y = 0; y < normalHeight; ++y) {
                    if (cells[x][y].HasItem) {
                        SolidColorItem scItem = cells[x][y].curItem as SolidColorItem;
                        if (scItem != null) {
                            scItem.ResetHint();
                        }
                    }
                }
            }
        }

        //通过匹配组件搜索

        public CellMatch GetSingleMatch(Cell cell) {
            // The returned match comes from the pool and is not stored in allMatches, so Clear
            // will not recycle it. For an empty, non-base-colour or dropping cell it is returned
            // with no cells added. The finally block runs Summarize on every exit path, including
            // that early return.
            CellMatch match = GetCellMatch(cell);
            try {
                if (!cell.Exists ||
                    !cell.HasItem ||
                    !cell.curItem.IsBaseColorItem() ||
                    cell.curItem.Dropping) {
                    return match;
                }

                ClearVisitMap();

                match.allCells.Add(cell);
                cellVisitedMap[cell.Index] = true;

                FindSingleMatch(match, match.clickedCell);
            } finally {
                match.Summarize();
            }

            return match;
        }

        /// <summary>
        /// Resets every entry of the shared map so a new search starts with no cell visited.
        /// </summary>
        void ClearVisitMap() {
            for (int i = cellVisitedMap.Length, j = 0; j< i; ++j) {
                cellVisitedMap[j] = false;
            }
        }

        /// <summary>
        /// Depth-first flood fill over the four neighbours. Recursion depth grows with the size of
        /// the connected group.
        /// </summary>
        void FindSingleMatch(CellMatch cellMatch, Cell cell) {
            Cell[] neighbours = cell.neigbours;
            for (int i = 4, j = 0; j < i; ++j) {
                Cell neighbourCell = neighbours[j];
                // Missing or FixInScroll neighbours are skipped without being marked, so they
                // never join and are never recorded as visited.
                if (neighbourCell == null ||
                    neighbourCell.FixInScroll) {
                    continue;
                }

                int Int = neighbourCell.Index;

                // A neighbour is marked the first time it is seen, even when it does not match, so
                // no cell is examined twice within one search.
                if (!cellVisitedMap[Int]) {
                    cellVisitedMap[Int] = true;
                    if (neighbourCell.Exists && neighbourCell.HasItem) {
                        Item item = neighbourCell.curItem;
                        // Joins only non-dropping base-colour items whose match type equals the
                        // group's matchType.
                        if (item.IsBaseColorItem() &&
                            item.GetMatchType() == cellMatch.matchType &&
                            !item.Dropping) {
                            cellMatch.allCells.Add(neighbourCell);
                            FindSingleMatch(cellMatch, neighbourCell);
                        }
                    }
                }
            }// for
        }

        //通过combo组件搜索

        public CellMatch GetComboMatch(Cell cell) {
            // Same contract as GetSingleMatch, but the group is every connected non-dropping magic
            // item, whatever its colour.
            CellMatch match = GetCellMatch(cell);
            try {
                if (!cell.Exists ||
                    !cell.HasItem ||
                    !cell.curItem.IsMagicItem() ||
                    cell.curItem.Dropping) {
                    return match;
                }

                ClearVisitMap();

                match.allCells.Add(cell);
                cellVisitedMap[cell.Index] = true;
                FindComboMatch(match, cell);
            } finally {
                match.Summarize();
            }
            return match;
        }

        void FindComboMatch(CellMatch cellMatch, Cell cell) {
            Cell[] neighbours = cell.neigbours;
            for (int i = 4, j = 0; j < i; ++j) {
                Cell neighbourCell = neighbours[j];
                if (neighbourCell == null ||
                    neighbourCell.FixInScroll) {
                    continue;
                }

                int Int = neighbourCell.Index;

                if (!cellVisitedMap[Int]) {
                    cellVisitedMap[Int] = true;
                    if (neighbourCell.Exists &&
                        neighbourCell.HasItem) {
                        if (neighbourCell.curItem.IsMagicItem() &&
                            !neighbourCell.curItem.Dropping) {
                            cellMatch.allCells.Add(neighbourCell);
                            FindComboMatch(cellMatch, neighbourCell);
                        }
                    }
                }
            }// for
        }

        /// <summary>
        /// Splits ExistCells into groups, all sharing one visited map, so a cell already taken by
        /// an earlier group never starts another. Matches are appended to allMatches without
        /// clearing it first, so Clear must run between passes.
        /// </summary>
        public void GetAllMatch() {
            ClearVisitMap();
            List<Cell> cells = LevelManager.Instance.ExistCells;
            CellMatch match = null;
            for (int i = 0; i < cells.Count; ++i) {
                int Int = cells[i].Index;

                if (!cellVisitedMap[Int]) {
                    match = GetMatch(cells[i]);
                    if (match != null) {
                        allMatches.Add(match);
                    }
                }
            }
        }

        /// <summary>
        /// Marks the start cell and adds it before any check, so even an empty or unusable cell
        /// yields a one-cell group. The cell is searched from only if it holds a non-dropping
        /// base-colour item, or a magic item for which CanJoinToComobo returns false.
        /// </summary>
        CellMatch GetMatch(Cell cell) {
            cellVisitedMap[cell.Index] = true;
            CellMatch match = GetCellMatch(cell);
            CellMatch ret = null;
            try {
                match.allCells.Add(cell);
                if (!cell.Exists || !cell.HasItem ||
                    cell.curItem.Dropping ||
                    (!cell.curItem.IsBaseColorItem() &&
                        (!cell.curItem.IsMagicItem() ||
                        (cell.curItem as SpecialItem).CanJoinToComobo()))) {
                    ret = match;
                } else {
                    FindMatch(match, cell);
                    ret = match;
                }
            } finally {
                match.Summarize();
            }
            return ret;
        }

        /// <summary>
        /// Grows a group by the same rules used in GetMatch. Unusable neighbours are marked so they
        /// never start a group.
        /// </summary>
        void FindMatch(CellMatch cellMatch, Cell cell) {
            Cell[] neighbours = cell.neigbours;
            for (int i = 4, j = 0; j < i; ++j) {
                Cell neighbourCell = neighbours[j];
                if (neighbourCell == null ||
                    neighbourCell.FixInScroll) {
                    continue;
                }

                int Int = neighbourCell.Index;

                if (!cellVisitedMap[Int]) {
                    if (!neighbourCell.Exists ||
                        !neighbourCell.HasItem ||
                        neighbourCell.curItem.Dropping ||
                        (!neighbourCell.curItem.IsBaseColorItem() &&
                            (!neighbourCell.curItem.IsMagicItem() ||
                            (neighbourCell.curItem as SpecialItem).CanJoinToComobo()))) {
                        cellVisitedMap[Int] = true;
                    } else if (neighbourCell.curItem.IsMagicItem() && cell.curItem.IsMagicItem()) {
                        cellVisitedMap[Int] = true;
                        cellMatch.allCells.Add(neighbourCell);
                        FindMatch(cellMatch, neighbourCell);
                    } else if (neighbourCell.curItem.GetMatchType() == cellMatch.matchType &&
                        !neighbourCell.curItem.IsMagicItem() &&
                        !cell.curItem.IsMagicItem()) {
                        cellVisitedMap[Int] = true;
                        cellMatch.allCells.Add(neighbourCell);
                        FindMatch(cellMatch, neighbourCell);
                    }
                }//if !cellVisitedMap
            }// foreach
        }

        public CellMatch GetCellMatch(Cell cell) {
            CellMatch cellMatch = GetCellMatch();
            cellMatch.Init(cell);
            return cellMatch;
        }

        /// <summary>
        /// Reuses a pooled match when one is queued, otherwise allocates a new one.
        /// </summary>
        public CellMatch GetCellMatch() {
            return (cellMatches.Count > 0)
                ? cellMatches.Dequeue()
                : new CellMatch();
        }

        public void RecyleCellMatch(CellMatch cellMatch) {
            // Once the pool holds PoolSize entries, further matches are simply dropped rather than
            // cleared and queued.
            if (cellMatches.Count >= PoolSize)
                return;

            cellMatch.Clear();
            cellMatches.Enqueue(cellMatch);
        }

        public void Clear() {
            for (int i = allMatches.Count, j = 0; j < i; ++j) {
                RecyleCellMatch(allMatches[j]);
            }
            allMatches.Clear();
        }

        const int PoolSize = 100;

        /// <summary>
        /// Above zero, automatic shuffling is suppressed.
        /// </summary>
        int _shuffleBlocker = 0;
        int _lastLostCheck = 0;
        int width = 0;
        int height = 0;
        /// <summary>
        /// One flag per Cell.Index, shared by all searches and sized in Init.
        /// </summary>
        bool[] cellVisitedMap = null;
        bool _enabled = false;

        bool needUpdate = false;
        /// <summary>
        /// Seconds accumulated toward the 0.06 s throttle in Update.
        /// </summary>
        float updateTime = 0;

        // matches of all Cells
        List<CellMatch> allMatches = new List<CellMatch>();
        Queue<CellMatch> cellMatches = new Queue<CellMatch>(PoolSize);
    }
}
