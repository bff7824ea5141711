/*
 * Query whose result is a page of aggregate records.
 */
namespace Selrifen.DataCollection.Connectors.NetApp.Domain.Queries.Storage;

public class AggregateStorageQuery : GetQueryBase<Entities.AggregateStorageResponse>
{
}
