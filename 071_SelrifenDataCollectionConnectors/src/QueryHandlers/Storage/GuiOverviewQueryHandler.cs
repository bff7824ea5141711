/*
 * Reads the GUI overview endpoint with one unpaged request built by the shared base handler.
 * Results are sorted by timestamp and the page size is fixed in the query string.
 */
using global::InfiniGuard.Dto;
using MediatR;
using Microsoft.Extensions.Logging;
using Selrifen.DataCollection.Connectors.Abstractions.Factories;
using RestSharp;
using Selrifen.DataCollection.Connectors.InfiniGuard.Domain.Entities;
using Selrifen.DataCollection.Connectors.InfiniGuard.Domain.Queries.Storage;

namespace Selrifen.DataCollection.Connectors.InfiniGuard.Infra.QueryHandlers.Storage;

public sealed class GuiOverviewQueryHandler(
    ILogger<GuiOverviewQueryHandler> logger,
    IClientFactory httpClientFactory) 
    : QueryHandlerBase<GuiOverviewQuery, GuiOverviewResponse>(logger, httpClientFactory)
{
    public override string GetEndpoint() => "/api/rest/gui/overview";
    
    /// <summary>
    /// Paging is off, so page_size 10 here limits the single response and no later pages are
    /// fetched. If paging were turned on, the base would also add its own page_size parameter on
    /// every request.
    /// </summary>
    public override Dictionary<string, string> GetQueryStrings()
    {
        return new Dictionary<string, string>
        {
            { "sort", "timestamp" },
            { "page_size", "10" }
        };
    }
}
