/*
 * Runs a board generator that cannot fall and, when an explosion reaches it, throws balloons into
 * random cells. Init picks the throw direction and registers the item with ItemGeneratorController
 * under the balloon item type. TryExplode queues the GenerateBallons coroutine. That coroutine
 * asks the controller for target cells, raises its balloon count and can ask it to put every
 * balloon generator to sleep. The coroutine then drives the lazily found entity through the State_
 * constants and ShowAnim.
 */
using System.Collections.Generic;
using UnityEngine;

namespace IxroLia
{
    public class BalloonGeneratorItem : GeneratorBaseItem
    {
        /// <summary>
        /// The entity's OnBind reads this to orient the nozzle, and each throw animation also
        /// receives it.
        /// </summary>
        public Direction _direction;
        public bool _isSleeping;
        bool _isPlayingThrowAnimation;
        public const int State_Idle = 0;
        public const int State_Throw = 1;
        public const int State_Sleep = 2;
        /// <summary>
        /// Counts the hits this generator has taken; balloons come out only on every
        /// GenerateInverval-th hit.
        /// </summary>
        int _counter;
        BalloonGeneratorItemEntity ballonGenerateItemEntity;

        protected override void Init(ItemData data)
        {
            base.Init(data);

            // This is set before the RegisterGenerator call below, so the generator is registered
            // under the balloon type key.
            GenerateItemType = (int)ItemType.Balloon;
            ItemDetail detail = data.detail;
            // With no detail, a BalloonGenerator1 tile throws Right and any other tile throws Up;
            // otherwise detail value 5 is cast to a Direction.
            if (detail == null)
            {
                if (GetTileId() == TileId.BalloonGenerator1)
                {
                    _direction = Direction.Right;
                }
                else
                {
                    _direction = Direction.Up;
                }
            }
            else
            {
                _direction = (Direction)detail.GetValue(5);
            }


            ItemGeneratorController.Instance.RegisterGenerator(GenerateItemType, this);
        }

        public override ItemType GetItemType()
        {
            return ItemType.BalloonGenerator;
        }

        public override bool CanFall()
        {
            return false;
        }

        public override bool CanEffectByNeighber(MatchType sourceType)
        {
            return true;
        }

        public override bool TryExplode()
        {
            // Guards against counting a hit twice in one frame. The method returns false in every
            // case, whereas BarrelItem returns true on its last layer.
            if (ExFrame == Time.frameCount)
            {
                return false;
            }
            ExFrame = Time.frameCount;
            TaskManager.Instance.CreateTask(GenerateBallons());
            return false;
        }

        System.Collections.IEnumerator GenerateBallons()
        {
            yield return null;

            int leftBubble = LevelManager.Instance.LeftBalllonCount();
            // For example, with one balloon left the sleep request is sent and this hit may still
            // generate a balloon; with zero left the coroutine stops after the request check.
            bool shouldSleep = leftBubble <= 1 && !_isSleeping;
            if (shouldSleep)
            {
                SoundManager.Instance.PlayAudioAccos(SoundType.Game_Inflator_Block);
                ItemGeneratorController.Instance.SleepGenerators(GenerateItemType);
            }
            if (leftBubble <= 0)
            {
                yield break;
            }
            bool isCacthCell = false;
            _counter++;
            // For example, with GenerateInverval 3, hits 1 and 2 do nothing; hit 3 resets the
            // counter and tries for up to 3 cells.
            if (_counter % GenerateInverval == 0)
            {
                _counter = 0;
                for (int i = 0; i < GenerateInverval; i++)
                {
                    Cell nextCell = ItemGeneratorController.Instance.GetRandomCell();

                    // A null cell ends the batch early, so fewer than GenerateInverval balloons
                    // may be thrown.
                    if (nextCell == null)
                    {
                        break;
                    }
                    isCacthCell = true;
                    ItemGeneratorController.Instance.IncreaseBalloonCount();
                    SoundManager.Instance.PlayAudioAccos(SoundType.Game_Inflator_Injection);
                    nextCell.ReserveForItem(GenerateItemType);
                    ItemEntity.ShowAnim(curCell, nextCell, _direction);
                }
            }


            // The throw clip plays once per batch, and only when at least one cell was found.
            if (isCacthCell)
            {
                ItemEntity.Refresh(State_Throw);
            }
        }

        public override void Sleep()
        {
            // Repeated calls do nothing. If no entity is bound yet, only the flag changes.
            if (_isSleeping)
            {
                return;
            }
            _isSleeping = true;
            if (ItemEntity != null)
            {
                ItemEntity.Refresh(State_Sleep);
            }

        }

        public override bool InBubble()
        {
            return false;
        }

        /// <summary>
        /// The lookup result is cached once it is non-null; a null result is looked up again on the
        /// next access.
        /// </summary>
        private BalloonGeneratorItemEntity ItemEntity
        {
            get
            {
                if (ballonGenerateItemEntity == null)
                {
                    ballonGenerateItemEntity = LevelEntityManager.Instance.GetItemEntity(this) as BalloonGeneratorItemEntity;
                }
                return ballonGenerateItemEntity;
            }
        }
    }
}
