namespace Core.Utility
{
    /// <summary>
    /// Outcome of reading one table.
    /// </summary>
    public enum TableResult
    {
        OK = 0,
        DeserializeError,
        UnknownError,
    }
}
