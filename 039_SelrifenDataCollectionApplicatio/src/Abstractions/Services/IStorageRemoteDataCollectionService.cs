namespace Selrifen.DataCollection.Application.Abstractions.Services;

/// <summary>
/// Runs a storage collection and uploads the snapshot instead of committing it.
/// </summary>
public interface IStorageRemoteDataCollectionService
{
    Task RunUpdate(CancellationToken cancellationToken);
}
