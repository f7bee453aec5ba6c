/*
 * Abstract base for a board item. It holds pooled per-use state (item and tile type, match type,
 * explode and destroy flags, the owning Cell) and many virtual capability checks whose defaults
 * subclasses override. SetData stores the ItemData and calls Init, which resets the flags because
 * instances are reused through ItemFactory. Removal runs through Destory, which unlinks the cell,
 * kills animations, removes the entity and recycles both the item and its data. TryCollect and
 * StartEx mark the item exploded, play sound and animation, then destroy it.
 */
using UnityEngine;
using System.Collections;

namespace IxroLia
{
    public abstract class Item
    {
        public int id;
        public Cell curCell;
        /// <summary>
        /// Written by ShowMoFangAnimation and InitTargetIndex from LevelEntityManager.GetItemIndex.
        /// </summary>
        public int targetIndex = 0;
        public bool Created;
        /// <summary>
        /// Frame number of the last TryExplode that succeeded; Init resets it to 0.
        /// </summary>
        public long ExFrame;
        public bool Dropping; //本次+金币逻辑中，检查本格子有障碍的情况下是还继续下落
        bool _canRaiseGradeOnExplode = true;
        bool _isExploded = false;
        /// <summary>
        /// When set, the next SetEx or CheckAddFlag calls StoryManager.OnItemGet once;
        /// BeforeDestory clears it without calling.
        /// </summary>
        bool _addFlag = false;
        private bool _destoryed = false;
        private ItemData _data;
        MatchType _matchType;
        TileId _tileId;
        ItemType _itemType;
        private EXReason beExBy;

        protected Item()
        {
        }

        public virtual void SetData(ItemData data)
        {
            _data = data;
            // data must not be null, because Init reads its tileId and type.
            Init(data);
        }

        public ItemDetail GetDetail()
        {
            return _data.detail;
        }

        public void SetAddFlag()
        {
            _addFlag = true;
        }

        /// <summary>
        /// Resets all per-use flags, because items are reused from the pool.
        /// _canRaiseGradeOnExplode is reset here as well.
        /// </summary>
        protected virtual void Init(ItemData data)
        {
            Created = false;
            _canRaiseGradeOnExplode = true;
            ExFrame = 0;
            Dropping = false;
            _destoryed = false;
            _tileId = data.tileId;
            _itemType = data.type;
            // The match type follows the item type here; SetMathType can replace it until the next
            // Init.
            _matchType = _itemType.ToMatchType();
            _isExploded = false;
            _addFlag = false;
        }

        public virtual void LevelCell()
        {
            if (curCell != null)
            {
                // The cell is cleared only if it still holds this item, so leaving a cell that
                // another item has already taken does not evict that item.
                if (curCell.curItem == this) curCell.ClearItem();
                curCell = null;
            }
        }

        public virtual void SetCell(Cell cell)
        {
            if (curCell != cell)
            {
                // Only the item's side of the link is set; the cell's curItem is left as it is.
                curCell = cell;
            }
        }

        public virtual Item InnerItem { get { return null; } }

        public virtual void SetInnerItem(Item _inner)
        {
        }

        /// <summary>
        /// 内部道具被分解
        /// </summary>
        public virtual void OnInnered()
        {
        }

        public virtual Item ExtractSubItem()
        {
            return null;
        }

        public virtual bool CanFall()
        {
            return true;
        }

        public virtual bool IsMagicEffectable()
        {
            return true;
        }

        public virtual bool IsMagicItem()
        {
            return false;
        }

        public virtual bool CanJellyEffect()
        {
            return false;
        }

        //魔方可以处理
        public virtual bool Touchable()
        {
            return true;
        }

        //本色道具不是特殊道具
        public virtual bool IsBaseColorItem()
        {
            return false;
        }

        //主动获得积分的
        public virtual bool HasScore()
        {
            return false;
        }

        //是否现在就可以获取分数 有些特殊道具要消除别的道具  选择后就可获取积分 （魔方）
        public virtual bool CanGetScoreNow()
        {
            return true;
        }

        public virtual bool CanEXByMagic()
        {
            return true;
        }

        //火箭魔方交换时特殊道具会产生的效果  特殊道具不能消除自己的本色道具
        public virtual bool CanExBySupperMagic()
        {
            return true;
        }

        public virtual bool CanExByMine()
        {
            return true;
        }

        public virtual bool CanExByCar()
        {
            return true;
        }

        public virtual bool CanExByHammer()
        {
            return true;
        }

        /// <summary>
        /// 道具实体创建 可能是同步的 也可能是异步的
        /// </summary>
        public virtual void OnEntityCreated()
        {
        }

        public virtual MatchType GetMatchType()
        {
            return _matchType;
        }

        public virtual MatchType GetColorMatchType()
        {
            return _matchType;
        }

        public virtual void SetMathType(MatchType matchType)
        {
            _matchType = matchType;
        }

        public virtual TileId GetTileId()
        {
            return _tileId;
        }

        public virtual ItemType GetItemType()
        {
            return _itemType;
        }

        public virtual ItemType GetInnerType()
        {
            return ItemType.None;
        }

        /// <summary>
        /// 获取道具的真实类型
        /// 普通道具的真实类型和道具类型一直
        /// 伪装道具的真实类型是他内在的类型
        /// </summary>
        public virtual ItemType GetRealItemType()
        {
            return _itemType;
        }

        public virtual ItemType GetGoalItemType()
        {
            return _itemType;
        }

        public virtual bool CanExByCube()
        {
            return false;
        }

        public virtual void ShowMoFangAnimation(Cell targetCell, Cell oldReference)
        {
            // The index is read from the item currently on targetCell before the cube animation is
            // queued, then kept as this item's target.
            int srcIndex = LevelEntityManager.Instance.GetItemIndex(targetCell.curItem);
            AnimationManager.Instance.AppendCubeAnimation(this, targetCell);
            targetIndex = srcIndex;
        }

        public void InitTargetIndex()
        {
            targetIndex = LevelEntityManager.Instance.GetItemIndex(this);
        }

        //可以被相邻消除处理 触发消除特效
        public virtual bool CanEffectByNeighber(MatchType sourceType)
        {
            return false;
        }

        public virtual bool TryExplode()
        {
            // Accepts at most one explosion per frame: a second call with the same Time.frameCount
            // returns false, and the first one records the frame.
            if (ExFrame == Time.frameCount) return false;
            ExFrame = Time.frameCount;
            return true;
        }

        //检验道具的状态  是否可以手机 比如游魂没有稳定就不能消除
        //改为任何情况都可以 消除时检验  消除和积分逻辑不要耦合
        public virtual bool CanCollect()
        {
            return false;
        }

        public virtual void TryCollect(bool destory = true)
        {
            // ShowCollectItem runs before DoCollect because it needs curCell and this item's
            // sprite and size, while Destory unlinks the cell and recycles the item.
            AnimationManager.Instance.KillAnimById(id, 100);
            CollectItem collect_item = ShowCollectItem();
            AnimationManager.Instance.AppendCollectAnimation(collect_item, GetShouJiType(), GetGoalItemType());
            DoCollect(destory);
        }

        public virtual void TryCollectToItem(bool destory = true, bool forSpecial = false)
        {
        }

        protected CollectItem ShowCollectItem()
        {
            LevelEntityManager levelManager = LevelEntityManager.Instance;
            // A separate Collect item is created on the same cell and given this item's sprite and
            // size, so the collect animation can play after this item is destroyed.
            CollectItem collect_item = LevelManager.Instance.CreateItem(ItemType.Collect, TileId.None, curCell) as CollectItem;
            CollectItemEntity collect_entity = levelManager.GetItemEntity(collect_item) as CollectItemEntity;
            collect_item.SetCell(curCell);
            collect_entity.SetGoalSprite(levelManager.GetItemSprite(this));
            collect_item.SetSize(levelManager.GetItemSize(this));
            return collect_item;
        }

        protected void DoCollect(bool destory)
        {
            SetEx(true);
            PlayExSound();
            ShowExStartAnimation();
            // With destory false, the item is marked exploded and animated but stays on its cell.
            if (destory) Destory();
        }

        public virtual void ShowCollectBarEffect()
        {
            LevelEntityManager levelManager = LevelEntityManager.Instance;
            CollectItem collect_item = LevelManager.Instance.CreateItem(ItemType.Collect, TileId.None, curCell) as CollectItem;
            CollectItemEntity collect_entity = levelManager.GetItemEntity(collect_item) as CollectItemEntity;
            collect_item.SetCell(curCell);
            // Here the copy's render is hidden and the CollectBar animation plays instead of
            // showing a sprite copy.
            collect_entity.HidenRender();
            AnimationManager.Instance.ApplayAnimation(collect_item, AnimType.CollectBar, null, true);
        }

        public virtual AnimType GetShouJiType()
        {
            // Boss levels use CollectNormal; every other level uses CollectDefualt.
            if (LevelManager.Instance.IsBossLevel())
            {
                return AnimType.CollectNormal;
            }
            else
            {
                return AnimType.CollectDefualt;
            }

        }

        //积分
        public virtual int Score()
        {
            // The score is looked up by the stored item type, not by GetRealItemType.
            return ItemScoreHelper.GetScore(_itemType);
        }

        public virtual void Clear()
        {
        }

        public virtual void UpEffect()
        {
        }

        //不注册到掉落管理器
        //不立即开始掉落
        //当目标点为空时触发掉落（金币、奶油脂）
        public virtual void AppendFallAnimation()
        {
            // GetListenerType picks what the fall waits on; the default is BoundDrop.
            AnimationManager.Instance.AppendFallAnimation(this, GetListenerType());
        }

        //道具在位置上时被以下消除同时触发的爆炸效果
        //新建位置绘制导致的消除
        //新建位置绘制且落落下到此格前消除
        //交换操作造成此道具消除
        //这种效果必须速度较快 一般为直接触发  而延时较长的特效要另外处理
        public virtual void StartEx()
        {
            // Same steps as DoCollect(true), plus killing the item's animations first, without
            // creating a collect copy.
            SetEx(true);
            AnimationManager.Instance.KillAnimById(id, 100);
            PlayExSound();
            ShowExStartAnimation();
            Destory();
        }

        public virtual bool InBubble()
        {
            return true;
        }

        public virtual void ShowBiliBiliAnim()
        {
            SoundManager.Instance.Play(SoundType.Game_Goods_CannotRemovw, PlayMode.OneShot);
            AnimationManager.Instance.ApplayAnimation(this, AnimType.WrongMove, null, true);
        }

        protected virtual void BeforeDestory()
        {
            // Only clears _addFlag, so destroying an item that was never exploded sends no
            // OnItemGet.
            _addFlag = false;
        }

        //默认的移除逻辑
        public void DefaultDestory()
        {
            Destory();
        }

        //不能直接收集的目标道具的使用
        public virtual bool PlayNoGoalAni()
        {
            return false;
        }

        //从格子消失  实体消失 数据消失 从系统移除不再会被计算
        public virtual void Destory(bool callByanimation = false)
        {
            // Repeat calls return here, so an item is recycled at most once per use; Init clears
            // the flag when the item is reused.
            if (_destoryed) return;
            _isExploded = false;
            _destoryed = true;
            BeforeDestory();
            // LevelCell runs before the item is recycled so the cell no longer points at it.
            LevelCell();
            // When the call comes from an animation, the item's animations and listeners are left
            // running.
            if (!callByanimation)
            {
                AnimationManager.Instance.KillAnimById(id, 100);
                AnimationManager.Instance.KillListenerById(id);
            }
            LevelEntityManager.Instance.RemoveItemEntity(id, GetRealItemType());
            ItemFactory.RecyleItem(this);
            ItemDataFactory.RecyleItemData(_data);
            // The data has gone back to its factory; the next use supplies new data through
            // SetData.
            _data = null;
        }

        public virtual bool IsDestoryed()
        {
            return _destoryed;
        }

        public virtual EXReason BeExBy
        {
            get
            {
                return beExBy;
            }
            set
            {
                beExBy = value;
            }
        }

        public virtual void OnDropEnded()
        {
        }

        public virtual void PlayExSound()
        {
            SoundManager.Instance.Play(SoundType.Game_TapBlox_Explode, PlayMode.OneShot);
        }

        protected virtual void ShowExStartAnimation()
        {
        }

        //特殊道具的提前爆炸方式是不一样的，应该由时间或者他自己的爆炸方式来等待
        //默认是通过掉落
        protected virtual ListenerType GetListenerType()
        {
            return ListenerType.BoundDrop;
        }

        public virtual void OnSubItemCreated()
        {
        }

        public virtual bool CanRaiseGrade()
        {
            // False after PreventRaiseScore until AllowRaiseGrade or the next Init.
            return _canRaiseGradeOnExplode;
        }

        public void PreventRaiseScore()
        {
            _canRaiseGradeOnExplode = false;
        }

        /// <summary>
        /// Pairs with PreventRaiseScore; Init also resets this flag, so a pooled item starts able
        /// to raise the grade.
        /// </summary>
        internal void AllowRaiseGrade()
        {
            _canRaiseGradeOnExplode = true;
        }

        public virtual bool CanShadowDrop()
        {
            return false;
        }

        public virtual bool CanCastShadow()
        {
            return false;
        }

        public virtual bool CanBeReplacedByPreLevelBooster()
        {
            return false;
        }

        public void SetEx(bool e)
        {
            // The add-flag notification fires for any value of e, including false.
            CheckAddFlag();
            _isExploded = e;
        }

        public void CheckAddFlag()
        {
            if (_addFlag)
            {
                StoryManager.Instance.OnItemGet();
                _addFlag = false;
            }
        }

        public virtual bool IsFakeItem()
        {
            return false;
        }

        public bool IsExploded()
        {
            return _isExploded;
        }

        public virtual bool hasEntity()
        {
            return true;
        }

        public virtual bool hasQuickShow()
        {
            return false;
        }

        #region 特殊道具处理

        public virtual void RecordSpecialItemExInfo(SpecialItem specialItem, Direction comingFrom)
        {

        }

        public virtual void OnEntityBind()
        {
        }

        public virtual void ShowExporedBySuperMagicAnim()
        {
            AnimationManager.Instance.ApplayAnimation(this, AnimType.ExporedBySuperMagic, null, true);
        }

        public virtual void ExplodeBySuperMagicItem()
        {
           // Runs as a TaskManager coroutine: the animation plays, 0.2 seconds pass, then the
           // item's cell is exploded.
           TaskManager.Instance.CreateTask(WaitExporeBySuperMagicAnim());
        }

        System.Collections.IEnumerator WaitExporeBySuperMagicAnim()
        {
            ShowExporedBySuperMagicAnim();
            yield return TaskManager.Instance.GetWaitForSecond(0.2f);
            ExFrame = 0L;  //双重火箭魔方会有这个问题 爆炸逻辑会被防止
            // With ExFrame at 0, TryExplode accepts its next call whatever frame it last ran in.
            LevelManager.Instance.ExplodeCell(curCell);
        }

        #endregion

        public virtual Item GetSubItem()
        {
            return null;
        }

        public virtual void OnAllEntityLoadFinish()
        {
        }
    }
}
