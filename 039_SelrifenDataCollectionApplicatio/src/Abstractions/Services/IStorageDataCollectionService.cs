namespace Selrifen.DataCollection.Application.Abstractions.Services;

/// <summary>
/// Runs a storage collection and commits it to the central database.
/// </summary>
public interface IStorageDataCollectionService
{
    Task RunUpdate(CancellationToken cancellationToken);
}
