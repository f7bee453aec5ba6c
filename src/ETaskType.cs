namespace IxroLia
{
    /// <summary>
    /// In-level booster slots as counted in PropManager.useCount (Hammer 0, Anvil 1, Glove 2,
    /// Dice 3, FiveStep 4) when reported to the game tasks.
    /// </summary>
    public enum ETaskType
    {
        DICE = 3
    }
}
