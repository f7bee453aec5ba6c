namespace IxroLia
{
    /// <summary>
    /// Ease of the curved flights GameTools.CurveToGlobal plays (collect animations flying to the
    /// goal bar).
    /// </summary>
    public enum AutoEaseType
    {
        Linear,
        InQuad,
        OutQuad,
        InOutQuad,
        CUR_Quad_InOut,
        EaseInCubic
    }
}
