namespace Selrifen.DataCollection.Connectors.AWS.Domain.Entities
{
    /// <summary>
    /// The tier a storage unit's attributes sit on: the account roll-up first, then its buckets.
    /// </summary>
    public enum StorageType
    {
        PhysicalDisk = 1,
        ObjectStorage = 2
    }
}
