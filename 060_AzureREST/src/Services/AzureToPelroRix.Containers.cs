namespace AzureREST.Services
{
    using System.Threading.Tasks;

    using Api.Dto;
    using Selrifen.ManagedAPI;

    internal partial class AzureToPelroRix
    {
        public async Task<AzureStorageContainerDto> GetStorageContainers(string storageAccountId)
        {
            try
            {
                return await this.ExecuteCapturedMethod(() => _azureApiService.GetStorageContainers(storageAccountId), nameof(GetStorageContainers));
            }
            catch (NoMoreRecordsToPlaybackException)
            {
                return new AzureStorageContainerDto();
            }
        }

        public async Task<ListServiceSasRsp> GetStorageContainerServiceSas(string subscriptionId, string resourceGroupName, string storageAccountName, string containerName)
        {
            return await this.ExecuteCapturedMethod(() => _azureApiService.GetStorageContainerServiceSas(subscriptionId, resourceGroupName, storageAccountName, containerName), nameof(GetStorageContainerServiceSas));
        }

        public async Task<ListAccountSasRsp> GetStorageAccountSas(string subscriptionId, string resourceGroupName, string storageAccountName)
        {
            return await this.ExecuteCapturedMethod(() => _azureApiService.GetStorageAccountSas(subscriptionId, resourceGroupName, storageAccountName), nameof(GetStorageAccountSas));
        }
    }
}
