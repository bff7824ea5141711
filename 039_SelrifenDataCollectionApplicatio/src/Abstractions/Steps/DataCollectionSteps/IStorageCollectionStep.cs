using Selrifen.DataCollection.Connectors.Abstractions;

namespace Selrifen.DataCollection.Application.Abstractions.Steps.DataCollectionSteps;

public interface IStorageCollectionStep
{
    Task Run(IEnumerable<IServerModelProperty> serverProperties, CancellationToken cancellationToken);
}
