/*
 * Rescues a duck once it comes to rest on a floor cell. Update checks every frame until the duck
 * sits on a floor cell, is not dropping and has not exploded. On the first such frame it marks the
 * duck rescued, squashes its entity and starts a task that explodes its cell after a short wait.
 * TryExplode refuses while the duck is not rescued, so explosions that reach it earlier leave it
 * in place. The Can* overrides also keep magic, mine, car and hammer from taking it.
 */
using System.Collections;

namespace IxroLia
{
    /// <summary>
    /// Duck to bring down: matches and specials pass it by, and once it rests on a floor cell it
    /// is rescued (squash, then collected toward its goal).
    /// </summary>
    public class DuckItem : Item
    {
        /// <summary>
        /// Set only once, by Update; it stops further checks and lets TryExplode pass.
        /// </summary>
        private bool _rescued;

        protected override void Init(ItemData data)
        {
            base.Init(data);
            _rescued = false;
        }

        /// <summary>
        /// Runs every frame through the bound entity.
        /// </summary>
        public void Update()
        {
            // Any one of these conditions defers the rescue to a later frame.
            if (_rescued || curCell == null || Dropping || IsExploded() || !curCell.IsFloor)
            {
                return;
            }
            // The flag is set before the task starts, so later frames return at once and the cell
            // explosion started by Rescue passes TryExplode.
            _rescued = true;
            DuckItemEntity entity = LevelEntityManager.Instance.GetItemEntity(this) as DuckItemEntity;
            if (entity != null)
            {
                entity.SquashItemForRescue();
            }
            TaskManager.Instance.CreateTask(Rescue());
        }

        private IEnumerator Rescue()
        {
            // The wait is 0.21 s multiplied by TimeScale: at TimeScale 2, 0.42 s is requested.
            yield return TaskManager.Instance.GetWaitForSecond(0.21f * GameSpeedManager.Instance.TimeScale);
            // The duck may have left its cell during the wait; then nothing is exploded.
            if (curCell != null)
            {
                LevelManager.Instance.ExplodeCell(curCell, null);
            }
        }

        public override bool TryExplode()
        {
            // Short-circuit: before the rescue the base TryExplode is not even called.
            return _rescued && base.TryExplode();
        }

        public override void OnDropEnded()
        {
            // Runs after every drop, rescued or not, when the entity is a DuckItemEntity.
            DuckItemEntity entity = LevelEntityManager.Instance.GetItemEntity(this) as DuckItemEntity;
            if (entity != null)
            {
                entity.SquashItemAfterFall();
            }
        }

        public override bool CanCollect()
        {
            return true;
        }

        public override AnimType GetShouJiType()
        {
            return AnimType.CollectBird;
        }

        /// <summary>
        /// Empty on purpose: a duck's explosion plays no sound.
        /// </summary>
        public override void PlayExSound()
        {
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

        public override bool CanCastShadow()
        {
            return true;
        }
    }
}
