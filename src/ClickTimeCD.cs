namespace IxroLia
{
    /// <summary>
    /// Cool-down, in seconds, shown on an activity icon after it is clicked.
    /// </summary>
    public static class ClickTimeCD
    {
        public const int SECONDS = 3;
    }
}
