/*
 * Fetches consumption statistics for protection runs into one ProtectionJobConsumptionResponse.
 * The base class builds, authenticates and executes the call.
 */
using Selrifen.DataCollection.Connectors.Abstractions.Factories;
using Selrifen.DataCollection.Connectors.Cohesity.Domain.Entities;
using Selrifen.DataCollection.Connectors.Cohesity.Domain.Queries.Storage;
using Selrifen.DataCollection.Connectors.Cohesity.Infra.Common;
using Microsoft.Extensions.Logging;

namespace Selrifen.DataCollection.Connectors.Cohesity.Infra.QueryHandlers.Storage;

public class ProtectionJobConsumptionQueryHandler(ILogger<ProtectionJobConsumptionQueryHandler> logger, IClientFactory httpClientFactory) : QueryHandlerBase<ProtectionJobConsumptionQuery, ProtectionJobConsumptionResponse>(logger, httpClientFactory)
{
    /// <summary>
    /// The query string limits consumers to the kProtectionRuns type.
    /// </summary>
    public override string GetEndpoint() => "irisservices/api/v1/public/stats/consumers?consumerType=kProtectionRuns";
}
