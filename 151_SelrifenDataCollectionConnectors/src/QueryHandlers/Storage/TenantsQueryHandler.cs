/*
 * Fetches tenants as a list of Tenant, leaving request building, authentication and response
 * handling to QueryHandlerBase.
 */
using Selrifen.DataCollection.Connectors.Abstractions.Factories;
using Selrifen.DataCollection.Connectors.Cohesity.Domain.Queries.Storage;
using Selrifen.DataCollection.Connectors.Cohesity.Infra.Common;
using Cohesity;
using Microsoft.Extensions.Logging;

namespace Selrifen.DataCollection.Connectors.Cohesity.Infra.QueryHandlers.Storage;

public class TenantsQueryHandler(ILogger<TenantsQueryHandler> logger, IClientFactory httpClientFactory) : QueryHandlerBase<TenantsQuery, List<Tenant>>(logger, httpClientFactory)
{
    public override string GetEndpoint() => "irisservices/api/v1/public/tenants";
}
