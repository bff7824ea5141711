/*
 * Factory methods that each build one StorageUnitAttribute tied to a storage unit key. Tier 1 is
 * used for system-level entries and Tier 2 for pool-level ones. Only the storage name and storage
 * type entries are visible; the rest are hidden. The Name strings are literals that match
 * StorageUnitAttributeConsts, so a rename must be made in both places.
 */
using Selrifen.DataCollection.TempContainer1.Domain.Entities;

namespace Selrifen.DataCollection.Connectors.EMCUnity.Infra.Common;

public class ParseHelper
{
    /// <summary>
    /// IsAttribute is not set here, so it keeps the entity's default value, unlike the type entry.
    /// </summary>
    public static StorageUnitAttribute GetStorageUnitAttrib_StorageName(Guid id, string storageName)
    {
        return new StorageUnitAttribute()
        {
            StorageUnitKey = id,
            Name = "Storage Name",
            Value = storageName,
            Tier = 1,
            IsVisible = true
        };
    }

    /// <summary>
    /// The value "System" matches StorageUnitTypes.System.
    /// </summary>
    public static StorageUnitAttribute GetStorageUnitAttrib_StorageTypeSystem(Guid id)
    {
        return new StorageUnitAttribute()
        {
            StorageUnitKey = id,
            Name = "Storage Type",
            Value = "System",
            Tier = 1,
            IsVisible = true,
            IsAttribute = true
        };
    }

    /// <summary>
    /// The number is stored as text with long.ToString(), for example 1073741824 becomes
    /// "1073741824".
    /// </summary>
    public static StorageUnitAttribute GetStorageUnitAttrib_Free(Guid id, long free)
    {
        return new StorageUnitAttribute()
        {
            StorageUnitKey = id,
            Name = "Free",
            Value = free.ToString(),
            Tier = 1,
            IsVisible = false,
            IsAttribute = true
        };
    }

    public static StorageUnitAttribute GetStorageUnitAttrib_Preallocated(Guid id, long preallocated)
    {
        return new StorageUnitAttribute()
        {
            StorageUnitKey = id,
            Name = "Pre-Allocated",
            Value = preallocated.ToString(),
            Tier = 1,
            IsVisible = false,
            IsAttribute = true
        };
    }

    public static StorageUnitAttribute GetStorageUnitAttrib_SoftwareVersion(Guid id, string version)
    {
        return new StorageUnitAttribute()
        {
            StorageUnitKey = id,
            Name = "Software Version",
            Value = version,
            Tier = 1,
            IsVisible = false,
            IsAttribute = true
        };
    }

    public static StorageUnitAttribute GetStorageUnitAttrib_Model(Guid id, string model)
    {
        return new StorageUnitAttribute()
        {
            StorageUnitKey = id,
            Name = "Model",
            Value = model,
            Tier = 1,
            IsVisible = false,
            IsAttribute = true
        };
    }

    public static StorageUnitAttribute GetStorageUnitAttrib_Serial(Guid id, string serial)
    {
        return new StorageUnitAttribute()
        {
            StorageUnitKey = id,
            Name = "Serial Number",
            Value = serial,
            Tier = 1,
            IsVisible = false,
            IsAttribute = true
        };
    }

    /// <summary>
    /// This links a pool to its parent system by name at Tier 2. It stays hidden and has no
    /// counterpart in StorageUnitAttributeConsts.
    /// </summary>
    public static StorageUnitAttribute GetStorageUnitAttrib_PoolSystem(Guid id, string systemName)
    {
        return new StorageUnitAttribute()
        {
            StorageUnitKey = id,
            Name = "System",
            Value = systemName,
            Tier = 2,
            IsVisible = false,
            IsAttribute = true
        };
    }

    /// <summary>
    /// Same name as the system-level entry but at Tier 2. IsAttribute keeps its default.
    /// </summary>
    public static StorageUnitAttribute GetStorageUnitAttrib_PoolStorageName(Guid id, string poolName)
    {
        return new StorageUnitAttribute()
        {
            StorageUnitKey = id,
            Name = "Storage Name",
            Value = poolName,
            Tier = 2,
            IsVisible = true
        };
    }

    /// <summary>
    /// The value "Storage Pool" matches StorageUnitTypes.Pool.
    /// </summary>
    public static StorageUnitAttribute GetStorageUnitAttrib_PoolStorageType(Guid id)
    {
        return new StorageUnitAttribute()
        {
            StorageUnitKey = id,
            Name = "Storage Type",
            Value = "Storage Pool",
            Tier = 2,
            IsAttribute = true,
            IsVisible = true
        };
    }

    /// <summary>
    /// This mirrors GetStorageUnitAttrib_Free but at Tier 2, so pool and system values stay apart
    /// by tier.
    /// </summary>
    public static StorageUnitAttribute GetStorageUnitAttrib_PoolFree(Guid id, long free)
    {
        return new StorageUnitAttribute()
        {
            StorageUnitKey = id,
            Name = "Free",
            Value = free.ToString(),
            Tier = 2,
            IsVisible = false,
            IsAttribute = true
        };
    }

    public static StorageUnitAttribute GetStorageUnitAttrib_PoolPreAllocated(Guid id, long preallocated)
    {
        return new StorageUnitAttribute()
        {
            StorageUnitKey = id,
            Name = "Pre-Allocated",
            Value = preallocated.ToString(),
            Tier = 2,
            IsVisible = false,
            IsAttribute = true
        };
    }
}
