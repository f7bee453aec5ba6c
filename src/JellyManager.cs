using System.Collections.Generic;

namespace IxroLia
{
    /// <summary>
    /// Jelly spread for the running level. After every move (Spread) one jelly grows into a
    /// neighbouring plain piece, unless a jelly was hit during that move. Special items still
    /// exploding hold the decision until the last one ends; boosters in use block it.
    /// </summary>
    public class JellyManager
    {
        private static JellyManager _instance;

        public static JellyManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new JellyManager();
                }
                return _instance;
            }
        }

        private bool _enabled;
        private int _blockCount;
        private int _specialsInAction;
        private bool _jellyHit;
        private bool _spreadPending;

        public void Init()
        {
            _enabled = true;
            _blockCount = 0;
            _specialsInAction = 0;
            _jellyHit = false;
            _spreadPending = false;
        }

        public void Disable()
        {
            _enabled = false;
            _spreadPending = false;
        }

        public void AddBlock()
        {
            _blockCount++;
        }

        public void RemoveBlock()
        {
            if (_blockCount > 0)
            {
                _blockCount--;
            }
            // A booster hit on a jelly does not carry over to the next move.
            _jellyHit = false;
        }

        public void WaitSpecialItem()
        {
            _specialsInAction++;
        }

        public void SpecialItemEnded(bool jellyExploded)
        {
            if (_specialsInAction > 0)
            {
                _specialsInAction--;
            }
            if (jellyExploded)
            {
                _jellyHit = true;
            }
            if (_specialsInAction == 0 && _spreadPending)
            {
                _spreadPending = false;
                DoSpread();
            }
        }

        public bool AreThereSpecialItemsInAction()
        {
            return _specialsInAction > 0;
        }

        public void OnJellyExploded()
        {
            _jellyHit = true;
        }

        /// <summary>
        /// Called once per move, after its explosions started.
        /// </summary>
        public void Spread()
        {
            if (!_enabled || _blockCount > 0)
            {
                return;
            }
            if (_specialsInAction > 0)
            {
                _spreadPending = true;
                return;
            }
            DoSpread();
        }

        private void DoSpread()
        {
            bool hit = _jellyHit;
            _jellyHit = false;
            if (!_enabled || hit)
            {
                return;
            }
            List<JellyItem> jellies = new List<JellyItem>();
            foreach (Cell cell in LevelManager.Instance.ExistCells)
            {
                JellyItem jelly = cell.curItem as JellyItem;
                if (jelly != null && jelly.Available())
                {
                    jellies.Add(jelly);
                }
            }
            jellies.Shuffle();
            foreach (JellyItem jelly in jellies)
            {
                Cell from = jelly.curCell;
                Cell[] targets = { from.LeftCell, from.UpCell, from.RightCell, from.BelowCell };
                int start = UnityEngine.Random.Range(0, 4);
                for (int i = 0; i < 4; i++)
                {
                    int dir = (start + i) % 4;
                    if (CanSpreadInto(targets[dir]))
                    {
                        jelly.SpreadTo(targets[dir], dir + 1);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Jelly grows only over a settled plain colour piece.
        /// </summary>
        public static bool CanSpreadInto(Cell cell)
        {
            if (!CellTools.HasItem(cell))
            {
                return false;
            }
            Item item = cell.curItem;
            return item is SolidColorItem && item.Available() && !item.Dropping && !item.Created;
        }
    }
}
