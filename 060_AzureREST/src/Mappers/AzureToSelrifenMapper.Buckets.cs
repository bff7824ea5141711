using AzureREST.Api.Dto;
using Selrifen.ManagedAPI;
using System.Collections.Generic;

namespace AzureREST.Mappers
{
    internal partial class AzureToSelrifenMapper
    {
        /// <summary>
        /// The mapper of bucket inventory: buckets are reported under the tenant as their account.
        /// </summary>
        public AzureToSelrifenMapper(string backupServerName, string tenantId, string clientId)
            : this(backupServerName)
        {
            TenantId = tenantId;
            ClientId = clientId;
        }

        private string TenantId { get; set; }
        private string ClientId { get; set; }

        /// <summary>
        /// One BLOB bucket per container, named "account/container", in the account's region and with the
        /// account's creation date; the management API gives no size or object count per container.
        /// </summary>
        public List<MediaBucketInventory> MapMediaBucketInventories(AzureStorageAccountDto storageAccountDto, AzureStorageContainerDto containerDto)
        {
            var buckets = new List<MediaBucketInventory>();
            if (storageAccountDto == null || containerDto?.value == null)
            {
                return buckets;
            }

            foreach (AzureStorageContainerItemDto container in containerDto.value)
            {
                buckets.Add(new MediaBucketInventory
                {
                    BucketName = storageAccountDto.name + "/" + container.name,
                    BucketSubtype = "BLOB",
                    Region = storageAccountDto.location,
                    AccountId = TenantId,
                    BucketCreationDate = storageAccountDto.properties == null ? (long?)null : SelrifenUtils.ToSelrifenDate(storageAccountDto.properties.creationTime.ToUniversalTime())
                });
            }

            return buckets;
        }
    }
}
