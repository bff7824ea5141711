/*
 * Contract for a collector that gathers S3 bucket storage data through IAM user or IAM role access
 * and holds a version and summary buffers for later persistence.
 */
using Selrifen.DataCollection.Connectors.AWS.Domain.Entities;

namespace Selrifen.DataCollection.Connectors.AWS.Infra.Services.Interfaces;

public interface IDataAccessService
{
    public string? Version { get; set; }
    public Task<List<S3BucketStorageData>> CollectMediaInventoryByIamUser();
    public Task<List<S3BucketStorageData>> CollectMediaInventoryByIamRole();
    List<DataCollectionSummaryBuffer> SummaryBuffers { get; }
}
