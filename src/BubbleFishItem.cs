/*
 * A board item that throws bubbles onto random cells when it is triggered. TryExplode runs at most
 * once per frame and starts a coroutine. The coroutine waits until no items are falling, reads how
 * many bubbles the level still allows, and may put every generator to sleep. It then asks
 * BubbleController for cells, adds a bubble to each and queues a BubbleAnimation. Throwing and
 * sleeping show through the entity's Refresh states.
 */
using System.Collections;
using UnityEngine;

namespace IxroLia
{
    public class BubbleFishItem : Item
    {
        /// <summary>
        /// These values are the stage numbers BubbleFishItemEntity.Refresh handles.
        /// </summary>
        public const int State_Idle = 0;
        public const int State_Throw = 1;
        public const int State_Sleep = 2;


        private bool _isSleeping;
        public int direction = 0;
        /// <summary>
        /// With a count of 1 and an interval of 1, every trigger throws one bubble.
        /// </summary>
        private int _generatedBubbleCount = 1;
        private int _generateBubbleInterval = 1;
        private int _counter;

        private BubbleFishItemEntity fishItemEntity;

        public BubbleFishItem()
        {
        }

        public override void SetData(ItemData data)
        {
            base.SetData(data);
            // Fish1 faces direction 0 and any other tile faces 1. The registration lasts until
            // BubbleController clears its generators.
            direction = GetTileId() == TileId.Fish1 ? 0 : 1;
            _isSleeping = false;
            BubbleController.Instance.AddBubbleGeneratorItem(this);
        }

        public override bool CanEffectByNeighber(MatchType sourceType)
        {
            return true;
        }

        public override bool CanCastShadow()
        {
            return true;
        }

        public override bool InBubble()
        {
            return false;
        }

        public void Sleep()
        {
            if (_isSleeping)
                return;

            _isSleeping = true;
            if (itemEntity != null)
                itemEntity.Refresh(State_Sleep);
        }

        private BubbleFishItemEntity itemEntity
        {
            get
            {
                // The entity is resolved on first use and then cached.
                if (fishItemEntity == null)
                {
                    fishItemEntity = LevelEntityManager.Instance.GetItemEntity(this) as BubbleFishItemEntity;
                }

                return fishItemEntity;
            }
        }

        IEnumerator GenerateBubbles()
        {
            // Each yield of null waits one frame, so the bubbles are placed only after falling has
            // settled.
            yield return null;
            while (FallManager.Instance.AreThereFallingItems())
                yield return null;

            yield return null;
            int leftBubble = LevelManager.Instance.LeftBubbleCount();
            // With fewer than 2 bubbles left, every generator is put to sleep, but when exactly 1
            // remains this trigger still throws.
            bool shouldSleep = leftBubble < 2 && !_isSleeping;
            if (shouldSleep)
            {
                BubbleController.Instance.TrySleepGenerators();
            }

            if (leftBubble < 1)
                yield break;

            bool generated = false;
            _counter++;

            // With an interval of 1 this is true on every trigger, and the counter goes back to 0.
            if (_counter % _generateBubbleInterval == 0)
            {
                _counter = 0;

                for (int i = 0; i < _generatedBubbleCount; i++)
                {
                    Cell cell = BubbleController.Instance.GetRandomCell();
                    // Stops early when no free cell remains this frame, so fewer bubbles than
                    // requested may be thrown.
                    if (cell == null)
                    {
                        break;
                    }

                    generated = true;
                    cell.AddBubble(true);
                    AnimationManager.Instance.AppendBubbleAnimation(this, direction, cell);
                }
            }

            if (generated)
            {
                // The throw animation plays only if at least one bubble was placed.
                itemEntity.Refresh(State_Throw);
            }
        }

        public override bool TryExplode()
        {
            // The frame check makes several explode requests in one frame start just one
            // coroutine. Every path returns false.
            if (ExFrame == Time.frameCount)
            {
                return false;
            }

            ExFrame = Time.frameCount;
            {
                TaskManager.Instance.CreateTask(GenerateBubbles());
            }
            return false;
        }
    }
}
