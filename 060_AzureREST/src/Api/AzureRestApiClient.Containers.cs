using AzureREST.Api.Dto;
using AzureREST.Helper;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace AzureREST.Api
{
    public partial class AzureRestApiClient
    {
        #region Storage Containers
        public async Task<AzureStorageContainerDto> GetStorageContainers(string storageAccountId)
        {
            string baseUrl = storageAccountId.TrimStart('/') + "/blobServices/default/containers";

            Dictionary<string, string> requestParams = new Dictionary<string, string>()
            {
                { "api-version", "2021-04-01" }
            };

            return await _requestManager.ExecuteGetRequest<AzureStorageContainerDto>(baseUrl, requestParams);
        }

        /// <summary>
        /// A read-only (list, read) service SAS token for one blob container, valid for one hour.
        /// </summary>
        public async Task<ListServiceSasRsp> GetStorageContainerServiceSas(string subscriptionId, string resourceGroupName, string storageAccountName, string containerName)
        {
            string baseUrl = StorageAccountUrl(subscriptionId, resourceGroupName, storageAccountName) + "/ListServiceSas?api-version=2021-04-01";

            var body = new
            {
                canonicalizedResource = $"/blob/{storageAccountName}/{containerName}",
                signedResource = "c",
                signedPermission = "rl",
                signedProtocol = "https",
                signedExpiry = DateTime.UtcNow.AddHours(1).ToString("yyyy-MM-ddTHH:mm:ssZ")
            };

            return await _requestManager.ExecutePostRequest<ListServiceSasRsp>(baseUrl, body, postContentType: PostContentType.ApplicationJson);
        }

        /// <summary>
        /// A read-only (list, read) account SAS token for the blob service of a storage account, valid for one hour.
        /// </summary>
        public async Task<ListAccountSasRsp> GetStorageAccountSas(string subscriptionId, string resourceGroupName, string storageAccountName)
        {
            string baseUrl = StorageAccountUrl(subscriptionId, resourceGroupName, storageAccountName) + "/ListAccountSas?api-version=2021-04-01";

            var body = new
            {
                signedServices = "b",
                signedResourceTypes = "sco",
                signedPermission = "rl",
                signedProtocol = "https",
                signedExpiry = DateTime.UtcNow.AddHours(1).ToString("yyyy-MM-ddTHH:mm:ssZ")
            };

            return await _requestManager.ExecutePostRequest<ListAccountSasRsp>(baseUrl, body, postContentType: PostContentType.ApplicationJson);
        }

        private static string StorageAccountUrl(string subscriptionId, string resourceGroupName, string storageAccountName) =>
            "subscriptions/" + subscriptionId
            + "/resourceGroups/" + resourceGroupName
            + "/providers/Microsoft.Storage"
            + "/storageAccounts/" + storageAccountName;
        #endregion Storage Containers
    }
}
