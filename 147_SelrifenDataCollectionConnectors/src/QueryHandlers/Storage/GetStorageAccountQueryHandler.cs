/*
 * Lists every storage account in a subscription from the management API, following nextLink pages.
 * Each JSON entry is flattened into a StorageAccount with its location, creation time, encryption
 * settings and immutability flag. Handle sends each authenticated GET, maps the page's "value"
 * array with MapStorageAccount and appends it; a failed status is logged and thrown as
 * HttpRequestException. MapStorageAccount reads a nested object only when its parent was found, so
 * absent sections fall back to defaults instead of failing.
 */
using System.Net;
using System.Net.Http;
using System.Text.Json.Nodes;
using Selrifen.DataCollection.Connectors.Abstractions.Factories;
using Selrifen.DataCollection.Connectors.Abstractions.HttpClients;
using Selrifen.DataCollection.Connectors.AzureREST.Domain.Queries.Storage;
using Selrifen.DataCollection.Connectors.AzureREST.Entities;
using Selrifen.DataCollection.Connectors.AzureREST.Infra.Common;
using MediatR;
using Microsoft.Extensions.Logging;
using RestSharp;

namespace Selrifen.DataCollection.Connectors.AzureREST.Infra.QueryHandlers.Storage;

public class GetStorageAccountQueryHandler : IRequestHandler<GetStorageAccountQuery, IEnumerable<StorageAccount>>
{
    private readonly ILogger<GetStorageAccountQueryHandler> _logger;
    private readonly IClientFactory _clientFactory;
    
    /// <summary>
    /// The api-version is part of the suffix itself, so both the first URL and each nextLink are
    /// sent exactly as given, with no added parameters.
    /// </summary>
    private const string UrlSuffix = "subscriptions/{0}/providers/Microsoft.Storage/storageAccounts?api-version=2023-01-01";

    public GetStorageAccountQueryHandler(ILogger<GetStorageAccountQueryHandler> logger, IClientFactory clientFactory)
    {
        _logger = logger;
        _clientFactory = clientFactory;
    }

    public async Task<IEnumerable<StorageAccount>> Handle(GetStorageAccountQuery request, CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();

        var client = _clientFactory.CreateRestSharpClient();
        var result = new List<StorageAccount>();
        var url = string.Format(request.AzureManagementUrl + UrlSuffix, request.Subscription);
        while (string.IsNullOrEmpty(url) == false)
        {
            var restRequest = new RestRequest(url, Method.Get);
            restRequest.AddOrUpdateHeader("Authorization", $"Bearer {request.AccessToken}");
            var response = await client.ExecuteAsync(request.Attempt, restRequest, cancellationToken, new RestSharpHttpClientExecuteOptions() {IgnoredParameters = new[] {"Authorization"}});

            if (response.IsSuccessStatusCode)
            {
                var jsonNode = JsonNode.Parse(response.Content);
                // AddRange runs the lazy Select, so mapping errors surface there.
                var storageAccounts = jsonNode.AsObject()["value"].AsArray().Select(
                    v => { return MapStorageAccount(v.AsObject()); });
                result.AddRange(storageAccounts);
                if (jsonNode.AsObject()["nextLink"] != null)
                {
                    url = jsonNode.AsObject()["nextLink"].GetValue<string>();
                }
                else
                {
                    url = null;
                }
            }
            else
            {
                _logger.LogError("Error trying to list storage accounts.");
                throw new HttpRequestException(response.ErrorMessage,  response.ErrorException, response.StatusCode);
            }
        }

        return result;
    }
    
    private static StorageAccount MapStorageAccount(JsonObject obj)
    {
        var properties = Helper.GetObject(obj, "properties");
        var encryptionObj = properties != null ? Helper.GetObject(properties, "encryption") : null;
        var immutableStorageWithVersioning = properties != null ? Helper.GetObject(properties, "immutableStorageWithVersioning") : null;

        var id = Helper.GetString(obj, "id");
        var name = Helper.GetString(obj, "name");
        var location = Helper.GetString(obj, "location");
        // An account without a readable creationTime gets DateTime.MinValue rather than null.
        var creationTime = Helper.GetDateTimeNullable(properties, "creationTime") ?? DateTime.MinValue;
        // The flag has three states: null when the immutableStorageWithVersioning section is
        // absent, true when the section exists without an "enabled" value, and otherwise the
        // reported value.
        bool? versionLevelImmutabilitySupportEnabled = null;
        if (immutableStorageWithVersioning != null)
        {
            versionLevelImmutabilitySupportEnabled = Helper.GetBoolNullable(immutableStorageWithVersioning, "enabled") ?? true;
        }
        // A missing encryption section gives an empty key source rather than null.
        var encryptionKeySource = encryptionObj != null ? Helper.GetString(encryptionObj, "keySource") : string.Empty;

        var servicesObj = encryptionObj != null ? Helper.GetObject(encryptionObj, "services") : null;
        var blobObj = servicesObj != null ? Helper.GetObject(servicesObj, "blob") : null;
        var fileObj = servicesObj != null ? Helper.GetObject(servicesObj, "file") : null;

        // Each per-service flag is false when its section is missing. EncryptionEnabled is true if
        // either blob or file encryption is on.
        var blobEncryptionEnabled = blobObj != null && Helper.GetBool(blobObj, "enabled");
        var fileEncryptionEnabled = fileObj != null && Helper.GetBool(fileObj, "enabled");
        var encryptionEnabled = blobEncryptionEnabled || fileEncryptionEnabled;
        

        return new StorageAccount
        {
            Id = id,
            Name = name,
            Location = location,
            CreationTime = creationTime,
            EncryptionKeySource = encryptionKeySource,
            BlobEncryptionEnabled = blobEncryptionEnabled,
            FileEncryptionEnabled = fileEncryptionEnabled,
            EncryptionEnabled = encryptionEnabled,
            VersionLevelImmutabilitySupportEnabled = versionLevelImmutabilitySupportEnabled,
        };
    }
}
