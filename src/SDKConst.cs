namespace IxroLia
{
    /// <summary>
    /// Labels passed with advertisement analytics.
    /// </summary>
    public static class SDKConst
    {
        public const string AD_NORMAL = "normal";
        public const string AD_VIDEO_TYPE_SHOPITEM = "shopitem";
    }
}
