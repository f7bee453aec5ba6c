/*
 * Picks the items a board spawn group drops. Each variant of the item list has two parallel
 * arrays: ratios hold each item's own share, and weights hold the running totals of those ratios,
 * for example ratios 20,30,50 give weights 20,50,100. If any item type has been stopped, the "ex"
 * arrays rebuilt by StopItemGeneration are used. Otherwise the fixed arrays from DoModify or
 * TryModify are used when set, and the base arrays when not. GetItemData first checks CanFall (the
 * conditions and the per-turn cap), then makes a weighted pick and counts it against the cap.
 * Reset clears the stopped types and fixed arrays, while Init only resets the counters and the
 * editor id lists.
 */
using System.Collections.Generic;
using UnityEngine;

namespace IxroLia
{
    public class CellGroup
    {
        // 方块组id
        public int groupId = 0;
        // 相对百分比
        public int ratio = 0;
        // 是否是掉落组
        public bool isDropGroup = false;
        // 掉落间隔
        public int dropInterval = 0;
        // 每回合最多生成数量
        public int maxGenPreTurn = 0;
        // 掉落位置
        public int[] dropPositions = null;
        // 方块列表
        public ItemData[] baseitems;
        /// <summary>
        /// Subset of baseitems that leaves out every stopped type; rebuilt by StopItemGeneration
        /// and read only while at least one type is stopped.
        /// </summary>
        public ItemData[] exItems;
        // 权重列表
        public int[] _baseWeights;
        /// <summary>
        /// Per-item shares parallel to baseitems; _baseWeights holds their running totals, and
        /// FixRatio may rewrite both.
        /// </summary>
        public int[] _baseRatios;
        // 扩展后的权重
        public int[] _exWeights;
        /// <summary>
        /// Ratios and running totals that match exItems index for index.
        /// </summary>
        public int[] _exRatios;
        // 固定的权重
        public int[] _fixedWeights;
        /// <summary>
        /// Override arrays written by DoModify or TryModify and set back to null by Reset; while
        /// non-null they replace the base arrays whenever no type is stopped.
        /// </summary>
        public int[] _fixedRatios;

        /// <summary>
        /// Returns exItems as soon as any type is stopped, so the indices from the weight pick must
        /// come from the matching ex arrays, which _weights also switches to.
        /// </summary>
        public ItemData[] items
        {
            get
            {
                return _stoppedItems.Count > 0 ? exItems : baseitems;
            }
        }

        /// <summary>
        /// Priority: ex arrays if any type is stopped, then fixed arrays if set, then base arrays;
        /// _radios below follows the same order for the per-item ratios.
        /// </summary>
        public int[] _weights { get { return _stoppedItems.Count > 0 ? _exWeights : _fixedWeights == null ? _baseWeights : _fixedWeights; } }
        public int[] _radios { get { return _stoppedItems.Count > 0 ? _exRatios : _fixedRatios == null ? _baseRatios : _fixedRatios; } }
        // 生成方块前置条件
        public GroupCondition[] conditions;

        // duck编辑器工具专用
        public List<TileId> _duckEditorIds;
        /// <summary>
        /// Lists are created on first use by TryAddDuck/TryAddBalloon and emptied, not set to null,
        /// by Init.
        /// </summary>
        public List<TileId> _coloredBalloonEditorIds;

        // 内部变量
        private int _currentTurn = 0;
        /// <summary>
        /// Set back to 0 by CanFall whenever LevelManager reports a new turn number; compared
        /// against maxGenPreTurn.
        /// </summary>
        private int _generatedItemCountThisTurn = 0;
        /// <summary>
        /// The count at which IsIntervalCompleted last returned true.
        /// </summary>
        private int _lastSuccessInterval = 0;
        /// <summary>
        /// Allocated at the length of _baseRatios on the first DoModify call and reused afterwards;
        /// holds a ranking bonus per item.
        /// </summary>
        private int[] goalAddWights = null; // 目标加成的权重
        /// <summary>
        /// Scratch buffers shared by StopItemGeneration, DoModify and TryModify; each fills them
        /// and then copies the result out with ToArray, so reusing them between calls does not
        /// change arrays already published.
        /// </summary>
        private List<ItemData> itemDatas = new List<ItemData>();
        private List<int> tmpWeights = new List<int>();
        private List<int> tmpRadios = new List<int>();
        private HashSet<ItemType> _stoppedItems = new HashSet<ItemType>();
        private bool modifyed = false;
        private bool _stopWhenGoalComplete = false;

        /// <summary>
        /// Resets only the turn and interval counters and empties the editor id lists; the stopped
        /// types and fixed arrays stay in place until Reset.
        /// </summary>
        public void Init()
        {
            _currentTurn = 0;
            _generatedItemCountThisTurn = 0;
            _lastSuccessInterval = 0;
            if (_duckEditorIds != null)
            {
                _duckEditorIds.Clear();
            }
            if (_coloredBalloonEditorIds != null)
            {
                _coloredBalloonEditorIds.Clear();
            }
        }

        public TileId GetRandomTileId()
        {
            if (IsEmpty())
            {
                return TileId.None;
            }
            // A returned index of -1 is treated as no pick and gives TileId.None.
            int randomIndex = GameTools.GetRandomWeightedIndex(_weights);
            if (randomIndex != -1)
            {
                return items[randomIndex].tileId;
            }
            return TileId.None;
        }

        /// <summary>
        /// Returns the group's own template instance rather than a new ItemData; GetItemData is the
        /// path that builds a fresh one.
        /// </summary>
        public ItemData GetRandomItem()
        {
            if (IsEmpty())
            {
                return null;
            }
            int randomIndex = GameTools.GetRandomWeightedIndex(_weights);
            if (randomIndex != -1)
            {
                return items[randomIndex];
            }
            return null;
        }

        public bool IsEmpty()
        {
            return items == null || items.Length == 0;
        }

        public ItemData GetItemData()
        {
            if (!CanFall())
            {
                return null;
            }
            // Weighted pick from whichever array set is active; the template only supplies the
            // type, tile id and detail.
            ItemData item = GetRandomItemData();
            TileId id = TileId.None;
            ItemType type = item.type;
            switch (type)
            {
                // Birds and colored balloons take a random id from the lists registered by the
                // editor, not the template's tileId; if a list was never created the id is
                // TileId.None.
                case ItemType.SmallBird: id = GetRandomDuckEditorId(); break;
                case ItemType.ColoredBalloon: id = GetRandomColoredBalloonEditorId(); break;
                default: id = item.tileId; break;
            }
            // The counter only grows after CanFall has passed, so with maxGenPreTurn 2 the third
            // call in the same turn returns null.
            _generatedItemCountThisTurn++;
            ItemData data = ItemDataFactory.GetItemData(type, id, groupId);
            // The factory builds a fresh ItemData, so detail is copied over from the template by
            // hand.
            data.detail = item.detail;
            return data;
        }

        public ItemData GetRandomItemData()
        {
            if (IsEmpty())
            {
                return null;
            }
            int randomIndex = GameTools.GetRandomWeightedIndex(_weights);
            return randomIndex == -1 ? null : items[randomIndex];
        }

        public bool CanFall()
        {
            if (IsEmpty())
            {
                return false;
            }
            // Checking the turn first means the per-turn counter starts again on the first call of
            // each new turn, before the cap is tested.
            int turn = LevelManager.Instance.GetTurnNo();
            if (_currentTurn != turn)
            {
                _currentTurn = turn;
                _generatedItemCountThisTurn = 0;
            }
            if (conditions != null && conditions.Length > 0)
            {
                // Every condition must hold; one failing condition blocks the drop for this call.
                for (int i = 0, l = conditions.Length; i < l; i++)
                {
                    if (!conditions[i].IsSuit())
                    {
                        return false;
                    }
                }
            }
            // A maxGenPreTurn of 0 means there is no per-turn limit.
            return maxGenPreTurn == 0 || _generatedItemCountThisTurn < maxGenPreTurn;
        }

        public TileId GetRandomDuckEditorId()
        {
            // UnityEngine.Random.Range with int bounds excludes the upper bound, so each
            // registered id has an equal chance of being chosen.
            return _duckEditorIds != null ? _duckEditorIds[UnityEngine.Random.Range(0, _duckEditorIds.Count)] : TileId.None;
        }
        public TileId GetRandomColoredBalloonEditorId()
        {
            return _coloredBalloonEditorIds != null ? _coloredBalloonEditorIds[UnityEngine.Random.Range(0, _coloredBalloonEditorIds.Count)] : TileId.None;
        }

        /// <summary>
        /// Creates the list on first use and ignores duplicates, so each tile id appears only once;
        /// TryAddBalloon follows the same rule.
        /// </summary>
        public void TryAddDuck(TileId t)
        {
            if (_duckEditorIds == null)
            {
                _duckEditorIds = new List<TileId>();
            }
            if (_duckEditorIds.Contains(t))
            {
                return;
            }
            _duckEditorIds.Add(t);
        }
        public void TryAddBalloon(TileId t)
        {
            if (_coloredBalloonEditorIds == null)
            {
                _coloredBalloonEditorIds = new List<TileId>();
            }
            if (_coloredBalloonEditorIds.Contains(t))
            {
                return;
            }
            _coloredBalloonEditorIds.Add(t);
        }

        /// <summary>
        /// True only when count has moved more than dropInterval past the last success, which then
        /// moves forward to count. With dropInterval 2 and a last success of 0, counts 1–2 give
        /// false, 3 gives true, and the next true is at 6.
        /// </summary>
        public bool IsIntervalCompleted(int count)
        {
            if (count - _lastSuccessInterval > dropInterval)
            {
                _lastSuccessInterval = count;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Does nothing unless StopWhenGoalComplete is set, or if the type is already stopped.
        /// Otherwise it rebuilds the ex arrays from baseitems, leaving out every stopped type and
        /// using fixed ratios if present, else base ratios. Example: ratios 30,30,40 with the
        /// middle type stopped give exRatios 30,40 and exWeights 30,70.
        /// </summary>
        public void StopItemGeneration(ItemType itemType)
        {
            if (!_stopWhenGoalComplete)
            {
                return;
            }
            if (_stoppedItems.Contains(itemType))
            {
                return;
            }
            _stoppedItems.Add(itemType);
            // 生成新的数据
            itemDatas.Clear();
            tmpWeights.Clear();
            tmpRadios.Clear();
            int total = 0;
            // The ex arrays are taken from the ratios in use at this moment; later changes to the
            // fixed arrays have no effect on picks until another type is stopped or Reset empties
            // the set.
            for (int i = 0; i < baseitems.Length; i++)
            {
                var t = baseitems[i].type;
                if (!_stoppedItems.Contains(t))
                {
                    int raido = _fixedRatios == null ? _baseRatios[i] : _fixedRatios[i];
                    total += raido;
                    itemDatas.Add(baseitems[i]);
                    tmpWeights.Add(total);
                    tmpRadios.Add(raido);
                }
            }
            exItems = itemDatas.ToArray();
            _exWeights = tmpWeights.ToArray();
            _exRatios = tmpRadios.ToArray();
        }

        /// <summary>
        /// With _stoppedItems empty and the fixed arrays null, the items and _weights properties
        /// fall back to the base arrays; the old ex arrays stay but are no longer read.
        /// </summary>
        public void Reset()
        {
            _currentTurn = 0;
            _generatedItemCountThisTurn = 0;
            _lastSuccessInterval = 0;
            _stoppedItems.Clear();
            _fixedWeights = null;
            _fixedRatios = null;
            modifyed = false;
        }

        /// <summary>
        /// Only a drop group with no drop interval, at least two ratio entries (DoModify reads
        /// indices 0 and 1) and solid items only can be modified.
        /// </summary>
        public bool CanModify()
        {
            if (isDropGroup && dropInterval <= 0)
            {
                if (_baseRatios.Length < 2)
                {
                    return false;
                }
                for (int i = 0; i < baseitems.Length; i++)
                {
                    var t = baseitems[i];
                    if (!EnumTools.IsSolidItem(t.tileId))
                    {
                        return false;
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Ranks items by base ratio plus a bonus of 100 for items that are in the level goal, then
        /// adds addWeight1 to the top item and addWeight2 to the runner-up. The bonus only affects
        /// the ranking and never enters the stored ratios. Example: ratios 20,30,50 with item 0 in
        /// the goal score 120,30,50, so item 0 is top and item 2 second; adds of 10 and 5 give
        /// ratios 30,30,55 and weights 30,60,115.
        /// </summary>
        public void DoModify(int addWeight1, int addWeight2)
        {
            int l = _baseRatios.Length;
            if (goalAddWights == null)
            {
                goalAddWights = new int[l];
            }
            for (int i = 0; i < l; i++)
            {
                goalAddWights[i] = 0;
                var v = baseitems[i];
                if (LevelDataManager.Instance.ItemInGoal(v.type))
                {
                    goalAddWights[i] = 100;
                }
            }
            int maxIndex = 0;
            int secondMaxIndex = 1;
            int tmp = 0;
            int currMax = 0;
            int firstR = _baseRatios[0];
            int secondR = _baseRatios[1];
            int us1 = goalAddWights[0];
            int us2 = goalAddWights[1];

            // Items 0 and 1 are swapped only on a strictly higher score, so on a tie the lower
            // index keeps the higher rank.
            if (firstR + us1 < secondR + us2)
            {
                maxIndex = 1;
                secondMaxIndex = 0;
                firstR = _baseRatios[1];
                secondR = _baseRatios[0];
                us1 = goalAddWights[1];
                us2 = goalAddWights[0];
            }
            for (int i = 2; i < l; i++)
            {
                tmp = _baseRatios[i];
                currMax = goalAddWights[i];
                // A new leader pushes the old leader down to second place; otherwise the item can
                // still take second place alone.
                if (tmp + currMax > firstR + us1)
                {
                    secondMaxIndex = maxIndex;
                    secondR = firstR;
                    us2 = us1;
                    maxIndex = i;
                    firstR = tmp;
                    us1 = currMax;
                }
                else if (tmp + currMax > secondR + us2)
                {
                    secondMaxIndex = i;
                    secondR = tmp;
                    us2 = currMax;
                }
            }

            tmpWeights.Clear();
            tmpRadios.Clear();
            // Always starts from the base ratios rather than the fixed ones, so repeated calls do
            // not stack their additions.
            tmpRadios.AddRange(_baseRatios);
            tmpRadios[maxIndex] += addWeight1;
            tmpRadios[secondMaxIndex] += addWeight2;

            int total = tmpRadios[0];
            tmpWeights.Add(total);
            for (int i = 1; i < l; i++)
            {
                total += tmpRadios[i];
                tmpWeights.Add(total);
            }
            _fixedWeights = tmpWeights.ToArray();
            _fixedRatios = tmpRadios.ToArray();
        }

        /// <summary>
        /// For groups of 4 or 5 items it replaces the distribution with random shares. The first
        /// l-2 items get Random.Range(30,40) for 4 items or (25,30) for 5 (upper bound excluded),
        /// and the last two split the rest of 100 equally. Example with 4 items: 35 and 32 leave
        /// 33, so each of the last two gets 16, giving weights 35,67,83,99.
        /// </summary>
        public bool TryModify()
        {
            if (isDropGroup && dropInterval <= 0)
            {
                // Reads the current items, which is exItems once any type is stopped, so the
                // length tested is the reduced count.
                ItemData[] items = this.items;
                int l = items.Length;
                if (l == 4 || l == 5) //有4-5种方块，重新分布权重
                {
                    tmpWeights.Clear();
                    tmpRadios.Clear();
                    int total = 0;
                    int currTotal = 0;
                    for (int i = 0; i < l; i++)
                    {
                        if (i < l - 2)
                        {
                            int base_ratio = l == 4 ? UnityEngine.Random.Range(30, 40) : UnityEngine.Random.Range(25, 30);
                            total += base_ratio;
                            tmpWeights.Add(total);
                            tmpRadios.Add(base_ratio);
                            currTotal = total;
                        }
                        else
                        {
                            // Integer division drops any odd remainder, so the total can end one
                            // below 100.
                            var l_ratio = (100 - currTotal) / 2;
                            total += l_ratio;
                            tmpWeights.Add(total);
                            tmpRadios.Add(l_ratio);
                        }
                    }
                    _fixedWeights = tmpWeights.ToArray();
                    _fixedRatios = tmpRadios.ToArray();
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Only acts when every base ratio is equal; it then sets each ratio to 100/l and rebuilds
        /// the running totals. With 3 items the ratios become 33 each and the weights 33,66,99.
        /// Ratios that are not all equal are left unchanged.
        /// </summary>
        public void FixRatio()
        {
            bool isEquasion = true;
            var l = _baseRatios.Length;
            var f = _baseRatios[0];
            for (int i = 0; i < l; i++)
            {
                if (_baseRatios[i] != f)
                {
                    isEquasion = false;
                    break;
                }
            }
            if (isEquasion)
            {
                var eq_ratio = 100 / l;
                int total = 0;
                for (int i = 0; i < l; i++)
                {
                    _baseRatios[i] = eq_ratio;
                    total += eq_ratio;
                    _baseWeights[i] = total;
                }
            }
        }

        public CellGroup()
        {
        }

        /// <summary>
        /// Must be true before StopItemGeneration will record any type.
        /// </summary>
        public bool StopWhenGoalComplete { get { return _stopWhenGoalComplete; } set { _stopWhenGoalComplete = value; } }
    }

    /// <summary>
    /// Requirement on the level's current count of one item type, read from
    /// LevelManager.Instance.ItemCounts; CellGroup.CanFall requires every one of these to pass.
    /// </summary>
    public class GroupCondition
    {
        public int itemType;
        public Conditions cons;
        public int itemCout;

        public GroupCondition() { }

        /// <summary>
        /// The cons value is cast straight to Conditions; a value that matches no case makes
        /// CheckCount return false.
        /// </summary>
        public void SetData(int type, int cons, int value)
        {
            this.SetItemType(type);
            this.SetCons(cons);
            this.itemCout = value;
        }
        private void SetItemType(int item)
        {
            this.itemType = item;
        }
        private void SetCons(int con)
        {
            this.cons = (Conditions)con;
        }
        public bool IsSuit()
        {
            //当方块的数量符合条件时返回true
            int count = LevelManager.Instance.ItemCounts[itemType];
            return CheckCount(count);
        }
        /// <summary>
        /// Each case is written as the stored value compared to the live count, so the operator
        /// reads reversed. Greater with itemCout 3 is true for a count of 4 and false for 3.
        /// </summary>
        private bool CheckCount(int count)
        {
            switch (this.cons)
            {
                case Conditions.Equal:
                    return this.itemCout == count;
                case Conditions.Greater:
                    return this.itemCout < count;
                case Conditions.Less:
                    return this.itemCout > count;
                case Conditions.GEqual:
                    return this.itemCout <= count;
                case Conditions.LEqual:
                    return this.itemCout >= count;
                case Conditions.NotEqual:
                    return !(this.itemCout == count);
            }
            return false;
        }
    }
}
