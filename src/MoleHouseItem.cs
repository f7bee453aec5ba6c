/*
 * A fixed target that launches one collect item toward goal 53 each time it is hit, as long as
 * that goal can still be collected. Every placed mole house is kept in a shared static list. When
 * a flight lands and the goal is no longer collectible, every mole house plays its destroy
 * animation and is removed a second later. waitGoal counts flights still in the air, so
 * PreFinishGoal can tell whether the goal stays open once they land.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace IxroLia
{
    public class MoleHouseItem : Item
    {
        /// <summary>
        /// Shared by all instances and emptied only by the cleanup.
        /// </summary>
        public static List<MoleHouseItem> MoleHouseList = new List<MoleHouseItem>();

        private MoleHouseItemEntity birdhouseItemEntity;

        /// <summary>
        /// Makes CleanAllBirdItems run only once until a mole house is placed again.
        /// </summary>
        public static bool IsAlreadClean = false;

        /// <summary>
        /// Number of collect items launched that have not yet landed.
        /// </summary>
        public static int waitGoal = 0;

        /// <summary>
        /// Placing any mole house resets the shared cleanup flag and the in-flight count before
        /// registering it.
        /// </summary>
        public override void SetCell(Cell cell)
        {
            base.SetCell(cell);
            IsAlreadClean = false;
            waitGoal = 0;
            MoleHouseList.Add(this);
        }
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

        public override bool CanShadowDrop()
        {
            return true;
        }

        public override ItemType GetItemType()
        {
            return ItemType.MoleHouse;
        }

        public override bool TryExplode()
        {

            //同一帧内只处理一次
            if(this.ExFrame == UnityEngine.Time.frameCount)
    		{
    			return false;
    		}
            this.ExFrame = UnityEngine.Time.frameCount;
            Cell temp = curCell;

            // Once the goal can no longer be collected, no item is spawned, so extra hits do
            // nothing.
            if (LevelManager.Instance.CanBeCollected(53))
            {
                CollectItem carretItem
                    = LevelManager.Instance.CreateItem(ItemType.Collect, TileId.None, temp) as CollectItem;
                CollectItemEntity ce = LevelEntityManager.Instance.GetItemEntity(carretItem) as CollectItemEntity;
                carretItem.SetCell(curCell);
                ce.SetGoalImg("T_MoleHouse.png");
                ce.SetSize(new UnityEngine.Vector2(80, 80));
                waitGoal++;
                ItemEntity.Refresh();
                SoundManager.Instance.PlayAudioAccos(SoundType.Game_Mole_Collect, PlayMode.Random, null, 1);
                var rc = AnimationManager.Instance.AppendCollectAnimation(carretItem,
                    GetShouJiType(), GetItemType()) as RatCollectAnimation;
                rc.SetEndCallBack(OnBirdHouseCollect);
            }

            // Always false, so a hit never destroys the house; removal happens only in
            // CleanAllBirdItems.
            return false;
        }

        /// <summary>
        /// Runs when a flight lands, and the cleanup decision is made only at that point.
        /// </summary>
        private void OnBirdHouseCollect()
        {
            waitGoal--;
            if (!LevelManager.Instance.CanBeCollected(53))
            {
                TaskManager.Instance.CreateTask(CleanAllBirdItems());
            }
        }

        private IEnumerator CleanAllBirdItems()
        {
            if (IsAlreadClean)
            {
                yield break;
            }
            IsAlreadClean = true;
            foreach (var mole in MoleHouseList)
            {
                if (mole.ItemEntity != null)
                {
                    mole.ItemEntity.PlayDestory();
                }
            }
            SoundManager.Instance.PlayAudioAccos(SoundType.Game_Mole_Explode, PlayMode.Random, null, 1);

            // The one-second wait lets the destroy animations play before the items are removed.
            yield return TaskManager.Instance.GetWaitForSecond(1f);
            foreach (var mole in MoleHouseList)
            {
                mole.DefaultDestory();
            }
            MoleHouseList.Clear();
        }

        public override AnimType GetShouJiType()
        {
            return AnimType.CollectRat;
        }

        public override bool HasScore()
        {
            return true;
        }

        public override bool InBubble()
        {
            return false;
        }

        /// <summary>
        /// Looked up once and cached.
        /// </summary>
        private MoleHouseItemEntity ItemEntity
        {
            get
            {
                if (birdhouseItemEntity == null)
                {
                    birdhouseItemEntity =
                        LevelEntityManager.Instance.GetItemEntity(this) as MoleHouseItemEntity;
                }
                return birdhouseItemEntity;
            }
        }

        /// <summary>
        /// Remaining goal minus flights in the air: 3 left with 2 in flight gives true, and 2 left
        /// with 2 in flight gives false.
        /// </summary>
        public static bool PreFinishGoal()
        {
            var left = LevelManager.Instance.LeftGoalCount(53);
            return left - waitGoal > 0;
        }
    }
}
