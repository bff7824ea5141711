namespace Selrifen.DataCollection.Application.Abstractions.Steps.DataCollectionSteps;

public interface ISetServerVersionStep
{
    Task Run(CancellationToken cancellationToken);
}
