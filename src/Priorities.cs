namespace IxroLia
{
    /// <summary>Send-order priorities of requests in one batch (smaller goes first; ProtocolRequest's default is 10).</summary>
    public enum Priorities
    {
        MID = 10,
    }
}
