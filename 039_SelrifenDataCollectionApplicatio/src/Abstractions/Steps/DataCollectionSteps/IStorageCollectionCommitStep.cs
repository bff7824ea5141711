namespace Selrifen.DataCollection.Application.Abstractions.Steps.DataCollectionSteps;

public interface IStorageCollectionCommitStep
{
    /// <summary>
    /// Commits the snapshot at SnapshotFilePath; <paramref name="useSnapshotFile"/> tells a supplied file from a fresh collection.
    /// </summary>
    Task Run(CancellationToken cancellationToken, bool useSnapshotFile);
}
