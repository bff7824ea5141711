/*
 * Lists the file shares of one storage account through the File service list operation, following
 * continuation markers until the service stops returning one. Each pass sends an authenticated GET
 * with the service version header and adds the previous page's marker when there is one. It maps
 * every Share element of the XML reply to a name and a byte quota and appends the page to one
 * list. A non-success status is logged and thrown as HttpRequestException, so a partial list is
 * not returned.
 */
using System.Net;
using System.Net.Http;
using System.Xml.Linq;
using Selrifen.DataCollection.Connectors.Abstractions.Factories;
using Selrifen.DataCollection.Connectors.Abstractions.HttpClients;
using Selrifen.DataCollection.Connectors.AzureREST.Domain.Queries.Storage;
using Selrifen.DataCollection.Connectors.AzureREST.Entities;
using MediatR;
using Microsoft.Extensions.Logging;
using RestSharp;

namespace Selrifen.DataCollection.Connectors.AzureREST.Infra.QueryHandlers.Storage;

public class GetStorageAccountFileSharesQueryHandler : IRequestHandler<GetStorageAccountFileSharesQuery, IEnumerable<Share>>
{
    private readonly ILogger<GetStorageAccountFileSharesQueryHandler> _logger;
    private readonly IClientFactory _clientFactory;
    
    private const string FileUrlSuffix = "?comp=list";
    private const string API_VERSION = "2024-11-04";

    public GetStorageAccountFileSharesQueryHandler(ILogger<GetStorageAccountFileSharesQueryHandler> logger, 
        IClientFactory clientFactory)
    {
        _logger = logger;
        _clientFactory = clientFactory;
    }

    public async Task<IEnumerable<Share>> Handle(GetStorageAccountFileSharesQuery request, CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();

        var client = _clientFactory.CreateRestSharpClient();
        List<Share> result = new();
        var nextMarker = string.Empty;
        
        // Only the account name is supplied, so a {1} or higher placeholder in FileUrl would make
        // string.Format throw.
        var url = string.Format(request.FileUrl + FileUrlSuffix, request.AccountName);
        
        do
        {
            var blobsRequest = new RestRequest(url, Method.Get);
            blobsRequest.AddOrUpdateHeader("Authorization", $"Bearer {request.AccessToken}");
            blobsRequest.AddHeader("x-ms-version", API_VERSION);
            // The first request goes out without a marker because nextMarker starts empty.
            if (string.IsNullOrWhiteSpace(nextMarker) == false)
            {
                blobsRequest.AddQueryParameter("marker", nextMarker);
            }

            var blobsResponse = await client.ExecuteAsync(request.Attempt, blobsRequest, cancellationToken,
                new RestSharpHttpClientExecuteOptions { IgnoredParameters = new[] { "Authorization" } });

            if (blobsResponse.IsSuccessStatusCode)
            {
                var xml = XDocument.Parse(blobsResponse.Content);
                
                // Quota is read as whole GiB and scaled to bytes, so a Quota of 5 becomes 5 ×
                // 1073741824 = 5368709120; a share without a Quota element gets -1.
                var res = xml.Root?.Element("Shares")
                    .Elements("Share")
                    .Select(share => new Share()
                    {
                        Name = share.Element("Name")?.Value,
                        Properties = new ShareProperties() { Quota = share.Element("Properties")?.Element("Quota")?.Value != null ? 1073741824 * Int64.Parse(share.Element("Properties")?.Element("Quota").Value) : -1}
                        
                    }).ToList();
                
                result.AddRange(res);
                
                var nextMarkerElement = xml.Root?.Element("NextMarker");
                // An empty NextMarker element yields an empty string, which the loop condition
                // treats like a missing one, so paging ends.
                if (nextMarkerElement != null)
                {
                    nextMarker = nextMarkerElement.Value;
                }
                else
                {
                    nextMarker = null;
                }
            }
            else
            {
                _logger.LogError("Error trying to list file shares of account {AccountName}",
                    request.AccountName);
                throw new HttpRequestException(blobsResponse.ErrorMessage, blobsResponse.ErrorException,
                    blobsResponse.StatusCode);
            }
        } while (string.IsNullOrWhiteSpace(nextMarker) == false);

        return result;
    }
}
