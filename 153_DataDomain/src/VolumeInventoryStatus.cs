namespace DataDomain
{
    /// <summary>
    /// MediaVolumeInventoryRecord.Status of a Data Domain volume: the volume status codes the product
    /// stores (1 = full, 4 = in use).
    /// </summary>
    internal enum VolumeInventoryStatus
    {
        FULL = 1,
        IN = 4
    }
}
