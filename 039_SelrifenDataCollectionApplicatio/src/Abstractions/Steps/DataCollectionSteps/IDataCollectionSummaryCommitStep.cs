namespace Selrifen.DataCollection.Application.Abstractions.Steps.DataCollectionSteps;

public interface IDataCollectionSummaryCommitStep
{
    Task Run(int requestId, string serverName, CancellationToken cancellationToken);
}
