using UnityEngine;

namespace IxroLia
{
    /// <summary>
    /// Spreading jelly: a blocker that breaks when a neighbouring match or a special item hits it.
    /// After a move in which no jelly was hit, JellyManager lets one jelly grow into a neighbouring
    /// plain piece; the growth plays on this jelly's entity and lands in OnAnimEnd.
    /// </summary>
    public class JellyItem : Item
    {
        private static readonly GameEffectType[] DirectionEffects = { GameEffectType.JELLY_LEFT, GameEffectType.JELLY_UP, GameEffectType.JELLY_RIGHT, GameEffectType.JELLY_DOWN };
        private Cell _spreadTarget;

        protected override void Init(ItemData data)
        {
            base.Init(data);
            _spreadTarget = null;
        }

        public override bool CanFall()
        {
            return false;
        }

        public override bool Touchable()
        {
            return false;
        }

        public override bool CanShadowDrop()
        {
            return true;
        }

        public override bool CanEffectByNeighber(MatchType sourceType)
        {
            return true;
        }

        public override bool TryExplode()
        {
            if (!base.TryExplode())
            {
                return false;
            }
            JellyManager.Instance.OnJellyExploded();
            return true;
        }

        public override void PlayExSound()
        {
            SoundManager.Instance.PlayAudioAccos(SoundType.Game_Jelly_Explode);
        }

        protected override void ShowExStartAnimation()
        {
            EffectManager.Instance.ShowEffect(GameEffectType.JELLY_EX, curCell).PlayOnce();
        }

        /// <summary>
        /// Starts growing into a neighbour cell; direction code as JellyItemEntity.ShowAni reads it
        /// (1 left, 2 up, 3 right, 4 down).
        /// </summary>
        public void SpreadTo(Cell target, int direction)
        {
            _spreadTarget = target;
            SoundManager.Instance.PlayAudioAccos(SoundType.Game_Jelly_ConductSpread);
            (LevelEntityManager.Instance.GetItemEntity(this) as JellyItemEntity).ShowAni(direction);
            EffectManager.Instance.ShowEffect(DirectionEffects[direction - 1], curCell).PlayOnce();
        }

        /// <summary>
        /// The growth animation ended: the target's piece is replaced by a new jelly, unless the
        /// piece has gone or changed meanwhile.
        /// </summary>
        public void OnAnimEnd()
        {
            Cell target = _spreadTarget;
            _spreadTarget = null;
            if (target == null || !JellyManager.CanSpreadInto(target))
            {
                return;
            }
            target.curItem.Destory(false);
            Item jelly = LevelManager.Instance.CreateItem(ItemType.Jelly, TileId.Jelly, target);
            target.SetItem(jelly);
            jelly.SetCell(target);
            LevelEntityManager.Instance.GetItemEntity(jelly).ShowInCell();
        }
    }
}
