using AzureREST.Api.Dto;

namespace AzureREST.Services
{
    internal partial class AzureApiService
    {
        public async Task<AzureStorageContainerDto> GetStorageContainers(string storageAccountId)
        {
            try
            {
                return await _restApiClient.GetStorageContainers(storageAccountId) ?? new AzureStorageContainerDto();
            }
            catch (Exception e)
            {
                throw new Exception($"Azure REST API issue while getting Storage Containers: {e.Message} {Environment.NewLine} Inner Exception: {e.InnerException?.Message}{Environment.NewLine}", e);
            }
        }

        public async Task<ListServiceSasRsp> GetStorageContainerServiceSas(string subscriptionId, string resourceGroupName, string storageAccountName, string containerName)
        {
            try
            {
                return await _restApiClient.GetStorageContainerServiceSas(subscriptionId, resourceGroupName, storageAccountName, containerName) ?? new ListServiceSasRsp();
            }
            catch (Exception e)
            {
                throw new Exception($"Azure REST API issue while getting Storage Container SAS: {e.Message} {Environment.NewLine} Inner Exception: {e.InnerException?.Message}{Environment.NewLine}", e);
            }
        }

        public async Task<ListAccountSasRsp> GetStorageAccountSas(string subscriptionId, string resourceGroupName, string storageAccountName)
        {
            try
            {
                return await _restApiClient.GetStorageAccountSas(subscriptionId, resourceGroupName, storageAccountName) ?? new ListAccountSasRsp();
            }
            catch (Exception e)
            {
                throw new Exception($"Azure REST API issue while getting Storage Account SAS: {e.Message} {Environment.NewLine} Inner Exception: {e.InnerException?.Message}{Environment.NewLine}", e);
            }
        }
    }
}
