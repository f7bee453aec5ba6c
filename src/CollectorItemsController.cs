/*
 * Keeps one registry per collector kind: Group<BlasterItem> and Group<WallItem>. Both groups draw
 * ids from one counter on the controller, so ids are unique across blasters and walls until Reset,
 * which empties both groups and restarts at 0. A colour lookup picks the available collector with
 * the lowest Order within a group, and the blaster group is asked before the wall group.
 */
using System.Collections.Generic;

namespace IxroLia
{
    /// <summary>
    /// Collectors on the board (blasters, wall groups) that take plain pieces of their colour
    /// instead of letting them explode. Each registered collector gets a CollectorId, the batch
    /// slot BlasterCollectManager groups its flying pieces by.
    /// </summary>
    public class CollectorItemsController
    {
        private static CollectorItemsController _instance;

        public static CollectorItemsController Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new CollectorItemsController();
                }
                return _instance;
            }
        }

        private readonly Group<BlasterItem> _blasters;
        private readonly Group<WallItem> _walls;
        /// <summary>
        /// The counter is shared through each group's owner reference. Example: a wall registered
        /// after two blasters gets id 2.
        /// </summary>
        private int _nextId;

        public CollectorItemsController()
        {
            _blasters = new Group<BlasterItem>(this);
            _walls = new Group<WallItem>(this);
        }

        public Group<BlasterItem> GetBlasters()
        {
            return _blasters;
        }

        public Group<WallItem> GetWalls()
        {
            return _walls;
        }

        public void Reset()
        {
            _blasters.Clear();
            _walls.Clear();
            _nextId = 0;
        }

        /// <summary>
        /// First collector of this colour that still has room, blasters before walls.
        /// </summary>
        public Item GetActiveItem(MatchType matchType)
        {
            Item item = _blasters.GetActiveItem(matchType);
            return item ?? _walls.GetActiveItem(matchType);
        }

        public bool CanBeCollected(MatchType matchType)
        {
            // None never counts as collectable, whatever is registered.
            return matchType != MatchType.None && GetActiveItem(matchType) != null;
        }

        public class Group<T> where T : CollectorItem
        {
            private readonly CollectorItemsController _owner;
            private readonly List<T> _items = new List<T>();

            public Group(CollectorItemsController owner)
            {
                // The owner reference lets the nested group advance the controller's private id
                // counter.
                _owner = owner;
            }

            /// <summary>
            /// Returns the collector's id, or -1 when one of the same colour and Order is already
            /// registered.
            /// </summary>
            public int Register(T item)
            {
                // Registering the same instance again keeps its id and uses up no new id.
                if (_items.Contains(item))
                {
                    return item.CollectorId;
                }
                // The duplicate check ignores availability, so a full collector still blocks
                // another one with the same colour and Order.
                if (FindByOrder(item.ColorMatchType, item.Order) != null)
                {
                    return -1;
                }
                // Post-increment: the first collector after Reset gets id 0.
                item.CollectorId = _owner._nextId++;
                _items.Add(item);
                return item.CollectorId;
            }

            public void UnRegister(T item)
            {
                _items.Remove(item);
            }

            public void Clear()
            {
                _items.Clear();
            }

            /// <summary>
            /// Collectors already full and not yet gone off.
            /// </summary>
            public int WaitingToLaunchCount()
            {
                // Counts by IsAvailable alone, so a registered collector is counted for as long as
                // it reports no room.
                int count = 0;
                foreach (T item in _items)
                {
                    if (!item.IsAvailable())
                    {
                        count++;
                    }
                }
                return count;
            }

            public T FindActiveItemByOrder(MatchType matchType, int order)
            {
                T item = FindByOrder(matchType, order);
                return item != null && item.IsAvailable() ? item : null;
            }

            public T GetActiveItem(MatchType matchType)
            {
                T best = null;
                foreach (T item in _items)
                {
                    // The lowest Order wins, and on a tie the earlier-registered collector stays
                    // because the comparison is strict. Example: red collectors with Order 2
                    // (full) and Order 5 return the Order 5 one.
                    if (item.ColorMatchType == matchType && item.IsAvailable() && (best == null || item.Order < best.Order))
                    {
                        best = item;
                    }
                }
                return best;
            }

            private T FindByOrder(MatchType matchType, int order)
            {
                // Returns the first match in registration order. Register keeps colour and Order
                // pairs unique, so at most one can match.
                foreach (T item in _items)
                {
                    if (item.ColorMatchType == matchType && item.Order == order)
                    {
                        return item;
                    }
                }
                return null;
            }
        }
    }
}
