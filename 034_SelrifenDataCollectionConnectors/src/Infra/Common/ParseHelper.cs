/*
 * Builds StorageUnitAttribute entities and adds them to a shared concurrent bag.
 * AddStorageUnitAttributes stamps one storage unit key and one tier onto every tuple in the list,
 * so one call records one unit's attributes at one tier.
 */
using Selrifen.DataCollection.TempContainer1.Domain.Entities;
using System.Collections.Concurrent;

namespace Selrifen.DataCollection.Connectors.AWS.Infra.Common;

public static class ParseHelper
{
    public static StorageUnitAttribute CreateStorageUnitAttribute(Guid id, string name, string value, int tier, bool isVisible = true, bool isAttribute = true) =>
        new()
        {
            StorageUnitKey = id,
            Name = name,
            Value = value,
            Tier = tier,
            IsVisible = isVisible,
            IsAttribute = isAttribute
        };

    public static void AddStorageUnitAttributes(ConcurrentBag<StorageUnitAttribute> StorageUnitAttributes, Guid id, int tier, List<(string name, string value, bool isVisible, bool isAttribute)> attributes)
    {
        // An empty list adds nothing. ConcurrentBag allows parallel collectors to add to the same
        // bag.
        foreach (var (name, value, isVisible, isAttribute) in attributes)
            StorageUnitAttributes.Add(CreateStorageUnitAttribute(id: id, name: name, value: value, tier: tier, isVisible: isVisible, isAttribute: isAttribute));
    }
}
