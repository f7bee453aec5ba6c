namespace IxroLia
{
    /// <summary>
    /// Values of ConfLevelInfo.diff (1 is a hard level, as LevelManager and CarBGPanel read it).
    /// </summary>
    public static class LEVEL_DIFFICULT
    {
        public const int HARD = 1;
    }
}
