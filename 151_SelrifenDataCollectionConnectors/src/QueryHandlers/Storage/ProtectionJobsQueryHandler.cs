/*
 * Fetches protection jobs as a list of ProtectionJob, relying on QueryHandlerBase for request
 * building and response handling.
 */
using Selrifen.DataCollection.Connectors.Abstractions.Factories;
using Selrifen.DataCollection.Connectors.Cohesity.Domain.Queries.Storage;
using Cohesity;
using Microsoft.Extensions.Logging;

namespace Selrifen.DataCollection.Connectors.Cohesity.Infra.QueryHandlers.Storage;

public class ProtectionJobsQueryHandler(ILogger<ProtectionJobsQueryHandler> logger, IClientFactory httpClientFactory) : QueryHandlerBase<ProtectionJobsQuery, List<ProtectionJob>>(logger, httpClientFactory)
{
    public override string GetEndpoint() => "irisservices/api/v1/public/protectionJobs";
}
