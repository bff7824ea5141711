/*
 * Reads the used-byte count of a single file share from the File service share statistics
 * operation. Handle formats the target URL from the request's file endpoint and the account and
 * share names. It sends an authenticated GET with the service version header and parses
 * ShareUsageBytes from the XML reply into a ShareMetric that starts at zero. A non-success status
 * is logged and thrown as HttpRequestException carrying the status code.
 */
using System;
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

public class GetStorageAccountFileShareShareMetricsQueryHandler : IRequestHandler<GetStorageAccountFileShareShareMetricsQuery, ShareMetric>
{
    private readonly ILogger<GetStorageAccountFileShareShareMetricsQueryHandler> _logger;
    private readonly IClientFactory _clientFactory;
    
    private const string FileUrlSuffix = $"{{1}}?restype=share&comp=stats";
    private const string API_VERSION = "2024-11-04";

    public GetStorageAccountFileShareShareMetricsQueryHandler(ILogger<GetStorageAccountFileShareShareMetricsQueryHandler> logger, 
        IClientFactory clientFactory)
    {
        _logger = logger;
        _clientFactory = clientFactory;
    }

    public async Task<ShareMetric> Handle(GetStorageAccountFileShareShareMetricsQuery request, CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();

        var client = _clientFactory.CreateRestSharpClient();
        ShareMetric result = new() { Name = request.ShareName, ShareUsageBytes = 0 };
        var nextMarker = string.Empty;
        
        var url = string.Format(request.FileUrl + FileUrlSuffix, request.AccountName, request.ShareName);
        
        do
        {
            var blobsRequest = new RestRequest(url, Method.Get);
            blobsRequest.AddOrUpdateHeader("Authorization", $"Bearer {request.AccessToken}");
            blobsRequest.AddHeader("x-ms-version", API_VERSION);
            if (string.IsNullOrWhiteSpace(nextMarker) == false)
            {
                blobsRequest.AddQueryParameter("marker", nextMarker);
            }


            var blobsResponse = await client.ExecuteAsync(request.Attempt, blobsRequest, cancellationToken,
                new RestSharpHttpClientExecuteOptions { IgnoredParameters = new[] { "Authorization" } });

            if (blobsResponse.IsSuccessStatusCode)
            {
                var xml = XDocument.Parse(blobsResponse.Content);

                // A missing root or element falls back to "0"; a value that is not an integer
                // makes Int64.Parse throw.
                result.ShareUsageBytes = Int64.Parse(xml.Root?.Element("ShareUsageBytes")?.Value ?? "0");  
            }
            else
            {
                _logger.LogError("Error trying to list blobs of file share {ShareName} of account {AccountName}",
                    request.ShareName, request.AccountName);
                // Throwing instead of returning the zero default keeps a failed read from looking
                // like an empty share.
                throw new HttpRequestException(blobsResponse.ErrorMessage, blobsResponse.ErrorException,
                    blobsResponse.StatusCode);
            }
        } while (string.IsNullOrWhiteSpace(nextMarker) == false);

        return result;
    }
}
