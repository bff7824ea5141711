/*
 * Asks the management API for the default blob service of one storage account and reduces the
 * reply to a single nullable versioning flag. Handle builds the resource URL from the request,
 * adds the api-version query value and a bearer header, and sends the call through the factory's
 * client together with the request's attempt number. A failed or blank reply is logged and becomes
 * a null flag. A body goes to TryReadIsVersioningEnabled, which also answers null whenever the
 * JSON lacks the value.
 */
using System;
using System.Text.Json;
using System.Text.Json.Nodes;
using Selrifen.DataCollection.Connectors.Abstractions.Factories;
using Selrifen.DataCollection.Connectors.AzureREST.Domain.Queries.Storage;
using Selrifen.DataCollection.Connectors.AzureREST.Entities;
using MediatR;
using Microsoft.Extensions.Logging;
using RestSharp;

namespace Selrifen.DataCollection.Connectors.AzureREST.Infra.QueryHandlers.Storage;

public sealed class GetStorageAccountBlobServicePropertiesQueryHandler
    : IRequestHandler<GetStorageAccountBlobServicePropertiesQuery, BlobServiceProperties>
{
    private readonly ILogger<GetStorageAccountBlobServicePropertiesQueryHandler> _logger;
    private readonly IClientFactory _clientFactory;

    private const string ApiVersion = "2023-01-01";

    public GetStorageAccountBlobServicePropertiesQueryHandler(
        ILogger<GetStorageAccountBlobServicePropertiesQueryHandler> logger,
        IClientFactory clientFactory)
    {
        _logger = logger;
        _clientFactory = clientFactory;
    }

    public async Task<BlobServiceProperties> Handle(
        GetStorageAccountBlobServicePropertiesQuery request,
        CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();

        var baseUrl = request.AzureManagementUrl.TrimEnd('/');
        // Group and account names are percent-escaped because they become path segments; the
        // subscription is inserted as given.
        var resourceGroupName = Uri.EscapeDataString(request.ResourceGroupName);
        var accountName = Uri.EscapeDataString(request.AccountName);

        var restRequest = new RestRequest(
            $"{baseUrl}/subscriptions/{request.Subscription}/resourceGroups/{resourceGroupName}/providers/Microsoft.Storage/storageAccounts/{accountName}/blobServices/default",
            Method.Get);

        restRequest.AddOrUpdateParameter("api-version", ApiVersion);
        restRequest.AddOrUpdateHeader("Authorization", $"Bearer {request.AccessToken}");

        var response = await _clientFactory.CreateRestSharpClient().ExecuteAsync(
            request.Attempt,
            restRequest,
            cancellationToken);

        if (!response.IsSuccessful || string.IsNullOrWhiteSpace(response.Content))
        {
            _logger.LogWarning(
                "Blob service properties request failed. Account={account}. Status={status}. ContentLength={length}",
                request.AccountName,
                response.StatusCode,
                response.Content?.Length ?? 0);

            // Null means the setting could not be read, so callers can tell it apart from a
            // service that reported false.
            return new BlobServiceProperties { IsVersioningEnabled = null };
        }

        var versioningEnabled = TryReadIsVersioningEnabled(response.Content);

        return new BlobServiceProperties { IsVersioningEnabled = versioningEnabled };
    }

    /// <summary>
    /// Walks the root object, then "properties", then "isVersioningEnabled". Any missing or
    /// non-object step, malformed JSON, or text that is not a boolean gives null instead of an
    /// exception.
    /// </summary>
    private static bool? TryReadIsVersioningEnabled(string json)
    {
        try
        {
            if (JsonNode.Parse(json) is not JsonObject root)
            {
                return null;
            }

            if (root["properties"] is not JsonObject properties)
            {
                return null;
            }

            var versioningNode = properties["isVersioningEnabled"];
            if (versioningNode is null)
            {
                return null;
            }

            return bool.TryParse(versioningNode.ToString(), out var v) ? v : null;
        }
        catch (JsonException)
        {
            return null;
        }
    }
}
