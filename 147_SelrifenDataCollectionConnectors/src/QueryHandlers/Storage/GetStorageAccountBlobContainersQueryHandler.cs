/*
 * Lists every container in a storage account by calling the Blob service List Containers operation
 * page by page, keeping each container's name. Each pass sends a GET with the bearer token and an
 * x-ms-version header, and adds the previous page's marker when there is one. It then parses the
 * XML reply and reads NextMarker to decide whether to continue. A failing page is logged with the
 * account name and thrown as an HttpRequestException, and the pages already read are discarded.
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

public class GetStorageAccountBlobContainersQueryHandler : IRequestHandler<GetStorageAccountBlobContainersQuery, IEnumerable<Container>>
{
    private readonly ILogger<GetStorageAccountBlobContainersQueryHandler> _logger;
    private readonly IClientFactory _clientFactory;

    /// <summary>
    /// Appended to BlobUrl before formatting, so any {0} in BlobUrl becomes AccountName; e.g.
    /// BlobUrl "base/" gives "base/?comp=list".
    /// </summary>
    const string BlobUrlSuffix = "?comp=list";
    const string API_VERSION = "2017-11-09";

    public GetStorageAccountBlobContainersQueryHandler(
        ILogger<GetStorageAccountBlobContainersQueryHandler> logger,
        IClientFactory clientFactory)
    {
        _logger = logger;
        _clientFactory = clientFactory;
    }

    public async Task<IEnumerable<Container>> Handle(GetStorageAccountBlobContainersQuery request, CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();

        var client = _clientFactory.CreateRestSharpClient();
        List<Container> containers = [];
        // Blank on the first pass so no marker is sent; each later pass carries the value taken
        // from the previous reply.
        string marker = string.Empty;
        var url = string.Format(request.BlobUrl + BlobUrlSuffix, request.AccountName);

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
                // Each Container element becomes a Container that holds only its Name; an element
                // without a Name child gets a null Name.
                var subscriptions = payload.Root?.Element("Containers")!.Elements("Container")
                    .Select(container => new Container
                    {
                        Name = container.Element("Name")?.Value
                    })
                    .ToList();

                containers.AddRange(subscriptions!);

                // An absent NextMarker sets marker to null and an empty one leaves it blank;
                // either one ends the do-while, which always makes at least one request.
                var markerElement = payload.Root?.Element("NextMarker");
                if (markerElement != null)
                    marker = markerElement.Value;
                else
                    marker = null;
            }
            else
            {
                _logger.LogError("Error trying to list containers of account {AccountName}", request.AccountName);
                throw new HttpRequestException(response.ErrorMessage, response.ErrorException, response.StatusCode);
            }
        }
        while (!string.IsNullOrWhiteSpace(marker));

        return containers;
    }
}
