using Selrifen.DataCollection.Connectors.Abstractions.Factories;
using Selrifen.DataCollection.Connectors.Cohesity.Domain.Entities;
using Selrifen.DataCollection.Connectors.Cohesity.Domain.Queries.Storage;
using Selrifen.DataCollection.Connectors.Cohesity.Infra.Common;
using Microsoft.Extensions.Logging;

namespace Selrifen.DataCollection.Connectors.Cohesity.Infra.QueryHandlers.Storage;

public class ClusterQueryHandler(ILogger<ClusterQueryHandler> logger, IClientFactory httpClientFactory) : QueryHandlerBase<ClusterQuery, ClusterResponse>(logger, httpClientFactory)
{
    public override string GetEndpoint() => ApiConstants.EndPoint_Cluster;
}
