/*
 * Implements a fixed board cell that holds a rat hole and can only be cleared while a rat is
 * showing in it. It never falls and cannot be touched, and on Init it registers itself with
 * RatHoleManager. TryExplode guards against hits while no rat is visible, against a second hit in
 * the same frame, and against goal 46 no longer being collectable. Past these guards, a coroutine
 * spawns a Collect item on the same cell with the rat image and starts a CollectRat animation.
 * That animation's end callback asks RatHoleManager to re-check the goal.
 */
using System.Collections;
using UnityEngine;

namespace IxroLia
{
    public class RatHoleItem : Item
    {
        //是否显示老鼠
        private bool showRat = false;
        /// <summary>
        /// Cache for the entity, filled lazily by the ItemEntity property.
        /// </summary>
        private RatHoleItemEntity rateHoleItemEntity;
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

        //可以产生影子
        public override bool CanCastShadow()
        {
            return true;
        }

        protected override void Init(ItemData data)
        {
            base.Init(data);
            RatHoleManager.Instance.AddItem(this);
        }

        /// <summary>
        /// Kills any running animation for this id before starting the collect coroutine. The
        /// destory argument does not affect this path.
        /// </summary>
        public override void TryCollect(bool destory = true)
        {
            AnimationManager.Instance.KillAnimById(id);
            TaskManager.Instance.CreateTask(PlayCollectAnimation());
        }

        IEnumerator PlayCollectAnimation()
        {
            //响声，抖动，播放收集动画
            SoundManager.Instance.PlayAudioAccos(SoundType.Game_Mouse_Remove);
            //洞里老鼠消失时的音效
            yield return TaskManager.Instance.GetWaitForSecond(0.15f);
            // The shake starts 0.15 s after the sound.
            AniHelper.SimpleShake(ItemEntity.container, 8f, 0.033f, 7);
            // The spawned Collect item takes the hole's cell and is drawn at 80 by 80. The hole
            // itself stays on the board.
            CollectItem carretItem = LevelManager.Instance.CreateItem(ItemType.Collect, TileId.None, curCell) as CollectItem;
            CollectItemEntity ce = LevelEntityManager.Instance.GetItemEntity(carretItem) as CollectItemEntity;
            carretItem.SetCell(curCell);
            ce.SetGoalImg("laoshu.png");
            carretItem.SetSize(new Vector2(80, 80));
            RatCollectAnimation ratAni = AnimationManager.Instance.AppendCollectAnimation(carretItem, AnimType.CollectRat, ItemType.Mouse) as RatCollectAnimation;

            // When the rat's flight finishes, OnEnd runs and RatHoleManager may hide all rats.
            ratAni.SetEndCallBack(OnEnd);
        }

        private void OnEnd()
        {
            RatHoleManager.Instance.OnCheckGoal();
        }

        public override bool HasScore()
        {
            return true;
        }

        /// <summary>
        /// 爆炸
        /// </summary>
        /// <returns></returns>
        public override bool TryExplode()
        {
            if (!showRat)
            {
                return false;
            }

            // ExFrame records the frame of the last accepted hit. Example: two blasts in frame 500
            // collect only one rat.
            if (ExFrame == Time.frameCount)
            {
                return false;
            }
            ExFrame = Time.frameCount;

            if (!LevelManager.Instance.CanBeCollected(46))
            {
                return false;
            }

            // Resetting the entity state to -1 makes the next SetRatVisable call replay its
            // animation even if visibility is unchanged.
            ItemEntity.state = -1;// 重置状态

            TryCollect();
            if (CanRaiseGrade())
            {
                ScoreManager.Instance.RaiseScore(Score());
            }
            // Every branch returns false, so the hole is not removed by an explosion.
            return false;
        }

        /// <summary>
        /// 老鼠洞不在泡泡中
        /// </summary>
        /// <returns></returns>
        public override bool InBubble()
        {
            return false;
        }

        public override void OnSubItemCreated()
        {
        }

        private void TryUpdateSorting()
        {
        }

        /// <summary>
        /// Keeps the logical flag that TryExplode reads in step with the animation shown by the
        /// entity.
        /// </summary>
        public void SetRatVisable(bool boo)
        {
            showRat = boo;
            ItemEntity.SetRatVisable(boo);
        }

        /// <summary>
        /// Looked up on first use.
        /// </summary>
        private RatHoleItemEntity ItemEntity
        {
            get
            {
                if (rateHoleItemEntity == null)
                {
                    rateHoleItemEntity = LevelEntityManager.Instance.GetItemEntity(this) as RatHoleItemEntity;
                }
                return rateHoleItemEntity;
            }
        }
    }
}
