/*
 * Reads the default immutability policy of one blob container through the Azure Resource Manager
 * API and turns it into a ContainerImmutabilityInfo. The status code decides the outcome before
 * any body is read: 404 yields Enabled false, 401 and 403 yield null, and other failures are
 * logged and thrown as HttpRequestException. On success the JSON "properties" object supplies the
 * state and the retention days. A state of Deleted yields null as well. Callers therefore have to
 * handle three results: enabled info, disabled info and null.
 */
using System.Net;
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

public class GetStorageAccountBlobContainerImmutabilityPolicyQueryHandler
    : IRequestHandler<GetStorageAccountBlobContainerImmutabilityPolicyQuery, ContainerImmutabilityInfo>
{
    private readonly ILogger<GetStorageAccountBlobContainerImmutabilityPolicyQueryHandler> _logger;
    private readonly IClientFactory _clientFactory;

    // Azure Resource Manager API version for blob immutability policies
    private const string ApiVersion = "2025-06-01";

    public GetStorageAccountBlobContainerImmutabilityPolicyQueryHandler(
        ILogger<GetStorageAccountBlobContainerImmutabilityPolicyQueryHandler> logger,
        IClientFactory clientFactory)
    {
        _logger = logger;
        _clientFactory = clientFactory;
    }

    public async Task<ContainerImmutabilityInfo> Handle(GetStorageAccountBlobContainerImmutabilityPolicyQuery request, CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();

        var client = _clientFactory.CreateRestSharpClient();
        // TrimEnd strips any trailing slashes from AzureManagementUrl so that the path joins with
        // exactly one slash; "base/" and "base" both give "base/subscriptions/...". The policy
        // name requested is always "default".
        var restRequest = new RestRequest(
            $"{request.AzureManagementUrl.TrimEnd('/')}/subscriptions/{request.Subscription}/resourceGroups/{request.ResourceGroupName}/providers/Microsoft.Storage/storageAccounts/{request.AccountName}/blobServices/default" +
            $"/containers/{request.ContainerName}/immutabilityPolicies/default?api-version={ApiVersion}");
        restRequest.AddOrUpdateHeader("Authorization", $"Bearer {request.AccessToken}");

        var response = await client.ExecuteAsync(request.Attempt,
                                                 restRequest,
                                                 cancellationToken,
                                                 new RestSharpHttpClientExecuteOptions { IgnoredParameters = ["Authorization"] });

        // A missing policy should not fail collection; it means immutability is not enabled
        if (response.StatusCode == HttpStatusCode.NotFound)
        {
            return new ContainerImmutabilityInfo { Enabled = false };
        }

        // Checked before the general failure branch, so these two statuses return null without
        // logging or throwing.
        if (response.StatusCode == HttpStatusCode.Forbidden || response.StatusCode == HttpStatusCode.Unauthorized)
        {
            // No permission to read the policy; omit info
            return null;
        }

        // Only unsuccessful statuses other than 404, 401 and 403 reach this branch.
        if (!response.IsSuccessStatusCode)
        {
            _logger.LogError("Error trying to get immutability policy for container {container} in account {account}. Status={status}.", request.ContainerName, request.AccountName, response.StatusCode);
            throw new HttpRequestException(response.ErrorMessage, response.ErrorException, response.StatusCode);
        }

        // A body without a "properties" object leaves both state and retentionDays null, which
        // still produces Enabled true with no State and no RetentionDays.
        var payload = JsonNode.Parse(response.Content)!.AsObject();
        var properties = Helper.GetObject(payload, "properties");
        var state = properties is null ? null : Helper.GetString(properties, "state");
        var retentionDays = properties is null ? (int?)null : Helper.GetIntNullable(properties, "immutabilityPeriodSinceCreationInDays");

        // If the state shows the policy is deleted, omit info
        if (string.Equals(state, "Deleted", StringComparison.OrdinalIgnoreCase))
        {
            // The comparison ignores case, so "deleted" and "DELETED" also land here.
            return null;
        }

        // A blank or whitespace state is normalised to null, while RetentionDays is passed on as
        // read and may be null.
        return new ContainerImmutabilityInfo
        {
            Enabled = true,
            State = string.IsNullOrWhiteSpace(state) ? null : state,
            RetentionDays = retentionDays
        };
    }
}
