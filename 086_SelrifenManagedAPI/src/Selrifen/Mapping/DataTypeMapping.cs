namespace Selrifen.Mapping
{
    /// <summary>
    /// Codes the collected data uses for values the product stores as numbers.
    /// </summary>
    public static class DataTypeMapping
    {
        /// <summary>
        /// MediaVolumeInventoryRecord.Status: the codes of VolumeStatus (1 = full, 3 = scratch/empty, 4 = active/in use).
        /// </summary>
        public enum MediaInventoryStatus : long
        {
            Full = 1,
            Empty = 3,
            Partial = 4
        }
    }
}
