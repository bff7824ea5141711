namespace Selrifen.DataCollection.Application.Abstractions.Steps.DataCollectionSteps;

public interface IStorageCollectionSetupStep
{
    Task Run(CancellationToken cancellationToken);
}
