/*
 * Fetches storage domain statistics into one StorageDomainsResponse through QueryHandlerBase's
 * shared request and error handling.
 */
using Selrifen.DataCollection.Connectors.Abstractions.Factories;
using Selrifen.DataCollection.Connectors.Cohesity.Domain.Entities;
using Selrifen.DataCollection.Connectors.Cohesity.Domain.Queries.Storage;
using Selrifen.DataCollection.Connectors.Cohesity.Infra.Common;
using Microsoft.Extensions.Logging;

namespace Selrifen.DataCollection.Connectors.Cohesity.Infra.QueryHandlers.Storage;

public class StorageDomainsQueryHandler(ILogger<StorageDomainsQueryHandler> logger, IClientFactory httpClientFactory) : QueryHandlerBase<StorageDomainsQuery, StorageDomainsResponse>(logger, httpClientFactory)
{
    /// <summary>
    /// 604800000 ms is 7 × 24 × 3600 × 1000, a seven-day comparison window.
    /// </summary>
    public override string GetEndpoint() => "irisservices/api/v1/public/stats/viewBoxes?msecsBeforeCurrentTimeToCompare=604800000";
       
}
