/*
 * Board item that climbs upward. An explosion during a frame marks it to move up, and on the
 * manager's pass it swaps places with the falling item directly above. Once it sits on a floor
 * cell it explodes itself instead. It registers with the level's explode-aware list and the UFO
 * manager when its data is set, and leaves the manager when destroyed. Most special effects and
 * touch are rejected, while it can still be collected and scores.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;

namespace IxroLia
{
    public class UfoItem : Item, IExplodeAware
    {
        /// <summary>
        /// m_lastExplode holds the frame of the last counted explosion.
        /// </summary>
        private bool m_ShouldMoveUp = false;
        private int m_lastExplode;
        private bool m_statIncreased;
        private UfoItemEntity crateItemEntity;

        /// <summary>
        /// Looked up on first access and cached.
        /// </summary>
        private UfoItemEntity ItemEntity
        {
            get
            {
                if (crateItemEntity == null)
                {
                    crateItemEntity = LevelEntityManager.Instance.GetItemEntity(this) as UfoItemEntity;
                }

                return crateItemEntity;
            }
        }

        public override void SetData(ItemData data)
        {
            base.SetData(data);
            m_ShouldMoveUp = false;
            LevelManager.Instance.AddExplodeAwareItem(this);
            UfoItemManager.Instance.AddItem(this);
        }

        /// <summary>
        /// Several explosions in one frame set the flag once; moveCount is not used.
        /// </summary>
        public void ExplosionOccured(int moveCount)
        {
            if(m_lastExplode != Time.frameCount)
            {
                m_lastExplode = Time.frameCount;
                m_ShouldMoveUp = true;
            }
        }
        
        public override ItemType GetItemType()
        {
            return ItemType.Ufo;
        }

        public override AnimType GetShouJiType()
        {
            return AnimType.CollectUfo;
        }

        public override bool CanEXByMagic()
        {
            return false;
        }

        public override bool CanExBySupperMagic()
        {
            return false;
        }
        
        public override bool CanExByMine()
        {
            return false;
        }

        public override bool CanExByCar()
        {
            return false;
        }

        public override bool CanExByHammer()
        {
            return false;
        }

        public override bool Touchable()
        {
            return false;
        }

        public override bool CanBeReplacedByPreLevelBooster()
        {
            return false;
        }

        public override bool CanEffectByNeighber(MatchType sourceType)
        {
            return false;
        }

        public override bool CanCastShadow()
        {
            return true;
        }
        
        public override bool CanCollect()
        {
            return true;
        }

        public override bool HasScore()
        {
            return true;
        }

        /// <summary>
        /// Only a bubble on its cell is removed; the item itself stays.
        /// </summary>
        public override void ExplodeBySuperMagicItem()
        {
            if (curCell.hasBubble)
                curCell.RemoveBubble();
        }
        
        /// <summary>
        /// The flag is cleared when the item has no cell, is on a floor cell, or saw no explosion.
        /// A failed swap leaves it set until OnDropEnded.
        /// </summary>
        public bool TrySwap()
        {
            if (curCell == null || curCell.IsFloor || !m_ShouldMoveUp)
            {
                m_ShouldMoveUp = false;
                return false;
            }

            return StartSwap();
        }

        public bool StartSwap()
        {
            // A swap needs an existing, unreserved cell above that holds an item able to fall and
            // that is neither a small bird nor another UFO. An empty cell above does not move the
            // UFO.
            Cell tempcell = LevelManager.Instance.GetNeightborCell(curCell.X, curCell.Y, Direction.Up);

            if (tempcell == null || tempcell.Exists == false || tempcell.ReservedForGeneratorItem)
                return false;

            if (tempcell.HasItem)
            {
                var tempItem = tempcell.curItem;

                if (tempItem.CanFall() == false || tempItem.GetItemType() == ItemType.SmallBird || tempItem.GetItemType() == ItemType.Ufo)
                    return false;

                Swap(tempcell);
                return true;
            }

            return false;
        }

        /// <summary>
        /// The two items exchange cells in the model first, then their entities swap sibling
        /// indices so draw order follows. Both tween destinations are read when the tweens are
        /// created, before either entity moves, so each glides to the other's old position over
        /// 0.25 after a 0.15 delay.
        /// </summary>
        private void Swap(Cell upCell)
        {
            var targetEntity = LevelEntityManager.Instance.GetItemEntity(upCell.curItem);
            var ufoEntityIndex = targetEntity.transform.GetSiblingIndex();
            var targetEntityIndex = this.ItemEntity.transform.GetSiblingIndex();

            var item = upCell.curItem;
            var ufoItem = curCell.curItem;
            var cell = curCell;

            item.LevelCell();
            ufoItem.LevelCell();

            upCell.SetItem(ufoItem);
            cell.SetItem(item);

            item.SetCell(cell);
            ufoItem.SetCell(upCell);

            targetEntity.transform.SetSiblingIndex(targetEntityIndex);
            this.ItemEntity.transform.SetSiblingIndex(ufoEntityIndex);

            targetEntity.transform.DOMove(this.ItemEntity.transform.position, 0.25f).SetDelay(0.15f);
            this.ItemEntity.transform.DOMove(targetEntity.transform.position, 0.25f).SetDelay(0.15f);
        }

        public void TryFall()
        {
            // Only a UFO on a floor cell explodes.
            if (curCell == null || curCell.IsFloor == false)
                return;
            TaskManager.Instance.CreateTask(DelayExplode());
        }

        /// <summary>
        /// Waiting one frame runs the explosion after the caller's loop over UFOs has finished.
        /// </summary>
        private IEnumerator DelayExplode()
        {
            yield return null;
            LevelManager.Instance.ExplodeCell(curCell, null);
        }

        public override void OnDropEnded()
        {
            m_ShouldMoveUp = false;
        }

        public override void Destory(bool callByanimation = false)
        {
            base.Destory(callByanimation);
            UfoItemManager.Instance.RemoveItem(this);
        }
    }
}
