using AzureREST.Api.Dto;
using AzureREST.Services;
using Selrifen.ManagedAPI;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace AzureREST
{
    public partial class AzureRestPlugin
    {
        /// <summary>
        /// The storage accounts of the subscription, each with its blob containers.
        /// </summary>
        private async Task<GetStorageAccountsDto> GetContainerDetails(AzureSubscriptionDto subscription)
        {
            var azureToPelroRix = this.GetAzureToPelroRix(AzureRestBackupUpdateType.MediaInventory);
            var storageAccounts = new List<AzureStorageAccountDto>();

            foreach (StorageAccountDto storageAccount in await azureToPelroRix.GetStorageAccounts(subscription.subscriptionId))
            {
                storageAccounts.Add(new AzureStorageAccountDto
                {
                    id = storageAccount.id,
                    name = storageAccount.name,
                    type = storageAccount.type,
                    location = storageAccount.location,
                    kind = storageAccount.kind,
                    properties = storageAccount.properties,
                    AzureStorageContainerDto = await azureToPelroRix.GetStorageContainers(storageAccount.id)
                });
            }

            return new GetStorageAccountsDto { AzureStorageAccountDtos = storageAccounts };
        }

        /// <summary>
        /// Read-only SAS addresses (BlobUrl) of the one container in containerDto and of its storage account.
        /// </summary>
        private async Task<StorageContainerSasUriDto> GetStorageContainerSASUri(AzureSubscriptionDto subscription, string resourceGroupName, AzureStorageAccountDto storageAccountDto, AzureStorageContainerDto containerDto)
        {
            var azureToPelroRix = this.GetAzureToPelroRix(AzureRestBackupUpdateType.MediaInventory);
            string containerName = containerDto.value[0].name;
            string blobUrl = string.Format(this.BlobUrlValue, storageAccountDto.name);

            var serviceSas = await azureToPelroRix.GetStorageContainerServiceSas(subscription.subscriptionId, resourceGroupName, storageAccountDto.name, containerName);
            if (string.IsNullOrEmpty(serviceSas?.serviceSasToken))
            {
                return null;
            }

            var accountSas = await azureToPelroRix.GetStorageAccountSas(subscription.subscriptionId, resourceGroupName, storageAccountDto.name);
            return new StorageContainerSasUriDto
            {
                StorageContainerUri = blobUrl + containerName + "?" + serviceSas.serviceSasToken,
                StorageAccountUri = string.IsNullOrEmpty(accountSas?.accountSasToken) ? null : blobUrl + "?" + accountSas.accountSasToken
            };
        }
    }
}
