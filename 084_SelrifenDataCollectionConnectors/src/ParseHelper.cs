/*
 * Builds StorageUnitAttribute entities for a storage unit, one at a time or from a list of
 * name/value tuples that are added to a shared ConcurrentBag. Every attribute made this way
 * carries the given unit key and tier, and the visibility and attribute flags default to true when
 * not given.
 */
using Selrifen.DataCollection.TempContainer1.Domain.Entities;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace Selrifen.DataCollection.Connectors.GenericStorage.Infra;

public static class ParseHelper
    {

    public static StorageUnitAttribute CreateStorageUnitAttribute(Guid id, string name, string value, int tier, bool isVisible = true, bool isAttribute = true)
    {
        return new StorageUnitAttribute()
        {
            StorageUnitKey = id,
            Name = name,
            Value = value,
            Tier = tier,
            IsVisible = isVisible,
            IsAttribute = isAttribute,
        };
    }

    /// <summary>
    /// Each tuple makes one attribute with the same id and tier. An empty list adds nothing, and
    /// because the target is a ConcurrentBag, several threads can fill it at once.
    /// </summary>
    public static void AddStorageUnitAttributes(ConcurrentBag<StorageUnitAttribute> StorageUnitAttributes, Guid id, int tier, List<(string Name, string Value, bool IsVisible, bool IsAttribute)> attributes)
    {
        foreach (var (name, value, isVisible, isAttribute) in attributes)
        {
            StorageUnitAttributes.Add(CreateStorageUnitAttribute(id, name, value, tier, isVisible, isAttribute));
        }
    }
}
