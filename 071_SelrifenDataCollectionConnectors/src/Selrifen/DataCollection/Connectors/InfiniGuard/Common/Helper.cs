/*
 * Builds storage unit and attribute entities and adds them to ConcurrentBag collections, which
 * accept adds from several threads at once.
 */
using Selrifen.DataCollection.TempContainer1.Domain.Entities;
using Selrifen.ManagedAPI;
using System.Collections.Concurrent;

namespace Selrifen.DataCollection.Connectors.InfiniGuard.Common;

public static class Helper
{
    /// <summary>
    /// By default the entry is visible and marked as an attribute.
    /// </summary>
    public static StorageUnitAttribute CreateStorageUnitAttribute(Guid id, string name, string value, int tier, bool isVisible = true, bool isAttribute = true) => new()
    {
        StorageUnitKey = id,
        Name = name,
        Value = value,
        Tier = tier,
        IsVisible = isVisible,
        IsAttribute = isAttribute
    };

    /// <summary>
    /// Adds one attribute per tuple, all with the same storage unit key and tier; an empty list
    /// adds nothing.
    /// </summary>
    public static void AddStorageUnitAttributes(ConcurrentBag<StorageUnitAttribute> storageUnitAttributes, Guid id, int tier, List<(string Name, string Value, bool Visible, bool Attribute)> attributes)
    {
        foreach (var (Name, Value, Visible, Attribute) in attributes)
            storageUnitAttributes.Add(CreateStorageUnitAttribute(id, Name, Value, tier, Visible, Attribute));
    }

    /// <summary>
    /// The pull time is converted with SelrifenUtils.ToSelrifenDate, while capacity, used and
    /// object count are stored as given, with no checks.
    /// </summary>
    public static void AddStorageUnit(ConcurrentBag<StorageUnit> storageUnit, int serverId, DateTime lastPulledDateUtc, Guid id, long capacity, long used, long objectCount)
    {
        storageUnit.Add(new StorageUnit
        {
            StorageUnitKey = id,
            ServerId = serverId,
            Capacity = capacity,
            Used = used,
            ObjectCount = objectCount,
            LastPulledDate = SelrifenUtils.ToSelrifenDate(lastPulledDateUtc)
        });
    }
}
