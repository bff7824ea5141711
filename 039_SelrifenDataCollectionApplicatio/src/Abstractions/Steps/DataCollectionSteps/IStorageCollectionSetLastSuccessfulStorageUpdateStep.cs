namespace Selrifen.DataCollection.Application.Abstractions.Steps.DataCollectionSteps;

public interface IStorageCollectionSetLastSuccessfulStorageUpdateStep
{
    Task Run(CancellationToken cancellationToken);
}
