/*
 * Defines a board piece that stays in place and cannot be touched. Neighbouring matches, magic and
 * super magic can all trigger it. When it explodes and the level allows collection, it plays its
 * entity's collect animation and creates a Collect item on its cell that flies to the goal. It
 * also adds its score when grade raising is allowed.
 */
using UnityEngine.EventSystems;
using UnityEngine;

namespace IxroLia
{
    public class MagicHatItem : Item
    {
        public override bool CanFall()
        {
            return false;
        }

        public override bool Touchable()
        {
            return false;
        }

        public override bool IsBaseColorItem()
        {
            return false;
        }

        public override bool CanEXByMagic()
        {
            return true;
        }

        public override bool CanExBySupperMagic()
        {
            return true;
        }

        public override bool CanEffectByNeighber(MatchType sourceType)
        {
            return true;
        }
        public override bool CanCastShadow()
        {
            return true;
        }
        public override void TryCollect(bool destory = true)
        {
            // Stops any running animation with this id before starting the collect sequence, so
            // the two do not overlap.
            AnimationManager.Instance.KillAnimById(id, 100);
            PlayCollectAnimation();
        }

        public override AnimType GetShouJiType()
        {
            return AnimType.CollectRat;

        }

        void PlayCollectAnimation()
        {
            // The cell is captured first because the new Collect item is created on it and then
            // bound to it with SetCell.
            Cell removedCell = curCell;

            //帽子小动物创建一个收集目标时，播放道具逃跑的动画
            ItemEntity.PlayCollectAnim();
            SoundManager.Instance.PlayAudioAccos(SoundType.Game_Robocon_Remove);
            //创建一个收集目标
            CollectItem collectItem = LevelManager.Instance.CreateItem(ItemType.Collect, TileId.None, removedCell) as CollectItem;
            CollectItemEntity collectItemEntity = LevelEntityManager.Instance.GetItemEntity(collectItem) as CollectItemEntity;
            collectItem.SetCell(curCell);
            collectItemEntity.SetGoalImg("mushroom.png");
            collectItemEntity.SetSize(new Vector2(80, 80));
            AnimationManager.Instance.AppendCollectAnimation(collectItem, AnimType.CollectRat, ItemType.Carrot);
        }

        public override bool HasScore()
        {
            return true;
        }
        /// <summary>
        /// TryExplode returns false on every path. Its effect is the collection side effect, not
        /// the return value.
        /// </summary>
        public override bool TryExplode()
        {
            // ExFrame stores the frame of the last explosion, so a second explosion request in the
            // same frame is ignored.
            if (ExFrame == Time.frameCount)
            {
                return false;
            }
            ExFrame = Time.frameCount;
            // Collection and scoring happen only when the level manager accepts the id passed
            // here. Otherwise the explosion has no effect.
            if (LevelManager.Instance.CanBeCollected(28))
            {
                TryCollect();
                if (CanRaiseGrade())
                    ScoreManager.Instance.RaiseScore(Score());
            }
            return false;
        }

        public override bool InBubble()
        {
            return false;
        }

        private MagicHatItemEntity magicHatItemEntity;
        public override void OnSubItemCreated()
        {
        }

        private void TryUpdateSorting()
        {
        }

        /// <summary>
        /// Looked up lazily on first access and cached. A null result from the cast is cached only
        /// as null, so the lookup repeats.
        /// </summary>
        MagicHatItemEntity ItemEntity
        {
            get
            {
                if (magicHatItemEntity == null)
                {
                    magicHatItemEntity = LevelEntityManager.Instance.GetItemEntity(this) as MagicHatItemEntity;
                }
                return magicHatItemEntity;
            }
        }
    }
}
