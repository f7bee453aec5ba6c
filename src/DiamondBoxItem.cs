/*
 * Holds a two-state box whose open flag comes from its tile, is flipped by ExplosionOccured, and
 * is shown through DiamondBoxItemEntity. It joins LevelManager's explode-aware list in SetData and
 * leaves it in BeforeDestory. The box remembers the last move value it saw, so it flips at most
 * once per value. While shut, it ignores neighbours and refuses TryExplode.
 */
namespace IxroLia
{
    /// <summary>
    /// Box that opens and shuts on every move (DiamondOpen starts open, DiamondClose shut). Only
    /// an open box breaks when a neighbouring match or a special hits it.
    /// </summary>
    public class DiamondBoxItem : Item, IExplodeAware
    {
        private bool _open;
        private bool _shown;
        private int _lastMove;

        public override void SetData(ItemData data)
        {
            base.SetData(data);
            _open = GetTileId() == TileId.DiamondOpen;
            _shown = false;
            // Starting from the current moveLeft means an explosion reported with that same value
            // does not flip the box.
            _lastMove = LevelManager.Instance.moveLeft;
            LevelManager.Instance.AddExplodeAwareItem(this);
        }

        /// <summary>
        /// Called by the entity when bound: shows the current pose without animation.
        /// </summary>
        public void Update()
        {
            if (_shown)
            {
                return;
            }
            _shown = true;
            ItemEntity.RefreshState(_open, true);
        }

        public void ExplosionOccured(int moveCount)
        {
            // Several calls with one moveCount, such as many explosions in one move, flip the box
            // only once. An exploded box keeps its pose.
            if (moveCount == _lastMove || IsExploded())
            {
                return;
            }
            _lastMove = moveCount;
            _open = !_open;
            ItemEntity.RefreshState(_open, false);
        }

        public override bool CanFall()
        {
            return false;
        }

        public override bool Touchable()
        {
            return false;
        }

        public override bool CanEffectByNeighber(MatchType sourceType)
        {
            return _open;
        }

        public override bool TryExplode()
        {
            return _open && base.TryExplode();
        }

        public override void ExplodeBySuperMagicItem()
        {
            // Forced open first, so that TryExplode's open check no longer holds the box back.
            _open = true;
            base.ExplodeBySuperMagicItem();
        }

        public override bool CanCollect()
        {
            return true;
        }

        public override void PlayExSound()
        {
        }

        protected override void ShowExStartAnimation()
        {
            EffectManager.Instance.ShowEffect(GameEffectType.DiamondBox, curCell).PlayOnce();
        }

        protected override void BeforeDestory()
        {
            base.BeforeDestory();
            LevelManager.Instance.RemoveExplodeAwareItem(this);
        }

        private DiamondBoxItemEntity ItemEntity
        {
            get { return LevelEntityManager.Instance.GetItemEntity(this) as DiamondBoxItemEntity; }
        }
    }
}
