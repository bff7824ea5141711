using Selrifen.DataCollection.Connectors.Abstractions.Factories;
using Selrifen.DataCollection.Connectors.Cohesity.Domain.Entities;
using Selrifen.DataCollection.Connectors.Cohesity.Domain.Queries.Storage;
using Selrifen.DataCollection.Connectors.Cohesity.Infra.Common;
using Microsoft.Extensions.Logging;

namespace Selrifen.DataCollection.Connectors.Cohesity.Infra.QueryHandlers.Storage;

public class NodesQueryHandler(ILogger<NodesQueryHandler> logger, IClientFactory httpClientFactory) : QueryHandlerBase<NodesQuery, List<NodeResponse>>(logger, httpClientFactory)
{
    public override string GetEndpoint() => ApiConstants.EndPoint_Nodes;
}
