/*
 * Board item that never falls and, when an explosion reaches it, scatters bubbles onto random
 * cells. TryExplode runs at most once per frame and queues GenerateBubbles as a task. That
 * coroutine waits a frame, places bubbles and queues their animations. If any bubbles were placed,
 * it tells the fish entity to play its bubble reaction.
 */
using System.Collections;
using UnityEngine;

namespace IxroLia
{
    public class SunglassesFishItem : Item
    {
        public const int State_Idle = 0;
        public const int State_Throw = 1;
        public const int State_Sleep = 2;
        private int _counter;
        private SunGlassesFish colaCupItemEntity;
        public int direction = 0;

        private int _generatedBubbleCount = 1;
        private int _generateBubbleInterval = 1;
        public override void SetData(ItemData data)
        {
            base.SetData(data);
            // Tile Fish1 faces direction 0; every other tile id gives 1, which SunGlassesFish uses
            // to mirror the fish.
            direction = GetTileId() == TileId.Fish1 ? 0 : 1;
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

        public override bool CanFall()
        {
            return false;
        }

        public override bool TryExplode()
        {
            // ExFrame keeps several explosions in the same frame from starting more than one
            // generation. The item is never destroyed, because the method always returns false.
            if (ExFrame == Time.frameCount)
            {
                return false;
            }

            ExFrame = Time.frameCount;
            TaskManager.Instance.CreateTask(GenerateBubbles(), null, true, true);
            return false;
        }

        private IEnumerator GenerateBubbles()
        {
            yield return null;

            var isBubbleChanged = false;
            _counter++;

            // With an interval of 1 this is true on every call; the counter resets to 0 each time
            // it fires.
            if (_counter % _generateBubbleInterval == 0)
            {
                _counter = 0;

                for (int i = 0; i < _generatedBubbleCount; i++)
                {
                    var cell = BubbleController.Instance.GetRandomCell();
                    if (cell == null)
                    {
                        // Stops early when no cell is available, leaving fewer bubbles than
                        // requested.
                        break;
                    }
                    isBubbleChanged = true;

                    cell.AddBubble(true);

                    AnimationManager.Instance.AppendBubbleAnimation(this, 1, cell);
                }
            }

            if (isBubbleChanged)
            {
                itemEntity.Refresh(1);
            }
        }

        private SunGlassesFish itemEntity
        {
            get
            {
                // Looks up the entity on first use and caches it for later calls.
                return colaCupItemEntity ?? (colaCupItemEntity = LevelEntityManager.Instance.GetItemEntity(this) as SunGlassesFish);
            }
        }
    }
}
