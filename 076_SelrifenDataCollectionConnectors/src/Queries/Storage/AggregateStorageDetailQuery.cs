/*
 * Query for one aggregate record, chosen by the Id string.
 */
namespace Selrifen.DataCollection.Connectors.NetApp.Domain.Queries.Storage;

public class AggregateStorageDetailQuery : GetQueryBase<Entities.AggregateStorageRecord>
{
    public string Id { get; set; }
}
