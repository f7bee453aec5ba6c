namespace IxroLia
{
    /// <summary>Result codes handed to int-coded request callbacks (PingResponse: 0 success, 1 failure).</summary>
    public enum DataResult
    {
        ConnectTimeout = 1,
    }
}
