/*
 * Declares the contract for collectors that turn a collection context into storage units and their
 * attributes.
 */
using Selrifen.DataCollection.Connectors.InfiniGuard.Infra.Collectors;
using Selrifen.DataCollection.TempContainer1.Domain.Entities;
using System.Collections.Concurrent;
using System.Threading;

namespace Selrifen.DataCollection.Connectors.InfiniGuard.Infra.Collectors;

public interface IMetricCollector
{
    /// <summary>
    /// Returns nothing; results go into caller-supplied ConcurrentBag instances, which accept
    /// additions from several threads.
    /// </summary>
    void Collect(
        CollectionContext context,
        ConcurrentBag<StorageUnit> storageUnits,
        ConcurrentBag<StorageUnitAttribute> attributes,
        CancellationToken ct);
}
