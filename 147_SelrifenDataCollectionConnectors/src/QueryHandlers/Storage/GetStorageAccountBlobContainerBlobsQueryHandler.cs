/*
 * Lists every blob in one storage container by calling the Blob service List Blobs operation page
 * by page, keeping each blob's name and content length. Each loop pass sends a GET with the bearer
 * token and an x-ms-version header, and adds the marker from the previous page when there is one.
 * It then parses the XML reply and reads NextMarker to decide whether another page follows. Pages
 * are appended in the order received. A failing page is logged and thrown as an
 * HttpRequestException, and the blobs gathered so far are discarded.
 */
using System.Xml.Linq;
using Selrifen.DataCollection.Connectors.Abstractions.Factories;
using Selrifen.DataCollection.Connectors.Abstractions.HttpClients;
using Selrifen.DataCollection.Connectors.AzureREST.Domain.Queries.Storage;
using Selrifen.DataCollection.Connectors.AzureREST.Entities;
using MediatR;
using Microsoft.Extensions.Logging;
using RestSharp;

namespace Selrifen.DataCollection.Connectors.AzureREST.Infra.QueryHandlers.Storage;

public class GetStorageAccountBlobContainerBlobsQueryHandler : IRequestHandler<GetStorageAccountBlobContainerBlobsQuery, IEnumerable<ContainerBlob>>
{
    private readonly ILogger<GetStorageAccountBlobContainerBlobsQueryHandler> _logger;
    private readonly IClientFactory _clientFactory;

    /// <summary>
    /// After this suffix is appended to BlobUrl, {1} becomes ContainerName and any {0} in BlobUrl
    /// becomes AccountName; e.g. BlobUrl "base/" and container "logs" give
    /// "base/logs?restype=container&amp;comp=list".
    /// </summary>
    const string BlobUrlSuffix = "{1}?restype=container&comp=list";
    const string API_VERSION = "2017-11-09";

    public GetStorageAccountBlobContainerBlobsQueryHandler(
        ILogger<GetStorageAccountBlobContainerBlobsQueryHandler> logger,
        IClientFactory clientFactory)
    {
        _logger = logger;
        _clientFactory = clientFactory;
    }

    public async Task<IEnumerable<ContainerBlob>> Handle(GetStorageAccountBlobContainerBlobsQuery request, CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();

        var client = _clientFactory.CreateRestSharpClient();
        List<ContainerBlob> blobs = [];
        // Starts empty so the first request carries no marker; the do-while then repeats for as
        // long as the service hands back a non-blank NextMarker.
        string marker = string.Empty;
        var url = string.Format(request.BlobUrl + BlobUrlSuffix, request.AccountName, request.ContainerName);

        do
        {
            var restRequest = new RestRequest(url);
            restRequest.AddOrUpdateHeader("Authorization", $"Bearer {request.AccessToken}");
            restRequest.AddHeader("x-ms-version", API_VERSION);
            if (!string.IsNullOrWhiteSpace(marker))
            {
                restRequest.AddQueryParameter("marker", marker);
            }
            var response = await client.ExecuteAsync(request.Attempt,
                                                        restRequest,
                                                        cancellationToken,
                                                        new RestSharpHttpClientExecuteOptions { IgnoredParameters = ["Authorization"] });
            if (response.IsSuccessStatusCode)
            {
                var payload = XDocument.Parse(response.Content!);
                // Blobs are read by element name. A blob without a Content-Length element counts
                // as 0 bytes, one without a Name gets a null Name, and a Content-Length that is
                // not a number makes long.Parse throw.
                var containers = payload.Root?.Element("Blobs")!.Elements("Blob")
                    .Select(blob => new ContainerBlob
                    {
                        Name = blob.Element("Name")?.Value,
                        Properties = new BlobProperties
                        {
                            ContentLength = long.Parse(blob.Element("Properties")?.Element("Content-Length")?.Value ?? "0")
                        }
                    })
                    .ToList();

                blobs.AddRange(containers!);

                // An absent NextMarker sets marker to null and an empty one leaves it blank;
                // either way the loop condition ends paging.
                var markerElement = payload.Root?.Element("NextMarker");
                if (markerElement != null)
                    marker = markerElement.Value;
                else
                    marker = null;
            }
            else
            {
                _logger.LogError("Error trying to list blobs of container {ContainerName} of account {AccountName}", request.ContainerName, request.AccountName);
                throw new HttpRequestException(response.ErrorMessage, response.ErrorException, response.StatusCode);
            }
        }
        while (!string.IsNullOrWhiteSpace(marker));

        return blobs;
    }
}
