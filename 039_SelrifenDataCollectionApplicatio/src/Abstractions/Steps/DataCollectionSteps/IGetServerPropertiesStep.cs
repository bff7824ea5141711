using Selrifen.DataCollection.Connectors.Abstractions;

namespace Selrifen.DataCollection.Application.Abstractions.Steps.DataCollectionSteps;

public interface IGetServerPropertiesStep
{
    Task<IEnumerable<IServerModelProperty>> Run(string connector, string serverName, CancellationToken cancellationToken);
}
