using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace AzureREST.Api.Dto
{
    /// <summary>
    /// The blob containers of one storage account: GET {storage account id}/blobServices/default/containers.
    /// CollectStorageAccount wraps single containers in it, so value is an array.
    /// </summary>
    public class AzureStorageContainerDto
    {
        public AzureStorageContainerItemDto[] value { get; set; } = new AzureStorageContainerItemDto[0];
        public string nextLink { get; set; }

        [JsonIgnore]
        public IEnumerable<AzureStorageContainerItemDto> AzureStorageContainers => value;
    }

    public class AzureStorageContainerItemDto : BaseAzureResourceDto
    {
        public AzureStorageContainerPropertiesDto properties { get; set; }

        /// <summary>
        /// Read-only SAS addresses of the container and of its account, set when container details are collected.
        /// </summary>
        public string ContainerSasUri { get; set; }
        public string AccountSasUri { get; set; }
    }

    public class AzureStorageContainerPropertiesDto
    {
        public DateTime? lastModifiedTime { get; set; }
        public string publicAccess { get; set; }
        public bool? hasImmutabilityPolicy { get; set; }
        public bool? hasLegalHold { get; set; }
        public bool? deleted { get; set; }
    }

    /// <summary>
    /// A storage account with its blob containers.
    /// </summary>
    public class AzureStorageAccountDto : StorageAccountDto
    {
        public AzureStorageContainerDto AzureStorageContainerDto { get; set; }
    }

    /// <summary>
    /// The storage accounts of one subscription, each with its containers (GetContainerDetails).
    /// </summary>
    public class GetStorageAccountsDto
    {
        public IList<AzureStorageAccountDto> AzureStorageAccountDtos { get; set; }
    }

    /// <summary>
    /// Read-only SAS addresses of one container and of its storage account.
    /// </summary>
    public class StorageContainerSasUriDto
    {
        public string StorageContainerUri { get; set; }
        public string StorageAccountUri { get; set; }
    }

    /// <summary>
    /// Answers of POST {storage account}/ListServiceSas and /ListAccountSas.
    /// </summary>
    public class ListServiceSasRsp
    {
        public string serviceSasToken { get; set; }
    }

    public class ListAccountSasRsp
    {
        public string accountSasToken { get; set; }
    }
}
