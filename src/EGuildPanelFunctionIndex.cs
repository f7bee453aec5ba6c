namespace IxroLia
{
    /// <summary>What the team panel opens on; 1 is join only, as in TeamPanel_Open.OnShow.</summary>
    public enum EGuildPanelFunctionIndex
    {
        Join = 1
    }
}
