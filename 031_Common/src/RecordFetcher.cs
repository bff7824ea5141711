namespace Common
{
    /// <summary>
    /// Writes the next record to writer; false when there are no more records.
    /// </summary>
    public delegate bool RecordFetcher<T>(T writer);
}
