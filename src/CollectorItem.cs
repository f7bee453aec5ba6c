/*
 * Abstract Item subtype holding an id, a match type and an order; subclasses supply starting,
 * completion and availability logic.
 */
using IxroLia;

namespace IxroLia
{
    public abstract class CollectorItem : Item
    {
        public int CollectorId;
        public MatchType ColorMatchType { get; protected set; }
        public int Order { get; protected set; }  


        public abstract void StartCollectingItem();
        public abstract void OnItemCollectCompleted();
        public abstract bool IsAvailable();
    }

}
