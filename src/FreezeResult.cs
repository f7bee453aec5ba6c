namespace IxroLia
{
    /// <summary>
    /// Argument of GameEvent.FreezePlayer: why input is frozen (Add: leftover moves are being
    /// turned into specials after a win).
    /// </summary>
    public static class FreezeResult
    {
        public const int Add = 1;
    }
}
