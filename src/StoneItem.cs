/*
 * A large stone item covering a 2x2 block. It sits in its own cell and creates three StoneSubItem
 * helpers, bound to the cells above, above-right and right of it, which forward hits back here. It
 * has three layers. Each hammer, anvil or boxing glove hit, or each distinct special item reported
 * by any of the four cells, removes one layer and plays the matching entity animation. TryExplode
 * reports true only once no layers remain, after which StartEx plays the break effect and destroys
 * the item after a short delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace IxroLia
{
    public class StoneItem : Item
    {
        public StoneSubItem BottomRight;
        public StoneSubItem TopLeft;
        public StoneSubItem TopRight;
        private int _layercount;
        private List<SpecialItem> catchBrealSpecialItem;
        /// <summary>
        /// Sub-items are created once per Init and reused. SetData resets the layer count and the
        /// special-item record but not the sub-items.
        /// </summary>
        protected override void Init(ItemData data)
        {
            base.Init(data);
            TopLeft = CreateSubItem();
            TopRight = CreateSubItem();
            BottomRight = CreateSubItem();
            TopLeft.MasterPinataItem = this;
            TopRight.MasterPinataItem = this;
            BottomRight.MasterPinataItem = this;
            BottomRight.IsBottomRight = true;
            catchBrealSpecialItem = new List<SpecialItem>();
        }

        /// <summary>
        /// True for 0.2 seconds after a hit. BeExBy assignments in that window are dropped, so
        /// repeated assignments in quick succession, for example from several sub-cells, count
        /// once.
        /// </summary>
        private bool _waitItem = false;
        public override EXReason BeExBy
        {
            set
            {
                if (_waitItem)
                {
                    return;
                }

                // Only these three reasons remove a layer here. Every reason that is not blocked
                // is still passed to the base setter.
                switch (value)
                {

                    case EXReason.Hammer:
                        PlayChangedAni();
                        break;
                    case EXReason.Anvil:
                        PlayChangedAni();
                        break;
                    case EXReason.BoxingGlove:
                        PlayChangedAni();
                        break;

                }

                base.BeExBy = value;

                TaskManager.Instance.CreateTask(WaitItemExplodeFinish());
            }
        }

        IEnumerator WaitItemExplodeFinish()
        {
            _waitItem = true;
            // After the wait, the flag is cleared and the base reason is reset to None.
            yield return TaskManager.Instance.GetWaitForSecond(0.2f);
            _waitItem = false;
            base.BeExBy = EXReason.None;
        }


        public override void SetData(ItemData data)
        {
            base.SetData(data);
            catchBrealSpecialItem.Clear();
            // Three layers: hits take the count from 3 to 2, 2 to 1 and 1 to 0, and TryExplode
            // succeeds at 0.
            _layercount = 3;
            _waitItem = false;
        }


        private StoneSubItem CreateSubItem()
        {
            ItemData tempdata = ItemDataFactory.GetItemData();
            tempdata.type = ItemType.FakePinata;
            tempdata.tileId = TileId.None;
            StoneSubItem item = ItemFactory.CreateItem(tempdata) as StoneSubItem;
            return item;
        }

        public override void OnDropEnded()
        {
            base.OnDropEnded();
        }

        public override bool CanFall()
        {
            return false;
        }

        public override ItemType GetItemType()
        {
            return ItemType.GiantPinata;
        }



        public override void RecordSpecialItemExInfo(SpecialItem specialItem, Direction comingFrom)
        {
            // A special item touching more than one of the four cells is counted once. The list is
            // cleared in SetData.
            if (catchBrealSpecialItem.Contains(specialItem))
            {
                return;
            }
            catchBrealSpecialItem.Add(specialItem);
            PlayChangedAni();
        }


        private void PlayChangedAni()
        {
            // The count keeps decrementing even past zero. Animation and sound play only while the
            // result is 0, 1 or 2, and 0 is passed to the entity as well.
            _layercount--;
            if (_layercount >= 0)
            {
                SoundManager.Instance.PlayAudioAccos(SoundType.Game_BigSheep_Remove, PlayMode.ePlayModeOnlyOneSource,null, 1);
                ItemEntity.PlayAni(_layercount);
            }
        }

        public override bool TryExplode()
        {
            // ExFrame limits the check to once per frame, so when the four cells ask in the same
            // frame, at most the first call can return true.
            if (ExFrame == Time.frameCount)
            {
                return false;
            }
            ExFrame = Time.frameCount;
            if (IsExploded())
            {
                return false;
            }
            return _layercount <= 0;
        }

        public override void PlayExSound()
        {
            base.PlayExSound();

        }

        protected override void ShowExStartAnimation()
        {
	        SoundManager.Instance.PlayAudioAccos(SoundType.Game_BigSheep_Explode, PlayMode.ePlayModeOnlyOneSource,null, 1);
            EffectEntity entity = EffectManager.Instance.ShowEffect(GameEffectType.STONE_DESTORY, curCell);

            entity.PlayOnce();
        }




        public override bool Touchable()
        {
            return false;
        }

        /// <summary>
        /// Sub-items are rebound only when the cell changes. The three neighbours at X+1 and Y+1
        /// are indexed directly from RealCells, so a cell on the grid's last column or row makes
        /// the indexing throw.
        /// </summary>
        public override void SetCell(Cell cell)
        {
            if (curCell != cell)
            {
                curCell = cell;
                Cell[][] cells = LevelManager.Instance.RealCells;
                TopLeft.BindCell(cells[cell.X][cell.Y + 1]);
                TopRight.BindCell(cells[cell.X + 1][cell.Y + 1]);
                BottomRight.BindCell(cells[cell.X + 1][cell.Y]);
            }
        }


        public override bool IsMagicEffectable()
        {
            return false;
        }

        /// <summary>
        /// Clears its own cell only if that cell still holds this item, then releases the three
        /// sub-cells too.
        /// </summary>
        public override void LevelCell()
        {
            if (curCell != null)
            {
                if (curCell.curItem == this)
                {
                    curCell.ClearItem();
                }
                curCell = null;
                BottomRight.LevelCell();
                TopLeft.LevelCell();
                TopRight.LevelCell();
            }
        }

        public override AnimType GetShouJiType()
        {
            return AnimType.CollectStone;
        }
        public override bool CanCollect()
        {
            return false;
        }

        public override void ShowBiliBiliAnim()
        {
            SoundManager.Instance.Play(SoundType.Game_Goods_CannotRemovw, PlayMode.ePlayModeOnlyOneSource);

            AnimationManager.Instance.PlayBigWrongAnimation(this, ItemEntity.m_WrongTransform);
        }
        StoneItemEntity stoneItemEntity;
        /// <summary>
        /// Looked up lazily on first use and cached for the item's lifetime.
        /// </summary>
        private StoneItemEntity ItemEntity
        {
            get
            {
                if (stoneItemEntity == null)
                {
                    stoneItemEntity = LevelEntityManager.Instance.GetItemEntity(this) as StoneItemEntity;
                }
                return stoneItemEntity;
            }
        }

        /// <summary>
        /// Marks the item as exploding and stops its running animations before the effect. The
        /// actual destroy waits 0.1 seconds in DelayDie.
        /// </summary>
        public override void StartEx()
        {
            SetEx(true);
            AnimationManager.Instance.KillAnimById(id);
            PlayExSound();
            ShowExStartAnimation();

            TaskManager.Instance.CreateTask(DelayDie());
        }

        public IEnumerator DelayDie()
        {
            yield return TaskManager.Instance.GetWaitForSecond(0.1f);
            Destory();
        }

        /// <summary>
        /// Only BottomRight is destroyed, because it is the sub-item with an entity. The other two
        /// are just dropped.
        /// </summary>
        public override void Destory(bool callByanimation = false)
        {
            base.Destory();
            TopLeft = null;
            TopRight = null;
            BottomRight.Destory();
            BottomRight = null;
        }

        /// <summary>
        /// Zeroing the layers first makes a later TryExplode succeed no matter how many hits
        /// remained.
        /// </summary>
        public override void ExplodeBySuperMagicItem()
        {
            _layercount = 0;
            base.ExplodeBySuperMagicItem();
        }

    }
}
