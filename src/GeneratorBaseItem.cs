namespace IxroLia
{
    /// <summary>
    /// Base of the pieces that throw new items onto the board when hit (balloon generator). A
    /// subclass sets GenerateItemType and registers with ItemGeneratorController under it; the
    /// controller puts all generators of a type to sleep once the goal needs no more items.
    /// </summary>
    public abstract class GeneratorBaseItem : Item
    {
        public int GenerateItemType;
        /// <summary>
        /// Hits between two throws, and items thrown per throw; detail slot Interval, at least 1.
        /// </summary>
        public int GenerateInverval = 1;

        protected override void Init(ItemData data)
        {
            base.Init(data);
            GenerateInverval = 1;
            if (data.detail != null && data.detail.GetValue((int)DetailType.Interval) > 0)
            {
                GenerateInverval = data.detail.GetValue((int)DetailType.Interval);
            }
        }

        public abstract void Sleep();
    }
}
