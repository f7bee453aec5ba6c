namespace IxroLia
{
    public enum LevelId
    {
        /// <summary>Players at or below this level see the intro comic and go straight into level 1.</summary>
        LEVEL_COMIC = 1,
    }
}
